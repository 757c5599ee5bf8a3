/*
 * Keeps static, lazily loaded in-memory copies of lookup data: items, stock, customers, notes,
 * voucher types, VAT rates, lists of values and more. Most of this data is read through the shared
 * connection, while the CPV and AAHT lists come from CSV files. Each cache sits in a static field
 * that stays null until its property is first read, and the matching Reset method sets it back to
 * null so the next read queries again. Several loaders also build a companion lookup dictionary
 * that is cleared along with its list. The temporary invoice, custom-value and relative-invoice
 * lists work differently: they are filled explicitly by ResetTempInvoices,
 * ResetTempRelativeInvoices or GetInvoices with updatePersistentList, and are then patched one
 * entry at a time.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.ListViews;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.External;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Diagnostics;
using tornevo.Core.Monitoring;
using Connectivity = alneria.Connectivity;

namespace tornevo.Core.PersistentData
{
    public class ObjectLists
    {
        /// <summary>
        /// Computed once, when the class is initialized: midnight seven days before
        /// Configuration.Now. If Now falls at 15:00 on some day, the value is 00:00 seven days
        /// earlier. SetupQueryForInvoices uses it as the lower invoice date when no date condition
        /// is given.
        /// </summary>
        public static DateTime initial_starting_date = Configuration.Now.AddDays(-7).Date;


        /// <summary>
        /// Every read returns Configuration.conn afresh, so a connection replaced there is used by
        /// the next query made from this class.
        /// </summary>
        public static alneria.Connectivity.ConnBase c
        {
            get { return Configuration.conn; }
        }

        /// <summary>
        /// Checked once by reflection. When false, GetItems neither loads custom field values nor
        /// joins them, and passes null to each Item.
        /// </summary>
        static bool ItemSupportCustomFields = typeof(ISupportCustomFields).IsAssignableFrom(typeof(Item));

        #region Items
        /// <summary>
        /// Null means not loaded yet. ResetItems sets it back to null, and ItemForceLoadInner
        /// patches single entries in place.
        /// </summary>
        private static List<Item> items = null; // Lazy Load
        private static List<string> itemtags = null;
        /// <summary>
        /// Reading Items here loads the item cache if needed. Each non-blank Tags string is split
        /// on sep (a comma by default), trimmed and de-duplicated. For example, "a, b" and "b,c"
        /// give a, b, c. An entry made only of spaces, as in "a, ,b", survives the split and
        /// becomes an empty string after Trim.
        /// </summary>
        public static List<string> GetItemTags(string[] sep = null)
        {
            sep = sep ?? new[] { "," };
            return Items.Where(x => !string.IsNullOrWhiteSpace(x.Tags)).SelectMany(x => x.Tags.Split(sep, StringSplitOptions.RemoveEmptyEntries))
                                 .Select(x => x.Trim()).Distinct().ToList();
        }
        /// <summary>
        /// Returns a list of visible <see cref="Item"/> with <paramref name="item_code"/> if specified.
        /// </summary>
        /// <param name="item_code">Null to get all</param>
        static List<Item> GetItems(int? item_code = null)
        {
            // The version is read before the query and stamped on every built Item as
            // CurrentVersion.
            long current_version = c.AskForCurrentVersion();
            // Custom field values for the Items table are loaded once for the whole query, then
            // joined per row by item_code.
            var customvalues = !ItemSupportCustomFields ? null : ORMObject.GetCustomFieldValuesDict("Items");
            // Keeps only visible items whose category exists in ItemCategories, because of the
            // inner join. Speciality-specific items pass only when the current spec_code has a
            // visible SpecialityDetails row with spde_logic = 1; spec_code is -1 when options is
            // null. With no item_code the filter reads "(1=1 OR I.item_code = 0)" and matches
            // every row. With item_code 5 it reads "( I.item_code = 5)".
            return c.QueryScriptList($@"
            SELECT    I.*, C0.icat_order 
            FROM      [Items] as I
            JOIN      [ItemCategories] as C0 on I.item_category_0 = C0.icat_code
            LEFT JOIN [SpecialityDetails] as Sincl on Sincl.spec_code = @spec_code 
                      and Sincl.spde_logic = 1 and Sincl.item_code = I.item_code 
                      and Sincl.spde_visible = 1
            WHERE     item_visible = 1 
            AND       ({(!item_code.HasValue ? "1=1 OR" : "")} I.item_code = {item_code ?? 0})
                      and (item_specialityspecific = 0 or Sincl.spde_code is not null)", new[] { c.Db.DbParameter("@spec_code", Configuration.options?.spec_code ?? -1) })
            .Select(x => new Item(x, !ItemSupportCustomFields ? null : ORMObject.JoinCustomFields(customvalues, (int)x["item_code"]), false)
            {
                CurrentVersion = current_version
            }).ToList();
        }
        /// <summary>
        /// Gets an item if <see cref="Item"/> is cached from the local cache or the database.
        /// </summary>
        public static Item GetItemByCodename(string item_codename, bool forceload = false)
        {
            // The lookup goes through Items, so the first call loads the whole cache. With
            // forceload, the entry is refetched from the database by the code of the cached item.
            Item item = Items.FirstOrDefault(x => x.CodeName == item_codename);
            if (forceload)
                return ItemForceLoadInner(item.Code, item);
            else
                return item;
        }
        /// <summary>
        /// Unlike the codename lookup, forceload here needs only the code, so an item missing from
        /// the cache is fetched and added if the database returns it.
        /// </summary>
        public static Item GetItem(int item_code, bool forceload = false)
        {
            Item ex = Items.FirstOrDefault(x => x.Code == item_code);
            if (forceload)
                return ItemForceLoadInner(item_code, ex);
            else
                return ex;
        }

        /// <summary>
        /// Replaces the cached entry with a fresh row. If the query returns nothing (for example,
        /// the item is no longer visible), the old entry is still removed and null is returned. The
        /// item's stock entry is refreshed in the same step, so both caches reflect the same
        /// moment.
        /// </summary>
        private static Item ItemForceLoadInner(int item_code, Item existed)
        {
            Item reload = GetItems(item_code).FirstOrDefault();
            if (existed != null)
                Items.Remove(existed);
            if (reload != null)
                Items.Add(reload);
            GetCurrentInventory(item_code, forceload: true);
            return reload;
        }

        /// <summary>
        /// Gets a list of <see cref="Item"/> from the local cache or the database.
        /// </summary>
        public static List<Item> Items
        {
            get
            {
                // The first read runs the full query. Later reads return the same list instance,
                // which the force-load methods modify in place.
                if (items == null)
                {
                    items = GetItems();
                }
                return items;
            }
        }

        /// <summary>
        /// Derived from Items when first read. It is cleared by ResetItems but not by single-item
        /// reloads, so a reloaded item's new tags show up only after a full reset.
        /// </summary>
        public static List<string> ItemTags
        {
            get
            {
                if (itemtags == null)
                {
                    itemtags = GetItemTags();
                }
                return itemtags;
            }
        }

        /// <summary>
        /// Reloads one item and its stock from the database. The returned item is discarded.
        /// </summary>
        public static void ResetItem(int item_code)
        {
            GetItem(item_code, true);
        }

        /// <summary>
        /// The time of the last ResetItems call. It stays null until the first reset.
        /// </summary>
        static DateTime? resetitems_last { get; set; }

        /// <summary>
        /// Returns false only when both times exist and the data was loaded at or after the last
        /// reset. Example: reset at 10:00, data loaded at 10:05 gives false; loaded at 09:59 gives
        /// true. Before any reset it always returns true.
        /// </summary>
        public static bool NeedsReloadItems(DateTime? dataLoadedAt)
        {
            if (dataLoadedAt != null && resetitems_last != null &&
                    dataLoadedAt.Value.CompareTo(resetitems_last.Value) >= 0)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Clears the items together with invoice type items, stock and tags, so all four reload on
        /// their next read. It then stamps the reset time that NeedsReloadItems compares against.
        /// </summary>
        public static void ResetItems()
        {
            items = null;
            invoicetypeitems = null;
            itemsinventory = null;
            itemtags = null;
            resetitems_last = Configuration.Now;
        }
        #endregion

        #region ItemInventory

        /// <summary>
        /// Passing null asks for the totals of every item; a code asks for that item alone. Each
        /// row is wrapped with a null second argument.
        /// </summary>
        static List<ItemsInventoryDataObject> LoadCurrentInventory(int? item_code = null)
        {
            var ii = InventoryItemsView.QueryCurrentTotals(item_code);
            return ii.Select(x =>
                new ItemsInventoryDataObject(x, null)).ToList();
        }

        /// <summary>
        /// Returns the current stock of the item designated with <paramref name="item_code"/> either from a local list (if forceload false) or the database (if forceload true).
        /// </summary>
        /// <param name="item_code"></param>
        /// <param name="forceload"></param>
        /// <returns>Null if invalid item code or not available data.</returns>
        public static ItemsInventoryDataObject GetCurrentInventory(int item_code, bool forceload = false)
        {
            // Entries are matched on item_code_sales. Reading ItemsInventory here loads every
            // item's stock on the first call, even when forceload then refetches just one.
            var li_existed = ItemsInventory.FirstOrDefault(x => x.item_code_sales == item_code);
            if (forceload)
            {
                // When the database returns no row, the old entry is removed and null is returned,
                // so the cache does not keep stale stock.
                var li = LoadCurrentInventory(item_code).FirstOrDefault();
                if (li_existed != null)
                    ItemsInventory.Remove(li_existed);
                if (li != null)
                    ItemsInventory.Add(li);
                return li;
            }
            else
                return li_existed;
        }

        /// <summary>
        /// Null until first read; cleared by ResetItemsInventory and ResetItems.
        /// </summary>
        static List<ItemsInventoryDataObject> itemsinventory = null;

        /// <summary>
        /// List of all the stocks (the stock of each Item contains the quantities of all <see cref="ItemsInventoryDataObject.SNOsCurrentInventory"/> Serial Numbers, by warehouse, if any).
        /// </summary>
        public static List<ItemsInventoryDataObject> ItemsInventory
        {
            get
            {
                if (itemsinventory == null)
                {
                    itemsinventory = LoadCurrentInventory();
                }
                return itemsinventory;
            }
        }

        /// <summary>
        /// Reloads one item's stock only; the item itself is left as cached.
        /// </summary>
        public static void ResetCurrentInventory(int item_code)
        {
            GetCurrentInventory(item_code, true);
        }

        /// <summary>
        /// Drops only the stock cache; items and tags stay loaded.
        /// </summary>
        public static void ResetItemsInventory()
        {
            itemsinventory = null;
        }

        #endregion

        #region ItemTypeInvoices

        /// <summary>
        /// Loads every row of the table, with no filter.
        /// </summary>
        static List<InvoiceTypeItem> GetInvoiceTypeItems()
        {
            var its = c.ORMListObject<InvoiceTypeItem>().ToList();
            return its;
        }

        /// <summary>
        /// The cached list is fetched when this is called, but the filter runs only when the result
        /// is enumerated.
        /// </summary>
        public static IEnumerable<InvoiceTypeItem> GetInvoiceTypesForItem(int item_code)
        {

            return InvoiceTypeItems.Where(x => x.ItemCode == item_code);
        }

        static List<InvoiceTypeItem> invoicetypeitems = null;

        public static List<InvoiceTypeItem> InvoiceTypeItems
        {
            get
            {
                if (invoicetypeitems == null)
                {
                    invoicetypeitems = GetInvoiceTypeItems();
                }
                return invoicetypeitems;
            }
        }

        /// <summary>
        /// Also cleared by ResetItems.
        /// </summary>
        public static void ResetInvoiceTypeItems()
        {
            invoicetypeitems = null;
        }


        #endregion

        #region Contacts

        /// <summary>
        /// Null means not loaded. UpdateContacts can replace it with a list built by the caller.
        /// </summary>
        static List<Individual> contacts = null;
        public static List<Individual> Customers
        {
            get
            {
                if (contacts == null) contacts = GetCustomers();
                return contacts;
            }
        }
        /// <summary>
        /// Each built customer is stamped with the version read before the query. The large-data
        /// command behavior and the BeforeORMLoad/FinishORMLoad pair bracket the query and the
        /// object construction on one LogCommandContext.
        /// </summary>
        static List<Individual> GetCustomers()
        {
            long current_version = c.AskForCurrentVersion();
            List<Individual> list = new List<Individual>();
            var ctx = new alneria.Connectivity.LogCommandContext();
            ctx.SetCommandBehavior(alneria.Connectivity.ConnSqlCommandBehavior.ExpectLargeData);
            // Fills the seven placeholders of the customer query. Positions 0, 1, 2 and 5 get "--
            // ", which starts an SQL line comment; the others get an empty string.
            var drs = c.QueryScriptToDataRows(string.Format(Customer.Queries.CustomersList,
                "-- ", "-- ", "-- ", "", "", "-- ", ""), logCommandContext: ctx);
            ctx.BeforeORMLoad();
            var customvalues = ORMObject.GetCustomFieldValuesDict("Customers");
            foreach (DataRow dr in drs)
            {
                // The column value is parsed as text, so a non-numeric value throws
                // FormatException. Only Individual_Private sets CustomerType explicitly; the other
                // two branches build the same object.
                var type = (CustomerTypeEnum)int.Parse(dr["cust_isindividual"].ToString());
                if (type == CustomerTypeEnum.Individual_Private)
                    list.Add(new Individual(dr, ORMObject.JoinCustomFields(customvalues, (int)dr["cust_code"]), false) { CustomerType = CustomerTypeEnum.Individual_Private, CurrentVersion = current_version });
                else if (type == CustomerTypeEnum.Individual_Corporate)
                    list.Add(new Individual(dr, ORMObject.JoinCustomFields(customvalues, (int)dr["cust_code"]), false) { CurrentVersion = current_version });
                else
                    list.Add(new Individual(dr, ORMObject.JoinCustomFields(customvalues, (int)dr["cust_code"]), false) { CurrentVersion = current_version });
            }
            ctx.FinishORMLoad();
            return list;
        }
        /// <summary>
        /// Setting null makes the next Customers read query the database again.
        /// </summary>
        public static void ResetContacts()
        {
            UpdateContacts(null);
        }

        /// <summary>
        /// Replaces the whole cache reference with the given list, which is then used as is.
        /// Passing null forces a reload.
        /// </summary>
        public static void UpdateContacts(List<Individual> newcontacts)
        {
            contacts = newcontacts;
        }

        /// <summary>
        /// Reading Customers loads the cache if needed. The first entry with the code wins.
        /// </summary>
        public static Individual GetContact(int cust_code)
        {
            return Customers?.FirstOrDefault(x => x.Code == cust_code);
        }

        /// <summary>
        /// Returns every entry with the code, or an empty list when none match.
        /// </summary>
        static List<Individual> GetContacts(int cust_code)
        {
            return Customers?.Where(x => x.Code == cust_code)?.ToList() ?? new List<Individual>();
        }

        /// <summary>
        /// Decides which code to replace. A new contact with a positive code and no existingCode
        /// uses its own code. A null contact without a positive existingCode does nothing.
        /// Examples: (null, 42) removes 42; (c with Code 42) replaces 42 with c; (c, 7) replaces 7
        /// with c. With onlyIfMissing, an existing entry is kept.
        /// </summary>
        public static void UpdateContact(Individual newContact, int? existingCode = null, bool onlyIfMissing = false)
        {
            if (newContact != null && newContact.Code > 0 && existingCode == null)
                existingCode = newContact.Code;
            else if (newContact == null && (existingCode == null || existingCode <= 0))
                return;
            Individual existing = existingCode != null ?
                GetContact(existingCode.Value) : null;
            if (onlyIfMissing && existing != null) return;

            if (existing != null)
                contacts.RemoveAll(x => x.Code == existingCode.Value);

            if (newContact != null)
                contacts.Add(newContact);
        }

        /// <summary>
        /// Same replace rules as UpdateContact, applied to the temporary invoice list. Unlike
        /// contacts, this list is not loaded on demand: ResetTempInvoices creates it (a report's
        /// run), and without it an invoice loaded on the way is kept nowhere.
        /// </summary>
        public static void UpdateOtherInvoice(Invoice newInvoice, int? existingCode = null, bool onlyIfMissing = false)
        {
            // Key selection follows UpdateContact, with the lookup made in the temporary invoice
            // list.
            if (newInvoice != null && newInvoice.Code > 0 && existingCode == null)
                existingCode = newInvoice.Code;
            else if (newInvoice == null && (existingCode == null || existingCode <= 0))
                return;
            Invoice existing = existingCode != null ? GetFromTempInvoices(existingCode.Value) : null;
            if (onlyIfMissing && existing != null) return;

            if (existing != null)
                invoices.RemoveAll(x => x.Code == existingCode.Value);

            if (newInvoice != null)
                invoices?.Add(newInvoice);
        }

        #endregion


        #region Invoices

        /// <summary>
        /// Reuses the list if it exists, so references held elsewhere see the new content. It also
        /// clears and refills whatever list CommonLists.GetCustomFieldValues returns for Invoices.
        /// </summary>
        public static void ResetTempInvoices(IEnumerable<Invoice> newInvoiceList = null, IEnumerable<CustomFieldValues> newCustomFieldValues = null)
        {
            if (invoices == null)
                invoices = new OptimizedList<Invoice>();
            else
                invoices.Clear();
            if (newInvoiceList != null)
                invoices.AddRange(newInvoiceList);

            invoicecustomvalues.Clear();
            if (newCustomFieldValues != null)
                invoicecustomvalues.AddRange(newCustomFieldValues);
        }

        /// <summary>
        /// Returns null both when the list was never created and when no invoice has the code.
        /// </summary>
        public static Invoice GetFromTempInvoices(int code)
        {
            var existing = invoices?.FirstOrDefault(x => x.Code == code);
            if (existing != null)
                return existing;
            return null;
        }

        /// <summary>
        /// With voucherType, only values of custom fields defined for invoices of that type are
        /// kept. Example: if type 3 defines fields 10 and 11, only values of those two fields for
        /// the invoice are returned. Without it, every value for the invoice is returned.
        /// </summary>
        public static CustomFieldValues[] GetFromTempInvoiceCustomValues(int invoiceCode, int? voucherType = null)
        {
            int[] validForVoucherType = null;
            if (voucherType != null)
                validForVoucherType = CommonLists.GetCustomFields("invoices", voucherType.Value).Select(x => x.Code).ToArray();

            var existing = invoicecustomvalues?.WhereToArray(x => (validForVoucherType == null || validForVoucherType.Contains(x.cufi_code)) && x.cufv_code_entity == invoiceCode);
            if (existing != null)
                return existing;
            return null;
        }

        /// <summary>
        /// Returns a new array built from the stored list, so callers changing it leave the cache
        /// unchanged. It returns null when the invoice has no entry.
        /// </summary>
        internal static Dict[] GetFromTempRelativeInvoices(int invoiceCode)
        {
            if (relativeinvoices?.TryGetValue(invoiceCode, out var existing) == true)
                return existing.ToArray();
            return null;
        }

        /// <summary>
        /// Reuses the existing dictionary instance, clearing it before copying the new entries in.
        /// </summary>
        public static void ResetTempRelativeInvoices(OptimizedDictionary<int, List<Dict>> newRelativeInvoiceList = null)
        {
            if (relativeinvoices == null)
                relativeinvoices = new OptimizedDictionary<int, List<Dict>>();
            else
                relativeinvoices.Clear();
            if (newRelativeInvoiceList != null)
                relativeinvoices.AddRange(newRelativeInvoiceList);
        }

        /// <summary>
        /// A key of 0 stands for no entry. Traces: (key 0, existingCode 9) removes 9 only; (key 9)
        /// replaces 9; a negative key with no existingCode passes both checks and then adds
        /// nothing. With onlyIfMissing, an existing entry is left as it is.
        /// </summary>
        public static void UpdateTempRelativeInvoice(KeyValuePair<int, List<Dict>> newRelativeInvoiceList, int? existingCode = null, bool onlyIfMissing = false)
        {
            if (newRelativeInvoiceList.Key > 0 && existingCode == null)
                existingCode = newRelativeInvoiceList.Key;
            else if (newRelativeInvoiceList.Key == 0 && (existingCode == null || existingCode <= 0))
                return;
            var existing = existingCode != null ? GetFromTempRelativeInvoices(existingCode.Value) : null;
            if (onlyIfMissing && existing != null) return;

            if (existing != null)
                relativeinvoices.RemoveWhere(x => x.Key == existingCode.Value);

            int rick = newRelativeInvoiceList.Key;
            // Only positive keys are stored, so a call with key 0 can only remove.
            if (rick > 0)
                relativeinvoices.Add(rick, newRelativeInvoiceList.Value);
        }

        /// <summary>
        /// Not a stored field: every access calls CommonLists.GetCustomFieldValues for Invoices.
        /// </summary>
        static OptimizedList<CustomFieldValues> invoicecustomvalues { get { return CommonLists.GetCustomFieldValues("Invoices", null); } }
        /// <summary>
        /// Stays null until ResetTempInvoices runs. UpdateOtherInvoice's Add does nothing while it
        /// is null.
        /// </summary>
        static OptimizedList<Invoice> invoices = null;
        /// <summary>
        /// Starts empty rather than null, so lookups work before any reset.
        /// </summary>
        private static OptimizedDictionary<int, List<Dict>> relativeinvoices = new OptimizedDictionary<int, List<Dict>>();

        /// <summary>
        /// Gets the invoices from the db within the given date range.
        /// </summary>        
        public static List<Invoice> GetInvoices(ActivityEnum? Activity, List<int> vouchertype = null, List<int> relativeinvoices = null, DateTime? date_min = null, DateTime? date_max = null, int? customercode = null)
        {
            // Builds a bracketed condition on I.invi_date. Only date_min gives "(date >= 'x')";
            // both give "(date >= 'x' AND date <= 'y')". With neither, it stays null and
            // SetupQueryForInvoices falls back to the seven-day bound from initial_starting_date.
            string datecondition = null;
            if (date_min != null || date_max != null)
            {
                var condition = new List<string>();
                if (date_min != null)
                    condition.Add(c.DateSQLText("I.invi_date") + ">= '" + date_min.Value.GetSqlDate() + "'");
                if (date_max != null)
                    condition.Add(c.DateSQLText("I.invi_date") + "<= '" + date_max.Value.GetSqlDate() + "'");
                datecondition = condition.ToText(" AND ", true).Enclose(In.Parenthesis);
            }
            // Goes through the string overload with updatePersistentList left false, so the
            // temporary lists are untouched.
            return GetInvoices(Activity, vouchertype, relativeinvoices, datecondition, customercode);
        }


        /// <summary>
        /// Loads the invoices with their version stamp and batch-loaded custom values. When
        /// updatePersistentList is set, it replaces the temporary invoices, their custom values and
        /// the relative-invoice map in one step, so all three describe the same result. taskmeas is
        /// used only to log the relation batch.
        /// </summary>
        public static List<Invoice> GetInvoices(ActivityEnum? Activity, List<int> vouchertype = null, List<int> relativeinvoices = null, string datecondition = null, int? customercode = null, bool updatePersistentList = false, string extraWhere = null, TaskMeasurement taskmeas = null)
        {
            long current_version = c.AskForCurrentVersion();
            var drs = c.QueryScriptList(SetupQueryForInvoices(Invoice.Queries.GetInvoicesOfVoucherType(), Activity, vouchertype, relativeinvoices, datecondition, customercode, extraWhere: extraWhere));
            var customvalues = CustomFields.BatchLoad<Invoice>(drs);
            var invoiceList = drs.Select(dr =>
                  new Invoice(dr, ORMObject.JoinCustomFields(customvalues, (int)dr["invi_code"]), false) { CurrentVersion = current_version }
                  ).ToOptimizedList();
            if (updatePersistentList)
            {
                ResetTempInvoices(invoiceList, customvalues);
                ResetTempRelativeInvoices(BatchGetInvoiceRelations(invoiceList, taskmeas));
            }
            return invoiceList;
        }

        /// <summary>
        /// Passes only the lowest and highest codes to the query, for example (5, 900) for invoices
        /// 5, 17 and 900, then groups the rows by invi_code_init. An empty list returns an empty
        /// dictionary without a query, since Min and Max throw on an empty sequence.
        /// </summary>
        public static OptimizedDictionary<int, List<Dict>> BatchGetInvoiceRelations(OptimizedList<Invoice> invoices, TaskMeasurement taskmeas = null)
        {
            var invoiceIDs = invoices.Select(x => x.Code).ToList();
            if (invoiceIDs.Any())
            {
                var loadrange = (invoiceIDs.Min(), invoiceIDs.Max());
                taskmeas?.LogBatchLoadBegin("InvoiceRelations");
                var result = c.QueryScriptList(Invoice.Queries.AllRelativesOfInit(null, invoiceCodeRange: loadrange)).GroupBy(x => Convert.ToInt32(x["invi_code_init"])).ToOptimizedDictionary(x => x.Key, x => x.ToList());
                taskmeas?.LogBatchLoadFinish("InvoiceRelations", loadrange, result);
                return result;
            }
            else
                return new OptimizedDictionary<int, List<Dict>>();
        }

        public static string SetupQueryForInvoices(
                    (string selectwhat, string top, string wheresub, string orderby) basequery
                    , ActivityEnum? Activity, List<int> voucherTypes = null, List<int> relativeVoucherTypes = null
                    , string datecondition = null, int? customercode = null, string orderby = null, string extraWhere = null)
        {
            // Assignment, not append: extraWhere replaces the base query's own where fragment.
            if (extraWhere != null) basequery.wheresub = $" AND {extraWhere}";
            var relativevoucherthings = relativeVoucherTypes?.Any() == true ? relativeVoucherTypes.ConvertAll(p => p.ToString()).ToText(", ") : "";
            var vouchertypes = voucherTypes?.Any() == true ? voucherTypes.ConvertAll(p => p.ToString()).ToText(", ") : "";
            // Example: customer 12, no date condition, Sales, voucher types [1,2] and relative [5]
            // give " and I.cust_code = 12 and I.invi_date >= '<bound>' and (invi_issales = 1) and
            // ( invi_type in (5) or vtyp_code in (1, 2))". Any activity other than Sales matches
            // invi_issales = 0 or invi_variationtype 1 or 3. A null Activity adds no activity
            // filter.
            string sql = string.Format(basequery.wheresub + " {0} {1} {2}",
                   (customercode == null ? "" : " and I.cust_code = " + customercode) + " and " + (string.IsNullOrWhiteSpace(datecondition) ? "I.invi_date >= '" + initial_starting_date.ToString("yyyy-MM-dd 00:00:00") + "'" : datecondition) + " ",
                   Activity == null ? "" : "and " + (Activity == ActivityEnum.Sales ?
                   " (invi_issales = 1) " : " (invi_issales = 0 OR invi_variationtype in (1,3)) "),
                   voucherTypes == null ? "" : "and (" + (relativeVoucherTypes?.Any() != true ? "" : " invi_type in (" + relativevoucherthings + ") or ") + " vtyp_code in (" + vouchertypes + ")" + ")");
            // The caller's orderby travels as a separate " ORDER BY" argument next to the base
            // query's own order part.
            return Invoice.Queries.GetInvoicesQuery(basequery.selectwhat, basequery.top, sql, basequery.orderby, orderby != null ? " ORDER BY " + orderby : "");
        }

        /// <summary>
        /// When invi_relative already has a visible RelativeInvoices row pointing at it through
        /// invi_code2, a warning shows that invoice's preview and null is returned. Otherwise the
        /// preset holds invi_type and invi_relative, followed by every key of each prefilled Dict
        /// in order.
        /// </summary>
        public static Dict CreateRelativeVoucher(int invi_type, int? invi_relative, ActivityEnum Activity, params Dict[] otherprefilled)
        {
            if (invi_relative != null)
            {
                var releatives = c.SelectLocalRecords("RelativeInvoices", "invr_visible = 1 and invi_code2 = " + invi_relative);
                if (releatives.Length > 0)
                {
                    var foundentity = c.SelectLocalRecords("Invoices", "invi_visible = 1 and invi_code = " + invi_relative);
                    Configuration.Out.ShowWarning(string.Format("{0}\n\n{1}",
                        Resource1.Invoices_THERE_IS_ALREADY_ONE_RELATIVE_VOUCHER,
                        VoucherDetail.GetInvoicePreview(foundentity[0])));
                    return null;
                }
            }
            Dict preset = new Dict
            {
                { "invi_type", invi_type },
                { "invi_relative", invi_relative }
            };
            if (otherprefilled?.Length > 0)
            {
                foreach (var p in otherprefilled)
                {
                    foreach (var kp in p)
                        preset.Add(kp.Key, kp.Value);
                }
            }
            return preset;
        }

        #endregion

        #region Notes

        /// <summary>
        /// Null means not loaded. ResetTemplateNotes clears it.
        /// </summary>
        static List<Note> listofnotes = null;
        public static List<Note> TemplateNotes
        {
            get
            {
                if (listofnotes == null)
                {
                    listofnotes = GetTemplateNotes();
                    // Raised only on the read that reloads the list, with a null sender. The field
                    // is already set, so a handler reading TemplateNotes gets the new list rather
                    // than triggering another load.
                    if (TemplateNotesChanged != null)
                        TemplateNotesChanged(null, EventArgs.Empty);
                }
                return listofnotes;
            }
        }
        public static event EventHandler TemplateNotesChanged;

        static List<Note> GetTemplateNotes()
        {
            // Ordering by Code is what makes GetOldestTemplateNote return the lowest code.
            List<Note> list = c.ORMListObject<Note>("invn_type = " + (int)NotesTypeEnum.Template).OrderBy(x => x.Code).ToList();
            return list;
        }

        public static void ResetTemplateNotes()
        {
            listofnotes = null;
        }

        static Note emptynote { get; set; }

        public static Note EmptyNote
        {
            get
            {
                // Takes the Empty-type note with the lowest code. A null result is not cached, so
                // every read queries again until a row exists.
                if (emptynote == null)
                    emptynote = c.ORMObject<Note>("invn_type = " + (int)NotesTypeEnum.Empty, orderby: new[] { "invn_code" });
                return emptynote;
            }
        }

        /// <summary>
        /// Returns the template note with the lowest code, or null when there are none.
        /// </summary>
        public static Note GetOldestTemplateNote()
        {
            return TemplateNotes.FirstOrDefault();
        }

        #endregion

        #region Branches

        /// <summary>
        /// No database access: the list is built in memory from resource captions.
        /// </summary>
        public static List<CodeCaptionPair> Branches
        {
            get
            {
                if (branches == null)
                {
                    branches = GetBranches();
                }
                return branches;
            }
        }

        /// <summary>
        /// Builds exactly 101 entries, codes 0 to 100. Code 0 gets the headquarters caption
        /// followed by " (0)"; code 5 gets the branch caption followed by " 5". The method assigns
        /// the field itself as well as returning it.
        /// </summary>
        static List<CodeCaptionPair> GetBranches()
        {
            branches = new List<CodeCaptionPair>();
            for (int i = 0; i <= 100; i++)
            {
                string i_str = i.ToString();
                string caption = i == 0 ? Resource1.Customer_Branch_Headquarters + " (" + i_str + ")" :
                                          Resource1.Customer_Branch_Caption + " " + i_str;
                branches.Add(new CodeCaptionPair()
                {
                    Code = i,
                    Caption = caption
                });
            }
            return branches;
        }

        /// <summary>
        /// Rebuilds right away, since Count() forces the getter, so the captions are read from
        /// Resource1 again.
        /// </summary>
        public static void ResetBranches()
        {
            branches = null;
            Branches.Count();
        }

        static List<CodeCaptionPair> branches;
        #endregion

        #region Associates

        static List<Associate> associates;

        /// <summary>
        /// List of authenticated company objects.
        /// </summary>
        public static List<Associate> Associates
        {
            get
            {
                if (associates == null)
                {
                    // The event fires only on the read that loads the list, after the field is
                    // set.
                    associates = GetAssociates();
                    if (AssociatesChanged != null)
                        AssociatesChanged(null, EventArgs.Empty);
                }
                return associates;
            }
        }

        public static event EventHandler AssociatesChanged;
        /// <summary>
        /// Keeps associates with no cust_code or the configured one, and sale_code of at least 10.
        /// They are sorted by ParentCode (null first) and then by Name. Each child gets a reference
        /// to the entry in this list whose Code equals its ParentCode, and that entry is marked
        /// IsParent. A returned copy of the list is what gets cached.
        /// </summary>
        static List<Associate> GetAssociates()
        {
            List<Associate> list_temp = c.ORMListObject<Associate>("(cust_code is null OR cust_code = " + Configuration.opt_cust_code + ") and sale_code >= 10").OrderBy(x => x.ParentCode).ThenBy(x => x.Name).ToList();
            for (int i = 0; i < list_temp.Count; i++)
            {
                if (list_temp[i].ParentCode != null && list_temp[i].ParentFK == null)
                {
                    list_temp[i].ParentFK = list_temp.FirstOrDefault(x => x.Code == list_temp[i].ParentCode);
                    list_temp[i].ParentFK.IsParent = true;
                }
            }
            return list_temp.ToList();
        }

        public static void ResetAssociates()
        {
            associates = null;
        }
        #endregion

        #region Specialities

        static List<Speciality> specialities = null;
        public static List<Speciality> Specialities
        {
            get
            {
                if (specialities == null)
                {
                    // The event fires only on the read that loads the list.
                    specialities = GetSpecialities();
                    if (SpecialitiesChanged != null)
                        SpecialitiesChanged(null, EventArgs.Empty);
                }
                return specialities;
            }
        }

        /// <summary>
        /// The first match wins, or null when no speciality has the code.
        /// </summary>
        public static Speciality GetSpeciality(int spec_code)
        {
            return Specialities.FirstOrDefault(p => p.Code == spec_code);
        }

        public static event EventHandler SpecialitiesChanged;
        static List<Speciality> GetSpecialities()
        {
            var page = c.ORMListObject<Speciality>();
            return page.ToList();
        }

        public static void ResetSpecialities()
        {
            specialities = null;
        }

        #endregion

        #region UserData

        /// <summary>
        /// Clears CommonLists' custom fields and the voucher-type series, extras and speciality
        /// details. Voucher types themselves stay loaded.
        /// </summary>
        public static void ResetUserData()
        {
            CommonLists.ResetCustomFields();
            ResetVoucherTypeRelated();
        }

        #endregion

        #region VoucherTypes
        /// <summary>
        /// Null means not loaded. ResetVoucherTypes clears it together with its index.
        /// </summary>
        static List<VoucherType> vouchertypes = null;
        /// <summary>
        /// Gets <see cref="VoucherType"/> objects in their readonly form.
        /// </summary>
        public static List<VoucherType> VoucherTypes
        {
            get
            {
                if (vouchertypes == null)
                {
                    // Checked again inside the lock so that only one thread runs the load. The
                    // by-code index is built in the same locked step.
                    lock (voucherTypesLock)
                    {
                        if (vouchertypes == null)
                        {
                            vouchertypes = GetVoucherTypes();
                            voucherTypesById = vouchertypes.ToDictionary(vt => vt.Code);
                        }
                    }
                }
                return vouchertypes;
            }
        }
        static List<VoucherTypeSeries> vouchertypeseries;
        /// <summary>
        /// Gets <see cref="VoucherTypeSeries"/> objects correlated with voucher types.
        /// </summary>
        public static List<VoucherTypeSeries> VoucherTypeSeries
        {
            get
            {
                if (vouchertypeseries == null)
                {
                    // Series without a RelativeSeriesCode come first, since false sorts before
                    // true, followed by the rest in RelativeSeriesCode order. The by-code index is
                    // rebuilt with the list.
                    vouchertypeseries = c.ORMListObject<VoucherTypeSeries>().OrderBy(x => x.RelativeSeriesCode.HasValue).ThenBy(x => x.RelativeSeriesCode).ToList();
                    voucherTypeSeriesById = vouchertypeseries.ToDictionary(vts => vts.Code);
                }
                return vouchertypeseries;
            }
        }

        static List<SpecialityDetail> vouchertypesspecialitydetails = null;

        public static List<SpecialityDetail> VoucherTypesSpecialityDetails
        {
            get
            {
                if (vouchertypesspecialitydetails == null)
                {
                    // Keeps only visible speciality details tied to a voucher type. They are also
                    // grouped by voucher type into specialityDetailsByVoucherType.
                    vouchertypesspecialitydetails = c.ORMListObject<SpecialityDetail>(@"
vtyp_code is not null AND   spde_visible = 1").ToList();
                    specialityDetailsByVoucherType = vouchertypesspecialitydetails
                        .GroupBy(sd => sd.VoucherTypeCode)
                        .ToDictionary(g => g.Key, g => g.ToList());
                }
                return vouchertypesspecialitydetails;
            }
        }

        /// <summary>
        /// Null means not loaded. SetVoucherTypeExtras can fill it without the database.
        /// </summary>
        static IEnumerable<VoucherTypeExtra> vouchertypeextras = null;

        /// <summary>
        /// Works only when APIClientTestingEndpoint is set, and otherwise returns a Result with an
        /// error. It appends to the loaded extras, or starts a new list if none are loaded. Once
        /// this list is non-null, the getter neither loads from the database nor rebuilds the
        /// by-type dictionary cleared here.
        /// </summary>
        public static Result SetVoucherTypeExtras(List<VoucherTypeExtra> extras)
        {
            Result res = new Result();
            if (Configuration.APIClientTestingEndpoint)
            {
                var x = vouchertypeextras?.ToList() ?? new();
                x.AddRange(extras);
                vouchertypeextras = x;
                voucherTypeExtrasByType = null;
            }
            else
                res.AddError("This operation is not allowed in production mode.");
            return res;
        }

        public static IEnumerable<VoucherTypeExtra> VoucherTypeExtras
        {
            get
            {
                if (vouchertypeextras == null)
                {
                    vouchertypeextras = c.ORMListObject<VoucherTypeExtra>().ToList();
                    voucherTypeExtrasByType = vouchertypeextras.GroupBy(vte => vte.VoucherTypeCode)
                        .ToDictionary(g => g.Key, g => g.ToList());
                }
                return vouchertypeextras;
            }
        }

        /// <summary>
        /// Clears the related caches first so that series, extras and details reload after these
        /// types. The first pass sets the caption format and loads each type's foreign keys. The
        /// second pass copies the cancel and credit relations onto both the type and its
        /// VoucherDetail, once every type has loaded. Finally the series foreign keys are loaded
        /// and the list is published to CommonLists.
        /// </summary>
        static List<VoucherType> GetVoucherTypes()
        {
            ResetVoucherTypeRelated();
            // The field is set here as well as by the caller in the VoucherTypes getter.
            vouchertypes = c.ORMListObject<VoucherType>().ToList();
            foreach (var vt in vouchertypes)
            {
                vt.CaptionFormat = VoucherType_CaptionFormat;
                vt.LoadForeignKeyObjects(true);
            }
            foreach (var vt in vouchertypes)
            {
                var detail = vt.VoucherDetail;
                if (vt._IsCancelVoucherOf != null)
                    detail.IsCancelVoucherOf = vt.IsCancelVoucherOf = vt._IsCancelVoucherOf.VoucherDetail;
                if (vt._IsCreditVoucherOf != null)
                    detail.IsCreditVoucherOf = vt.IsCreditVoucherOf = vt._IsCreditVoucherOf.VoucherDetail;
                if (vt._HasCreditVoucher != null)
                    detail.HasCreditVoucher = vt.HasCreditVoucher = vt._HasCreditVoucher.VoucherDetail;
                if (vt._HasCancelVoucher != null)
                    detail.HasCancelVoucher = vt.HasCancelVoucher = vt._HasCancelVoucher.VoucherDetail;
            }
            // Reading VoucherTypeSeries here reloads it, because ResetVoucherTypeRelated cleared
            // it above.
            foreach (var p in VoucherTypeSeries)
            {
                p.LoadForeignKeyObjects(true);
            }
            CommonLists.VoucherTypes = vouchertypes.Cast<IUserFavourite>().ToList();
            return vouchertypes;
        }

        static readonly object voucherTypesLock = new object();

        /// <summary>
        /// Reading VoucherTypes first makes sure the types are loaded. Under the lock the by-code
        /// index is used. If the index has been cleared in the meantime, for example by
        /// ResetVoucherTypes, it falls back to a linear search of the list read earlier. It returns
        /// null for an unknown code.
        /// </summary>
        public static VoucherType GetVoucherType(int vtyp_code)
        {
            var tmp = VoucherTypes;
            lock (voucherTypesLock)
            {
                if (voucherTypesById != null)
                {
                    var vt = voucherTypesById.TryGetValue(vtyp_code, out var vt_) ? vt_ : null;
                    return vt;
                }
                else
                {
                    var vt = tmp.FirstOrDefault(vt => vt.Code == vtyp_code);
                    return vt;
                }
            }
        }

        /// <summary>
        /// Returns null when no voucher type has the code.
        /// </summary>
        public static VoucherDetail GetVoucherDetail(int vtyp_code)
        {
            var vt = GetVoucherType(vtyp_code);
            return vt?.VoucherDetail;
        }

        /// <summary>
        /// Series and speciality details are kept here. They are cleared by GetVoucherTypes through
        /// ResetVoucherTypeRelated when the types reload.
        /// </summary>
        public static void ResetVoucherTypes()
        {
            vouchertypes = null;
            voucherTypesById = null;
            vouchertypeextras = null;
            voucherTypeExtrasByType = null;
            CommonLists.VoucherTypes = null;
        }

        public static void ResetVoucherTypeRelated()
        {
            vouchertypeseries = null;
            voucherTypeSeriesById = null;
            vouchertypeextras = null;
            voucherTypeExtrasByType = null;
            vouchertypesspecialitydetails = null;
            specialityDetailsByVoucherType = null;
        }

        /// <summary>
        /// Each index is built whenever its list loads and is cleared together with it.
        /// </summary>
        static Dictionary<int, VoucherType> voucherTypesById;
        static Dictionary<int, VoucherTypeSeries> voucherTypeSeriesById;
        static Dictionary<int, List<SpecialityDetail>> specialityDetailsByVoucherType;
        static Dictionary<int, List<VoucherTypeExtra>> voucherTypeExtrasByType;

        /// <summary>
        /// Determines how should <see cref="ORM.Model.VoucherType"/> objects be shown by the UI presentation layer.
        /// More specifically about how to format the property returning <see cref="ORM.Model.VoucherType.Caption"/>.
        /// </summary>
        static string VoucherType_CaptionFormat = "{Name}";

        #endregion

        #region LOV

        /// <summary>
        /// Groups the cached values by Type. It is built together with listofvalues and reset with
        /// it.
        /// </summary>
        static Dictionary<string, List<LOVValue>> valuesByType = null;

        public static List<LOVValue> ListOfValues
        {
            get
            {
                if (listofvalues == null)
                {
                    listofvalues = GetListOfValues();
                    valuesByType = listofvalues.GroupBy(x => x.Type).ToDictionary(g => g.Key, g => g.ToList());
                }
                return listofvalues;
            }
        }

        static List<LOVValue> listofvalues;
        static List<LOVValue> GetListOfValues()
        {
            return c.ORMListObject<LOVValue>().ToList();
        }

        /// <summary>
        /// Reading ListOfValues builds valuesByType if needed. The lookup can return several
        /// groups, for example "Color" and "color" when the match ignores case, and SelectMany
        /// joins them. An unknown type gives an empty array. A name narrows the result to values
        /// with that name.
        /// </summary>
        public static LOVValue[] GetListOfValues(string typename, string name = null, bool casesensible = false)
        {
            var values = ListOfValues; // need initialization
            if (!valuesByType.TryGetValuesNocase(typename, out var list, casesensible: casesensible)) return Array.Empty<LOVValue>();
            var sel = list.SelectMany(list => list);
            if (name == null)
                return sel.ToArray();
            else
                return sel.Where(x => x.Name.EqNoCase(name, casesensible: casesensible)).ToArray();
        }

        /// <summary>
        /// Concatenates the values of each type in the order given. Unknown types add nothing.
        /// </summary>
        public static LOVValue[] GetListOfValues(string[] typenames, bool casesensible = false)
        {
            var values = ListOfValues; // need initialization
            return typenames.SelectMany(typename =>
                valuesByType.TryGetValuesNocase(typename, out var list, casesensible: casesensible)
                ? list.SelectMany(list => list) : Enumerable.Empty<LOVValue>()).ToArray();
        }

        public static void ResetListOfValues()
        {
            listofvalues = null;
            valuesByType = null;
        }

        #endregion

        #region CurrentVATRates

        public static List<FPA> VATRates
        {
            get
            {
                if (vatrates == null)
                {
                    vatrates = GetCurrentVATRates();
                    // The zero rate is the first enabled rate with RateCategory 0 whose
                    // CountryCode is 1 or null, since null counts as 1 here.
                    zeroRate = vatrates.FirstOrDefault(x => x.RateCategory == 0 && x.CountryCode.GetValueOrDefault(1) == 1);
                }
                return vatrates;
            }
        }

        static List<FPA> vatrates = null;

        /// <summary>
        /// A positive code keeps only rates with exactly that CountryCode, so rates with a null
        /// country are left out. Zero or below returns the cached list itself.
        /// </summary>
        public static List<FPA> GetCurrentVATRates(int countryCode)
        {
            var vatrates = VATRates;
            if (countryCode > 0)
                return vatrates.Where(x => x.CountryCode == countryCode).ToList();
            else return vatrates;
        }

        static List<FPA> GetCurrentVATRates()
        {
            // Read afresh: the list is rebuilt after ResetCurrentVATRates (the VAT screen's save),
            // when the query cache still holds the rates read before.
            return c.ORMListObject<FPA>("fpa_enabled = 1", nocache: true).ToList();
        }

        static FPA zeroRate = null;
        /// <summary>
        /// Reading VATRates computes zeroRate if needed. The result is null when no rate matches.
        /// </summary>
        public static FPA GetZeroVATRate()
        {
            var tmp = VATRates;
            return zeroRate;
        }

        /// <summary>
        /// Reloads right away, since Count() forces the getter, and recomputes the zero rate.
        /// </summary>
        public static void ResetCurrentVATRates()
        {
            vatrates = null;
            zeroRate = null;
            VATRates.Count();
        }

        #endregion

        #region ItemCategories
        static List<ItemCategory> itemcategories = null;

        public static List<ItemCategory> ItemCategories
        {
            get
            {
                if (itemcategories == null)
                {
                    // The by-code index is built with the list. ToDictionary throws if two
                    // categories share a code.
                    itemcategories = GetItemCategories();
                    itemCategoriesById = itemcategories.ToDictionary(ic => ic.Code);
                }
                return itemcategories;
            }
        }

        static List<ItemCategory> GetItemCategories()
        {
            var list = c.ORMListObject<ItemCategory>().ToList();
            return list;
        }

        static Dictionary<int, ItemCategory> itemCategoriesById;
        #endregion

        #region Import/Export Common
        /// <summary>
        /// Helper bound to CPVCodes.csv in the application data folder.
        /// </summary>
        public static CsvUtils CPVHelper = new CsvUtils("CPVCodes.csv", Configuration.app_data_dir);

        static List<CPVRecord> cpvcodes = null;
        /// <summary>
        /// Reloads when the list is null or empty, so an empty result is fetched again on every
        /// call.
        /// </summary>
        public static async Task<List<CPVRecord>> CPVCodes()
        {
            if (cpvcodes == null || !cpvcodes.Any())
            {
                cpvcodes = await GetCPVCodes();
            }
            return cpvcodes;
        }

        static async Task<List<CPVRecord>> GetCPVCodes()
        {
            return await CPVHelper.GetCsvData(importCsvFunc: (string filePath) => CsvUtils.ImportCsvAsync<CPVRecord, CPVRecordMap>(filePath, hasHeaderRecord: true));
        }

        /// <summary>
        /// Calls GetCPVCodes directly, so each call reads through the helper instead of using
        /// cpvcodes. Codes must match exactly.
        /// </summary>
        public static async Task<CPVRecord> GetCPVCode(string cpvcode)
        {
            var codes = await GetCPVCodes();
            return codes?.FirstOrDefault(x => x.Code == cpvcode);
        }

        public static void ResetCPVCodes()
        {
            cpvcodes = null;
        }

        /// <summary>
        /// Helper bound to AAHTList.csv in the application data folder.
        /// </summary>
        public static CsvUtils AAHTHelper = new CsvUtils("AAHTList.csv", Configuration.app_data_dir);

        static List<AAHTRecord> aahtlist = null;
        /// <summary>
        /// Reloads when the list is null or empty, the same as CPVCodes.
        /// </summary>
        public static async Task<List<AAHTRecord>> AAHTList()
        {
            if (aahtlist == null || !aahtlist.Any())
            {
                aahtlist = await GetAAHTList();
            }
            return aahtlist;
        }

        /// <summary>
        /// Uses the cached list. It returns every record whose AHTVATNumber matches exactly, or an
        /// empty list.
        /// </summary>
        public static async Task<List<AAHTRecord>> GetAAHTList(string vatnumber)
        {
            var codes = await AAHTList();
            return codes?.Where(x => x.AHTVATNumber == vatnumber).ToList();
        }

        static async Task<List<AAHTRecord>> GetAAHTList()
        {
            return await AAHTHelper.GetCsvData(importCsvFunc: (string filePath) => CsvUtils.ImportCsvAsync<AAHTRecord, AAHTRecordMap>(filePath, hasHeaderRecord: true));
        }

        #endregion

        #region Currencies

        static List<Currency> currencies = null;

        /// <summary>
        /// Builds the list on first read. LoadCurrencies also stores it, so later reads reuse it.
        /// </summary>
        public static List<Currency> Currencies => currencies ?? LoadCurrencies();
        /// <summary>
        /// Matches "EUR" case-insensitively, and returns null if the list has no such entry.
        /// </summary>
        public static Currency Currency_Euro => Currencies.FirstOrDefault(x => x.AlphabeticCode.EqNoCase("EUR"));

        /// <summary>
        /// The list is built in code, not read from the database, and holds only the euro entry
        /// with code 1.
        /// </summary>
        public static List<Currency> LoadCurrencies()
        {
            var list = new List<Currency>
            {
                new Currency() { Code = 1, StandardName = "Euro", Name="Euro", ISO_4712 = 978, AlphabeticCode = "EUR", Format = "{amount} {symbol}" }
            };
            currencies = list;
            return list;
        }

        public static void ResetCurrencies() => currencies = null;

        #endregion
    }
}
