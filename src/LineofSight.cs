using UnityEngine;

public class LineofSight : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Pickup reach in world units along the camera's forward ray; this overrides any Inspector
        // value.
        rayLength = 4;
        isGrabbed = false;
    }

    //check whether the camera can see the given transform
    public static bool IsVisibleToCamera(Transform transform)
    {
        Vector3 visTest = Camera.main.WorldToViewportPoint(transform.position);
        return visTest.x >= 0 && visTest.y >= 0 && visTest.x <= 1 && visTest.y <= 1 && visTest.z >= 0;
    }

    private RaycastHit vision;
    public float rayLength;

    // Update is called once per frame
    private bool isGrabbed;
    private Rigidbody grabbedObject;

    /// <summary>
    /// E while aiming at an "Interactive" collider within reach grabs it. E while aiming at
    /// anything else within reach drops the held object. Nothing happens when the ray hits nothing.
    /// </summary>
    void Update()
    {
        //shoot out vision ray
        if (Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out vision, rayLength))
        {
            //if the vision found an interactive object grab it on button press
            if (vision.collider.tag == "Interactive")
            {
                Debug.Log(vision.collider.name);

                if (Input.GetKeyDown(KeyCode.E))
                {
                    if (!isGrabbed)
                    {
                        grabbedObject = vision.rigidbody;
                        // Kinematic so physics stops pushing it while it rides along as a child.
                        grabbedObject.isKinematic = true;
                        grabbedObject.transform.SetParent(this.gameObject.transform);
                        isGrabbed = true;
                    }
                }
            }
            else if (isGrabbed)
            {
                if (Input.GetKeyDown(KeyCode.E))
                {
                    // Detaches it and hands it back to physics so it falls from where it is.
                    grabbedObject.transform.parent = null;
                    grabbedObject.isKinematic = false;
                    isGrabbed = false;
                }

            }


        }
    }
}
