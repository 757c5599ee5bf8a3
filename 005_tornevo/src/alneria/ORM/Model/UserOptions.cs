/*
 * Keeps option values for an options row and its user, in memory and in the database. OptionsBase
 * loads its OptionsItemValue rows into Items. It then checks them against the shared static
 * catalog OptionsItem.AllItems, saves a default-valued row for each catalog entry that has no
 * value, and reloads if any row was saved. Typed getters map an enum member to a catalog item
 * through its integer value and read the matching value from Items. ReadCredentials pulls string
 * properties by name and decrypts the password when it can. Items and AllItems are filled during
 * LoadChildren, so lookups depend on that load having run.
 */
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Logging;
using tornevo.Core.Registration;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Mail;
using alneria.Connectivity;
using alneria.API.DBTasks.Encryption;

namespace alneria.ORM.Model
{
    [ClassAttributes(TableName = "Options")]
    public abstract class OptionsBase : ORMObjectSave
    {
        #region Constructors

        /// <summary>
        /// Reads the logger from Configuration on every access, so it follows any later change to
        /// Configuration.ConsoleOut.
        /// </summary>
        private static AnsiConsoleOut _out => Configuration.ConsoleOut;
        /// <summary>
        /// Shared by all instances. LoadAllItems sets it from the server connection's user lookup
        /// and otherwise leaves it as it was.
        /// </summary>
        public static int? AppUserId;
        /// <summary>
        /// Backing store for spec_code, whose setter also copies each value into Configuration.
        /// </summary>
        private int? _spec_code = null;
        public OptionsBase()
        {
            Code = -1;
            CurrentVersion = ConnBase.CurrentVersion;
        }

        public OptionsBase(Dict row) : base(row)
        {
            CurrentVersion = ConnBase.CurrentVersion;
        }

        public OptionsBase(System.Data.DataRow row) : base(row)
        {
            CurrentVersion = ConnBase.CurrentVersion;
        }

        #endregion Constructors

        /// <summary>
        /// SetDefaultItems uses this catalog only while OptionsItem.AllItems is still null, so the
        /// first instance to load decides the shared catalog.
        /// </summary>
        protected abstract OptionsItem[] GetDefaultItems();

        /// <summary>
        /// LoadAllItems must run first, because SetDefaultItems reads Items to decide which
        /// defaults are missing.
        /// </summary>
        public override void LoadChildren(bool ondemand)
        {
            LoadAllItems();
            SetDefaultItems();
        }

        public ORMObject OwnerBase { get; set; }
        /// <summary>
        /// Loads all items of this string.
        /// </summary>
        private void LoadAllItems()
        {
            // With a server connection, the first row's usop_code goes into AppUserId only when it
            // is an int. An empty result or a value of another type leaves AppUserId unchanged.
            // Items is then replaced by a fresh query either way.
            Dict[]? retiD;int userId=0;
            if (Configuration.conn_server != null)
            {
                         retiD = Configuration.conn.QueryScriptList("SELECT usop_code FROM [TLK_VW_GetUserIdForConnection]");
                if (retiD != null && retiD.Any() && retiD[0].ContainsKey("usop_code") && retiD[0]["usop_code"] is int intValue)
                {
                    userId = intValue;
                    AppUserId = userId;
                }
            }
            this.Items = this.LoadItemValue().ToList();
        }

        private IEnumerable<OptionsItemValue> LoadItemValue(int? opit_code = null)
        {
            // Each clause is an empty string when its condition fails. A single-file connection
            // filters on this row's Code, and a server connection filters on UserId only when
            // UserId is set.
            var filter = new[]
            {
                Conn.IsConnSingleFile ? $"opt_code = {Code}" : "",
                Conn.IsConnServer && UserId != null ? $"user_id = {UserId}" : "",
                opit_code == null ? "" : $"opit_code = {opit_code}"
            };

            // Empty clauses are dropped before the AND join. So a server connection with UserId 7
            // and opit_code 12 gives "user_id = 7 AND opit_code = 12".
            var filter_string = filter.ToText(" AND ", removeempty: true);
            return Configuration.conn.ORMListObject<OptionsItemValue>(filter_string);
        }

