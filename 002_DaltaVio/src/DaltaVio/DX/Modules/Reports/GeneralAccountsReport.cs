/*
 * Turns invoice data into a numbered list of debit and credit rows. GetData runs one UNION ALL
 * query that returns several rows per invoice, each tagged by gl_type: item totals, withheld
 * amounts, payments, total minus net, and net values. CreateDataObject wraps one DataRow and sets
 * its account code. CreateBindingList drops cancelled invoices, sorts the rows, merges rows that
 * share a key, and numbers the entries. Account schemas are read once from glschema_*.csv files
 * into the static GeneralAccountsDataObject.AllSchemas. The constructor shows them as a radio menu
 * whose choice sets the static GeneralAccountsDataObject.Schema, and CreateBindingList builds
 * nothing until a schema is chosen.
 */
using DevExpress.XtraTreeList;
using Spectre.Console;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using tornevo.Core;
using tornevo.Core.ORM.Model;
using alneria.Connectivity;
using tornevo.Core.ORM.ListViews;
using DevExpress.XtraEditors.Controls;
using System.Data;
using tornevo.Core.ORM;
using DevExpress.XtraReports.UI;
using System.IO;
using System.Runtime.InteropServices;

namespace DaltaVio.DX.Modules.Reports {
    /// <summary>
    /// Grid-based list view with pivot turned off. Its schema state is static on
    /// GeneralAccountsDataObject, so every instance of this view sees the same loaded schemas and
    /// the same selection.
    /// </summary>
    class GeneralAccountsReport : ListView_UI<GeneralAccountsDataObject> {
        #region constructor
        /// <summary>
        /// Configures the grid, then makes sure schemas are loaded and builds the schema picker. It
        /// ends by clicking the first picker entry, so a schema is selected before any data is
        /// bound.
        /// </summary>
        internal GeneralAccountsReport() {
            DefaultGridType = GridTypeEnum.Dynamic;
            DataEntity = DataEntityEnum.GeneralAccounts;
            GridEnabled = true;
            PivotEnabled = false;
            Name = "GeneralAccountsReport";
            // Column order in the grid. GLNumber, GLItemDesc and GLCustomerAFM are listed here but
            // hidden by the Fields entries below.
            Columns = new[] { "GLNumber", "FullDatetime", "GLInvoice", "GLCustomer", "GLCustomerAFM", "GLItemDesc", "GLGeneric01", "GLWithheldPercentCategory", "GLCode", "GLDebit", "GLCredit", "GLTransactionType01", "GLAmount" };

            // Chained assignment: both grid filtering and grid sorting stay enabled.
            DisableGridFiltering = DisableGridSorting = false;
            OptionItemsFilters = [OptItems.PrintingGeneralAccounts];

            // Debit, credit and amount use the money format and get a Sum in each group footer, so
            // their totals appear per group. Fields without settings keep the defaults.
            Fields = new Dictionary<string, FieldView> {
                { "GLDebit", new FieldView { FormatInfo = Field.fimoney, GroupFooter = (DevExpress.Data.SummaryItemType.Sum,null) } },
                { "GLCredit", new FieldView { FormatInfo = Field.fimoney, GroupFooter = (DevExpress.Data.SummaryItemType.Sum,null)  } },
                { "GLAmount", new FieldView { FormatInfo = Field.fimoney, GroupFooter = (DevExpress.Data.SummaryItemType.Sum,null)  } },
                { "GLFullDatetime", new FieldView { } },

                { "GLItemDesc", new FieldView {  HideColumn = true } },

                { "GLNumber", new FieldView {  HideColumn = true } },
                { "GLCustomerAFM", new FieldView {  HideColumn = true } },

            };

            // Default pivot options: both row totals and row grand totals are off.
            DefaultProperties = new Tuple<string, bool>[] { 
                new Tuple<string, bool>("PivotRowGrandTotals",false),
                new Tuple<string, bool>("PivotRowTotals",false),
            };

            RibbonGroups = ["report_rpgGenikiLogistiki"];

            UserConfirm = UserConfirmEnum.Statistics;
            ShowGroupedColumns = true;

            #region all schemas
            // AllSchemas is static, so the CSV files are read only while no schema is in memory.
            // Later constructions reuse the loaded dictionary.
            if (GeneralAccountsDataObject.AllSchemas == null || GeneralAccountsDataObject.AllSchemas.Count == 0) {
                LoadAllSchemas();
            }
            // Checked again because loading can still leave the dictionary empty, for example when
            // no file matches or every file fails to parse.
            if (GeneralAccountsDataObject.AllSchemas != null && GeneralAccountsDataObject.AllSchemas.Count != 0) {
                // The picker is an existing bar item on the main form. Each schema becomes a check
                // item in its popup menu, named schema0, schema1 and so on in dictionary
                // enumeration order, with the schema name as its caption.
                var bi = _Program.mainFormNew.Getbbi("GLSchemas");
                var f = 0;
                foreach (var i in GeneralAccountsDataObject.AllSchemas) {
                    // GroupIndex 1 with AllowAllUp false puts the items in one radio group, so the
                    // user cannot leave every schema unchecked.
                    var dr = new BarCheckItem(bi.Manager, false) { Name = "schema" + f++, Caption = i.Key, GroupIndex = 1, AllowAllUp = false };
                    var k = dr;
                    // The handler finds the schema by the item caption, so captions must equal the
                    // dictionary keys. It also copies the caption onto the picker button so the
                    // current choice is visible.
                    k.CheckedChanged += (object sender, ItemClickEventArgs e) => {
                        // Keeping the previous name lets the handler skip the reload when there
                        // was no previous schema or the same one is picked again. Only a switch
                        // between two different schemas calls InvokeOnReload.
                        var oldseh = GeneralAccountsDataObject.Schema?.Item1;
                        bi.Caption = e.Item.Caption;
                        // FirstOrDefault over key/value pairs gives a pair with a null list when
                        // no key matches, so Schema would then hold the caption with no rows.
                        GeneralAccountsDataObject.Schema = new Tuple<string, List<GLSchemaRow>>(e.Item.Caption, GeneralAccountsDataObject.AllSchemas.FirstOrDefault(p => p.Key == e.Item.Caption).Value);
                        if (oldseh != null && oldseh != GeneralAccountsDataObject.Schema.Item1)
                            InvokeOnReload();
                    };
                    (bi.DropDownControl as PopupMenu).AddItem(k);
                }
                (bi.DropDownControl as PopupMenu).ItemLinks[0].Item.PerformClick();
            }
            #endregion all schemas



        }
        #endregion

