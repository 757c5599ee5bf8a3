/*
 * Describes one tax-rate record bound to the FPA table: each attributed property maps to a column,
 * and the read-only properties turn the nullable rates into numbers, percentage text and localized
 * names. It also serves as an ITimeValue, using the current time and Code as its value. FPARow is
 * a plain holder of three settable values.
 */
using tornevo.Core.API.Utils;
using System;
using System.Data;

namespace tornevo.Core.ORM.Model
{
    [ClassAttributes(TableName = "FPA")]
    public class FPA : ORM.Model.ORMObjectSave, ITimeValue
    {
        #region PLAIN-FIELDS

        [ModelAttributes(Field = "fpa_code")]
        public override int Code { get; set; }

        [ModelAttributes(Field = "cntr_code")]
        public int? CountryCode { get; set; }

        [ModelAttributes(Field = "fpa_type")]
        public int RateCategory { get; set; }

        [ModelAttributes(Field = "fpa_value")]
        public decimal? Rate { get; set; }

        [ModelAttributes(Field = "fla_rvalue")]
        public decimal? ReducedRate { get; set; }

        /// <summary>
        /// The protected setter means only the base mapping or a subclass can assign this; callers
        /// read it through MyDataCode.
        /// </summary>
        [ModelAttributes(Field = "fpa_mydatacode")]
        public int? myDataVATCategory { get; protected set; }

        [ModelAttributes(Field = "fpa_rmydatacode")]
        public int? myDataVATCategory_Reduced { get; protected set; }

        [ModelAttributes(Field = "fpa_visible", ApiProvider = APIProviderEnum.Parent)]
        public override bool Visible { get; set; }

        [ModelAttributes(Field = "fpa_enabled")]
        public bool Enabled { get; set; }

        #endregion PLAIN-FIELDS

        #region DICT-ACCESS

        /// <summary>
        /// This hides the base method with `new` and passes the call on unchanged, so a call made
        /// through a base-typed reference goes straight to the base.
        /// </summary>
        public new DataChange SaveChanges(bool customfieldsonly, bool donttouch, string sdf)
        { return base.SaveChanges(customfieldsonly, donttouch, sdf); }

        #endregion DICT-ACCESS

        #region PROPERTIES

        public int fpa_code => Code;

        public static string FPATypeName(int ratecategory)
        {
            // The resource key is built from the category; for example, category 2 looks up
            // "FPAName_2".
            return _MetaData.S($"FPAName_{ratecategory.ToString()}");
        }

        /// <summary>
        /// A null rate counts as 0 here, while DescrUpper and DescrLower show "-" for the same
        /// null.
        /// </summary>
        public decimal RateValue => Rate ?? 0;

        public decimal ReducedRateValue => ReducedRate ?? 0;

        public string Name => FPATypeName(RateCategory);

        public string Obsolete => Enabled ? "✓" : _MetaData.S("ObsoleteFPA");

        public string DescrUpper => ToTextValue(Rate);

        public string DescrLower => ToTextValue(ReducedRate);

        /// <summary>
        /// The text is the Rate formatted with percentage1, then " - ", then the category name. A
        /// disabled record also gets the obsolete label in square brackets.
        /// </summary>
        public string Descr => $"{DescrUpper} - {Name}{(!Enabled ? $" [{_MetaData.S("ObsoleteFPA")}]" : "")}";

        public static string ToTextValue(decimal? value, string ifnull = "-")
        {
            return value == null
                ? ifnull
                : value.Value.ToString(FieldFormatString.percentage1);
        }

        public int? MyDataCode(bool isreduced) => isreduced ? myDataVATCategory_Reduced : myDataVATCategory;

        #endregion PROPERTIES

        #region CONSTRUCTORS

        /// <summary>
        /// Code -1 marks an object that was not loaded from a row.
        /// </summary>
        public FPA() : base() { Code = -1; }

        public FPA(Dict row) : base(row, null, true)
        {
        }

        public FPA(DataRow row) : base(row, null, true)
        {
        }

        #endregion CONSTRUCTORS

        /// <summary>
        /// No time is stored; every read returns Configuration.Now.
        /// </summary>
        public DateTime TimeStamp => Configuration.Now;

        /// <summary>
        /// For ITimeValue, the value given is the record's Code, not its Rate.
        /// </summary>
        public decimal Value => Code;
    }

    public class FPARow
    {
        public decimal Value { get; set; }
        public int NetAmount { get; set; }
        public int MyProperty { get; set; }
    }
}
