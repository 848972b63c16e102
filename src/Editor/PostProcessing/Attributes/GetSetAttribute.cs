namespace UnityEngine.PostProcessing
{
    // Allows a property or variable to be modified through a setter rather than
    // directly, useful for setting internal/shader values inside the main
    // PostProcessingModel classes and automatically track changes
    public sealed class GetSetAttribute : PropertyAttribute
    {
        public readonly string name;
        public bool dirty = false;

        public GetSetAttribute(string name)
        {
            this.name = name;
        }
    }
}
