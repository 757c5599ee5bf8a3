// This file contains polyfills (=helpers) needed to use C# 12.0 features on old target frameworks.

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Indicates that a parameter or return value is not annotated (oblivious) with regard to nullable reference types.
    /// Can only be synthesized by the C# compiler, cannot be created via source code by the user.
    /// See https://github.com/dotnet/roslyn/blob/main/docs/features/nullable-metadata.md for more information.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.GenericParameter, AllowMultiple = false, Inherited = false)]
    internal sealed class NullableAttribute : Attribute
    {
        /// <summary>
        /// Declared internal in this namespace so the compiler can emit it on .NET Framework 4.6.2,
        /// which lacks it. Each byte is one flag per type position.
        /// </summary>
        public readonly byte[] NullableFlags;

        public NullableAttribute(byte a)
        {
            NullableFlags = new byte[] { a };
        }

        /// <summary>
        /// Keeps the caller's array itself, not a copy.
        /// </summary>
        public NullableAttribute(byte[] a)
        {
            NullableFlags = a;
        }
    }

    /// <summary>
    /// Indicates that a parameter or return value uses the same nullability annotation as another parameter (the previous parameter) in the same method. Or its containing type (for class/struct level).
    /// Can only be synthesized by the C# compiler, cannot be created via source code by the user.
    /// See https://github.com/dotnet/roslyn/blob/main/docs/features/nullable-metadata.md for more information.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Interface | AttributeTargets.Delegate, AllowMultiple = false, Inherited = false)]
    internal sealed class NullableContextAttribute : Attribute
    {
        /// <summary>
        /// The default flag for members in this scope that carry no NullableAttribute of their own.
        /// </summary>
        public readonly byte Flag;

        public NullableContextAttribute(byte a)
        {
            Flag = a;
        }
    }
}
