namespace tornevo.Core.API.Utils
{
    /// <summary>
    /// Specifies the reason for a transformation operation.
    /// </summary>
    public enum TransformationReason
    {
        /// <summary>
        /// No specific reason provided.
        /// </summary>
        None,

        /// <summary>
        /// Transformation by canonicalization using the JSON algorithm.
        /// </summary>
        CanonicalizationJSon,

        /// <summary>
        /// Transformation by canonicalization using the XML algorithm.
        /// </summary>
        CanonicalizationXML,

        /// <summary>
        /// Transformation using the SHA-1 hashing algorithm.
        /// </summary>
        HASH_SHA1,

        /// <summary>
        /// Transformation using the SHA-256 hashing algorithm.
        /// </summary>
        HASH_SHA256
    }
}