        /// <summary>
        /// Reads every glschema_*.csv file in the application data folder into AllSchemas. The
        /// constructor calls it only when nothing is loaded yet.
        /// </summary>
        void LoadAllSchemas() {
            GetAllSchemas(tornevo.Core.Configuration.app_data_dir);
        }

        #region CreateDataObject
        public override ITimeValue CreateDataObject(DataRow d, Dict[] custom, Dict dict) {
            var gadataobj = new GeneralAccountsDataObject(d);
            // Each wrapped row gets its account code set here, before it is returned as
            // ITimeValue.
            gadataobj.SetAccountCode();
            return gadataobj;
        }
        #endregion
        #region CreateBindingList
        /// <summary>
        /// Παράγει την BindingList με ομαδοποίηση (αφαίρεση) των νυν τιμολόγων που ακυρώθηκαν/ματαιώθηκαν, και των τιμολογίων με αντίστροφες τιμές 
        /// </summary>
        /// <returns></returns>
        public override Object CreateBindingList(IEnumerable<ITimeValue> data) {
            // A schema must be selected first. Without one the user sees a warning and null is
            // returned instead of a list.
            if (GeneralAccountsDataObject.Schema == null) {
                Configuration.Out.ShowWarning(Resource1.SELECT_GLSCHEMA);
                return null;
            }

            /* 
             * αφαίρεση (ομαδοποίηση) των νυν τιμολόγων που ακυρώθηκαν/ματαιώθηκαν
             */
            data = ReportDataObject.FilterCancelled(data);

            // Rows are sorted by date, then by invoice. LINQ OrderBy is stable, so rows of one
            // invoice that tie keep the order they arrive in. From the query that order is gl_type
            // ascending (1, 2, 3, 5, 10, 11), which puts payment rows last.
            var lista = data.Cast<GeneralAccountsDataObject>().OrderBy(p => p.FullDatetime).ThenBy(p => p.GLInvoice).ToList();

            // Rows that agree on every key field are merged before numbering, so each merged row
            // gets a single number.
            var listag = GroupByAccountCode(lista);

            {
                var listagx = new BindingList<GeneralAccountsDataObject>(listag);
                if (listagx.Count > 0) {
                    // Numbering walks the list once. i and t hold the record code and row type
                    // that opened the current entry, and n is the entry number, starting at 1.
                    var i = listagx[0].RecordCode;
                    var t = listagx[0].GLRowType;
                    var n = 1;

                    for (var a = 0; a < listagx.Count; a++) {
                        // A new entry starts when the record code changes, or when a payment row
                        // (type 10 or 11) follows an entry opened by another type. t changes only
                        // when a new entry starts, so a type 10 row followed by a type 11 row
                        // stays in one entry. Example: record A with types 1, 2, 3, 10, 11, then
                        // record B type 1, gives numbers 1, 1, 1, 2, 2, 3.
                        if (listagx[a].RecordCode != i || ((t != 10 && t != 11) && (listagx[a].GLRowType == 10 || listagx[a].GLRowType == 11))) {
                            i = listagx[a].RecordCode;
                            t = listagx[a].GLRowType;

                            n++;
                        }


                        // Overwrites whatever GLNumber the merged row carried from grouping.
                        listagx[a].GLNumber = n;
                    }
                }

                // An empty input gives an empty BindingList, not null; only a missing schema
                // returns null.
                return listagx;
            }

        }
        #endregion

        /// <summary>
        /// Virtual hook that returns true. Subclasses can override it.
        /// </summary>
        protected virtual Boolean CreateReport() {
            return true;
        }

        /// <summary>
        /// Builds a new object for each group of rows that match on every key field. Debit, credit
        /// and the two other-tax amounts are summed, and the distinct item descriptions are joined
        /// with ", ". Example: two matching rows with descriptions X and Y and debits 10 and 5
        /// become one row with GLDebit 15 and GLItemDesc "X, Y". Fields that are neither in the key
        /// nor assigned keep their defaults. GroupBy keeps the order in which keys first appear, so
        /// the earlier sort still holds.
        /// </summary>
        private IList<GeneralAccountsDataObject> GroupByAccountCode(IList<GeneralAccountsDataObject> list) {
            return list.GroupBy(p => new {
                p.GLNumber,
                p.RecordCode,
                p.FullDatetime,
                p.GLRowType,
                p._GLInvoice,
                p._GLCustomer,
                p._GLCustomerAFM,
                p._GLGeneric01,
                p.GLCode,

                p._GLTransactionType01
            }).Select(g => new GeneralAccountsDataObject {
                GLNumber = g.Key.GLNumber,
                RecordCode = g.Key.RecordCode,
                FullDatetime = g.Key.FullDatetime,
                GLRowType = g.Key.GLRowType,
                GLInvoice = g.Key._GLInvoice,
                GLCustomer = g.Key._GLCustomer,
                GLCustomerAFM = g.Key._GLCustomerAFM,
                GLItemDesc = string.Join(", ", g.Select(x => x.GLItemDesc).Distinct()),
                GLGeneric01 = g.Key._GLGeneric01,
                GLCode = g.Key.GLCode,

                GLDebit = g.Sum(x => x._GLDebit),
                GLCredit = g.Sum(x => x._GLCredit),

                GLotherTaxesAmountFinal_Debit = g.Sum(x => x.GLotherTaxesAmountFinal_Debit),
                GLotherTaxesAmountFinal_Credit = g.Sum(x => x.GLotherTaxesAmountFinal_Credit),

                GLTransactionType01 = g.Key._GLTransactionType01,

            }).ToList();
        }

