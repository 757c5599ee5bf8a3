using System.Runtime.CompilerServices;

namespace System
{
    /// <summary>
    /// ArgumentNullException.ThrowIfNull, which the core calls and .NET Framework lacks.
    /// </summary>
    public static class ArgumentNullExceptionExtensions
    {
        extension(ArgumentNullException)
        {
            public static void ThrowIfNull(object argument, [CallerArgumentExpression(nameof(argument))] string paramName = null)
            {
                if (argument is null)
                    throw new ArgumentNullException(paramName);
            }
        }
    }
}
