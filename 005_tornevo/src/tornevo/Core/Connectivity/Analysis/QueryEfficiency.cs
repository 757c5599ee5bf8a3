/*
 * Grades query efficiency from Unknown (zero) through VeryPoor up to Excellent.
 */
namespace tornevo.Core.Connectivity.Analysis
{
    public enum QueryEfficiency
    {
        Unknown,    // Cannot determine
        VeryPoor,
        Poor,
        Fair,
        Good,
        Excellent
    }
}
