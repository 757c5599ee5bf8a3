/*
 * Loads lookup and configuration rows from the database into memory and answers lookups and
 * display-text requests from that cache. Init fills the instance and static collections in a fixed
 * order: the connection, leaf flags, tax-rate rows, invoice types, voucher types and their
 * cancel/credit links, copies, code maps, voucher lists, flow steps, fields, item categories, the
 * internal customer and type names. The helper methods then read these collections, or run further
 * queries through the static Connection, to map codes and to build invoice and customer preview
 * strings. Several static members are shared by every instance and are overwritten each time Init
 * runs. UpdateOptionsObjects rebuilds Program.data from scratch.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraBars;
using System.Data.Common;
using DaltaVio;
using DaltaVio.Sql;
using DaltaVio.Model;
using static DaltaVio.Sql.Db;
using System.IO;

namespace DaltaVio
{
    public class Data
    {

        /// <summary>
        /// Keyed by fld_name. When two visible rows share a name, the first row read is kept.
        /// </summary>
        public Dictionary<string, object> Fields = new Dictionary<string,object>();

        public Dictionary<string, Dictionary<string, string>> Metadata = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// Keyed by (lval_code, mess_lang) and filled at the end of Init, so one voucher type can
        /// have one entry per language.
        /// </summary>
        public static Dictionary<System.Tuple<int, string>, string> VoucherTypeNames
        { get; set; }
        public Dictionary<string, string> HelpTips = new Dictionary<string, string>();
        /// <summary>
        /// Does nothing against a remote database. Otherwise it deletes whichever of the two local
        /// database files exist, and a missing file is skipped.
        /// </summary>
        public void RemoveAllData()
        {
            if (Conn.RemoteDB)
                return;
            if (System.IO.File.Exists(Program.app_data_dir + @"\DB.sdf"))
            {
                System.IO.File.Delete(Program.app_data_dir + @"\DB.sdf");

            }

            if (System.IO.File.Exists(Program.app_data_dir + @"\DB_INIT.sdf"))
            {
                System.IO.File.Delete(Program.app_data_dir + @"\DB_INIT.sdf");
            }
        }

        /// <summary>
        /// Set by Init and shared by every instance, so the most recent Init decides which
        /// connection the query helpers use.
        /// </summary>
        public static Conn Connection
        { get; set; }

        /// <summary>
        /// In the shown uses, the key is a voucher type's lval_code and the value is its vtyp_code.
        /// GetKeyFromValue does the reverse lookup, for example at 207.
        /// </summary>
        public UniqueValuesDictionary<int, int> LvalToVtyp = new UniqueValuesDictionary<int, int>();

        public Dictionary<ActivityEnum, List<int>> ItemCategories = new Dictionary<ActivityEnum, List<int>>();

        /// <summary>
        /// Maps each relative voucher type's lval_code to the lval_code of the type named in its
        /// vtyp_relative column.
        /// </summary>
        public Dictionary<int, int> RelativeVouchers = new Dictionary<int, int>();
        public List<Dict> AllRelativeVouchers = null;
        public UniqueValuesDictionary<int, string> FlowSteps = new UniqueValuesDictionary<int, string>();
        /// <summary>
        /// Stays -1 until Init looks up the STEP_INVOICES_FINAL flow step.
        /// </summary>
        public int FinalStep = -1;

        public List<Dict> NonRelativeVouchers = null;
        public List<Dict> AllVouchers = new List<Dict>();
        /// <summary>
        /// With onlyreset true, the collections keep their initial empty or null values and Init is
        /// not run.
        /// </summary>
        public Data(Conn connection = null, bool onlyreset = false)
        {
            if(!onlyreset)
                Init(connection);          
        }

        /// <summary>
        /// Reads from Connection when it is set and from Program.conn otherwise. Only the first row
        /// decides whether mess_lang exists. Keys are lowercased, and a string language is appended
        /// after a dash, so mess_name "Save" with mess_lang "EN" becomes "save-en", while a
        /// non-string language gives just "save". Existing keys are never overwritten unless
        /// removeall clears the dictionary first. Literal backslash-n sequences in descriptions
        /// become real newlines.
        /// </summary>
        public static void PopulateMessages(bool removeall = false)
        {
            Conn conn = null;
            if (Connection == null)
                conn = Program.conn;
            else
                conn = Connection;

            if (removeall)
                Messages = new Dictionary<string, string>();

            var messages = conn.SelectInitRecords("Messages", "");
            bool multilang = false;
            if (messages.Length > 0 && messages[0].ContainsKey("mess_lang"))
                multilang = true;

            foreach (var dict in messages)
            {
                string razor_name = null;
                if (multilang)
                {
                    razor_name = dict["mess_name"].ToString().ToLower() + ((dict["mess_lang"] is string) ? "-" + dict["mess_lang"].ToString().ToLower() : "");
                }
                else
                {
                    razor_name = dict["mess_name"].ToString().ToLower();
                }
                if (!Messages.ContainsKey(razor_name))
                    Messages.Add(razor_name, dict["mess_descr"].ToString().Replace("\\n", "\n"));
            }
        }


        public static UniqueValuesDictionary<VoucherCopiesEnum, int> VoucherCopies = new UniqueValuesDictionary<VoucherCopiesEnum, int>();
        public static Dictionary<int, string> Countries = new Dictionary<int, string>();



        public enum TerritoriesEnum { GREECE = 1, InEU = 2, OutsideEU = 3 };

        public int COUNTRY_GREECE = 1;

        /// <summary>
        /// Maps an lval_name to its lval_code for the two visible invoice type lists, which are
        /// merged into this one map.
        /// </summary>
        public UniqueValuesDictionary<string, int> Invoice_Types = new UniqueValuesDictionary<string, int>();

        /// <summary>
        /// Holds the raw voucher type rows. VoucherTypes wraps each row in a VoucherDetail through
        /// DBData.
        /// </summary>
        private List<Dict> VoucherTypesDict = new List<Dict>();
        public List<VoucherDetail> VoucherTypes = new List<VoucherDetail>();



        public List<DaltaVio.Model.FPA> FpaAll = new List<DaltaVio.Model.FPA>();

        /// <summary>
        /// Computed only when still null, so a second Init on the same instance reuses the first
        /// result.
        /// </summary>
        public Dictionary<int, bool> VoucherTypesIsLeaf = null;
                

        /// <summary>
        /// Maps a rate code to a two-element array: index 0 is fpa_value and index 1 is fla_rvalue.
        /// </summary>
        public Dictionary<int, decimal[]> FPA;


        /// <summary>
        /// This initializer runs a query with the connection string from Conn.GetCS_INIT() when the
        /// class is first used. Init later replaces the list with its own query.
        /// </summary>
        public static List<TaxAuthority> TaxAuthorities = Program.conn.ORMListObject<TaxAuthority>("taxa_visible = 1", null, Conn.GetCS_INIT()).ToList();

        public static Dictionary<string, string> Messages = new Dictionary<string, string>();

        public static Dictionary<string, string> ImageNames = new Dictionary<string, string>();


        /// <summary>
        /// The order of steps matters. Connection must be set before any query. VoucherTypes must
        /// be filled before the link pass and AllVouchersWithItems. LvalToVtyp must be filled
        /// before RelativeVouchers is built, and before GetRelativeVouchersOf and
        /// GetCopiesFromInvoiceType are called.
        /// </summary>
        public void Init(Conn connection = null)
        {

            if (connection == null)
                Connection = Program.conn;
            else
                Connection = connection;

            if (VoucherTypesIsLeaf == null)
            {
                VoucherTypesIsLeaf = SetVoucherTypesIsLeaf();
            }

            // Reads through a new Conn instead of Connection. Rows are ordered with enabled
            // entries first and then by falling rate, and that order decides which row Find and
            // FirstOrDefault return in the rate helpers.
            var conn = new Conn();
            FpaAll = conn.ORMListObject<DaltaVio.Model.FPA>("fpa_visible = 1 or fpa_visible = 0", null, null).OrderByDescending(p => p.fpa_enabled).ThenByDescending(p => p.fpa_value).ToList();

            FPA = new Dictionary<int, decimal[]>();
            FPA = FpaAll.ToDictionary(p => p.Code, p => new decimal[] { p.fpa_value, p.fla_rvalue });
            var fpatypes = new List<Dict>(Connection.QueryScriptList(@"select lval_name as fpa_type, mess_descr from [messages]
join [listofvalues] on lval_typename ='taxpercentage' and lval_visible = 1
where mess_name = lval_name"));

            TaxAuthorities = Program.conn.ORMListObject<DaltaVio.Model.TaxAuthority>("taxa_visible = 1", null, null, true).ToList();

            foreach (var iprow in Connection.QueryScriptList("select lval_code, lval_name from [ListOfValues] where lval_visible = 1 and (lval_typename = 'invoicetype_expenses' or lval_typename = 'invoicetype')"))
            {
                Invoice_Types.Add(iprow["lval_name"].ToString(), (int)iprow["lval_code"]);
            }

            // Any row whose vtyp_visible is not -1 is included, and every row gets its own
            // VoucherDetail.
            VoucherTypesDict.AddRange(Connection.SelectLocalRecords("VoucherTypes", "vtyp_visible <> -1", new Dict()));
            foreach (var row in VoucherTypesDict)
            {
                VoucherDetail d = new VoucherDetail();

                d.DBData = row;
                VoucherTypes.Add(d);
            }

            

            // Resolves each type's links by matching vtyp_code. For vtyp_relative, the code checks
            // which column of the related type points back. For example, if type 10 has
            // vtyp_relative 5 and type 5 has vtyp_cancel_voucher 10, then type 10's
            // IsCancelVoucherOf is type 5. If type 5 points back through vtyp_credit_voucher
            // instead, type 10's IsCreditVoucherOf is set.
            foreach (VoucherDetail vd in VoucherTypes)
            {
                if (vd.DBData["vtyp_cancel_voucher"] != DBNull.Value)
                {
                    vd.HasCancelVoucher = VoucherTypes.Find(p => p.DBData["vtyp_code"].Equals(vd.DBData["vtyp_cancel_voucher"]));
                }

                if (vd.DBData["vtyp_credit_voucher"] != DBNull.Value)
                {
                    vd.HasCreditVoucher = VoucherTypes.Find(p => p.DBData["vtyp_code"].Equals(vd.DBData["vtyp_credit_voucher"]));
                }

                if (vd.DBData["vtyp_relative"] != DBNull.Value)
                {
                    var temp = VoucherTypes.Find(p => p.DBData["vtyp_code"].Equals(vd.DBData["vtyp_relative"]));

                    if (temp.DBData["vtyp_cancel_voucher"].Equals(vd.DBData["vtyp_code"]))
                        vd.IsCancelVoucherOf = temp;
                    else if (temp.DBData["vtyp_credit_voucher"].Equals(vd.DBData["vtyp_code"]))
                        vd.IsCreditVoucherOf = temp;
                }
            }

            AllVouchersWithItems = VoucherTypes.FindAll(p => p.MainGrid == VoucherGrids.Items);

            VoucherCopies = new UniqueValuesDictionary<VoucherCopiesEnum, int>();
            // Rows arrive in lval_order. Each lval_name is parsed case-insensitively and must name
            // a VoucherCopiesEnum member, or Enum.Parse throws.
            var copies = Connection.QueryScriptList("select lval_code, lval_name from [ListOfValues] where lval_visible = 1 and lval_typename = 'invoicecopy' order by lval_order");
            foreach (var invcopyrow in copies)
            {
                VoucherCopies.Add((VoucherCopiesEnum)Enum.Parse(typeof(VoucherCopiesEnum), invcopyrow["lval_name"].ToString(), true), (int)invcopyrow["lval_code"]);
            }

            foreach (var item in Connection.GetLookUp("VoucherTypes", "vtyp_code", "lval_code", "vtyp_visible <> -1"))
            {
                LvalToVtyp.Add((int)item.Value, item.Key);
            }

            AllRelativeVouchers = new List<Dict>(this.GetAllRelativeVouchers());

            // Dictionary.Add throws if two relative voucher rows share an lval_code.
            foreach (Dict vrow in AllRelativeVouchers)
            {
                RelativeVouchers.Add((int)vrow["lval_code"], LvalToVtyp.GetKeyFromValue((int)vrow["vtyp_relative"]));
            }

            NonRelativeVouchers = new List<Dict>(this.GetNonRelativeVouchers());

            // Relative types come first and non-relative types after them, and each group is
            // already sorted by vtyp_order descending.
            AllVouchers.AddRange(AllRelativeVouchers);
            AllVouchers.AddRange(NonRelativeVouchers);

            foreach (var item in Connection.GetLookUp("Flowsteps", "flst_code", "flst_name", "flst_visible = 1"))
            {
                FlowSteps.Add(item.Key, item.Value.ToString());
            }

            FinalStep = FlowSteps.GetKeyFromValue("STEP_INVOICES_FINAL");


            foreach (var frow in Connection.SelectLocalRecords("Fields", "fld_visible = 1"))
            {
                if (!Fields.ContainsKey(frow["fld_name"].ToString()))
                    Fields.Add(frow["fld_name"].ToString(), frow);
            }

            // Rows with icat_category 0 are the top-level categories. The rows whose icat_desc is
            // exactly "sales" and "purchases" give the parent codes, and both must exist because
            // Find's result is indexed directly. Their icat_category 1 children fill the two
            // lists.
            List<Dict> itemcategories = new List<Dict>(Connection.SelectLocalRecords("ItemCategories", "icat_category = 0"));
            ItemCategories.Add(ActivityEnum.Sales, new List<int>());
            ItemCategories.Add(ActivityEnum.Purchases, new List<int>());

            foreach (var irow in Connection.SelectLocalRecords("ItemCategories", "icat_category = 1 and icat_code_parent = " + itemcategories.Find(p => p["icat_desc"].ToString() == "sales")["icat_code"].ToString(), new Dict()))
            {
                ItemCategories[ActivityEnum.Sales].Add(int.Parse(irow["icat_code"].ToString()));
            }

            foreach (var irow in Connection.SelectLocalRecords("ItemCategories", "icat_category = 1 and icat_code_parent = " + itemcategories.Find(p => p["icat_desc"].ToString() == "purchases")["icat_code"].ToString(), new Dict()))
            {
                ItemCategories[ActivityEnum.Purchases].Add(int.Parse(irow["icat_code"].ToString()));
            }
                        
            SetInternalCustomer();

            // The description falls back to the list value's name when no message matches. Because
            // the Messages join can return one row per language, there may be several keys per
            // type. ToDictionary throws on a repeated key.
            VoucherTypeNames = Connection.QueryScriptList(
    @"select vt.lval_code,  
   CASE 
      WHEN M.mess_descr is null THEN L.lval_name
      WHEN M.mess_descr is not null THEN M.mess_descr
   END as descr, M.mess_lang 
 from  [vouchertypes] as vt
join [ListOfValues] as L on L.lval_code = vt.lval_code
left join [Messages] as M on M.mess_name = lval_name
where vt.vtyp_visible <> -1").Select(t => new KeyValuePair<Tuple<int, string>, string>(new Tuple<int, string>((int)t["lval_code"], t["mess_lang"].ToString()), t["descr"].ToString())).ToDictionary(t => t.Key, t => t.Value);
           
        }

        /// <summary>
        /// Self-join: a menu type, meaning one whose vtyp_metadata contains "inmenu", is a leaf
        /// when no visible type names it in vtyp_lval_code_parent. A type with two children
        /// produces two rows with isleaf 0, and distinct collapses them into one, giving false.
        /// </summary>
        public static Dictionary<int, bool> SetVoucherTypesIsLeaf()
        {
            return Program.conn.QueryScriptList(@"select distinct v.vtyp_code, case  when v3.vtyp_code is null then 1 else 0 end as isleaf
 from [VoucherTypes] as V
			left join [VoucherTypes] as V3 on V3.vtyp_lval_code_parent = v.vtyp_code and V3.vtyp_visible <> -1
where V.vtyp_visible <> -1 and V.vtyp_metadata like '%inmenu%'").Select(t => new KeyValuePair<int, bool>((int)t["vtyp_code"], (int)t["isleaf"] == 1)).ToDictionary(p => p.Key, p => p.Value);
        }

        /// <summary>
        /// Maps a C# null to DBNull.Value and returns any other value unchanged.
        /// </summary>
        public object CheckNull(object o)
        {
            return o == null ? DBNull.Value : o;
        }


        /// <summary>
        /// Returns -1 for an unknown code. When reduced is true it returns fla_rvalue, otherwise
        /// fpa_value.
        /// </summary>
        public decimal GetFpaValue(int fpa_code, bool reduced)
        {
            var fpa = FpaAll.FirstOrDefault(p => p.Code == fpa_code);

            if (fpa == null)
                return -1;


            if (!reduced)
                return fpa.fpa_value;
            else
                return fpa.fla_rvalue;


        }

        public VoucherDetail GetVoucherDetail(int lval_code)
        {
            return VoucherTypes.Find(p => p.DBData["lval_code"].ToString() == lval_code.ToString());
        }

        /// <summary>
        /// Reduced values are checked first, so a value that is one row's fpa_value and another
        /// row's fla_rvalue counts as reduced. A value matching neither column throws.
        /// </summary>
        public bool IsFpaReduced(decimal value)
        {
            if (FpaAll.Exists(p => p.fla_rvalue == value))
                return true;
            else if (FpaAll.Exists(p => p.fpa_value == value))
                return false;

            throw new Exception("FPA value: " + value + " doesn't exist.");
        }

        /// <summary>
        /// A null reduced is resolved through IsFpaReduced. Find returns the first match in FpaAll
        /// order. With an explicit flag and no matching row, Find returns null and reading Code
        /// throws.
        /// </summary>
        public int GetFpaCode(decimal value, bool? reduced)
        {
            if (reduced == null)
                reduced = IsFpaReduced(value);

            if ((bool)reduced)
                return FpaAll.Find(p => p.fla_rvalue == value).Code;
            else
                return FpaAll.Find(p => p.fpa_value == value).Code;
        }

        public Dict[] GetRelativeVouchersOf(int lval_code)
        {
            // Takes an lval_code and converts it to vtyp_code through LvalToVtyp, because
            // vtyp_relative holds vtyp_code values.
            return Connection.SelectLocalRecords("VoucherTypes", "vtyp_relative = @vtyp_relative and vtyp_visible <> -1", new Dict() { { "@vtyp_relative", LvalToVtyp[lval_code] } });
        }

        public Dict[] GetAllRelativeVouchers()
        {
            // Requires vtyp_visible = 1, which is stricter than the vtyp_visible <> -1 filter used
            // by the other voucher queries here.
            return Connection.SelectLocalRecords("VoucherTypes", "vtyp_relative IS NOT NULL and vtyp_visible = 1 order by vtyp_order desc", new Dict());
        }

        public Dict[] GetNonRelativeVouchers()
        {
            // The Messages join keeps only rows with a null language, so each type gets at most
            // one language-neutral message for its parent code.
            return Connection.QueryScriptList(@"select V.*, M.* from [VoucherTypes] as V
                  left join [Messages] as M on M.mess_code = V.vtyp_lval_code_parent and M.mess_lang is null
                  where 
                  vtyp_relative IS NULL and vtyp_metadata like '%inmenu%' and vtyp_visible <> -1
                  order by vtyp_order desc");
        }

        /// <summary>
        /// The union combines three sets: copies defined on a type; copies defined on types whose
        /// vtyp_cancel_voucher is set, reported under the cancel voucher's code; and the same for
        /// vtyp_credit_voucher. When invitype is null, every type filter is left out and all
        /// visible copies are returned. Otherwise the lval_code is converted to vtyp_code, and
        /// union drops duplicate rows.
        /// </summary>
        public Dict[] GetCopiesFromInvoiceType(int? invitype)
        {
            string sql = @"select distinct V.vcop_code, VT.vtyp_code, L.lval_code, L.lval_name, L.lval_order from [voucherCopies] as V
join [ListOfValues] as L on L.lval_code = V.lval_code and L.lval_visible = 1
join [voucherTypes] as VT on VT.vtyp_code = V.vtyp_code  
where vcop_visible = 1 " + (invitype != null ? "and VT.vtyp_code = @vtyp_code " : "") +
 "union\n" +
@"select distinct V2.vcop_code, VT2.vtyp_cancel_voucher as vtyp_code, L2.lval_code, L2.lval_name, L2.lval_order from [voucherCopies] as V2
join [ListOfValues] as L2 on L2.lval_code = V2.lval_code and L2.lval_visible = 1
join [voucherTypes] as VT2 on VT2.vtyp_code = V2.vtyp_code and VT2.vtyp_cancel_voucher is not NULL 
where vcop_visible = 1 " + (invitype != null ? "and VT2.vtyp_cancel_voucher = @vtyp_code " : "") +
 "union\n" +
@"select distinct V3.vcop_code, VT3.vtyp_credit_voucher as vtyp_code, L3.lval_code, L3.lval_name, L3.lval_order from [voucherCopies] as V3
join [ListOfValues] as L3 on L3.lval_code = V3.lval_code and L3.lval_visible = 1
join [voucherTypes] as VT3 on VT3.vtyp_code = V3.vtyp_code and VT3.vtyp_credit_voucher is not NULL 
where vcop_visible = 1 " + (invitype != null ? "and VT3.vtyp_credit_voucher = @vtyp_code " : "");

            return Connection.QueryScriptList(sql, new List<DbParameter> {
                Db.DbParameter("@vtyp_code", invitype == null ? null : (object)LvalToVtyp[(int)invitype]),
            }.ToArray());
        }

        public Dict[] GetRelativeItemsForInvoiceType(int invitype)
        {
            // Filters by lval_code directly, so invitype is not converted through LvalToVtyp here.
            return Connection.QueryScriptList("select item_code, itit_insert from [InvoiceTypeItems] where lval_code = @lval_code and itit_visible = 1",
                Db.DbParameter("@lval_code", invitype));
        }

        public List<VoucherDetail> AllVouchersWithItems { get; set; }

        public string GetNextInvoiceCode(string value, VoucherDetail invoice_type, bool use_nostart)
        {

            // Formatting {1} with the text "{0}" leaves a {0} placeholder in the LIKE pattern of
            // the query that is passed on. Codes are left-padded with zeros to 12 characters so
            // that the text sort follows the numbers: "99" becomes "000000000099" and sorts below
            // "000000000100". Only non-manual, visible invoices of this type at the final flow
            // step are considered.
            var max_invicode = Conn.CalculateNextEnty(value, string.Format(@"select top (1) rtrim(invi_intcode) as invi_intcode, (replicate('0',12-len(invi_intcode)) + rtrim(invi_intcode)) as paddedcode from [invoices]
                    where invi_manual = 0 and invi_visible = 1 and flst_code = {2} and invi_type = {0} and rtrim(invi_intcode) like '{1}%'
                    order by paddedcode desc", invoice_type.DBData["vtyp_code"].ToString(), "{0}", Program.data.FlowSteps.GetKeyFromValue("STEP_INVOICES_FINAL")), "invi_intcode");

            // The starting value is taken from the voucher this type cancels, else from the
            // voucher it credits, else from the type itself, and only when the stored vtyp_nostart
            // is a string.
            string invoice_type_char = "";
            if (invoice_type.IsCancelVoucherOf != null && invoice_type.IsCancelVoucherOf.DBData["vtyp_nostart"] is string)
                invoice_type_char = (string)invoice_type.IsCancelVoucherOf.DBData["vtyp_nostart"];
            else if(invoice_type.IsCreditVoucherOf != null && invoice_type.IsCreditVoucherOf.DBData["vtyp_nostart"] is string)
                invoice_type_char = (string)invoice_type.IsCreditVoucherOf.DBData["vtyp_nostart"];
            else if (invoice_type.DBData["vtyp_nostart"] is string)
                invoice_type_char = (string)invoice_type.DBData["vtyp_nostart"];



            // Both values are zero-padded to the same length before the comparison. With a start
            // of "500" and a computed "42", the comparison is "500" against "042", which is not
            // below, so "500" is returned. A computed "501" wins over "500".
            if (use_nostart && invoice_type_char != null)
            {

                int maxlen = Math.Max(invoice_type_char.Length, max_invicode.Length);
                var lhs = invoice_type_char.PadLeft(maxlen, '0');
                var rhs = max_invicode.PadLeft(maxlen, '0');

                int ret = lhs.CompareTo(rhs);
                if (ret >= 0)
                {
                    return invoice_type_char;
                }
            }


            return max_invicode;
        }

        public int? GetDOYFromDOYCode(object doycode)
        {
            // Compares the trimmed text of doycode with IntCode, and returns null when no tax
            // authority matches.
            var ta = TaxAuthorities.FirstOrDefault(p => p.IntCode == doycode.ToString().Trim());
            if (ta == null)
                return null;
            else
                return ta.Code;
        }
        public static object GetDOYFullNameFromRow(TaxAuthority ta)
        {
            return ta.IntCode + " - " + ta.Name;
        }

        public static Individual InternalCustomer
        { get;  set; }

        private void SetInternalCustomer()
        {
            // Wraps the customer row flagged cust_internal = 1 and stores it in the static
            // property shared by all instances.
            InternalCustomer = new Individual(
                        Program.conn.SelectLocalRecord("Customers", "cust_internal = 1", new List<DbParameter>().ToArray())
                    , null);
        }
            

        public string GetDOYFullNameFromTaxaCode(int taxa_code)
        {
            // First throws when no loaded tax authority has this code.
            return GetDOYFullNameFromRow(TaxAuthorities.First(p => p.Code == taxa_code)).ToString();
        }


        public string GetInvoicePreview(Dict row)
        {
            // Shows three label and value lines. The type label is found by reverse lookup of
            // invi_type in Invoice_Types and is passed through MetaData.S.
            return string.Format("{0}: {1},\n{2}:{3},\n{4}: {5}", 
                Resource1.invi_type, 
                MetaData.S(Program.data.Invoice_Types.GetKeyFromValue((int)row["invi_type"]), null), 
                Resource1.invi_intcode,
                row["invi_intcode"],
                Resource1.invi_date,
                row["invi_date"]);
        }

        public string GetInvoiceShortName(int invi_type)
        {
            string invoiceshortname = "";
            var vd = Program.data.GetVoucherDetail(invi_type);

            // A cancel voucher is checked before a credit voucher. Either one takes the short name
            // of the voucher it refers to, with the cancel or credit prefix added.
            var retref = vd.IsCancelVoucherOf ?? vd.IsCreditVoucherOf;

            int srcname = 0;

            if (retref != null)
            {
                srcname = (int)retref.DBData["vtyp_code"];
            }
            else
                srcname = invi_type;

            // The name key is the type's list value name with "Short" appended, and the result is
            // uppercased at the end.
            invoiceshortname = MetaData.S(Program.data.Invoice_Types.GetKeyFromValue(srcname) + "Short", null);

            if (retref != null)
                invoiceshortname = (vd.IsCancelVoucherOf != null ? Resource1.ShortCancel : Resource1.ShortCredit) + " " + invoiceshortname;

            return invoiceshortname.ToUpper();
        }

        public string GetInvoiceShortPreview(Dict row, bool useasfilename = false)
        {
            // Rows whose invi_type is not a boxed int give an empty string.
            if (!(row["invi_type"] is int))
                return "";

            var vd = Program.data.GetVoucherDetail((int)row["invi_type"]);

            string type = GetInvoiceShortName((int)row["invi_type"]);

            // Display form is type, code, then the date after a comma. File-name form puts the
            // date first with an underscore and then the type and code run together.
            string format = useasfilename ? "{2}{0}{1}" : "{0}, {1}{2}";   


            // The date uses dd/MM/yyyy for display and yyyy-MM-dd for file names, with time added
            // when the voucher type includes time. Without an invi_date key, the date, its
            // separator and the underscore are all left out.
            return string.Format(format, 
                type, row["invi_intcode"], (!row.ContainsKey("invi_date") ? "" : (!vd.IncludesTime ? (!useasfilename ? ", " : "") + ((DateTime)row["invi_date"]).ToString(useasfilename ? "yyyy-MM-dd" : "dd/MM/yyyy") : (!useasfilename ? ", " : "") + ((DateTime)row["invi_date"]).ToString(useasfilename ? "yyyy-MM-dd HH:mm:ss" : "dd/MM/yyyy HH:mm:ss")) + (useasfilename ? "_" : ""))
                );
        }

        public string GetCustomerCompanyOrName(Dict row)
        {
            // Any value whose text is not "0" gives first and last name. Text equal to "0" gives
            // the company name.
            if (row["cust_isindividual"].ToString() != 0.ToString())
            {
                return row["cust_firstname"] + " " + row["cust_lastname"];
            }
            else
            {
                return row["cust_name"].ToString();
            }
        }

        public string GetCustomerPreviewFromInvoiceRow( System.Data.DataRowView drv)
        {
            // A null view gives an empty string. The invoice's customer columns are copied under
            // the cust_* keys that GetCustomerCompanyOrName reads.
            if (drv == null)
                return "";
            Dict dict = new Dict();

            dict.Add("cust_isindividual", drv.Row["invi_cust_isindividual"]);
            dict.Add("cust_firstname", drv["invi_cust_firstname"]);
            dict.Add("cust_lastname", drv["invi_cust_lastname"]);
            dict.Add("cust_name", drv["invi_cust_name"]);

            return GetCustomerCompanyOrName(dict);
        }

        public string GetCustomerPreviewFromCustomerRow(System.Data.DataRowView drv)
        {
            Dict dict = new Dict();

            dict.Add("cust_isindividual", drv.Row["cust_isindividual"]);
            dict.Add("cust_firstname", drv["cust_firstname"]);
            dict.Add("cust_lastname", drv["cust_lastname"]);
            dict.Add("cust_name", drv["cust_name"]);

            return GetCustomerCompanyOrName(dict);
        }

        public string GetCustomerPreview(Dict row)
        {
            // Produces the customer's internal code, a colon and the name chosen by
            // GetCustomerCompanyOrName.
            return string.Format("{0}: {1}", row["cust_intcode"], GetCustomerCompanyOrName(row));
        }

        

        internal static void UpdateOptionsObjects()
        {
            // The new Data runs Init with Program.conn, which also resets the static Connection
            // and the other shared members before the options row is reloaded.
            Program.data = new Data();
            Program.options = Program.conn.ORMObject<DaltaVio.Model.Options>("cust_code is not null");
        }


        
    }



}
