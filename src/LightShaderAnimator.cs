/*
 * Moves this material's "_LightProgress" float from initialValue toward each target given to
 * AnimateLightToPossition, adding progressIncrease every 1/speed seconds, then lights the next
 * section title; ChangeSpeed and ChangeProgressIncrease set the step first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class LightShaderAnimator : MonoBehaviour
{
    float transitionProgress;

    float speed;
    Material mat;

    float progressIncrease;

    public float initialValue;

    public Renderer[] sectionTitles;

    int currentSection;
    // Start is called before the first frame update
    void Start()
    {
        // Renderer.material hands this renderer its own material copy, so other renderers sharing
        // the asset keep their value.
        mat = GetComponent<Renderer>().material;

        transitionProgress = initialValue;
        mat.SetFloat("_LightProgress", transitionProgress);
    }

    public void ChangeSpeed(float value)
    {
        speed = value;
    }

    public void AnimateLightToPossition(float value)
    {
        StartCoroutine(ProgressToValue(value));
    }

    public void ChangeProgressIncrease (float value)
    {
        progressIncrease = value;
    }

    IEnumerator ProgressToValue(float value)
    {
        while (transitionProgress < value)
        {
            yield return new WaitForSeconds(1/speed);
            // From 0 toward 0.5 with an increase of 0.2, progress goes 0.2, 0.4, then 0.6, which
            // is clamped to 0.5.
            transitionProgress += progressIncrease;

            if(transitionProgress > value)
            {
                transitionProgress = value;
            }

            mat.SetFloat("_LightProgress", transitionProgress);

            Debug.Log("Progress " + transitionProgress);
        }
        

        Debug.LogWarning("Section is: " + currentSection);
        // Each finished run lights the next title in order, even when progress already met the
        // target.
        sectionTitles[currentSection++].material.SetFloat("_ColorTransition", 1.05f);

    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
