/*
 * Maps one general-ledger report row onto database fields and derives the values an accounting
 * export needs: debit and credit amounts, transaction flags, territory, tax codes and invoice
 * labels. Each underscored property computes a value from the raw fields. The plain property of
 * the same name is separately settable, and nothing here copies the computed value into it.
 * SetAccountCode reads the shared static Schema and keeps the schema rows whose conditions all
 * hold for this object. It folds their four resolved values into a GLAccount, whose string form
 * becomes GLCode; property lookups by name go through the reflected props list.
 */
using static tornevo.Core.Configuration;
using static tornevo.Core.ORM.APIProviderEnum;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Reflection;


namespace tornevo.Core.ORM.Model
{
    public class GeneralAccountsDataObject : ReportDataObject
    {
        public GeneralAccountsDataObject() { }
        public GeneralAccountsDataObject(System.Data.DataRow row) : base(row) { }
        public GeneralAccountsDataObject(Dict row) : base(row) { }

        public int? GLNumber { get; set; }

        [ModelAttributes(Field = "invi_code")]
        public int RecordCode { get; set; }

        [ModelAttributes(Field = "Debit")]
        public decimal? __GLDebit { get; set; }
        /// <summary>
        /// Falls back to the other-taxes debit only when a tax category is set, the raw debit is
        /// null or zero, and that other-taxes amount exists. For example, raw 0, category 2 and
        /// other-taxes 12.50 give 12.50; otherwise the raw debit is returned as is.
        /// </summary>
        public decimal? _GLDebit
        {
            get
            {
                return GLItemTaxCategory != null && (__GLDebit == null || __GLDebit.Value == 0) && GLotherTaxesAmountFinal_Debit != null
                    ? GLotherTaxesAmountFinal_Debit.Value : __GLDebit;
            }
        }
        public decimal? GLDebit { get; set; }

        [ModelAttributes(Field = "Credit")]
        public decimal? __GLCredit { get; set; }
        /// <summary>
        /// Same fallback rule as _GLDebit, applied to the credit side.
        /// </summary>
        public decimal? _GLCredit
        {
            get
            {
                return GLItemTaxCategory != null && (__GLCredit == null || __GLCredit.Value == 0) && GLotherTaxesAmountFinal_Credit != null
                    ? GLotherTaxesAmountFinal_Credit.Value : __GLCredit;
            }
        }
        public decimal? GLCredit { get; set; }

        /// <summary>
        /// An unset date (DateTime.MinValue) gives null rather than a formatted placeholder date.
        /// </summary>
        public string GLFullDatetime => FullDatetime != DateTime.MinValue ? FullDatetime.ToString("dd/MM/yyyy") : null;

        /// <summary>
        /// Null when there is no effective debit; a zero debit and a non-zero debit map to
        /// different codes, and GLTransactionType02 follows the same split.
        /// </summary>
        public string _GLTransactionType01 => (_GLDebit != null ? (_GLDebit == 0 ? "P" : "X") : null);
        public string GLTransactionType01 { get; set; }
        public string GLTransactionType02 => (_GLDebit != null ? (_GLDebit == 0 ? "1" : "0") : null);
        /// <summary>
        /// Uses the settable GLDebit and GLCredit, not the computed ones: a debit of 0 returns the
        /// credit, while a null debit returns null.
        /// </summary>
        public decimal? GLAmount => GLDebit == 0 ? GLCredit : GLDebit;

        [ModelAttributes(Field = "gl_paymenttype")]
        public int GLPaymentType { get; set; }

        [ModelAttributes(Field = "withheldPercentCategory")]
        public int? GLWithheldPercentCategory { get; set; }

        [ModelAttributes(Field = "itemTaxCategory")]
        public int? GLItemTaxCategory { get; set; }

        [ModelAttributes(Field = "otherTaxesAmountFinal_Debit")]
        public decimal? GLotherTaxesAmountFinal_Debit { get; set; }

        [ModelAttributes(Field = "otherTaxesAmountFinal_Credit")]
        public decimal? GLotherTaxesAmountFinal_Credit { get; set; }

        [ModelAttributes(Field = "gl_type")]
        public int GLRowType { get; set; }

        [ModelAttributes(Field = "cntr_code")]
        public int GLCountryCode { get; set; }

        [ModelAttributes(Field = "cntr_inEU")]
        public bool GLCountryInEU { get; set; }

        [ModelAttributes(Field = "gl_paymentbank")]
        public int? GLPaymentBank { get; set; }

        /// <summary>
        /// The Greece country code wins over the EU flag; every other country is split on
        /// GLCountryInEU.
        /// </summary>
        public TerritoriesEnum GLTerritory => GLCountryCode == CountryBase.Greece ? TerritoriesEnum.GREECE : (GLCountryInEU ? TerritoriesEnum.InEU : TerritoriesEnum.OutsideEU);

        [ModelAttributes(Field = "gl_itemcode")]
        public string GLItemCode { get; set; }

        [ModelAttributes(Field = "gl_itemcategory")]
        public int GLItemCategory { get; set; }

        [ModelAttributes(Field = "gl_itemcategory_desc")]
        public string GLItemCategoryDesc { get; set; }

        [ModelAttributes(Field = "gl_item_desc")]
        public string GLItemDesc { get; set; }

