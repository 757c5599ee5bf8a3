/*
 * Defines the option items the application knows about and reads their stored values for an
 * Options record. GetDefaultItems builds the full catalogue from three sources: fixed user-scope
 * items, the credential arrays held in fields, and items generated per payment enum value by
 * CreateCommonItems, whose codes and names come from GetCommonItem. A lookup goes from an entity
 * and a common item to a generated name, then to the ORM item through GetORMItem, then to a stored
 * value through GetItem. LoadChildren attaches the owning record before base loading, and
 * UpdateOptionsObjects replaces the process-wide data and options objects.
 */
using System.Linq;
using System;
using System.Configuration;
using tornevo.Core.API;
using alneria.ORM.Model;
using tornevo.Core.ORM.Enums;
using System.ComponentModel.DataAnnotations;

namespace tornevo.Core.ORM.Model
{
    [ClassAttributes(TableName = "Options")]
    public partial class Options : alneria.ORM.Model.OptionsBase
    {
        /// <summary>
        /// Send-method and credential items for one data provider, with fixed codes. GetDefaultItem
        /// and GetItem match by code, so a code reused across these arrays or the list in
        /// GetDefaultItems would return only the first match. Only the ApiKey item is stored
        /// encrypted.
        /// </summary>
        private readonly OptionsItem[] OptionItems_MyDATAProvider_tornevo = new OptionsItem[]
        {
            new UserOptionsItem { Code = 190, Fullname = "app.mydataprovider.tornevo.sendmethod", DefaultValue = 4 },
            new UserInstallationOptionsItem(OptCommonItems.Credentials_UserId) { Code = 183, Fullname = "app.mydataprovider.tornevo.credentials.userid" },
            new UserInstallationOptionsItem(OptCommonItems.Credentials_ApiKey) { Code = 181, Fullname = "app.mydataprovider.tornevo.credentials.apikey", IsEncrypted = true },
            new UserInstallationOptionsItem(OptCommonItems.Credentials_Url) { Code = 182, Fullname = "app.mydataprovider.tornevo.credentials.url" },
        };

        private readonly OptionsItem[] OptionItems_MyDATAProvider_ecos = new OptionsItem[]
        {
            new UserOptionsItem { Code = 150, Fullname = "app.mydataprovider.ecos.sendmethod", DefaultValue = 4 },
            new UserInstallationOptionsItem(OptCommonItems.Credentials_UserId) { Code = 170, Fullname = "app.mydataprovider.ecos.credentials.userid" },
            new UserInstallationOptionsItem(OptCommonItems.Credentials_ApiKey) { Code = 171, Fullname = "app.mydataprovider.ecos.credentials.apikey", IsEncrypted = true },
            new UserInstallationOptionsItem(OptCommonItems.Credentials_Url) { Code = 172, Fullname = "app.mydataprovider.ecos.credentials.url" },
        };

        /// <summary>
        /// Unlike the two arrays above, this one has no send-method item, only the three credential
        /// items.
        /// </summary>
        private readonly OptionsItem[] OptionItems_MyDATAProvider_parochos = new OptionsItem[]
        {
            new UserInstallationOptionsItem(OptCommonItems.Credentials_UserId) { Code = 220, Fullname = "app.mydataprovider.parochos.credentials.userid" },
            new UserInstallationOptionsItem(OptCommonItems.Credentials_ApiKey) { Code = 221, Fullname = "app.mydataprovider.parochos.credentials.apikey", IsEncrypted = true },
            new UserInstallationOptionsItem(OptCommonItems.Credentials_Url) { Code = 222, Fullname = "app.mydataprovider.parochos.credentials.url" },
        };

        private readonly OptionsItem[] OptionItems_MyDATA_IAPR = new OptionsItem[]
        {
            new UserInstallationOptionsItem(OptCommonItems.Credentials_UserId) { Code = 160, Fullname = "app.mydata.credentials.userid" },
            new UserInstallationOptionsItem(OptCommonItems.Credentials_ApiKey) { Code = 161, Fullname = "app.mydata.credentials.apikey", IsEncrypted = true },
            new UserInstallationOptionsItem(OptCommonItems.Credentials_Url) { Code = 162, Fullname = "app.mydata.credentials.url" },
        };

