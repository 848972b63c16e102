using System;

namespace UnityEngine.PostProcessing
{
    // Mark a Vector4 parameter as a trackball and specify which function in
    // TrackballAttributeDrawer to use for drawing and handling value changes.
    public sealed class TrackballAttribute : PropertyAttribute
    {
        public readonly string method;

        public TrackballAttribute(string method)
        {
            this.method = method;
        }
    }

    // Attribute used to group the _Lift, _Gamma and _Gain parameters and reduce
    // UI space by using a single float parameter and multiply it by a color
    // value, saving one float parameters and not sacrificing any precision.
    // The alpha channel is ignored in all calculations.
    public sealed class TrackballGroupAttribute : PropertyAttribute {}
}
