/*
 * Loads reference data from the database when a Data instance is built, caches it in fields, and
 * answers lookups against those caches. The constructor calls Init, which fills several caches in
 * order: countries with their translations, VAT rates, tax authorities, banks, voucher-type code
 * maps, relative vouchers, flow steps, fields, item categories, the internal customer and
 * voucher-type names. Several caches are static, so each new instance replaces what an earlier
 * instance loaded. The lookup methods depend on Init having run first: the VAT helpers read
 * _FpaAll and Countries, and the voucher helpers translate codes through LvalToVtyp and query the
 * shared Connection.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.Connectivity;
using tornevo.Core.ORM.Enums;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.External;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.PersistentData;
using System;
using System.Collections.Generic;
using System.Linq;
using alneria.Connectivity;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.NetworkInformation;
using System.Data.Common;
using System.Data;

#nullable enable

namespace tornevo.Core
{
    /// <summary>
    /// VAT rate categories (FPA.RateCategory). The normal category (0) holds the rates that apply
    /// to every country, among them the zero rate.
    /// </summary>
    public static class FPAcat
    {
        /// <summary>
        /// Category value that GetFPAForCountry and GetFpa treat as applying to every country.
        /// </summary>
        public const int FPA_NORMAL = 0;
    }

    /// <summary>
    /// Holds cached reference data, plus helpers that resolve VAT rates, voucher relations and
    /// customer display names from it.
    /// </summary>
    public class Data {
        /// <summary>
        /// Stays null until Init loads every bank row.
        /// </summary>
        public List<Bank>?                  Banks;
        /// <summary>
        /// Deletes the local database files so they can be recreated; it does nothing when the
        /// connection is to a remote database.
        /// </summary>
        public async Task                   RemoveAllData()
        {
            if (alneria.Connectivity.ConnBase.RemoteDB)
                return;

            if (File.Exists(Path.Combine(Configuration.app_data_dir!, Configuration.conn_singlefile!.DBFilename)))
            {
                // The backup is awaited before the delete so that the file still exists to be
                // copied; the INIT file below is deleted without a backup.
                await Deployment.MakeDBFileBackup();
                File.Delete(Path.Combine(Configuration.app_data_dir!, Configuration.conn_singlefile.DBFilename));
            }
            if (File.Exists(Path.Combine(Configuration.app_data_dir!, Configuration.conn_singlefile!.DB_INITFilename)))
                File.Delete(Path.Combine(Configuration.app_data_dir!, Configuration.conn_singlefile.DB_INITFilename));
        }
        /// <summary>
        /// Returns the rates of the normal category together with the rates whose country matches;
        /// a null country on either side counts as Greece, so GetFPAForCountry(null) also matches
        /// rows with no country. The order of _FpaAll is kept. If nothing matches, the Greek list
        /// is returned instead.
        /// </summary>
        public List<FPA>                    GetFPAForCountry(int? cntr_code)
        {
            var res                     = from fpa in _FpaAll
                                          where fpa.RateCategory == FPAcat.FPA_NORMAL || (fpa.CountryCode ?? CountryBase.Greece) == (cntr_code ?? CountryBase.Greece)
                                          select fpa;
            if (!res.Any())
                return GetFPAForCountry(CountryBase.Greece);
            return res.ToList();
        }
        /// <summary>
        /// Maps each rate code to a pair {RateValue, ReducedRateValue}; ToDictionary throws if two
        /// rates share a code.
        /// </summary>
        public Dictionary<int, decimal[]>   GetFPAForCountry_Dict(int? cntr_code) => GetFPAForCountry(cntr_code).ToDictionary(p => p.Code, p => new decimal[] { p.RateValue, p.ReducedRateValue });
        /// <summary>
        /// Lazily caches Greece in a static field; if the lookup returns null, the next call tries
        /// again.
        /// </summary>
        public static Country?              GetGreece()
        {
            if (Data.countryGreece == null)
                Data.countryGreece = Data.GetCountry(CountryType.GR);
            return Data.countryGreece;
        }
        /// <summary>
        /// Returns null when Country.GetCountryCode has no code for the type; otherwise it searches
        /// the loaded Countries.
        /// </summary>
        public static Country?              GetCountry(CountryType countryType)
        {
            int _cntrCode;
            var cntrCode                = Country.GetCountryCode(countryType);
            if (cntrCode.HasValue)
            {
                _cntrCode               = cntrCode.Value;
                return GetCountry(_cntrCode);
            }
            return null;
        }
        /// <summary>
        /// A code of null or 0 gives null. Countries is static and stays empty until some instance
        /// has run Init.
        /// </summary>
        public static Country?              GetCountry(int? cntr_code = 1) 
            => ((cntr_code ?? 0) == 0) ? default 
            : Countries.FirstOrDefault(p => p.Code == (cntr_code ?? CountryBase.Greece));
        
        /// <summary>
        /// Static, so the connection from the most recently initialised instance is used by every
        /// instance's query helpers.
        /// </summary>
        private static ConnBase?            Connection { get; set; }
        /// <summary>
        /// Sorted by LoadFPA with enabled rates first, then by rate in descending order.
        /// </summary>
        public List<FPA>                    _FpaAll = new List<FPA>();
        /// <summary>
        /// Null on every new instance, so Init always rebuilds it from Configuration.conn, whatever
        /// connection was passed in.
        /// </summary>
        public Dictionary<int, bool>?       VoucherTypesIsLeaf = null;
        public Dictionary<string, object>   Fields    = new Dictionary<string, object>();
        public Dictionary<string, string>   HelpTips  = new Dictionary<string, string>();
        public Dictionary<string, Dictionary<string, string>>   Metadata  = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// Maps lval_code to vtyp_code; GetKeyFromValue gives the reverse lookup, from vtyp_code
        /// back to lval_code.
        /// </summary>
        public UniqueValuesDictionary<int, int> LvalToVtyp = new UniqueValuesDictionary<int, int>();

        public Dictionary<ActivityEnum, List<int>> ItemCategories = new Dictionary<ActivityEnum, List<int>>();
        public static Dictionary<Tuple<int, string>, string>? VoucherTypeNames { get; set; }
        /// <summary>
        /// Maps the lval_code of a derivable voucher type to the lval_code of the type it derives
        /// from.
        /// </summary>
        public Dictionary<int, int> RelativeVouchers = new Dictionary<int, int>();
        public List<Dict>? AllRelativeVouchers = null;
        public UniqueValuesDictionary<int, string> FlowSteps = new UniqueValuesDictionary<int, string>();
        public static UniqueValuesDictionary<VoucherCopiesEnum, int> VoucherCopies = new UniqueValuesDictionary<VoucherCopiesEnum, int>();
        /// <summary>
        /// Stays -1 until Init finds the flow step named STEP_INVOICES_FINAL.
        /// </summary>
        public int FinalStep = -1;

        private static Country? countryGreece = null;
        public static List<Country>             Countries       = new List<Country> ();
        /// <summary>
        /// This initialiser queries the INIT connection string when the class is first used; Init
        /// later replaces the list with a query on the main connection.
        /// </summary>
        public static List<TaxAuthority>        TaxAuthorities  = Configuration.conn.ORMListObject<TaxAuthority>("taxa_visible = 1", cstring: Configuration.conn.GetCS_INIT()).ToList();

        public static Dictionary<string, string>ImageNames = new Dictionary<string, string>();

        /// <summary>
        /// With onlyreset set, nothing is loaded and every field keeps its initial value.
        /// </summary>
        public Data (ConnBase? connection = null, bool onlyreset = false, bool downloadFiles = true)
        {
            if (!onlyreset) Init(connection: connection, downloadFiles: downloadFiles);
        }

        private void Init(ConnBase? connection = null, bool downloadFiles = true)
        {
            try
            {
                // The passed connection is used when given; otherwise the configured connection is
                // used.
                if (connection == null)
                    Connection                              = Configuration.conn;
                else
                    Connection                              = connection;

                if (VoucherTypesIsLeaf == null)
                {
                    VoucherTypesIsLeaf                      = SetVoucherTypesIsLeaf();
                }
                // Prefers the connection just chosen and creates a new one only if both are null.
                var conn                    = Connection ?? Configuration.ConnCreate();
                // Countries with no ISO 3166-2 code are left out, and the rest are sorted by code.
                Countries                                   = (from x in conn.ORMListObject<Country>()
                                                               where x.ISO3166_2 != null
                                                               orderby x.Code
                                                               select x).ToList();
                // Translation keys take the form "country_" plus the lower-cased country name, so
                // "country_greece" attaches to a country named "Greece". Each value is stored
                // under the culture that matches the loop's language.
                if (CommonLists.Messages != null)
                {
                    Dictionary<LangEnum, Dictionary<string, string>> translations = new Dictionary<LangEnum, Dictionary<string, string>>();
                    foreach (var lang in new LangEnum[] { LangEnum.el, LangEnum.en })
                    {
                        translations.Add(lang, TranslateUtils.TryGetTranslations("country_", LangEnum.el, MatchOp.Contains));
                        foreach (var kvp in translations[lang])
                        {
                            var found = Countries.FirstOrDefault(x => kvp.Key == "country_" + x.Name.ToLower());
                            if (found == null) continue;
                            if (found.TranslatedText == null) found.TranslatedText = new Dictionary<CultureNamesEnum, string>();
                            found.TranslatedText[lang.ToCultureNames()] = kvp.Value;
                        }
                    }
                }
                LoadFPA(conn);

                TaxAuthorities                              = (from ta in Configuration.conn.ORMListObject<TaxAuthority>("taxa_visible = 1", null, null, null, true)
                                                               select ta).ToList();
                Banks                                       = Configuration.conn.ORMListObject<Bank>("", null, null, null, true).ToList();
                // Keeps the voucher details of types whose main grid shows items.
                AllVouchersWithItems = tornevo.Core.PersistentData.ObjectLists.VoucherTypes.Where(p => p.MainGrid == VoucherGrids.Items).Select(x => x.VoucherDetail).ToList();
                // The static dictionary starts empty again, so entries loaded by an earlier
                // instance are not added a second time.
                VoucherCopies = new UniqueValuesDictionary<VoucherCopiesEnum, int>();
                var cc = Connection.QueryScriptList("select lval_code, lval_name from [ListOfValues] where lval_visible = 1 and lval_typename = 'invoicecopy' order by lval_order");
                // lval_name is parsed into VoucherCopiesEnum without regard to case; a name with
                // no matching member makes Enum.Parse throw, and the catch below logs it and
                // rethrows.
                foreach (var c in cc)
                    VoucherCopies.Add((VoucherCopiesEnum)Enum.Parse(typeof(VoucherCopiesEnum), c["lval_name"].ToString()!, ignoreCase: true), (c["lval_code"])!.EnsureCast<int>());
                // The lookup returns vtyp_code to lval_code, so each pair is added inverted, keyed
                // by lval_code.
                foreach (var kvp in (Dictionary<int, object>)Connection.GetLookUp("VoucherTypes", "vtyp_code", "lval_code", "vtyp_visible <> -1", null, null))
                    LvalToVtyp.Add((int)kvp.Value, kvp.Key);

                // This must follow the LvalToVtyp load, because vtyp_relative holds a vtyp_code
                // that is turned back into an lval_code. Example: if lval 10 has vtyp_relative 5
                // and vtyp 5 has lval 7, then RelativeVouchers[10] = 7.
                AllRelativeVouchers = new List<Dict>(GetAllRelativeVouchers());
                foreach (var voucher in AllRelativeVouchers)
                    RelativeVouchers.Add((int)voucher["lval_code"], LvalToVtyp.GetKeyFromValue((int)voucher["vtyp_relative"]));

                foreach (var steps in (Dictionary<int, object>)Connection.GetLookUp("Flowsteps", "flst_code", "flst_name", "flst_visible = 1", null, null))
                    FlowSteps.Add(steps.Key, steps.Value!.ToString()!);

                // The result depends on FlowSteps having been filled just above.
                FinalStep = FlowSteps.GetKeyFromValue("STEP_INVOICES_FINAL");

                // Only the first visible row for each fld_name is kept, and later duplicates are
                // skipped.
                foreach (var db in Connection.SelectLocalRecords("Fields", "fld_visible = 1"))
                    if (!Fields.ContainsKey(db["fld_name"].ToString()!))
                        Fields.Add((string)db["fld_name"], db);

                // Top-level categories (icat_category 0) whose icat_desc is "sales" or "purchases"
                // act as parents, and their level-1 children fill the two lists. If either parent
                // is missing, Find returns null, the indexing throws, and Init fails.
                var categorycat = new List<Dict>(Connection.SelectLocalRecords("ItemCategories", "icat_category = 0", null, false, null, null, false, null, false));
                ItemCategories.Add(ActivityEnum.Sales, new List<int>());
                ItemCategories.Add(ActivityEnum.Purchases, new List<int>());
                foreach (var sales in Connection.SelectLocalRecords("ItemCategories", "icat_category = 1 and icat_code_parent = " + categorycat.Find(p => p["icat_desc"].ToString() == "sales")["icat_code"], new Dict()))
                {
                    ItemCategories[ActivityEnum.Sales].Add(int.Parse(sales["icat_code"].ToString()!));
                }

                foreach (var purchases in Connection.SelectLocalRecords("ItemCategories", "icat_category = 1 and icat_code_parent = " + categorycat.Find(p => p["icat_desc"].ToString() == "purchases")["icat_code"], new Dict()))
                {
                    ItemCategories[ActivityEnum.Purchases].Add(int.Parse(purchases["icat_code"].ToString()!));
                }

                // Must run before any code reads InternalCustomer.
                SetInternalCustomer();

                // The key is (lval_code, mess_lang). The value is the message text when a message
                // named after the lval_name exists, and otherwise the lval_name itself. A repeated
                // key makes ToDictionary throw.
                VoucherTypeNames = Connection.QueryScriptList(@"select vt.lval_code,  
   CASE 
      WHEN M.mess_descr is null THEN L.lval_name
      WHEN M.mess_descr is not null THEN M.mess_descr
   END as descr, M.mess_lang 
     from  [vouchertypes] as vt
    join [ListOfValues] as L on L.lval_code = vt.lval_code
    left join [Messages] as M on M.mess_name = lval_name
    where vt.vtyp_visible <> -1").Select(t => new KeyValuePair<Tuple<int, string>, string>(new Tuple<int, string>((int)t["lval_code"], t["mess_lang"].ToString()), t["descr"].ToString()))
                                    .ToDictionary(t => t.Key, t => t.Value);

                // Blocks the constructor until the CPV code and AAHT lists have finished loading.
                if (downloadFiles)
                {
                    AsyncHelper.BlockUntilCompletion(ObjectLists.CPVCodes);
                    AsyncHelper.BlockUntilCompletion(ObjectLists.AAHTList);
                }
                return;
            }
            catch (Exception e)
            {
                // Logs the exception and rethrows it, so the constructor fails instead of leaving
                // caches partly filled.
                Log.Exc(e);
                throw;
            }
        }

        public void LoadFPA(ConnBase c)
        {
            // Loads both visible and hidden rates. Enabled rates come first, then higher rates
            // before lower ones, so an enabled 0.24 comes before an enabled 0.13, which comes
            // before any disabled rate.
            _FpaAll = c.ORMListObject<FPA>("fpa_visible = 1 or fpa_visible = 0", null, null, null, true, false, false).OrderByDescending(p => p.Enabled).ThenByDescending(p=>p.Rate).ToList();
        }

        /// <summary>
        /// A voucher type is a leaf when it is visible, has "inmenu" in its metadata, and no
        /// visible type names it in vtyp_lval_code_parent. If type 4 is the parent of type 9, the
        /// result holds 4 → false and 9 → true.
        /// </summary>
        public static Dictionary<int, bool> SetVoucherTypesIsLeaf()
        {
            Console.WriteLine("IsConnServer= " + Configuration.conn.IsConnServer);
            var conn = Configuration.conn;
            var lookupFromDb = conn.QueryScriptList(@"
SELECT      DISTINCT v.vtyp_code, 
            case
            when        v3.vtyp_code is null 
            then        1
            else        0
            end         as isleaf
FROM        [VoucherTypes] as V
LEFT JOIN   [VoucherTypes] as V3 
ON          V3.vtyp_lval_code_parent = v.vtyp_code
AND         V3.vtyp_visible <> -1
WHERE       V.vtyp_visible <> -1
AND         V.vtyp_metadata like '%inmenu%'");
            return lookupFromDb.Select(t => new KeyValuePair<int, bool>(((object)t["vtyp_code"]).EnsureCast<int>(), ((object)t["isleaf"]).EnsureCast<int>() == 1)).ToDictionary(p => p.Key, p => p.Value);
        }

        /// <summary>
        /// Turns null into DBNull.Value so that it can be passed as a database parameter value.
        /// </summary>
        public object? CheckNull(object? o) => o == null ? DBNull.Value : o;

        /// <summary>
        /// Returns the value of the FPA
        /// </summary>
        public decimal GetFpaValue(int fpa_code, bool reduced)
        {
            // Returns -1 when no rate has the code; otherwise the reduced flag chooses between the
            // two stored values.
            var fpa = _FpaAll.FirstOrDefault(p => p.Code == fpa_code);
            if (fpa == null)
                return -1;
            if (!reduced)
                return fpa.RateValue;
            return fpa.ReducedRateValue;
        }
        /// <summary>
        /// Only enabled rates of the country are checked, and reduced rates are checked first. For
        /// example, 0.13 matching a ReducedRate gives true. A value matching neither adds an error
        /// that shows the rate both as given and as a percentage (0.13 shows as 13.00%).
        /// </summary>
        public Result<bool>                 IsFpaReduced(int? cntr_code, decimal value)
        {
            var res                     = new Result<bool>();
            var list                    = GetFPAForCountry(cntr_code).Where(x => x.Enabled).ToList();
            if (list.Exists(p => p.ReducedRate == value))
                res.Object              = true;
            else if (list.Exists(p => p.Rate == value))
                res.Object              = false;
            else
            {
                var cntr                = Countries.FirstOrDefault(x => x.Code == cntr_code);
                res.AddError($"VAT rate {value.ToDefaultString(false)} ({value * 100}%) not expected for {cntr?.Name ?? "-"}");
            }
            return res;
        }
        /// <summary>
        /// When an explicit reduced flag finds no rate, the lookup is repeated with the opposite
        /// flag.
        /// </summary>
        public int                          GetFpaCode(int? cntr_code, decimal value, bool? reduced)
        {
            FPA? fpa                    = null;
            fpa                         = GetFpa(cntr_code, value, reduced);
            if (fpa is null && reduced is object)
                fpa                     = GetFpa(cntr_code, value, !reduced);
            return fpa.Code;
        }
        public FPA?                         GetFpa(int? cntr_code, decimal value, bool? reduced)
        {
            // A zero value ignores the country and returns the first normal-category zero rate.
            if (value == 0)
                return _FpaAll.FirstOrDefault(x => x.Rate == 0 && x.RateCategory==FPAcat.FPA_NORMAL); // force correct one
            // When no flag is given, it is worked out by IsFpaReduced for the same country and
            // value.
            reduced                     = reduced ?? IsFpaReduced(cntr_code, value).Object;
            var list                    = GetFPAForCountry(cntr_code);
            if (reduced ?? false)
                return list.Find(p => p.ReducedRate == value);
            return list.Find(p => p.Rate == value);
        }
        /// <summary>
        /// Gets the valid vouchers you can "derive"/make a relative voucher (can make F from B)
        /// </summary>
        public Dict[] GetRelativeVouchersOf(int lval_code)
        {
            // Converts the lval_code to its vtyp_code and returns the visible types whose
            // vtyp_relative points to it.
            return Connection.SelectLocalRecords("VoucherTypes", "vtyp_relative = @vtyp_relative and vtyp_visible <> -1",
                new Dict { { "@vtyp_relative", LvalToVtyp[lval_code] } });
        }
        /// <summary>
        /// returns all vouchers that may be derived from other vouchers (all F are derived from B)
        /// </summary>
        public Dict[] GetAllRelativeVouchers()
        {
            // Returns visible types that have a vtyp_relative, ordered by vtyp_order in descending
            // order.
            return Connection.SelectLocalRecords("VoucherTypes", "vtyp_relative IS NOT NULL and vtyp_visible = 1", new Dict(), new string[] { "vtyp_order desc" });
        }
        /// <summary>
        /// Combines three sets with a union that removes duplicates: copies defined for a type,
        /// plus copies of types whose cancel voucher or credit voucher is that type. This way a
        /// cancel or credit voucher gets the copies of the voucher it reverses. The type filter is
        /// added only when invitype is given, after it is translated to a vtyp_code through
        /// LvalToVtyp.
        /// </summary>
        public Dict[] GetCopiesFromInvoiceType(int? invitype) => Connection.QueryScriptList(@"select distinct V.vcop_code, VT.vtyp_code, L.lval_code, L.lval_name, L.lval_order from [voucherCopies] as V
join [ListOfValues] as L on L.lval_code = V.lval_code and L.lval_visible = 1
join [voucherTypes] as VT on VT.vtyp_code = V.vtyp_code  
where vcop_visible = 1 " + (invitype.HasValue ? "and VT.vtyp_code = @vtyp_code " : "") + @"union
select distinct V2.vcop_code, VT2.vtyp_cancel_voucher as vtyp_code, L2.lval_code, L2.lval_name, L2.lval_order from [voucherCopies] as V2
join [ListOfValues] as L2 on L2.lval_code = V2.lval_code and L2.lval_visible = 1
join [voucherTypes] as VT2 on VT2.vtyp_code = V2.vtyp_code and VT2.vtyp_cancel_voucher is not NULL 
where vcop_visible = 1 " + (invitype.HasValue ? "and VT2.vtyp_cancel_voucher = @vtyp_code " : "") + @"union
select distinct V3.vcop_code, VT3.vtyp_credit_voucher as vtyp_code, L3.lval_code, L3.lval_name, L3.lval_order from [voucherCopies] as V3
join [ListOfValues] as L3 on L3.lval_code = V3.lval_code and L3.lval_visible = 1
join [voucherTypes] as VT3 on VT3.vtyp_code = V3.vtyp_code and VT3.vtyp_credit_voucher is not NULL 
where vcop_visible = 1 " + (invitype.HasValue ? "and VT3.vtyp_credit_voucher = @vtyp_code " : ""), new List<DbParameter>() { Configuration.conn.Db!.DbParameter("@vtyp_code", invitype.HasValue ? LvalToVtyp[invitype.Value] : invitype) }.ToArray());
        /// <summary>
        /// The below query returns which rows must be applied explicitly to the new invoice,
        /// and which must simply be visible on the UI for the user to add.
        /// </summary>
        public Dict[] GetRelativeItemsForInvoiceType(int invitypes) =>
            Connection.QueryScriptList(@"select item_code, itit_insert from [InvoiceTypeItems] 
          where lval_code in (@lval_codes) and itit_visible = 1", new DbParameter[] { Configuration.conn.Db!.DbParameter("@lval_codes", invitypes) });
        /// <summary>
        /// Filled by Init with the details of every voucher type whose main grid is Items.
        /// </summary>
        public List<VoucherDetail> AllVouchersWithItems { get; set; }
        public int?                     GetDOYFromDOYCode(object doycode)
        {
            // Compares the trimmed string form of the code with IntCode and returns null when
            // nothing matches.
            var ta                      = TaxAuthorities.FirstOrDefault(p => p.IntCode == doycode.ToString()!.Trim());
            if (ta == null)
                return null;
            return ta.Code;
        }
        /// <summary>
        /// Builds a string such as "1104 - Name" from the internal code and the name.
        /// </summary>
        public static object GetDOYFullNameFromRow(TaxAuthority ta) => ta.IntCode + " - " + ta.Name;
        public static Individual? InternalCustomer { get; set; }
        private void SetInternalCustomer()
        {
            // Loads the customer row marked cust_internal = 1; it is stored statically and shared
            // by every instance.
            InternalCustomer            = new Individual(Configuration.conn.SelectLocalRecord("Customers", "cust_internal = 1", new List<DbParameter> { }.ToArray()));
        }
        /// <summary>
        /// First throws if no loaded tax authority has the code.
        /// </summary>
        public string                   GetDOYFullNameFromTaxaCode(int taxa_code) => GetDOYFullNameFromRow(TaxAuthorities.First(p => p.Code == taxa_code)).ToString();
        public string                   GetCustomerCompanyOrName(Dict row)
        {
            // cust_isindividual is compared as a string with "0". Any other value is treated as a
            // person and gives "last first"; otherwise the company name is returned.
            if (row["cust_isindividual"].ToString() != (0).ToString())
                return row["cust_lastname"]?.ToString() + " " + row["cust_firstname"]?.ToString();
            else
                return (row["cust_name"]?.ToString()!);
        }
        public string                   GetCustomerPreviewFromInvoiceRow(DataRowView? drv)
        {
            // A null row gives an empty string; the invi_ invoice columns are renamed to customer
            // column names so the shared formatter can be used.
            if (drv == null)
                return "";
            Dict row = new Dict
            {
                { "cust_isindividual", drv.Row["invi_cust_isindividual"] },
                { "cust_firstname", drv["invi_cust_firstname"] },
                { "cust_lastname", drv["invi_cust_lastname"] },
                { "cust_name", drv["invi_cust_name"] }
            };
            return GetCustomerCompanyOrName(row);
        }
        public string                   GetCustomerPreviewFromCustomerRow(DataRowView drv)
        {
            // Copies the customer columns into a Dict so that GetCustomerCompanyOrName can format
            // them.
            Dict row = new Dict
            {
                { "cust_isindividual", drv.Row["cust_isindividual"] },
                { "cust_firstname", drv["cust_firstname"] },
                { "cust_lastname", drv["cust_lastname"] },
                { "cust_name", drv["cust_name"] }
            };
            return GetCustomerCompanyOrName(row);
        }
        /// <summary>
        /// Prefixes the display name with the customer's internal code, as in "C12: Smith John".
        /// </summary>
        public string                   GetCustomerPreview(Dict row) => $"{row["cust_intcode"]}: {GetCustomerCompanyOrName(row)}";
    }
}