        /// <summary>
        /// Sets the default items.
        /// </summary>
        protected void SetDefaultItems()
        {
            // The catalog is static and shared by every OptionsBase and OptionsItem, so it is
            // filled only when still null.
            if (OptionsItem.AllItems == null)
                OptionsItem.AllItems = GetDefaultItems();
            bool any_inserted = false;
            foreach (var def_itm in OptionsItem.AllItems)
            {
                var itm = this.GetItem(def_itm);
                if (itm == null)
                {
                    // A missing value is created with the catalog default under this row's Code
                    // and UserId and saved at once.
                    itm = new OptionsItemValue(this.Code, def_itm, def_itm.DefaultValue);
                    itm.UserId = this.UserId;
                    var chit = itm.SaveChanges();
                    any_inserted = true;
                }
            }

            // Reloading after inserts brings the saved rows into Items as the database now holds
            // them, so later GetItem calls find them. When nothing was inserted, the current Items
            // stay.
            if (any_inserted) LoadAllItems();
        }

        private OptionsItemValue GetItem(OptionsItem oi)
        {
            // Matches on both UserId and the catalog item's Code, so values belonging to other
            // users in Items are skipped. Every match is logged.
            var list = this.Items.Where(x => x.UserId == UserId && x.OptionsItemId == oi.Code).ToList();
            if (list.Count > 0) Loginfo(list.Select(x => x.Describe()).ToTextLines());

            OptionsItemValue oiv;
            // OrderBy on a bool puts false first, so among several matches one whose Value is null
            // is returned ahead of one with a value. With no match the lookup logs at debug level
            // and returns null.
            if (list.Count >= 0 && (oiv = list.OrderBy(x => x.Value != null).FirstOrDefault()) != null)
            {
                Loginfo("Take: " + oiv.Describe());
                return oiv;
            }

            _out.LogDebug("Not found: " + oi.Fullname);
            return null;
        }

        /// <summary>
        /// Logs under the user-options debug area with an information dialog type and passes the
        /// logger's return value back.
        /// </summary>
        private static string Loginfo(string msg, string subject = null, DebugLevel? debug = null)
        {
            return _out.LogInfo(msg, subject, DialogType.Information, debug, debugarea: DebugAreas.LOG_USEROPTIONS);
        }

        /// <summary>
        /// Hides the base SaveChanges and forwards every argument unchanged, so calls through an
        /// OptionsBase reference and through the base type behave alike.
        /// </summary>
        public new DataChange SaveChanges(bool customfieldsonly = false, bool donttouch = false, bool forceInsert = false, string sdf = null)
        {
            return base.SaveChanges(customfieldsonly, donttouch, forceInsert, sdf);
        }
        [ModelAttributes(Field = "opt_code")]
        public override int Code { get; set; }

        [ModelAttributes(Field = "cust_code")]
        public int cust_code { get; set; }

        [ModelAttributes(Field = "cust_code_en")]
        public int cust_code_en { get; set; }

        /// <summary>
        /// Null until LoadAllItems runs. GetItem and ReloadItemValue both read it directly.
        /// </summary>
        protected List<OptionsItemValue> Items { get; set; }

        [ModelAttributes(Field = "opt_dtax")]
        public decimal opt_dtax { get; protected set; }

        [ModelAttributes(Field = "opt_withheldcategory")]
        public int? opt_withheldcategory {get;set;}

        [ModelAttributes(Field = "opt_visible", ApiProvider = APIProviderEnum.No)]
        public override bool Visible { get; set; }

        /// <summary>
        /// Returns null when the enum has no catalog entry, when no value is stored, or when the
        /// stored value is itself null.
        /// </summary>
        public string GetItemValue(Enum item)
        {
            var oiv = this.GetItem(item);
            return oiv?.Value;
        }

        public OptionsItem GetORMItem(Enum item)
        {
            // Convert.ChangeType turns the enum into its underlying numeric type. Only int-backed
            // enums match, so an enum member with value 5 finds the catalog item whose Code is 5.
            // Other underlying types give null. AllItems must already be set.
            var value = Convert.ChangeType(item, item.GetTypeCode());
            if (value is int intValue)
            {
                return OptionsItem.AllItems.FirstOrDefault(x => x.Code == intValue);
            }

            return null;
        }

        /// <summary>
        /// Searches the loaded values rather than the catalog, so an item that has no value in
        /// Items is not found by name.
        /// </summary>
        public OptionsItem GetORMItem(string itemname) => this.Items.FirstOrDefault(x => x.Name == itemname)?.Item;


