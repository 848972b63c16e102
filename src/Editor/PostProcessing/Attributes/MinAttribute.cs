namespace UnityEngine.PostProcessing
{
    // Simple clamping attribute for float numbers
    public sealed class MinAttribute : PropertyAttribute
    {
        public readonly float min;

        public MinAttribute(float min)
        {
            this.min = min;
        }
    }
}