        public Options() { }
        public Options(Core.Dict row) : base(row) { }
        public Options(System.Data.DataRow row) : base(row) { }
        /// <summary>
        /// The owner is loaded only when cust_code is positive; otherwise Owner keeps whatever it
        /// already held. It is set before the base loading step runs.
        /// </summary>
        public override void LoadChildren(bool ondemand)
        {
            // The filter text is built by appending the numeric code directly to the query string.
            if (this.cust_code > 0) Owner = Core.Configuration.conn.ORMObject<Individual>("cust_code = " + this.cust_code) as Individual;
            base.LoadChildren(ondemand);
        }
        public Customer Owner
        {
            // Returns null when OwnerBase holds something that is not a Customer.
            get => this.OwnerBase as Customer;
            set => this.OwnerBase = value;
        }

        /// <summary>
        /// Replaces two process-wide objects in order: first a new Data built without downloading
        /// files, then the options record re-queried with the filter cust_code is not null. Code
        /// that still holds the old references keeps using the old objects.
        /// </summary>
        public override void UpdateOptionsObjects()
        {
            // Update minimal, less objects in memory and less time
            Core.Configuration2.data = new Data(downloadFiles: false);
            Core.Configuration.options = Core.Configuration.conn.ORMObject<Options>($"cust_code is not null");
        }

        /// <summary>
        /// Casts the OptItems value to its code and returns the first catalogue item with that
        /// code, or null if there is none. The whole catalogue is rebuilt on every call.
        /// </summary>
        public alneria.ORM.Model.OptionsItem GetDefaultItem(OptItems oi)
        {
            return this.GetDefaultItems().FirstOrDefault(x => x.Code == (int)oi);
        }

        protected override alneria.ORM.Model.OptionsItem[] GetDefaultItems()
        {
            // When ApplicationSettings is null, the backup frequency falls back to 1 and the
            // export language to "el"; otherwise both come from the settings entries.
            var ApplicationSettings = Core.Configuration.ApplicationSettings;

            // Union keeps the order in which items are first seen and drops items that the item
            // type's equality treats as equal. The fixed list therefore comes first, then the
            // provider arrays, then the items generated per payment enum value, and the last
            // credential array comes at the end. Of the fixed items, only the two inventory prefix
            // items have a validator, which calls ValidateItemIntCode with 6.
            var oi = new OptionsItem[]
            {
                new UserOptionsItem { Code = 10, Fullname = "app.backup.frequency", DefaultValue = ApplicationSettings != null ? ApplicationSettings["AUTOBACKUP_FREQ"] : 1 },
                new UserOptionsItem { Code = 12, Fullname = "app.backup.oncloud", DefaultValue = false },
                new UserOptionsItem { Code = 20, Fullname = "app.invoice.export.language", DefaultValue = ApplicationSettings != null ? ApplicationSettings["LANGUAGE"] : "el" },
                new UserOptionsItem { Code = 21, Fullname = "app.invoice.export.showcustomerbalance", DefaultValue = false },
                new UserOptionsItem { Code = 30, Fullname = "app.invoice.mydata.invdoc_graceperiod", DefaultValue = 0 },
                new UserOptionsItem { Code = 40, Fullname = "app.invoice.vatexemptioncategory", DefaultValue = null },
                new UserOptionsItem { Code = 41, Fullname = "app.invoice.vatexemptioncategory_default", DefaultValue = 30 },
                new UserOptionsItem { Code = 31, Fullname = "app.invoice.mydata.otheramountvat_record", DefaultValue = false },
                new UserOptionsItem { Code = 100, Fullname = "app.ui.dialogs.vouchertypes", DefaultValue = 1 },
                new UserOptionsItem { Code = 110, Fullname = "app.reports.includecancelledinvoices", DefaultValue = true },
                new UserOptionsItem { Code = 32, Fullname = "app.invoice.mydata.qrurlpath", DefaultValue = "TimologioQR/QRInfo" },
                new UserOptionsItem { Code = 120, Fullname = "app.inventory.periodresolution", DefaultValue = InventoryPeriodResolution.Annually },
                new UserOptionsItem { Code = 130, Fullname = "app.inventory.codename.salesprefix", DefaultValue = "990-", Validate = value => tornevo.Core.API.Items.ValidateItemIntCode(value, 6) },
                new UserOptionsItem { Code = 131, Fullname = "app.inventory.codename.purchasesprefix", DefaultValue = "991-", Validate = value => tornevo.Core.API.Items.ValidateItemIntCode(value, 6) },
                new UserOptionsItem { Code = 135, Fullname = "app.mydataprovider.selected", DefaultValue = 0 },
            }
            .Union(OptionItems_MyDATAProvider_ecos)
            .Union(OptionItems_MyDATAProvider_tornevo)
            .Union(OptionItems_MyDATAProvider_parochos)

            // Adding NSP
            .Union(CreateCommonItems(PaymentsNSPsEnum.MellonTechnologies))
            .Union(CreateCommonItems(PaymentsNSPsEnum.VivaPaymentServices))
            .Union(CreateCommonItems(PaymentsNSPsEnum.DemoBase64))
            .Union(CreateCommonItems(PaymentsNSPsEnum.NexiGreece))
            .Union(CreateCommonItems(PaymentsNSPsEnum.NexiFintechIQ))
            .Union(CreateCommonItems(PaymentsNSPsEnum.Cardlink))
            .Union(CreateCommonItems(PaymentsNSPsEnum.ToraDirect))
            .Union(CreateCommonItems(PaymentsNSPsEnum.MyPOSTechnologies))
            .Union(CreateCommonItems(PaymentsNSPsEnum.PancretanBank))
            .Union(CreateCommonItems(PaymentsNSPsEnum.AtticaBank))
            .Union(CreateCommonItems(PaymentsNSPsEnum.JCC))
            .Union(CreateCommonItems(PaymentsNSPsEnum.PBT))
            .Union(CreateCommonItems(PaymentsNSPsEnum.Epay))
            .Union(CreateCommonItems(PaymentsNSPsEnum.CosmotePayments))

            .Union(OptionItems_MyDATA_IAPR)
            .ToArray();
            return oi;
        }

