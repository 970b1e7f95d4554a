// ReSharper disable once CheckNamespace
namespace Microsoft.CodeAnalysis
{
    // Temporary Tactic to bridge the gap between `Rainier` and `RainierBackend` and `SharedLogicUtils`
    // Can override in rainier unityproj namespace Microsoft.CodeAnalysis.EmbeddedAttributes to disable this
    // ReSharper disable once InconsistentNaming
    internal sealed class EmbeddedAttribute : System.Attribute
    {
        /// <summary>
        /// Marks attribute types that are defined again inside this assembly so they do not clash
        /// with the same type in other assemblies.
        /// </summary>
        public EmbeddedAttribute(){}
    }
}
