/*
 * On each enable, resets the renderer to opaque and fades any Image or Text to invisible over ten
 * seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fading : MonoBehaviour
{
    void OnEnable()
    {
        GetComponent<CanvasRenderer>().SetAlpha(1.0f);
        if (GetComponent<Image>())
            GetComponent<Image>().CrossFadeAlpha(0.0f, 10.0f, false);
        if (GetComponent<Text>())
            GetComponent<Text>().CrossFadeAlpha(0.0f, 10.0f, false);
    }
    void OnDisable()
    {
        this.enabled = false;
    }
}
