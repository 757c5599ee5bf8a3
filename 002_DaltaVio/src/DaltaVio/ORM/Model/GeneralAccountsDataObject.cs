/*
 * Builds general-ledger account codes for report rows. GeneralAccountsDataObject exposes ledger
 * values such as debit, credit, payment, country, item and tax values, plus formatted strings
 * derived from them. SetAccountCode reads the static Schema list of GLSchemaRow entries. Each
 * entry pairs a Dict of conditions with a four-segment GLAccount template. Every entry whose
 * conditions hold for this object yields an account, and these accounts are merged segment by
 * segment through GLAccount.Apply. The result is written to GLCode as dotted text. Schema must be
 * set before SetAccountCode is called.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq.Dynamic;
using System.Linq;
using DaltaVio.Model;

namespace DaltaVio.ORM.Model
{
    public class GLSchemaRow : Tuple<Dict, GLAccount>
    {
        public GLSchemaRow(Dict kvp, GLAccount glaccount) : base(kvp, glaccount) { }
    }
    public class GLAccount : Tuple<string, string, string, string>
    {

        public GLAccount(string t1 = null, string t2 = null, string t3 = null, string t4 = null) : base(t1, t2, t3, t4) { }

        /// <summary>
        /// Merges x over this account: each non-null segment of x wins and each null segment keeps
        /// this one's. For example ("10",null,null,null) applied with (null,"20",null,null) gives
        /// ("10","20",null,null). A null x gives an unknown account, and once either side is
        /// unknown the result stays unknown. The same instance is returned when nothing changes.
        /// </summary>
        internal GLAccount Apply(GLAccount x)
        {
            if (x == null) return new GLAccountUnknown();
            if (x is GLAccountUnknown) return x;
            if (this is GLAccountUnknown) return this;

            string t1 = x.Item1 ?? Item1;
            string t2 = x.Item2 ?? Item2;
            string t3 = x.Item3 ?? Item3;
            string t4 = x.Item4 ?? Item4;
            if (t1 != Item1 || t2 != Item2 || t3 != Item3 || t4 != Item4)
            {
                return new GLAccount(t1, t2, t3, t4);
            }
            return this;
        }

        public override string ToString()
        {
            // Null segments print as zeros, so an empty GLAccount gives "00.00.00.0000" and
            // GLAccountUnknown gives "??.??.??.????".
            return String.Format("{0}.{1}.{2}.{3}", this.Item1 ?? "00", this.Item2 ?? "00", this.Item3 ?? "00", this.Item4 ?? "0000");
        }
    }

    public class GLAccountUnknown : GLAccount
    {
        public GLAccountUnknown()
          : base("??", "??", "??", "????")
        {

        }
    }



    internal class GeneralAccountsDataObject : ReportDataObject
    {
        int? _glNumber = null;

        public int? GLNumber
        {
            get { return _glNumber; }
            set { _glNumber = value; }
        }

        private int _invi_code;

        [ModelAttributes(Field = "invi_code")]
        public int RecordCode
        {
            get { return _invi_code; }
            set { _invi_code = value; }
        }

        private decimal? _Debit;

        [ModelAttributes(Field = "Debit")]
        public decimal? GLDebit
        {
            get { return _Debit; }
            set { _Debit = value; }
        }

        private decimal? _Credit;

        [ModelAttributes(Field = "Credit")]
        public decimal? GLCredit
        {
            get { return _Credit; }
            set { _Credit = value; }
        }

        public DateTime? GLFullDatetime
        {
            get
            {
                // DateTime.MinValue is read as having no date and is exposed as null.
                if (FullDatetime != DateTime.MinValue)
                {
                    return FullDatetime;
                }
                return null;
            }
        }

        public string GLTransactionType01
        {
            get
            {
                // A null debit gives null, a non-zero debit gives "X" and a zero debit gives "P";
                // GLTransactionType02 maps the same cases to "0" and "1".
                return GLDebit == null ? null : (GLDebit != 0 || GLDebit == null ? "X" : "P");
            }
        }

        public string GLTransactionType02
        {
            get
            {
                return GLDebit == null ? null :
                    (GLDebit != 0 || GLDebit == null ? "0" : "1"); ;
            }
        }

        public decimal? GLAmount
        {
            get
            {
                // A lifted comparison with null is true, so a null debit returns null. A non-zero
                // debit is returned as is, and only a zero debit falls back to credit, e.g. debit
                // 0 and credit 50 give 50.
                return GLDebit != 0 || GLDebit == null ? GLDebit : GLCredit;
            }
        }

        private int _gl_paymenttype;

        [ModelAttributes(Field = "gl_paymenttype")]
        public int GLPaymentType
        {
            get { return _gl_paymenttype; }
            set { _gl_paymenttype = value; }
        }

        private int _gl_type;

        [ModelAttributes(Field = "gl_type")]
        public int GLRowType
        {
            get { return _gl_type; }
            set { _gl_type = value; }
        }

        private int _cntr_code;

        [ModelAttributes(Field = "cntr_code")]
        public int GLCountryCode
        {
            get { return _cntr_code; }
            set { _cntr_code = value; }
        }

        private bool _cntr_inEU;

        [ModelAttributes(Field = "cntr_inEU")]
        public bool GLCountryInEU
        {
            get { return _cntr_inEU; }
            set { _cntr_inEU = value; }
        }

        public Data.TerritoriesEnum GLTerritory
        {
            get
            {
                // Greece is checked first, so it wins over the EU flag; every other country is
                // split on GLCountryInEU.
                if (GLCountryCode == Program.data.COUNTRY_GREECE) return Data.TerritoriesEnum.GREECE;
                if (GLCountryInEU) return Data.TerritoriesEnum.InEU;
                return Data.TerritoriesEnum.OutsideEU;
            }
        }

        private int? _gl_paymentbank;

        [ModelAttributes(Field = "gl_paymentbank")]
        public int? GLPaymentBank
        {
            get { return _gl_paymentbank; }
            set { _gl_paymentbank = value; }
        }



        private string _gl_itemcode;

        [ModelAttributes(Field = "gl_itemcode")]
        public string GLItemCode
        {
            get { return _gl_itemcode; }
            set { _gl_itemcode = value; }
        }

        private int _gl_itemcategory;

        [ModelAttributes(Field = "gl_itemcategory")]
        public int GLItemCategory
        {
            get { return _gl_itemcategory; }
            set { _gl_itemcategory = value; }
        }

        private string _gl_itemcategory_desc;

        [ModelAttributes(Field = "gl_itemcategory_desc")]
        public string GLItemCategoryDesc
        {
            get { return _gl_itemcategory_desc; }
            set { _gl_itemcategory_desc = value; }
        }

        private string _gl_item_desc;

        [ModelAttributes(Field = "gl_item_desc")]
        public string GLItemDesc
        {
            get { return _gl_item_desc; }
            set { _gl_item_desc = value; }
        }

        public string GLGeneric01
        {
            get
            {
                // invi_type 0 gives an empty string. Payment type 1 with row type 10 or 11 gives
                // "98", and everything else gives "99".
                return invi_type == 0 ? "" : (GLPaymentType == 1 && (GLRowType == 10 || GLRowType == 11) ? "98" : "99");

            }
        }

        private decimal _gl_itemtax;

        [ModelAttributes(Field = "gl_itemtax")]
        public decimal gl_itemtax
        {
            get { return _gl_itemtax; }
            set { _gl_itemtax = value; }
        }

        public string GLItemTax
        {
            get
            {
                // The rate is scaled by 100 and printed with at least four digits, e.g. 0.24
                // becomes "0024".
                return (gl_itemtax * 100M).ToString("0000");
            }
        }

        public decimal GLItemTaxDec
        {
            get
            {
                return gl_itemtax;
            }
        }

        public int GLRetailType
        {
            get
            {
                return RetailTypeBookPivotInt;
            }
        }

        private string _glcode;


        public string GLCode
        {
            get { return _glcode; }
            set { _glcode = value; }
        }

        /// <summary>
        /// Read once for the type by reflection: its public properties, inherited ones included,
        /// which GetPropertyValue searches by name.
        /// </summary>
        static IList<System.Reflection.PropertyInfo> props = new List<System.Reflection.PropertyInfo>(typeof(GeneralAccountsDataObject).GetProperties());

        private dynamic GetPropertyValue(string name, bool tostring = false, int zeropad = 4)
        {
            // An unknown name leaves FirstOrDefault null, so GetValue throws.
            object value = props.FirstOrDefault(p => p.Name == name).GetValue(this, null); 
            // Only when tostring is set are non-null values turned into text left-padded with '0'
            // to zeropad, e.g. 7 becomes "0007". Otherwise the raw value, or null, is returned.
            return value != null && tostring ? value.ToString().PadLeft(zeropad, '0') : value;
        }


        public static Tuple<string, List<GLSchemaRow>> Schema { get; set; }

        internal static Dictionary<string, List<GLSchemaRow>> AllSchemas = null;
        public void SetAccountCode()
        {
            // With no schema loaded, MetaData.RestoreApp is called and GLCode keeps its previous
            // value.
            if (Schema == null)
            {
                MetaData.RestoreApp();
                return;
            }
            // Starts with all segments null, so any segment no matching entry fills prints as
            // zeros.
            GLAccount ret = new GLAccount();
            var schema = Schema.Item2;
            // Only entries whose conditions include a GLRowType equal to this row's type are
            // tried; a non-numeric value there makes int.Parse throw.
            foreach (var x in schema.Where(p => p.Item1.Any(k => k.Key == "GLRowType" && int.Parse(k.Value.ToString()) == this.GLRowType)))
            {
                bool isValid = true;
                foreach (var v in x.Item1)
                {
                    // A string condition containing "#" has every "#" removed and is run as a
                    // Dynamic LINQ filter on a one-element array holding this object. For example
                    // "#GLDebit > 0" becomes "GLDebit > 0", and the condition passes only if the
                    // object survives the filter.
                    if (v.Value is string && v.Value.ToString().Trim().Contains("#"))
                    {
                        // try filter expression
                        string exp = v.Value.ToString().Replace("#", "");
                        var fqu = new GeneralAccountsDataObject[] { this }.AsQueryable().Where(exp);
                        isValid = fqu.Any();
                        if (!isValid)
                        {
                            break;
                        }
                    }
                    else
                    {
                        var prop = GetPropertyValue(v.Key);
                        if (prop is Enum)
                        {
                            // Enum values are compared as their integer value, so a condition
                            // value of "2" matches the member whose value is 2.
                            prop = (int)prop;
                        }
                        // Other conditions compare the property's text with the condition value's
                        // text exactly; the first mismatch rejects the entry.
                        if (prop.ToString() != v.Value.ToString())
                        {
                            isValid = false;
                            break;

                        }
                    }
                }
                if (!isValid)
                {
                    continue;
                }
                // A template segment starting with "#" names a property whose value fills the
                // segment, padded to four digits. For example "#GLItemCategory" with category 12
                // gives "0012". Other segments, null included, are copied as they stand.
                GLAccount acc = new GLAccount(
                    x.Item2.Item1 != null && x.Item2.Item1.StartsWith("#") ? GetPropertyValue(x.Item2.Item1.Replace("#", ""), true) : x.Item2.Item1,
                    x.Item2.Item2 != null && x.Item2.Item2.StartsWith("#") ? GetPropertyValue(x.Item2.Item2.Replace("#", ""), true) : x.Item2.Item2,
                    x.Item2.Item3 != null && x.Item2.Item3.StartsWith("#") ? GetPropertyValue(x.Item2.Item3.Replace("#", ""), true) : x.Item2.Item3,
                    x.Item2.Item4 != null && x.Item2.Item4.StartsWith("#") ? GetPropertyValue(x.Item2.Item4.Replace("#", ""), true) : x.Item2.Item4
                    );
                // Entries are merged in list order, so a later matching entry overrides the
                // non-null segments set by earlier ones.
                ret = ret.Apply(acc);
            }
            GLCode = ret.ToString();
        }

        public string GLInvoiceName
        {
            get
            {
                return invi_type == 0 ? "" : Program.data.GetInvoiceShortName(invi_type);
            }
        }
        public string GLInvoice
        {
            get
            {
                // Trim drops the space when the name is empty, so invi_type 0 yields just
                // InvoiceCode.
                return (GLInvoiceName + " " + InvoiceCode).Trim();
            }
        }
        public string GLCustomer
        {
            get
            {
                return CustomerForInvoices;
            }
        }

        public GeneralAccountsDataObject() { }

        public GeneralAccountsDataObject(DataRow row) : base(row) { }

        public GeneralAccountsDataObject(Dict row) : base(row) { }

        public override void LoadChildren(bool ondemand) { }
    }
}
