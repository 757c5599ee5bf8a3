/*
 * Two file comparison modes: Simple, which is the zero default, and Full.
 */
namespace tornevo.Core.API.Utils
{
    public enum FileComparisonStrategy
    {
        Simple,
        Full
    }
}