        #region Get Schemas
        /// <summary>
        /// Tries each glschema_*.csv file in the folder; the folder defaults to the application
        /// data folder. SetupSchema sits on the left of the || operator, so it runs for every file
        /// even once r is true. A file that fails is reported inside SetupSchema and does not stop
        /// the files after it.
        /// </summary>
        private Boolean GetAllSchemas(string path = null, char[] delimeter = null) {
            path ??= tornevo.Core.Configuration.app_data_dir;
            var di = new DirectoryInfo($"{path}{Path.DirectorySeparatorChar}");
            var fis = di.GetFiles("glschema_*.csv");
            var r = true;
            foreach (var fi in fis) {
                r = SetupSchema(fi.FullName, delimeter) || r;
            }
            return r;
        }

        private Boolean SetupSchema(string filename = null, char[] delimeter = null) {
            // The dictionary is created on first use, so it exists even when no file parses.
            if (GeneralAccountsDataObject.AllSchemas == null)
                GeneralAccountsDataObject.AllSchemas = new Dictionary<string, List<GLSchemaRow>>();

            // Without a file name, glschema_01.csv in the application data folder is read.
            filename ??= Path.Combine(Configuration.app_data_dir, "glschema_01.csv");
            // Semicolon, comma and tab all separate fields, so a value cannot contain any of them.
            delimeter ??= [';', ',', '\t'];

            // countLines is -1 before the header, 0 on the header line, and then 1 plus the number
            // of data rows read. The error message shows it to locate a failing line.
            int countLines = -1;
            string[] keyDescr = null;
            string keyName = null; List<GLSchemaRow> list = null;
            try {
                // The using declaration disposes the reader on every path, including the
                // exceptions thrown below.
                using var sr = new StreamReader(File.OpenRead(filename));
                while (!sr.EndOfStream) {
                    var line = sr.ReadLine();

                    // The first line only supplies the schema name. A name already loaded from
                    // another file aborts this file.
                    if (keyName == null) {
                        keyName = line.Split(delimeter)[0].Trim();
                        if (GeneralAccountsDataObject.AllSchemas.ContainsKey(keyName)) {
                            throw new Exception("Schema name already found.");
                        }
                    } else if (countLines == -1 && line.StartsWith("#")) {
                        countLines = 0;
                    }

                    if (countLines == 0) {
                        if (string.IsNullOrWhiteSpace(keyName))
                            throw new Exception("No schema name found.");

                        // The # signs are stripped from every header field, then the last four
                        // names are dropped because those columns go to GLAccount, not to the
                        // Dict. Example: header #A;#B;w;x;y;z gives the keys A and B.
                        keyDescr = line.Split(delimeter).Select(p => p.Replace("#", "")).ToArray();

                        keyDescr = keyDescr.Take(keyDescr.Length - 4).ToArray();
                        // A fresh list for this file; rows are appended in file order.
                        list = new();
                        countLines++;
                        // The continue keeps the header line from also being parsed as data.
                        continue;
                    } else if (countLines > 0) {
                        var lst = line.Split(delimeter).ToList();
                        var d = new Dict();
                        // Blank values are left out of the Dict instead of being stored as empty
                        // strings. A row with fewer fields than header names throws an index
                        // error, which is caught below, and the whole file is rejected.
                        for (var i = 0; i < keyDescr.Length; i++) {
                            lst[i] = lst[i].Trim();
                            if (!string.IsNullOrWhiteSpace(lst[i]))
                                d.Add(keyDescr[i], lst[i]);
                        }

                        // Takes the last four fields by position, whatever the row length. With
                        // keys A and B, the row ABC;;6000;;; gives Dict {A: ABC} and the accounts
                        // 6000, null, null, null. A row with fewer than four fields throws.
                        String[] rest = lst.ToList().GetRange(lst.Count - 4, 4).ToArray();
                        for (var k = 0; k < rest.Length; k++)
                            if (rest[k].Trim() == String.Empty)
                                rest[k] = null;

                        list.Add(new GLSchemaRow(d, new GLAccount(rest[0], rest[1],rest[2], rest[3])));

                        countLines++;
                    }
                }
                // The schema is registered only after the whole file has parsed, so an exception
                // leaves AllSchemas without this name.
                GeneralAccountsDataObject.AllSchemas.Add(keyName, list);
                return true;
            } catch (Exception ex) {
                // The failure is logged and shown with the file name and countLines, and false is
                // returned so the caller goes on to the next file.
                Log.Exc(ex);
                Configuration.Out.RestoreApp();
                Configuration.Out.ShowError(Resource1.ErrorReadingGLSchema + $"\n({filename} :{countLines})\n" + ex.Message);
                return false;
            }
        }


