using UnityEngine;
using UnityEngine.Events;

public class FakeTeleportSystem : MonoBehaviour
// This is build to mimic the Fast forward/Teleport system of the more complex VR components, thus giving the feel of going to the next camera position//
{

    Collider teleportCollider;

    [Header(" Teleportation Events ")]
    public UnityEvent fakeTeleportation;
    // Start is called before the first frame update
    void Start()
    {
        // Caching Teleport Collider //
        teleportCollider = GetComponent<Collider>();
    }

    /// <summary>
    /// Needs this collider set as a trigger and a Rigidbody on one side. It fires on every entry by
    /// an object tagged MainCamera.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        // For playing events for Building fake Teleportation System when collider is touced//
        if (other.CompareTag("MainCamera"))
        {
            fakeTeleportation.Invoke();
        }
    }
}
