/*
 * Pulses this UI element's alpha back and forth between faint and opaque, flipping direction when
 * the renderer's alpha crosses a threshold.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeAlphaStart : MonoBehaviour
{
    /// <summary>
    /// False while fading down toward faint; true while fading back up.
    /// </summary>
    bool fade;
    void Update()
    {
        if (!fade)
        {
            if (GetComponent<Text>())
            {
                GetComponent<Text>().CrossFadeAlpha(0.05f, 0.3f, true);
            }
            if (GetComponent<Image>())
            {
                GetComponent<Image>().CrossFadeAlpha(0.05f, 0.3f, true);
            }

            // Flipping at 0.2 and 0.9, short of the 0.05 and 1.0 targets, reverses before each
            // fade finishes.
            if (GetComponent<CanvasRenderer>().GetAlpha() < 0.2f)
            {
                fade = true;
            }
        }
        else
        {
            if (GetComponent<Text>())
            {
                GetComponent<Text>().CrossFadeAlpha(1.0f, 0.3f, true);
            }
            if (GetComponent<Image>())
            {
                GetComponent<Image>().CrossFadeAlpha(1.0f, 0.3f, true);
            }

            if (GetComponent<CanvasRenderer>().GetAlpha() > 0.9f)
            {
                fade = false;
            }
        }
    }
}