        /// <summary>
        /// The static query array below reads this accessor while it is initialized. The
        /// interpolations run once, when the class is first initialized, so Configuration.conn must
        /// be set by then, and its CastType and ConcatOp fix the SQL text for the rest of the
        /// process.
        /// </summary>
        static ConnBase conn { get { return Configuration.conn; } }
        /// <summary>
        /// Five SELECT blocks with the same column list and order, so UNION ALL can stack them.
        /// gl_type tags each block: 1 is item total minus withheld amount, 5 is withheld amount per
        /// withholding category, 10 and 11 are payment amounts with debit and credit sides swapped
        /// between them, 3 is total minus net, and 2 is net. Amounts turn negative for voucher
        /// transaction types 1 or 2, or, when invi_issales is 0, when a relative invoice exists
        /// whose own target has none. The doubled braces survive interpolation as string.Format
        /// placeholders.
        /// </summary>
        private static string[] DataForGeneralAccounts = {
            $@"
select 
I.invi_date as fulldatetime,
I.invi_type,
cast(Mshort.mess_descr as {conn.CastType("nvarchar", 100)}) as vouchertypeshort,
L.lval_name as invoicename,
VT.vtyp_relative,
RI.invi_code2 as relative_code,
I.invi_code as invi_code,
i.invi_intcode as invoicecode,
VTS.vtse_name as seriesname,
C.cntr_code,
Cntr.cntr_inEU,
VT.vtyp_retailtype,

case when C.cust_intcode = 0 then '{{0}}' when C.cust_isindividual > 0 then 
  C.cust_lastname {conn.ConcatOp} ' ' {conn.ConcatOp} C.cust_firstname else C.cust_name end as customer,
case when C.cust_intcode = 0 then '' else C.cust_afm end as customerafm,

It.item_codename as gl_itemcode,
IC3.icat_intcode as gl_itemcategory,
IC3.icat_desc as gl_itemcategory_desc,
cast(IIt.invt_desc as {conn.CastType("nvarchar", 200)}) as gl_item_desc,

0 as gl_itemtax,
0 as gl_paymenttype,
NULL as gl_paymentbank,

SUM(case when I.invi_issales = 1 then
  case when (VT.vtyp_transactiontype in (1, 2) OR VT.vtyp_transactiontype_other in (1, 2)) then 
  -1 * (ROUND(IIt.invt_total, 2) - ROUND(COALESCE(IIt.invt_withheldamountfinal, 0), 2)) else 
    (ROUND(IIt.invt_total, 2) - ROUND(COALESCE(IIt.invt_withheldamountfinal, 0), 2)) end else 0 end) as Debit,

SUM(case when I.invi_issales = 0 then 
	case when RI.invi_code is not null and RI2.invi_code is null then 
  -1 * (ROUND(IIt.invt_total, 2) - ROUND(COALESCE(IIt.invt_withheldamountfinal,0), 2)) else
    (ROUND(IIt.invt_total, 2) - ROUND(COALESCE(IIt.invt_withheldamountfinal,0), 2)) end else 0 end) as Credit,

NULL as withheldPercentCategory,
item_mydata_taxcategory as itemTaxCategory,

SUM(case when I.invi_issales = 1 then
  case when (VT.vtyp_transactiontype in (1, 2) OR VT.vtyp_transactiontype_other in (1, 2)) then 
  -1 * ROUND(IIt.invt_othertaxesamountfinal, 2) else 
      ROUND(IIt.invt_othertaxesamountfinal, 2) end else 0 end) as otherTaxesAmountFinal_Debit,
SUM(case when I.invi_issales = 0 then 
	case when RI.invi_code is not null and RI2.invi_code is null then 
  -1 * ROUND(IIt.invt_othertaxesamountfinal, 2) else
    ROUND(IIt.invt_othertaxesamountfinal, 2) end else 0 end) as otherTaxesAmountFinal_Credit,


1 as gl_type, -- pelates axiakwn
0 as gl_type_2

from [Invoices] as I
left join [VoucherTypeSeries] as VTS on VTS.vtse_code = I.vtse_code
join [InvoiceItems] as IIt on IIt.invi_code = I.invi_code and IIt.invt_visible = 1
join [Items] as It on It.item_code = IIt.item_code and It.item_visible = 1
join [ItemCategories] as IC3 on IC3.icat_code = IT.item_category_books and IC3.icat_visible = 1

join [ListOfValues] as L on invi_type = L.lval_code
left join [Messages] as Mshort on Mshort.mess_name = L.lval_name {conn.ConcatOp} 'Short' and Mshort.mess_lang is null
left join [RelativeInvoices] as RI on RI.invi_code = I.invi_code and RI.invr_visible = 1 and RI.invr_type <= 3
left join [RelativeInvoices] as RI2 on RI2.invi_code = RI.invi_code2 and RI2.invr_visible = 1 and RI2.invr_type <= 3

join [VoucherTypes] as VT on VT.vtyp_code = I.invi_type
left join [Customers] as C on I.cust_code = C.cust_code and cust_visible = 1
left join [Countries] as Cntr on C.cntr_code = Cntr.cntr_code and cntr_visible = 1

where 

invi_visible = 1 -- and 
and (I.invi_issales = 1 or I.invi_issales = 1)
{{1}}and I.invi_date >= '{{2}}'
{{3}}and I.invi_date < '{{4}}'
and (i.flst_code = 2 or i.invi_manual = 1)
and i.invi_type in ({{5}})
group by 
I.invi_code,
C.cust_intcode,
cust_isindividual,
cust_firstname,
cust_lastname,
cust_name,
cust_afm,
invt_tax,
It.item_codename,
IC3.icat_intcode,
IC3.icat_desc,
cast(IIt.invt_desc as {conn.CastType("nvarchar", 200)}),
item_mydata_taxcategory,
RI.invi_code,
I.invi_date,
I.invi_type,
cast(Mshort.mess_descr as {conn.CastType("nvarchar", 100)}),
L.lval_name,
VT.vtyp_relative,
RI.invi_code2,
VT.vtyp_retailtype,
i.invi_intcode,
VTS.vtse_name,
C.cntr_code,
Cntr.cntr_inEU

",

$@"
select
I.invi_date as fulldatetime,
I.invi_type,
cast(Mshort.mess_descr as {conn.CastType("nvarchar", 100)}) as vouchertypeshort,
L.lval_name as invoicename,
VT.vtyp_relative,
RI.invi_code2 as relative_code,
I.invi_code as invi_code,
i.invi_intcode as invoicecode,
VTS.vtse_name as seriesname,
C.cntr_code,
Cntr.cntr_inEU,
VT.vtyp_retailtype,

case when C.cust_intcode = 0 then '{{0}}' when C.cust_isindividual > 0 then 
  C.cust_lastname {conn.ConcatOp} ' ' {conn.ConcatOp} C.cust_firstname else C.cust_name end as customer,
case when C.cust_intcode = 0 then '' else C.cust_afm end as customerafm,

It.item_codename as gl_itemcode,
IC3.icat_intcode as gl_itemcategory,
IC3.icat_desc as gl_itemcategory_desc,
cast(IIt.invt_desc as {conn.CastType("nvarchar", 200)}) as gl_item_desc,

IIt.invt_tax as gl_itemtax,
0 as gl_paymenttype,
NULL as gl_paymentbank,

SUM(case when I.invi_issales = 1 then
  case when (VT.vtyp_transactiontype in (1, 2) OR VT.vtyp_transactiontype_other in (1, 2)) then 
           -1 * ROUND(COALESCE(IIt.invt_withheldamountfinal,0), 2)
          else ROUND(COALESCE(IIt.invt_withheldamountfinal,0), 2) end
       else 0 end) as Debit,

SUM(case when I.invi_issales = 0 then 
	case when RI.invi_code is not null and RI2.invi_code is null then 
          -1 * ROUND(COALESCE(IIt.invt_withheldamountfinal,0), 2)
        else ROUND(COALESCE(IIt.invt_withheldamountfinal,0), 2)  end 
        else 0 end) as Credit,

IIt.invt_withheldpercentcategory as withheldPercentCategory,
NULL as itemTaxCategory,
NULL as otherTaxesAmountFinal_Debit,
NULL as otherTaxesAmountFinal_Credit,

5 as gl_type, -- katigoria parakratoymenoy forou
0 as gl_type_2

from [Invoices] as I
left join [VoucherTypeSeries] as VTS on VTS.vtse_code = I.vtse_code
join [InvoiceItems] as IIt on IIt.invi_code = I.invi_code and IIt.invt_visible = 1
join [Items] as It on It.item_code = IIt.item_code and It.item_visible = 1
join [ItemCategories] as IC3 on IC3.icat_code = IT.item_category_books and IC3.icat_visible = 1

join [ListOfValues] as L on invi_type = L.lval_code
left join [Messages] as Mshort on Mshort.mess_name = L.lval_name {conn.ConcatOp} 'Short' and Mshort.mess_lang is null

left join [RelativeInvoices] as RI on RI.invi_code = I.invi_code and RI.invr_visible = 1 and RI.invr_type <= 3
left join [RelativeInvoices] as RI2 on RI2.invi_code = RI.invi_code2 and RI2.invr_visible = 1 and RI2.invr_type <= 3

join [VoucherTypes] as VT on VT.vtyp_code = I.invi_type
left join [Customers] as C on I.cust_code = C.cust_code and cust_visible = 1
left join [Countries] as Cntr on C.cntr_code = Cntr.cntr_code and cntr_visible = 1

where

invi_visible = 1 
AND IIt.invt_withheldpercentcategory IS NOT NULL
AND COALESCE(IIt.invt_withheldamountfinal,0) <> 0 
and (I.invi_issales = 1 or I.invi_issales = 1)
{{1}}and I.invi_date >= '{{2}}'
{{3}}and I.invi_date < '{{4}}'
and (i.flst_code = 2 or i.invi_manual = 1)
and i.invi_type in ({{5}})
group by 
I.invi_code,
C.cust_intcode,
cust_isindividual,
cust_firstname,
cust_lastname,
cust_name,
cust_afm,
invt_tax,
It.item_codename,
IC3.icat_intcode,
IC3.icat_desc,
cast(IIt.invt_desc as {conn.CastType("nvarchar", 200)}),
RI.invi_code,
I.invi_date,
I.invi_type,
cast(Mshort.mess_descr as {conn.CastType("nvarchar", 100)}),
L.lval_name,
VT.vtyp_relative,
RI.invi_code2,
VT.vtyp_retailtype,
i.invi_intcode,
VTS.vtse_name,
C.cntr_code,
Cntr.cntr_inEU,
IIt.invt_withheldpercentcategory
",

$@"
select 
I.invi_date as fulldatetime,
I.invi_type,
cast(Mshort.mess_descr as {conn.CastType("nvarchar", 100)}) as vouchertypeshort,
L.lval_name as invoicename,
VT.vtyp_relative,
RI.invi_code2 as relative_code,
I.invi_code as invi_code,
i.invi_intcode as invoicecode,
VTS.vtse_name as seriesname,
C.cntr_code,
Cntr.cntr_inEU,
VT.vtyp_retailtype,

case when C.cust_intcode = 0 then '{{0}}' when C.cust_isindividual > 0 then 
  C.cust_lastname {conn.ConcatOp} ' ' {conn.ConcatOp} C.cust_firstname else C.cust_name end as customer,
case when C.cust_intcode = 0 then '' else C.cust_afm end as customerafm,

'' as gl_itemcode,
0 as gl_itemcategory,
'' as gl_itemcategory_desc,
'' as gl_item_desc,

0 as gl_itemtax,
/* logariasmos synallassomenou */
ipay_type as gl_paymenttype,
NULL as gl_paymentbank,

case 
  when (0 in (vtyp_transactiontype, vtyp_transactiontype_other)) AND vtyp_incl_payments = 2 OR (1 IN (vtyp_transactiontype, vtyp_transactiontype_other)) AND vtyp_incl_payments = 1 then IP.ipay_amount
  when (2 IN (vtyp_transactiontype, vtyp_transactiontype_other)) AND vtyp_incl_payments = 2 OR (3 IN (vtyp_transactiontype, vtyp_transactiontype_other)) AND vtyp_incl_payments = 1 then -1 * IP.ipay_amount -- akyrwtiko/pistotiko
  else 0
end as Debit,
case 

  when (1 IN (vtyp_transactiontype, vtyp_transactiontype_other)) AND vtyp_incl_payments = 2 OR (0 IN (vtyp_transactiontype, vtyp_transactiontype_other)) AND vtyp_incl_payments = 1 then IP.ipay_amount
  when (3 IN (vtyp_transactiontype, vtyp_transactiontype_other)) AND vtyp_incl_payments = 2 OR (2 IN (vtyp_transactiontype, vtyp_transactiontype_other)) AND vtyp_incl_payments = 1 then -1 * IP.ipay_amount -- akyrwtiko/pistotiko
  else 0
end as Credit,

NULL as withheldPercentCategory,
NULL as itemTaxCategory,
NULL as otherTaxesAmountFinal_Debit,
NULL as otherTaxesAmountFinal_Credit,

10 as gl_type, -- pelaths eispraksis
0 as gl_type_2

from [Invoices] as I
left join [VoucherTypeSeries] as VTS on VTS.vtse_code = I.vtse_code
join [InvoicePayments] as IP on I.invi_code = IP.invi_code and IP.ipay_visible = 1
join [ListOfValues] as L on invi_type = L.lval_code
left join [Messages] as Mshort on Mshort.mess_name = L.lval_name {conn.ConcatOp} 'Short' and Mshort.mess_lang is null
left join [RelativeInvoices] as RI on RI.invi_code = I.invi_code and RI.invr_visible = 1 and RI.invr_type <= 3
left join [RelativeInvoices] as RI2 on RI2.invi_code = RI.invi_code2 and RI2.invr_visible = 1 and RI2.invr_type <= 3
join [VoucherTypes] as VT on VT.vtyp_code = I.invi_type
left join [Customers] as C on I.cust_code = C.cust_code and cust_visible = 1
left join [Countries] as Cntr on C.cntr_code = Cntr.cntr_code and cntr_visible = 1

where 
invi_visible = 1 -- and 
and (I.invi_issales = 1 or I.invi_issales = 1)
{{1}}and I.invi_date >= '{{2}}'
{{3}}and I.invi_date < '{{4}}'
and (i.flst_code = 2 or i.invi_manual = 1)
and i.invi_type in ({{6}})
",

$@"
select 
I.invi_date as fulldatetime,
I.invi_type,
cast(Mshort.mess_descr as {conn.CastType("nvarchar", 100)}) as vouchertypeshort,
L.lval_name as invoicename,
VT.vtyp_relative,
RI.invi_code2 as relative_code,
I.invi_code as invi_code,
i.invi_intcode as invoicecode,
VTS.vtse_name as seriesname,
C.cntr_code,
Cntr.cntr_inEU,
VT.vtyp_retailtype,

case when C.cust_intcode = 0 then '{{0}}' when C.cust_isindividual > 0 then 
  C.cust_lastname {conn.ConcatOp} ' ' {conn.ConcatOp} C.cust_firstname else C.cust_name end as customer,
case when C.cust_intcode = 0 then '' else C.cust_afm end as customerafm,

'' as gl_itemcode,
0 as gl_itemcategory,
'' as gl_itemcategory_desc,
'' as gl_item_desc,

0 as gl_itemtax,

ipay_type as gl_paymenttype,
ipay_cache_bank as gl_paymentbank,


case
  when (1 IN (vtyp_transactiontype, vtyp_transactiontype_other)) AND vtyp_incl_payments = 2 OR (0 IN (vtyp_transactiontype, vtyp_transactiontype_other)) AND vtyp_incl_payments = 1 then IP.ipay_amount
  when (3 IN (vtyp_transactiontype, vtyp_transactiontype_other)) AND vtyp_incl_payments = 2 OR (2 IN (vtyp_transactiontype, vtyp_transactiontype_other)) AND vtyp_incl_payments = 1 then -1 * IP.ipay_amount -- akyrwtiko/pistotiko
  else 0
end as Debit,
case
  when (0 IN (vtyp_transactiontype, vtyp_transactiontype_other)) AND vtyp_incl_payments = 2 OR (1 IN (vtyp_transactiontype, vtyp_transactiontype_other)) AND vtyp_incl_payments = 1 then IP.ipay_amount
  when (2 IN (vtyp_transactiontype, vtyp_transactiontype_other)) AND vtyp_incl_payments = 2 OR (3 IN (vtyp_transactiontype, vtyp_transactiontype_other)) AND vtyp_incl_payments = 1 then -1 * IP.ipay_amount -- akyrwtiko/pistotiko
  else 0
end as Credit,

NULL as withheldPercentCategory,
NULL as itemTaxCategory,
NULL as otherTaxesAmountFinal_Debit,
NULL as otherTaxesAmountFinal_Credit,

11 as gl_type, -- poso eispraksis
0 as gl_type_2

from [Invoices] as I
left join [VoucherTypeSeries] as VTS on VTS.vtse_code = I.vtse_code
join [InvoicePayments] as IP on I.invi_code = IP.invi_code and IP.ipay_visible = 1
join [ListOfValues] as L on invi_type = L.lval_code
left join [Messages] as Mshort on Mshort.mess_name = L.lval_name {conn.ConcatOp} 'Short' and Mshort.mess_lang is null
left join [RelativeInvoices] as RI on RI.invi_code = I.invi_code and RI.invr_visible = 1 and RI.invr_type <= 3
left join [RelativeInvoices] as RI2 on RI2.invi_code = RI.invi_code2 and RI2.invr_visible = 1 and RI2.invr_type <= 3

join [VoucherTypes] as VT on VT.vtyp_code = I.invi_type
left join [Customers] as C on I.cust_code = C.cust_code and cust_visible = 1
left join [Countries] as Cntr on C.cntr_code = Cntr.cntr_code and cntr_visible = 1

where 
invi_visible = 1 -- and 
and (I.invi_issales = 1 or I.invi_issales = 1)
{{1}}and I.invi_date >= '{{2}}'
{{3}}and I.invi_date < '{{4}}'
and (i.flst_code = 2 or i.invi_manual = 1)
and i.invi_type in ({{6}})

",

$@"
select
I.invi_date as fulldatetime,
I.invi_type,
cast(Mshort.mess_descr as {conn.CastType("nvarchar", 100)}) as vouchertypeshort,
L.lval_name as invoicename,
VT.vtyp_relative,
RI.invi_code2 as relative_code,
I.invi_code as invi_code,
i.invi_intcode as invoicecode,
VTS.vtse_name as seriesname,
C.cntr_code,
Cntr.cntr_inEU,
VT.vtyp_retailtype,

case when C.cust_intcode = 0 then '{{0}}' when C.cust_isindividual > 0 then 
  C.cust_lastname {conn.ConcatOp} ' ' {conn.ConcatOp} C.cust_firstname else C.cust_name end as customer,
case when C.cust_intcode = 0 then '' else C.cust_afm end as customerafm,

It.item_codename as gl_itemcode,
IC3.icat_intcode as gl_itemcategory,
IC3.icat_desc as gl_itemcategory_desc,
cast(IIt.invt_desc as {conn.CastType("nvarchar", 200)}) as gl_item_desc,

IIt.invt_tax as gl_itemtax,
0 as gl_paymenttype,
NULL as gl_paymentbank,

SUM(case when I.invi_issales = 0 then 
	case when RI.invi_code is not null and RI2.invi_code is null then 
          -1 * (ROUND(IIt.invt_total, 2) - ROUND(IIt.invt_net, 2)) else 
          (ROUND(IIt.invt_total, 2) - ROUND(IIt.invt_net, 2)) end else 0 end) as Debit,
SUM(case when I.invi_issales = 1 then 
	case when (VT.vtyp_transactiontype in (1,2) OR VT.vtyp_transactiontype_other in (1,2)) then 
          -1 * (ROUND(IIt.invt_total, 2) - ROUND(IIt.invt_net, 2)) else 
          (ROUND(IIt.invt_total, 2) - ROUND(IIt.invt_net, 2)) end else 0 end) as Credit,
NULL as withheldPercentCategory,
NULL as itemTaxCategory,
NULL as otherTaxesAmountFinal_Debit,
NULL as otherTaxesAmountFinal_Credit,


3 as gl_type, -- fpa
0 as gl_type_2

from [Invoices] as I
left join [VoucherTypeSeries] as VTS on VTS.vtse_code = I.vtse_code
join [InvoiceItems] as IIt on IIt.invi_code = I.invi_code and IIt.invt_visible = 1
join [Items] as It on It.item_code = IIt.item_code and It.item_visible = 1
join [ItemCategories] as IC3 on IC3.icat_code = IT.item_category_books and IC3.icat_visible = 1

join [ListOfValues] as L on invi_type = L.lval_code
left join [Messages] as Mshort on Mshort.mess_name = L.lval_name {conn.ConcatOp} 'Short' and Mshort.mess_lang is null
left join [RelativeInvoices] as RI on RI.invi_code = I.invi_code and RI.invr_visible = 1 and RI.invr_type <= 3
left join [RelativeInvoices] as RI2 on RI2.invi_code = RI.invi_code2 and RI2.invr_visible = 1 and RI2.invr_type <= 3

join [VoucherTypes] as VT on VT.vtyp_code = I.invi_type
left join [Customers] as C on I.cust_code = C.cust_code and cust_visible = 1
left join [Countries] as Cntr on C.cntr_code = Cntr.cntr_code and cntr_visible = 1

where
invi_visible = 1 
and (IIt.invt_total - IIt.invt_net) <> 0 
and (I.invi_issales = 1 or I.invi_issales = 1)
{{1}}and I.invi_date >= '{{2}}'
{{3}}and I.invi_date < '{{4}}'
and (i.flst_code = 2 or i.invi_manual = 1)
and i.invi_type in ({{5}})

group by 
I.invi_code,
C.cust_intcode,
cust_isindividual,
cust_firstname,
cust_lastname,
cust_name,
cust_afm,
invt_tax,
It.item_codename,
IC3.icat_intcode,
IC3.icat_desc,
cast(IIt.invt_desc as {conn.CastType("nvarchar", 200)}),
RI.invi_code,
I.invi_date,
I.invi_type,
cast(Mshort.mess_descr as {conn.CastType("nvarchar", 100)}),
L.lval_name,
VT.vtyp_relative,
RI.invi_code2,
VT.vtyp_retailtype,
i.invi_intcode,
VTS.vtse_name,
C.cntr_code,
Cntr.cntr_inEU

",
$@"
select
I.invi_date as fulldatetime,
I.invi_type,
cast(Mshort.mess_descr as {conn.CastType("nvarchar", 100)}) as vouchertypeshort,
L.lval_name as invoicename,
VT.vtyp_relative,
RI.invi_code2 as relative_code,
I.invi_code as invi_code,
i.invi_intcode as invoicecode,
VTS.vtse_name as seriesname,
C.cntr_code,
Cntr.cntr_inEU,
VT.vtyp_retailtype,

case when C.cust_intcode = 0 then '{{0}}' when C.cust_isindividual > 0 then 
  C.cust_lastname {conn.ConcatOp} ' ' {conn.ConcatOp} C.cust_firstname else C.cust_name end as customer,
case when C.cust_intcode = 0 then '' else C.cust_afm end as customerafm,

It.item_codename as gl_itemcode,
IC3.icat_intcode as gl_itemcategory,
IC3.icat_desc as gl_itemcategory_desc,
cast(IIt.invt_desc as {conn.CastType("nvarchar", 200)}) as gl_item_desc,

IIt.invt_tax as gl_itemtax,
0 as gl_paymenttype,
NULL as gl_paymentbank,

SUM(case when I.invi_issales = 0 then 
	case when RI.invi_code is not null and RI2.invi_code is null then 
        -1 * ROUND(IIt.invt_net, 2) else 
        ROUND(IIt.invt_net, 2) end else 0 end) as Debit,
SUM(case when I.invi_issales = 1 then 
	case 
        when COALESCE(VT.vtyp_transactiontype,4) = 4 then 0
        when VT.vtyp_transactiontype in (1,2) then 
        -1 * ROUND(IIt.invt_net, 2) else 
        ROUND(IIt.invt_net, 2) end else 0 end) as Credit,

NULL as withheldPercentCategory,
item_mydata_taxcategory as itemTaxCategory,

SUM(case when I.invi_issales = 0 then 
	case when RI.invi_code is not null and RI2.invi_code is null then 
  -1 * ROUND(IIt.invt_othertaxesamountfinal, 2) else
    ROUND(IIt.invt_othertaxesamountfinal, 2) end else 0 end) as otherTaxesAmountFinal_Debit,

SUM(case when I.invi_issales = 1 then
  case when (VT.vtyp_transactiontype in (1, 2) OR VT.vtyp_transactiontype_other in (1,2)) then 
  -1 * ROUND(IIt.invt_othertaxesamountfinal, 2) else 
      ROUND(IIt.invt_othertaxesamountfinal, 2) end else 0 end) as otherTaxesAmountFinal_Credit,


2 as gl_type, -- kathari axia
0 as gl_type_2

from [Invoices] as I
left join [VoucherTypeSeries] as VTS on VTS.vtse_code = I.vtse_code
join [InvoiceItems] as IIt on IIt.invi_code = I.invi_code and IIt.invt_visible = 1
join [Items] as It on It.item_code = IIt.item_code and It.item_visible = 1
join [ItemCategories] as IC3 on IC3.icat_code = IT.item_category_books and IC3.icat_visible = 1

join [ListOfValues] as L on invi_type = L.lval_code
left join [Messages] as Mshort on Mshort.mess_name = L.lval_name {conn.ConcatOp} 'Short' and Mshort.mess_lang is null

left join [RelativeInvoices] as RI on RI.invi_code = I.invi_code and RI.invr_visible = 1 and RI.invr_type <= 3
left join [RelativeInvoices] as RI2 on RI2.invi_code = RI.invi_code2 and RI2.invr_visible = 1 and RI2.invr_type <= 3

join [VoucherTypes] as VT on VT.vtyp_code = I.invi_type

left join [Customers] as C on I.cust_code = C.cust_code and cust_visible = 1
left join [Countries] as Cntr on C.cntr_code = Cntr.cntr_code and cntr_visible = 1

where
invi_visible = 1 
AND COALESCE(VT.vtyp_transactiontype,4) <> 4
and (ROUND(IIt.invt_net, 2) <> 0 OR item_mydata_taxcategory IS NOT NULL)
and (I.invi_issales = 1 or I.invi_issales = 1)
{{1}}and I.invi_date >= '{{2}}'
{{3}}and I.invi_date < '{{4}}'
and (i.flst_code = 2 or i.invi_manual = 1)
and i.invi_type in ({{5}})
group by 
I.invi_code,
C.cust_intcode,
cust_isindividual,
cust_firstname,
cust_lastname,
cust_name,
cust_afm,
invt_tax,
It.item_codename,
IC3.icat_intcode,
IC3.icat_desc,
cast(IIt.invt_desc as {conn.CastType("nvarchar", 200)}),
item_mydata_taxcategory,
RI.invi_code,
I.invi_date,
I.invi_type,
cast(Mshort.mess_descr as {conn.CastType("nvarchar", 100)}),
L.lval_name,
VT.vtyp_relative,
RI.invi_code2,
VT.vtyp_retailtype,
i.invi_intcode,
VTS.vtse_name,
C.cntr_code,
Cntr.cntr_inEU
"
        };
        #endregion //Get Schemas

