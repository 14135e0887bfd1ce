/*
 * Moves a platform once the player enters its trigger: it sinks to y -26.64, slides along z to 2,
 * then rises to y -16.64. Each step is 0.04 units per frame with no deltaTime scaling, so its
 * speed follows the frame rate.
 */
using UnityEngine;

public class MovingPlatform : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        fall = false;
        rise = false;
        shift = false;
    }

    private bool rise;
    private bool fall;
    private bool shift;

    // Update is called once per frame
    void Update()
    {
        // The flags act as phases: fall hands over to shift, and shift hands over to rise. The
        // fall test comes first, so a new player entry restarts the sinking from any phase.
        if (this.transform.position.y > -26.64 && fall)
        {
            this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y - .04f, this.transform.position.z);
        }
        else if (fall)
        {
            fall = false;
            shift = true;
        }
        else if (this.transform.position.z < 2f && shift)
        {
            this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z + .04f);
        }
        else if (shift)
        {
            shift = false;
            rise = true;
        }
        else if (this.transform.position.y < -16.64 && rise)
        {

            this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + .04f, this.transform.position.z);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            fall = true;
        }

    }
}