        /// <summary>
        /// Goes through the catalog first. An enum with no catalog entry yields null without
        /// reading Items.
        /// </summary>
        public OptionsItemValue GetItem(Enum item, bool reloadvalue = false)
        {
            var oi = this.GetORMItem(item);
            return oi == null ? null : this.GetItem(oi);
        }

        [ModelAttributes(Field = "opt_mail_ccowner")]
        public bool opt_mail_ccowner { get; protected set; }

        [ModelAttributes(Field = "opt_mail_sendtype")]
        public int? opt_mail_sendtype { get; protected set; }

        [ModelAttributes(Field = "opt_mail_smtphost")]
        public string opt_mail_smtphost { get; internal set; }

        [ModelAttributes(Field = "opt_mail_smtpport")]
        public int opt_mail_smtpport { get; protected set; }

        [ModelAttributes(Field = "opt_mail_smtpusername")]
        public string opt_mail_smtpusername { get; protected set; }

        [ModelAttributes(Field = "opt_mail_smtppassword")]
        public string opt_mail_smtppassword { get; protected set; }

        [ModelAttributes(Field = "spec_code")]
        public int? spec_code
        {
            get
            {
                return _spec_code;
            }
            // Setting this also updates Configuration.spec_code, so loading or assigning an
            // options row changes that global value too.
            set
            {
                _spec_code = value;
                Configuration.spec_code = value;
            }
        }

        [ModelAttributes(Field = "opt_backup_date")]
        public DateTime? opt_backup_date { get; protected set; }

        [ModelAttributes(Field = "opt_backup_reason")]
        public int opt_backup_reason { get; protected set; }

        [ModelAttributes(Field = "opt_password")]
        public string opt_password { get; protected set; }

        [ModelAttributes(Field = "opt_username_myf")]
        public string opt_username_myf { get; protected set; }

        [ModelAttributes(Field = "opt_password_myf")]
        public string opt_password_myf { get; protected set; }

        [ModelAttributes(Field = "opt_username_afmgsis")]
        public string opt_username_afmgsis { get; protected set; }

        [ModelAttributes(Field = "opt_password_afmgsis")]
        public string opt_password_afmgsis { get; protected set; }

        [ModelAttributes(Field = "opt_password_easkeygsis")]
        public string opt_password_easkeygsis { get; protected set; }

        [ModelAttributes(Field = "opt_box_serialkey")]
        public string opt_box_serialkey { get; protected set; }

        [ModelAttributes(Field = "opt_old_inv_header")]
        public bool opt_old_inv_header { get; protected set; }

        [ModelAttributes(Field = "opt_verifiedemail")]
        public string opt_verifiedemail { get; set; }

        [ModelAttributes(Field = "opt_boxrequired")]
        public bool opt_boxrequired { get; set; }

        [ModelAttributes(Field = "opt_posrequired")]
        public bool opt_posrequired { get; set; }

        [ModelAttributes(Field = "opt_fpa")]
        public int opt_fpa { get; set; }

        [ModelAttributes(Field = "opt_auto_afmgsis")]
        public bool opt_auto_afmgsis { get; set; }

        public static object ObtionsBase { get; private set; }

        /// <summary>
        /// Queries only rows of this item's Code. When one is found, every cached value with that
        /// Code is swapped for it. A null item or an empty result returns null and leaves Items
        /// unchanged.
        /// </summary>
        public OptionsItemValue ReloadItemValue(OptionsItem optionitem)
        {
            OptionsItemValue oiv;
            if (optionitem != null && (oiv = this.LoadItemValue(optionitem.Code).FirstOrDefault()) != null)
            {
                Items.RemoveAll(x => x.OptionsItemId == optionitem.Code);
                Items.Add(oiv);
                return oiv;
            }
            return null;
        }

        /// <summary>
        /// Both typed getters return null when the value row is missing. The conversion itself
        /// comes from ValueInt or ValueBoolean on the value row.
        /// </summary>
        public int? GetItemValueInt(Enum item)
        {
            var oi = GetItem(item);
            return oi?.ValueInt;
        }

        public bool? GetItemValueBoolean(Enum item)
        {
            var oi = GetItem(item);
            return oi?.ValueBoolean;
        }

