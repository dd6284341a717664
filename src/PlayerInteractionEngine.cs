using UnityEngine;
using UnityEngine.Events;
using VRTK;
using VRTK.Prefabs.Interactions.Interactables;
using VRTK.Prefabs.Interactions.Interactors;

public class PlayerInteractionEngine : MonoBehaviour
{
    RaycastHit rayHit;

    [Header(" Unity Event for certain functions ")]
    public UnityEvent ue;

   
    GameObject grabbedObject;
    InteractableFacade iFacade;

    bool objectGrabbed;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Shooting a ray to check raycast hit values
        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out rayHit) && (!objectGrabbed))
        {
            Debug.DrawRay(transform.position, (transform.TransformDirection(Vector3.forward) * rayHit.distance), Color.red);

            // Checking to see if the raycast hits the correct layers
            if(rayHit.collider.transform.parent != null && rayHit.collider.transform.parent.parent != null && rayHit.collider.transform.parent.parent.GetComponent<InteractableFacade>() != null)
            {
                iFacade = rayHit.collider.transform.parent.parent.GetComponent<InteractableFacade>();

                // Checking to see if the correct buttons have been pressed
                if (Input.GetKey(KeyCode.Return))
                {
                    grabbedObject = rayHit.collider.gameObject;

                    
                    iFacade.Grabbed.Invoke( GetComponent<InteractorFacade>());
                    objectGrabbed = true;
                }
            }
        }
        else
        {
            Debug.DrawRay(transform.position, (transform.TransformDirection(Vector3.forward) * 1000), Color.blue);
        }

        // Left Control releases what was grabbed, once; with nothing grabbed it only logs.
        if (Input.GetKey(KeyCode.LeftControl))
        {
            Debug.LogError("Control Pressed");

            if (iFacade != null && objectGrabbed)
            {
                iFacade.Ungrabbed.Invoke(GetComponent<InteractorFacade>());
            }

            objectGrabbed = false;
        }

        if (objectGrabbed)
        {
            // Snaps the hit collider's own object, not the interactable root, to this transform
            // every frame.
            grabbedObject.transform.position = this.transform.position;
        }
    }
}
