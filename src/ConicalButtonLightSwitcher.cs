using UnityEngine;

/// <summary>
/// Emission is driven by the shader float _NormalEmmisionAMT, where 1 is lit and 0 is dark.
/// </summary>
public class ConicalButtonLightSwitcher : MonoBehaviour
{
    public bool StartOn;

    // Start is called before the first frame update
    void Start()
    {
        if(StartOn)
        {
            TurnOn();
        }
        else
        {
            TurnOff();
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void TurnOn()
    {
        // Renderer.materials returns per-renderer instances, so the change affects only this
        // object and not the shared material.
        foreach(Material mat in GetComponent<Renderer>().materials)
        {
            mat.SetFloat("_NormalEmmisionAMT", 1);
        }
    }

    public void TurnOff()
    {
        foreach (Material mat in GetComponent<Renderer>().materials)
        {
            mat.SetFloat("_NormalEmmisionAMT", 0);
        }
    }

}
