/*
 * Makes myButton blink by stepping currentLight between minlight and maxlight by timeStep every
 * frame. The image is turned on when the value bottoms out and off when it peaks. With the
 * defaults, each sweep takes about 50 frames, and the step is per frame rather than per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageLights : MonoBehaviour
{
    public float minlight = .5f;
    public float maxlight = 1f;
    public float timeStep = .01f;
    public float currentLight = 1f;
    private bool isIncreasing;
    public Image myButton;
    public int counter;
    // Use this for initialization
    void Start()
    {
        // The value starts at the top and falling, so the image keeps its initial enabled state
        // until currentLight first reaches minlight.
        currentLight = maxlight;
        isIncreasing = false;
    }
    // Update is called once per frame
    void Update()
    {
        if (isIncreasing)
        {
            if (currentLight < maxlight)
            {
                currentLight += timeStep;
            }
            else
            {
                isIncreasing = false;
                myButton.enabled = false;
            }
        }
        else
        {
            if (currentLight > minlight)
            {
                currentLight -= timeStep;
            }
            else
            {
                isIncreasing = true;
                myButton.enabled = true;
            }
        }
    }
}