        /// <summary>
        /// Empty for invi_type 0; "98" only for payment type 1 on row type 10 or 11; "99" for
        /// everything else.
        /// </summary>
        public string _GLGeneric01 => invi_type == 0 ? "" : (GLPaymentType == 1 && (GLRowType == 10 || GLRowType == 11)) ? "98" : "99";
        public string GLGeneric01 { get; set; }

        [ModelAttributes(Field = "gl_itemtax")]
        public decimal gl_itemtax { get; set; }
        /// <summary>
        /// Percent as four digits: 0.24 becomes 24.00 and is formatted "0024"; 0.06 gives "0006".
        /// </summary>
        public string GLItemTax => (gl_itemtax * 100m).ToString("0000");
        public decimal GLItemTaxDec => gl_itemtax;

        public int GLRetailType => RetailTypeBookPivotInt;

        public string GLCode { get; set; }

        /// <summary>
        /// Reads a public property of this type by name, so the name must exist. With tostring set,
        /// a non-null value becomes text left-padded with zeros to zeropad characters: 7 becomes
        /// "0007", while longer text stays unchanged.
        /// </summary>
        private object GetPropertyValue(string name, bool tostring = false, int zeropad = 4)
        {
            var tt = props.FirstOrDefault(p => p.Name == name).GetValue(this, null);
            return tt != null && tostring ? tt.ToString().PadLeft(zeropad, '0') : tt;
        }
        /// <summary>
        /// Static, so one schema is shared by every instance; only Item2, the list of rows, is read
        /// below.
        /// </summary>
        public static Tuple<string, List<GLSchemaRow>> Schema { get; set; }
        public void SetAccountCode()
        {
            // Without a schema this calls Out.RestoreApp and leaves GLCode as it was.
            if (Schema == null)
            {
                Out.RestoreApp();
                return;
            }
            // A value starting with # names a property of this object and resolves to its
            // zero-padded text; any other value, null included, passes through unchanged.
            dynamic ResolveValue(string value) => value != null && value.StartsWith("#") ? GetPropertyValue(value.Replace("#", ""), true) : value;
            var rowsWithCode = new GLAccount();
            var sc = Schema.Item2;
            // Only rows carrying a GLRowType condition equal to this row's GLRowType are
            // considered; int.Parse requires that condition's value to be numeric text.
            foreach (var schem in sc.Where(p => p.Item1.Any(k => k.Key == "GLRowType" && int.Parse(k.Value.ToString()) == GLRowType)))
            {
                var include = true;
                foreach (var cond in schem.Item1)
                {
                    // A string condition containing # is a Dynamic LINQ predicate. Every # is
                    // stripped, and the expression runs against a one-element query of this
                    // object, so it can reference any of its properties.
                    if (cond.Value is string && cond.Value.ToString().Trim().Contains("#"))
                    {
                        var query = cond.Value.ToString().Replace("#", "");
                        var query2 = new GeneralAccountsDataObject[] { this }.AsQueryable().Where(query);
                        include = query2.Any();
                        if (include == false)
                            break;
                    }
                    else
                    {
                        // Plain conditions compare as text; enums are cast to int first so they
                        // match numeric schema values, and a null property never matches.
                        dynamic value = GetPropertyValue(cond.Key);
                        if (value is Enum)
                            value = (int)value;

                        if (value == null || value.ToString() != cond.Value.ToString())
                        {
                            include = false;
                            break;
                        }
                    }
                }
                // A row is kept only if every condition passed; the first failure stops the
                // checks.
                if (!include) continue;
                // Each kept row's four values are merged in schema order into the running
                // GLAccount, which stays empty when no row matches.
                var extraProps = new GLAccount(ResolveValue(schem.Item2.Item1), ResolveValue(schem.Item2.Item2),
                    ResolveValue(schem.Item2.Item3), ResolveValue(schem.Item2.Item4));
                rowsWithCode = rowsWithCode.Apply(extraProps);
            }
            // Overwritten on each call that gets past the schema check, so it reflects the current
            // schema and property values.
            GLCode = rowsWithCode.ToString();
        }

        public string GLInvoiceName => invi_type == 0 ? "" : VoucherDetail.GetInvoiceShortName(invi_type);

        /// <summary>
        /// Joins the short invoice name, an optional "series-" prefix and the code. For example,
        /// name INV, series A and code 15 give "INV A-15"; with invi_type 0 the leading space is
        /// trimmed, leaving "A-15".
        /// </summary>
        public string _GLInvoice => (GLInvoiceName + " " + (!string.IsNullOrWhiteSpace(SeriesName) ? SeriesName + "-" : "") + InvoiceCode).Trim();

        public string GLInvoice { get; set; }

        public string _GLCustomer => CustomerForInvoices;
        public string GLCustomer { get; set; }

        public string _GLCustomerAFM => CustomerAFM;
        public string GLCustomerAFM { get; set; }


        public static Dictionary<string, List<GLSchemaRow>> AllSchemas = null;

        /// <summary>
        /// Built once when the type loads and searched by GetPropertyValue; it also holds inherited
        /// public properties.
        /// </summary>
        static IList<PropertyInfo> props = new List<PropertyInfo>(typeof(GeneralAccountsDataObject).GetProperties());
    }

}
