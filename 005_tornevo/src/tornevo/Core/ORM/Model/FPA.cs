/*
 * Maps a row of the FPA table to a VAT rate record: a rate category, a standard and a reduced
 * rate, and the myDATA category for each, with attributes tying each property to its column and
 * API name. The display members build text from these values. The category name comes from a
 * translation key, rates are formatted as percentages, and disabled rates get an obsolete marker.
 * MyDataCode finds the myDATA category either by a standard/reduced flag or by matching a rate
 * value. Through ITimeValue the record exposes its Code as a decimal value, stamped with the
 * current configured time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using tornevo.Core.API;
using tornevo.Core.API.Utils;

namespace tornevo.Core.ORM.Model
{
    [tornevo.Core.ORM.Model.ClassAttributes(TableName = "FPA")]
    public class FPA : tornevo.Core.ORM.Model.ORMObjectSave, tornevo.Core.ORM.Model.ITimeValue
    {
        /// <summary>
        /// A new record starts with Code -1, while the row constructors fill the properties from
        /// the given row through the base class.
        /// </summary>
        public FPA() { Code = -1; }
        public FPA(Dict row) : base(row, null, true) { }
        public FPA(System.Data.DataRow row) : base(row, null, true) { }

        [tornevo.Core.ORM.Model.ModelAttributesAPI("Code")]
        [tornevo.Core.ORM.Model.ModelAttributes(Field = "fpa_code")]
        [tornevo.Core.ORM.Model.Attributes.Common("Internal Record Code", "Εσωτερικός Κωδικός Εγγραφής")]
        public override int Code { get; set; }
        /// <summary>
        /// Read-only alias that returns Code under its column name.
        /// </summary>
        public int fpa_code { get { return Code; } }


        [tornevo.Core.ORM.Model.ModelAttributesAPI("CountryCode")]
        [tornevo.Core.ORM.Model.ModelAttributes(Field = "cntr_code")]
        [tornevo.Core.ORM.Model.Attributes.Common("Country Internal Code", "Εσωτερικός Κωδικός Χώρας")]
        public int? CountryCode { get; set; }

        [tornevo.Core.ORM.Model.ModelAttributesAPI("VATCategory")]
        [tornevo.Core.ORM.Model.ModelAttributes(Field = "fpa_type")]
        [tornevo.Core.ORM.Model.Attributes.Common("VAT Category", "Κωδικός Κατηγορίας ΦΠΑ")]
        public int RateCategory { get; set; }

        [tornevo.Core.ORM.Model.ModelAttributesAPI("Value")]
        [tornevo.Core.ORM.Model.ModelAttributes(Field = "fpa_value")]
        [tornevo.Core.ORM.Model.Attributes.Common("Standard VAT Rate", "Κανονικός Συντελεστής ΦΠΑ")]
        public decimal? Rate { get; set; }
        /// <summary>
        /// Treats a missing rate as 0, so callers get a plain decimal.
        /// </summary>
        public decimal RateValue => Rate.GetValueOrDefault();

        [tornevo.Core.ORM.Model.ModelAttributesAPI("ReducedValue")]
        [tornevo.Core.ORM.Model.ModelAttributes(Field = "fla_rvalue")]
        [tornevo.Core.ORM.Model.Attributes.Common("Reduced VAT Rate", "Μειωμένος Συντελεστής ΦΠΑ")]
        public decimal? ReducedRate { get; set; }
        public decimal ReducedRateValue => ReducedRate.GetValueOrDefault();

        [tornevo.Core.ORM.Model.ModelAttributesAPI("MyDataVATCategory")]
        [tornevo.Core.ORM.Model.ModelAttributes(Field = "fpa_mydatacode")]
        [tornevo.Core.ORM.Model.Attributes.Common("myDATA VAT Category", "Κατηγορία ΦΠΑ myDATA")]
        public int? myDataVATCategory { get; protected set; }

        [tornevo.Core.ORM.Model.ModelAttributesAPI("MyDataVATCategoryReduced")]
        [tornevo.Core.ORM.Model.ModelAttributes(Field = "fpa_rmydatacode")]
        [tornevo.Core.ORM.Model.Attributes.Common("myDATA Reduced VAT Category", "Μειωμένη Κατηγορία ΦΠΑ myDATA")]
        public int? myDataVATCategory_Reduced { get; protected set; }

        [tornevo.Core.ORM.Model.ModelAttributes(Field = "fpa_visible", ApiProvider = APIProviderEnum.No)]
        public override bool Visible { get; set; }

        [tornevo.Core.ORM.Model.ModelAttributesAPI("Enabled")]
        [tornevo.Core.ORM.Model.ModelAttributes(Field = "fpa_enabled")]
        [tornevo.Core.ORM.Model.Attributes.Common("Rate Active", "Ενεργός Συντελεστής", Visibility = tornevo.Core.API.MessageVisibility.Internal)]
        public bool Enabled { get; set; }

        /// <summary>
        /// The translation key is "FPAName_" followed by the category number, so category 2 is
        /// looked up as "FPAName_2".
        /// </summary>
        public static string FPATypeName(int ratecategory) => tornevo.Core.Translations.S("FPAName_" + ratecategory, null, null, false, false, 0);

        public string Name => FPATypeName(RateCategory);
        /// <summary>
        /// An enabled rate shows a check mark, and a disabled one shows the translated obsolete
        /// text.
        /// </summary>
        public string Obsolete => (Enabled != false) ? "✓" : Translations.S("ObsoleteFPA", null, null, false, false, 0);

        public string DescrUpper => ToTextValue(Rate);
        public string DescrLower => ToTextValue(ReducedRate);
        /// <summary>
        /// Joins the formatted standard rate with the category name as "rate - name", and appends
        /// the obsolete text in brackets when the rate is disabled.
        /// </summary>
        public string Descr => DescrUpper + " - " + Name + (Enabled != false ? "" : " [" + Translations.S("ObsoleteFPA", null, null, false, false, 0) + "]");

        /// <summary>
        /// A null rate is shown as ifnull, "-" by default, instead of a formatted percentage.
        /// </summary>
        public static string ToTextValue(decimal? value, string ifnull = "-") => value.HasValue ? value.Value.ToString(FieldFormatString.percentage1) : ifnull;

        public int? MyDataCode(bool isreduced)
        {
            if (!isreduced)
                return myDataVATCategory;
            else
                return myDataVATCategory_Reduced;
        }

        /// <summary>
        /// Passes every argument unchanged to the base save and returns its DataChange.
        /// </summary>
        public DataChange SaveChanges(bool customfieldsonly, bool donttouch, bool forceInsert = false, string sdf = null)
        {
            DataChange dc = base.SaveChanges(customfieldsonly, donttouch, forceInsert, sdf);
            return dc;
        }

        /// <summary>
        /// The reduced rate is tested first, so when both rates equal fPAValue the reduced category
        /// wins. With Rate 24 and ReducedRate 13, a value of 13 gives the reduced category and 6
        /// gives 0. A matching rate whose category is null also yields 0.
        /// </summary>
        public int MyDataCode(decimal fPAValue)
        {
            if (this.ReducedRate.HasValue && this.ReducedRate.Value == fPAValue)
                return this.myDataVATCategory_Reduced.GetValueOrDefault();
            else if (this.Rate.HasValue && this.Rate.Value == fPAValue)
                return this.myDataVATCategory.GetValueOrDefault();
            else return 0;
        }

        public decimal?[] Rates
        {
            get
            {
                // Equal rates, including both null, give a one-element array, so the same rate is
                // not listed twice.
                if (Rate == ReducedRate)
                    return new decimal?[] { Rate };
                else
                    return new decimal?[] { Rate, ReducedRate };
            }
        }

        /// <summary>
        /// The stamp is read from Configuration.Now on every access, not stored with the record.
        /// </summary>
        public DateTime TimeStamp => Configuration.Now;

        /// <summary>
        /// Exposes the record's Code, not its rate, as the ITimeValue value.
        /// </summary>
        public decimal Value=> (decimal)this.Code;
    }
}
