using UnityEngine;

/// <summary>
/// After a player touch it climbs 0.04 per frame until y reaches -16.64, then stays there.
/// </summary>
public class RisingPlatform : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        rise = false;
    }

    private bool rise;

    // Update is called once per frame
    void Update()
    {

        if (this.transform.position.y < -16.64 && rise)
        {

            this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + .04f, this.transform.position.z);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            // rise is never cleared, so later touches change nothing.
            rise = true;
        }

    }
}
