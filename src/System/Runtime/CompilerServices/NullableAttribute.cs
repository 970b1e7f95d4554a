// ReSharper disable once CheckNamespace
namespace System.Runtime.CompilerServices
{
    // https://github.com/dotnet/roslyn/blob/main/docs/features/nullable-metadata.md
    // https://github.com/dotnet/csharplang/blob/main/spec/nullable-reference-types.md
    // Temporary Tactic to bridge the gap between `Rainier` and `RainierBackend` and `SharedLogicUtils`
    // Can override in rainier unityproj namespace System.Runtime.CompilerServices to disable this
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Event | AttributeTargets.Field | AttributeTargets.GenericParameter | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.ReturnValue, AllowMultiple=false, Inherited=false)]
    internal sealed partial class NullableAttribute :  System.Attribute
    {
        public readonly byte[] NullableFlags;

        /// <summary>
        /// One byte applies to the whole type; the array form gives one byte for each nested type
        /// argument.
        /// </summary>
        public NullableAttribute(byte a) => NullableFlags = new[]{a};
        public NullableAttribute(byte[] a) => NullableFlags = a;       
    }
}
