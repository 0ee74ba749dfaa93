/*
 * Defines the nullable metadata attribute in System.Runtime.CompilerServices, holding nullability
 * flag bytes.
 */
#nullable enable

using System;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Event | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.GenericParameter, AllowMultiple = false, Inherited = false)]
    internal sealed class NullableAttribute : Attribute
    {
        public readonly byte[] NullableFlags;

        /// <summary>
        /// The byte constructor wraps one flag in a new array; the array constructor keeps a
        /// reference to the array it is given.
        /// </summary>
        public NullableAttribute(byte b) => NullableFlags = new byte[] { b };

        public NullableAttribute(byte[] b) => NullableFlags = b;
    }
}
