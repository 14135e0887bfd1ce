/*
 * Deletes each object tagged Maze that stays inside this object's trigger.
 */
using UnityEngine;

public class CreateRoom : MonoBehaviour
{
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.CompareTag("Maze"))
        {
            Destroy(other.gameObject);
        }
    }
}
