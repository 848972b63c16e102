// Stand-in for Unity's UI (UnityEngine.UI): Graphic, Text, Image and Slider, with the CrossFadeAlpha tween.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public CanvasRenderer canvasRenderer => GetComponent<CanvasRenderer>();
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => canvasRenderer.CrossFade(alpha, duration, ignoreTimeScale);
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}
