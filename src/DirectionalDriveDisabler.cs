using UnityEngine;
using VRTK;
using VRTK.Prefabs.Interactions.Controllables;

public class DirectionalDriveDisabler: MonoBehaviour
{
    DirectionalDriveFacade directionalFacade;
    public DirectionalDrive directionalDrive;
    // Start is called before the first frame update
    void Start()
    {
        directionalFacade = GetComponent<DirectionalDriveFacade>();
        // Disables the DirectionalDriveFacade on this object once at start. Nothing here turns it
        // back on.
        directionalFacade.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        
  

    }




}