        public TEnum? GetItemValue<TEnum>(Enum item) where TEnum : struct, Enum
        {
            var oi = GetItem(item);
            if (oi == null) return null;

            var enumValue = default(TEnum);
            // The stored string is parsed as an enum name or number. A null or unparseable value
            // gives null rather than the enum's default.
            return Enum.TryParse<TEnum>(oi.Value, out enumValue) ? (TEnum?)enumValue : null;
        }


        /// <summary>
        /// Each non-null item overwrites its ref argument, and a null item leaves the caller's
        /// value in place. Every item passed must have a value in Items, because GetItem's result
        /// is dereferenced directly.
        /// </summary>
        public void ReadCredentialsOptionsItems(OptionsItem item_username, OptionsItem item_password, OptionsItem item_url, ref string username, ref string password, ref string url)
        {
            if (item_username != null) username = GetItem(item_username).Value;
            if (item_password != null) password = GetItem(item_password).Value;
            if (item_url != null) url = GetItem(item_url).Value;
        }

        public static string? UseEncryptionPassword { get; set; }

        /// <summary>
        /// An explicitly set UseEncryptionPassword wins. Otherwise the registration key is used
        /// when activated, and null otherwise.
        /// </summary>
        static string? EncryptionPassword => UseEncryptionPassword ?? (UserRegInfo.IsActivated() ? UserRegInfo.GetPKey() : null);

        public void ReadCredentials(string username_field, string password_field, ref string username, ref string pass)
        {
            // The field names must name public properties of the runtime type. A non-string
            // property value becomes null through the as cast.
            if (username_field != null)
                username = GetType().GetProperty(username_field).GetValue(this, null) as string;

            if (password_field != null)
            {
                pass = GetType().GetProperty(password_field).GetValue(this, null) as string;
                string decrypted_pass;
                // A password that decrypts is replaced by its plain text. One that fails to
                // decrypt is returned as stored.
                if (pass != null && AESThenHMAC.TryDecryptWithPassword(pass, EncryptionPassword, out decrypted_pass)) pass = decrypted_pass;
            }
        }

        /// <summary>
        /// Empty hook that derived option classes can override.
        /// </summary>
        public virtual void UpdateOptionsObjects()
        {
        }

        public List<OptionsItemValue> GetItemsForUser(int installationId)
        {
            // Compares each value's UserId with this row's UserId converted to a string.
            return Items.Where(x => x.UserId == UserId.ToString()).ToList();
        }
    }

    /// <summary>
    /// Catalog entry for one option. Value rows point to it by storing its Code in OptionsItemId,
    /// and it carries the option's scope, encryption flag, default value and an optional validator.
    /// </summary>
    public class OptionsItem : ORMObject
    {
        public OptionsItem()
        {
            Code = -1;
            // SetAllItems is virtual and called from the constructor, so a derived override runs
            // before the derived constructor body. The base version does nothing and leaves
            // AllItems null.
            if (AllItems == null) SetAllItems();
            CurrentVersion = ConnBase.CurrentVersion;
        }

        public override int Code { get; set; }

        public override bool Visible { get; set; }

        public OptionsScope Scope { get; set; }

        public bool IsEncrypted { get; set; }

        public string Fullname { get; set; }

        public object DefaultValue { get; set; }

        public Func<string, ResultItem> Validate { get; set; }

        /// <summary>
        /// Shared by every OptionsItem and by OptionsBase. Once set, it stays until code assigns it
        /// again.
        /// </summary>
        public static OptionsItem[] AllItems { get; set; }

        public bool IsUserScope => this.Scope == OptionsScope.User;

        protected virtual void SetAllItems()
        {
        }

        /// <summary>
        ///     Determines whether [option value exist for] [the specified user identifier].
        /// </summary>
        /// <param name="user_id">The user identifier.</param>
        /// <param name="scope">The scope.</param>
        /// <returns>
        ///     <c>true</c> if [option value exist for] [the specified user identifier]; otherwise, <c>false</c>.
        /// </returns>
        public bool DoesOptionValueExist(string user_id, int? usop_code, OptionsScope scope, IEnumerable<OptionsItemValue> existingValues)
        {
            // A null collection counts as no value. Otherwise one entry must match the user id,
            // the installation code and its own item's scope; this item's Code is not compared.
            if (existingValues == null) return false;
            var rows = existingValues.Where(x => x.UserId == user_id && x.UserOptionsInstallations == usop_code &&
                                                 x.Item.Scope == scope);
            return rows.Any();
        }
    }
}
