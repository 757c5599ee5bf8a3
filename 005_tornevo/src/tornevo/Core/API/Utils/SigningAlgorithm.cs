/*
 * Signing algorithms: RSASSA-PSS with SHA-256, or ECDSA.
 */
namespace tornevo.Core.API.Utils
{
    public enum SigningAlgorithm
    {
        RSASSA_PSS_SHA_256,
        ECDSA
    }

}
