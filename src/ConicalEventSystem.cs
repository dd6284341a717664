using UnityEngine;
using UnityEngine.Events;

public class ConicalEventSystem : MonoBehaviour
{
    public UnityEvent animEvent;
    public UnityEvent secondaryAnimEvent;

    /// <summary>
    /// Subclasses set this to keep their event from firing twice. Nothing here resets it.
    /// </summary>
    protected bool eventInvoked;
    // Start is called before the first frame update
    void Start()
    {
        

    }

    public void CallEvent()
    {
        animEvent.Invoke();
    }

    public void CallSecondaryEvent()
    {
        secondaryAnimEvent.Invoke();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
