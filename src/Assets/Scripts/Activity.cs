/*
 * Fades this UI element in from fully transparent every time it is enabled, then optionally turns
 * on its Fading component.
 */
using UnityEngine;
using UnityEngine.UI;

public class Activity : MonoBehaviour
{
    public bool FadingB;
    void OnEnable()
    {    
        // Zeroing alpha first makes each enable start the fade from invisible.
        GetComponent<CanvasRenderer>().SetAlpha(0.0f);

        if (GetComponent<Image>())
        { 
            GetComponent<Image>().CrossFadeAlpha(1.0f, 0.5f, true); 
        }

        if (GetComponent<Text>())
        {
            GetComponent<Text>().CrossFadeAlpha(1.0f, 0.5f, true); 
        }

        if (FadingB)
        {
            GetComponent<Fading>().enabled = true;
        }
    }
}
