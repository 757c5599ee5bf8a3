using tornevo.Core.DataTypes.Entities;
using tornevo.Core.Model;
using Dict = tornevo.Core.Dict;
using tornevo.Core.ProviderService.NSPs.Raiffeisen.Box;


namespace tornevo.Core.API.External.FiscalBox
{
    /// <summary>
    /// Holds the text descriptions for the five VAT categories A to E that the device supports.
    /// </summary>
    public class VatCategoriesInfo
    {
        #region Constructors
        public VatCategoriesInfo() { }
        #endregion
        #region Properties
        /// <summary>
        /// Category A Vat Description.
        /// </summary>
        public string VatA { get; set; }
        /// <summary>
        /// Category B Vat Description.
        /// </summary>
        public string VatB { get; set; }
        /// <summary>
        /// Category C Vat Description.
        /// </summary>
        public string VatC { get; set; }
        /// <summary>
        /// Category D Vat Description.
        /// </summary>
        public string VatD { get; set; }
        /// <summary>
        /// Category E Vat Description.
        /// </summary>
        public string VatE { get; set; }
        #endregion
    }

    /// <summary>
    /// Request carrying the category descriptions to the device.
    /// </summary>
    public class VatCategoryRequest : BoxBaseRequest
    {
        #region Properties
        public VatCategoriesInfo Categories { get; set; }
        #endregion
    }
}