        /// <summary>
        /// Turns an entity and a common item into the generated lower-case name and looks the item
        /// up by that name through the base GetORMItem.
        /// </summary>
        public alneria.ORM.Model.OptionsItem GetORMItem<T>(T entity, OptCommonItems commonItem) where T : System.Enum
        {
            var (code, codename) = GetCommonItem(entity, commonItem);
            var oi = GetORMItem(codename);
            return oi;
        }

        /// <summary>
        /// Returns null when either the item or its stored value is missing. reloadvalue is passed
        /// on to GetItem&lt;T&gt;.
        /// </summary>
        public string GetItemValue<T>(T entity, OptCommonItems commonItem, bool reloadvalue = false) where T : Enum
        {
            var value = GetItem(entity, commonItem, reloadvalue)?.Value;
            return value;
        }

        /// <summary>
        /// Works out which code to match stored values by. It then either reloads the value through
        /// ReloadItemValue or returns the first entry in Items whose OptionsItemId equals that
        /// code, or null if there is none.
        /// </summary>
        public OptionsItemValue GetItem(OptionsItem oi, bool reloadvalue = false)
        {
            int? itemcode = oi.Code;
            // Codes of 2000 and above belong to generated common items. For such an item, the name
            // is regenerated from a fixed PaymentsNSPsEnum value and the item's CommonItem, which
            // must therefore be set. The code is replaced by the regenerated one only when that
            // name equals the item's Fullname; items generated for other entities keep their own
            // code.
            if (itemcode >= 2000)
            {
                // Converting any signature common item to a normal item
                var (code, codename) = GetCommonItem(PaymentsNSPsEnum.VivaPaymentServices, oi.CommonItem.Value);
                if (codename == oi.Fullname)
                    itemcode = code;
            }

            OptionsItemValue ret;
            if (reloadvalue)
                ret = ReloadItemValue(oi);
            else
                ret = Items.FirstOrDefault(x => x.OptionsItemId == itemcode);

            return ret;
        }