        #region get data
        /// <summary>
        /// Builds one script from all five queries, fills in the placeholders and runs it against
        /// the current connection.
        /// </summary>
        public override object GetData(DateTime? from, DateTime? to, tornevo.Core.ActivityEnum? activity) {
            // This local hides the static conn property. Both read Configuration.conn.
            var conn = Configuration.conn;
            // Ordering by invi_code, gl_type, gl_type_2 returns each invoice's rows in type order.
            // CreateBindingList keeps that order for rows whose date and invoice tie.
            var sql = string.Join("\nUNION ALL\n", DataForGeneralAccounts) + "\norder by invi_code, gl_type, gl_type_2";

            // {0} is the internal customer's name with single quotes doubled for the SQL literal;
            // a null name formats as empty. {1} and {3} become "-- " when a bound is missing,
            // which turns that date line into a SQL comment. {2} is the from-date at midnight. {4}
            // is the day after the to-date at midnight, so together with < the whole to-day is
            // included. {5} is the codes of vouchers with items that make a full or tax-only
            // customer transaction. {6} is the voucher types whose payments are included.
            sql = string.Format(sql,
                Data.InternalCustomer.FullName?.Replace("'", "''"),
                from.HasValue ? "" : "-- ",
                from.HasValue ? from.Value.ToString("yyyy-MM-dd 00:00:00") : "",
                to.HasValue ? "" : "-- ",
                to.HasValue ? to.Value.AddDays(1).ToString("yyyy-MM-dd 00:00:00") : "",
                String.Join(",", Configuration2.data.AllVouchersWithItems.Select(p => p.Code).Intersect(PersistentData.ObjectLists.VoucherTypes.Where(p => p.MakesCustomerTransaction || p.MakesCustomerTransactionTaxOnly).Select(p => p.Code)).ToArray()),
                String.Join(",", PersistentData.ObjectLists.VoucherTypes.Where(p => p.IncludesPayments != IncludesPaymentEnum.No).Select(p => p.Code))
                );

            return conn.QueryScriptToDataRows(sql);
        }
        #endregion
    }

}
