// PolyFill for nullable metadata attributes on .NET StandardLib

namespace System.Runtime.CompilerServices
{
    [AttributeUsageAttribute(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Interface | AttributeTargets.Delegate | AttributeTargets.Struct, AllowMultiple = false, Inherited = false)]
    internal sealed partial class NullableContextAttribute : Attribute
    {
        /// <summary>
        /// Default nullability for the annotated scope in the compiler's nullable metadata: 0
        /// oblivious, 1 not annotated, 2 annotated.
        /// </summary>
        public readonly byte Flag;

        /// <summary>
        /// Stores the byte as given, without checking its range.
        /// </summary>
        public NullableContextAttribute(byte a)
        {
            this.Flag = a;
        }
    }
}
