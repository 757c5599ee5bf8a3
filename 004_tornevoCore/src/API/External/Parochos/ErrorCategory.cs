using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.API.External.Parochos
{
    /// <summary>
    /// The first letter of each code gives the kind of error, T for technical and B for business.
    /// The last letters give the source, ED for the provider and TA for the tax authorities. The
    /// Common text is the readable label for each code.
    /// </summary>
    public enum ErrorCategory
    {
        /// <summary>
        /// Provider Technical error
        /// </summary>
        [Common("Provider Technical error")]
        TED,

        /// <summary>
        /// Provider Business error
        /// </summary>
        [Common("Provider Business error")]
        BED,

        /// <summary>
        /// Technical error by Tax Authorities
        /// </summary>
        [Common("Technical error by Tax Authorities")]
        TTA,

        /// <summary>
        /// Business error by Tax Authorities
        /// </summary>
        [Common("Business error by Tax Authorities")]
        BTA
    }
}
