/*
 * Converts VAT rates to myDATA category codes and back, and builds display captions that join a
 * code with its description. TaxToVatCategoryMyData and GetVatCategoryValue read the configured
 * rate list. The caption overloads all funnel into CodeCaption or CaptionCode, which differ only
 * in whether the code or the description comes first. The overloads that take a value object
 * return "-" for null, while the string forms return null.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using tornevo.Core.ORM.Model.myDATA;
namespace tornevo.Core.ORM.Model.myDATA
{
    /// <summary>
    /// Utility events for myDATA functionalities
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Asks the configuration whether the rate is reduced and merges that outcome into ret.
        /// Only when the lookup finished does it fetch the matching FPA and its code for that mode,
        /// falling back to 7 when the code is null.
        /// </summary>
        public static API.Result<int> TaxToVatCategoryMyData(int? cntr_code,decimal tax)
        {
            API.Result<int> ret = new API.Result<int>();
            API.Result<bool> isReduced = Configuration2.data.IsFpaReduced(cntr_code, tax);
            API.Result<bool> check = ret.MergeAndReturnOther(isReduced);
            if (check.Finished)
            {
                bool reduced = check.Object;
                FPA fpa = Configuration2.data.GetFpa(cntr_code, tax, reduced);
                ret.Object = fpa.MyDataCode(reduced) ?? 7;
            }
            return ret;
        }
        public static string S(LOVValue lov, string language = null) {
            if (lov != null) return lov.S(language);
            return null;
        }

        internal static decimal? GetVatCategoryValue(int mydatacode)
        {
            // Takes the first rate whose normal or reduced category matches; a match on the normal
            // category returns Rate, otherwise ReducedRate.
            FPA fpa = PersistentData.ObjectLists.VATRates.FirstOrDefault(x => x.myDataVATCategory == mydatacode || x.myDataVATCategory_Reduced == mydatacode);
            if (fpa != null)
            {
                if (fpa.myDataVATCategory == mydatacode) return fpa.Rate;
                else return fpa.ReducedRate;
            }
            return null;
        }

        internal static string CodeCaption(string code, string desc,string desc_format= "({0})")
        {
            string string_myDataCategory = null;
            if (code != null) string_myDataCategory = code;
            // Appending to a null string keeps only the suffix, so a null code with "Sales" gives
            // " (Sales)", "10" with "Sales" gives "10 (Sales)", and both null gives null.
            if (desc != null) string_myDataCategory += string.Format(" " + desc_format, desc);
            return string_myDataCategory;
        }

        internal static string CaptionCode(string code, string desc, string code_format = "({0})") {
          string string_myDataCategory = null;
          if (desc != null) string_myDataCategory = desc;
          if (code != null) string_myDataCategory += string.Format(" " + code_format, code);
          return string_myDataCategory;
        }

        public static string CaptionCode(LOVValue value) {
          if (value != null) {
            return CaptionCode(value.MyDataCode, value.Name,"({0})");
          }
          return "-";
        }
        public static string CaptionCode(LOVValue_MyData value) {
          if (value != null) {
            return CaptionCode(value.MyDataCode, value.Caption);
          }
          return "-";
        }
        internal static string CodeCaption(LOVValue_MyData value)
        {
            if (value != null)
            {
                return CodeCaption(value.MyDataCode, value.Caption);
            }
            return "-";
        }
        internal static string Branch(int? branch) {
            if(branch != null) { 
                // Branch 0 is shown as "0" followed by the resource caption in parentheses; any
                // other branch is just its number.
                if(branch == 0) return CodeCaption("0", API.Resource1.InvoiceDocReportSalesinvoiceHeader_branch_0);
                else return branch.ToString();
            }
            return null;
        }

  }
}
