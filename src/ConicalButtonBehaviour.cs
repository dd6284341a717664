/*
 * Shows the button's local height on a label each frame and keeps its Rigidbody's collision
 * detection on only while it touches a "Conical Collision" object above the height limit.
 */
using UnityEngine;
using UnityEngine.UI;
using VRTK;

public class ConicalButtonBehaviour : MonoBehaviour
{
    Collider col;
    Vector3 initialPossition;

    public float limit;
    public Text label;

    RigidbodyConstraints rbCons;

    // Start is called before the first frame update
    void Start()
    {
        initialPossition = transform.position;

        col = GetComponent<Collider>();
        
    }

    // Update is called once per frame
    void Update()
    {
        label.text = "" + transform.localPosition.y;
    }

    private void OnCollisionStay(Collision collision)
    {
        // With limit 0.1, a local y of 0.15 keeps detection on, while 0.1 or below turns it off.
        if (collision.collider.gameObject.tag == "Conical Collision" && (this.transform.localPosition.y > limit))
        {
            GetComponent<Rigidbody>().detectCollisions = true;
        }
        else
        {
            GetComponent<Rigidbody>().detectCollisions = false;
        }
    }

    private void OnCollisionExit(Collision collision)
    {
        GetComponent<Rigidbody>().detectCollisions = false;
    }
}