        /// <summary>
        /// Returns null when no ORM item has the generated name. Otherwise the value is fetched
        /// with reloading through the non-generic GetItem, so the ORM item must be this file's
        /// OptionsItem type to survive the as cast.
        /// </summary>
        public OptionsItemValue GetItem<T>(T entity, OptCommonItems commonItem, bool reloadvalue = false) where T : Enum
        {
            var oi = GetORMItem(entity, commonItem);
            if (oi == null) return null;

            var (code, codename) = GetCommonItem(entity, commonItem);
            var value = GetItem(oi as OptionsItem, reloadvalue: true);
            return value;
        }

        /// <summary>
        /// Code and full name of the item generated for an entity (e.g. a payments NSP) and a
        /// common item: code 2000 + 100 x entity value + item value (VivaPaymentServices 116 with
        /// Credentials_UserId 12 gives 13612), name "app.[entity].[item key]" in lower case
        /// ("app.vivapaymentservices.credentials.userid"); the key is the item's Common short text,
        /// else its name.
        /// </summary>
        public static (int code, string codename) GetCommonItem<T>(T entity, OptCommonItems item) where T : System.Enum
        {
            int code = 2000 + Convert.ToInt32(entity) * 100 + (int)item;
            // Uses the ShortDescription of the item's Common attribute as the key. When the
            // attribute is absent or its ShortDescription is null, the enum member name is used
            // instead.
            var key = tornevo.Core.API.Utils.EnumUtils.GetEnumAttr<tornevo.Core.ORM.Model.Attributes.CommonAttribute, OptCommonItems>(item, false)?.ShortDescription ?? item.ToString();
            // The whole name is lower-cased, so any Fullname compared with it in GetItem must also
            // be lower case to match.
            return (code, ("app." + entity.ToString() + "." + key).ToLower());
        }

        /// <summary>
        /// The four common items created for an entity when CreateCommonItems gets no explicit
        /// list. Every GetDefaultItems call relies on this, since it passes none.
        /// </summary>
        private static OptCommonItems[] DefaultOptCommonItems = { OptCommonItems.Credentials_UserId, OptCommonItems.Credentials_ApiKey, OptCommonItems.Credentials_Url, OptCommonItems.POSTerminal_UserSettings };

        /// <summary>
        /// Builds one UserInstallation-scope item per common item, using the code and name from
        /// GetCommonItem. The Select is deferred, so the length check runs during ToArray. A name
        /// of 50 characters or more then aborts the whole build with an exception, which reaches
        /// the caller of GetDefaultItems.
        /// </summary>
        private static OptionsItem[] CreateCommonItems<T>(T entity, params OptCommonItems[] items) where T : System.Enum
        {
            // A null list and an empty list both fall back to the defaults.
            if (items == null || !items.Any())
                items = DefaultOptCommonItems;

            var oi = items.Select(item =>
            {
                var (code, codename) = GetCommonItem(entity, item);
                if (codename.Length >= 50) throw new Exception($"Name too long for options item ({codename}: {codename.Length})");
                return new UserInstallationOptionsItem(item) { Code = code, Fullname = codename };
            });

            return oi.ToArray();
        }

    }

    /// <summary>
    /// Adds the common item that an item was generated from, if any; GetItem reads it for codes of
    /// 2000 and above.
    /// </summary>
    public class OptionsItem : alneria.ORM.Model.OptionsItem
    {
        public OptCommonItems? CommonItem { get; set; }

        public OptionsItem(alneria.ORM.Model.OptionsScope scope)
        {
            this.Scope = scope;
        }
    }

    /// <summary>
    /// Items stored at User scope; CommonItem stays null.
    /// </summary>
    public class UserOptionsItem : OptionsItem
    {
        public UserOptionsItem() : base(alneria.ORM.Model.OptionsScope.User) { }
    }

    /// <summary>
    /// Items stored at UserInstallation scope. The constructor requires a common item, so every
    /// such item has CommonItem set.
    /// </summary>
    public class UserInstallationOptionsItem : OptionsItem
    {
        public UserInstallationOptionsItem(OptCommonItems optCommonItems) : base(alneria.ORM.Model.OptionsScope.UserInstallation)
        {
            this.CommonItem = optCommonItems;
        }
    }
}
