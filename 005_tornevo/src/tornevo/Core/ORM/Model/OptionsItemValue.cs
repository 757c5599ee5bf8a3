using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.Registration;
using System.Data;
using System.Linq;      
using alneria.ORM.Model;


namespace tornevo.Core.ORM.Model
{

    [ClassAttributes(TableName = "OptionsItemValues")]
    public class OptionsItemValue : ORMObjectSave, ITranslatedCaption
    {
        public string CaptionFormat { get; set; } = "{prefix}(_){Name}{suffix}";
        private string tranaslatedCaption = null;
        #region ctor
        public OptionsItemValue() : base()
        {
            Code = -1;
            CurrentVersion = alneria.Connectivity.ConnBase.CurrentVersion;
        }
        public OptionsItemValue(Dict row) : base(row)
        {
            CurrentVersion = alneria.Connectivity.ConnBase.CurrentVersion;
        }
        public OptionsItemValue(DataRow row) : base(row)
        {
            CurrentVersion = alneria.Connectivity.ConnBase.CurrentVersion;
        }
        public OptionsItemValue(int optionscode, alneria.ORM.Model.OptionsItem oi, object value) : base()
        {
            Code = -1;
            OptionsCode = optionscode;
            OptionsItemId = oi.Code;
            Name = oi.Fullname;
            _Value = ToStringForSql(value, oi.IsEncrypted);
            Visible = true;
        }
        #endregion
        #region Save
        public new DataChange SaveChanges(bool customfieldsonly = false, bool donttouch = false, bool forceInsert = false, string cstring = null)
        {
            DataChange dc = new DataChange();
            // A failed validation returns at once with the validation result and nothing is saved.
            if (Item.Validate != null && Item.Validate(GetValue()) is ResultItem resItem)
            {
                dc.AddItem(resItem);
                return dc;
            }
            // Options scoped to a user installation are saved under the current app user.
            if (Item.Scope == OptionsScope.UserInstallation)
            {
                UserOptionsInstallations = OptionsBase.AppUserId;
            }
            DataChange changes = base.SaveChanges(customfieldsonly, donttouch, forceInsert, cstring);
            if (changes.Finished)
            {
                // we want to reload the item after save
                Configuration.options?.ReloadItemValue(Item);
            }
            return changes;
        }
        #endregion
        #region static props
        public static string UseEncryptionPassword { get; set; }
        /// <summary>
        /// The password is UseEncryptionPassword if set, otherwise the product key of an activated
        /// registration; with neither there is no password and values stay plain.
        /// </summary>
        private static string EncryptionPassword => UseEncryptionPassword ?? (UserRegInfo.IsActivated()
                                    ? UserRegInfo.GetPKey() : null);
        public static string EncryptValue(string value)
        {
            // Encrypts only when encryption is turned on, the value is not null and a password
            // exists; otherwise the value is stored as given.
            return !DisableEncryptionOnSave && value != null && EncryptionPassword != null
        ? alneria.API.DBTasks.Encryption.AESThenHMAC.SimpleEncryptWithPassword(value, EncryptionPassword)
        : value;
        }
        /// <summary>
        /// Starts as true, so values are saved unencrypted until this is set to false.
        /// </summary>
        public static bool DisableEncryptionOnSave { get; set; } = true;
        #endregion
        #region Properites
        [ModelAttributes(Field = "optv_code")]
        public override int Code { get; set; }
        [ModelAttributes(Field = "optv_visible", ApiProvider = APIProviderEnum.No)]
        public override bool Visible { get; set; }
        [ModelAttributes(Field = "opt_code")]
        public int OptionsCode { get; internal set; }
        [ModelAttributes(Field = "opit_code")]
        [ModelAttributesAPI("ItemId")]
        [Attributes.Common("Type Id", "Τύπος τιμής")]
        public int OptionsItemId { get; internal set; }
        [ModelAttributes(Field = "usop_code")]
        public int? UserOptionsInstallations { get; set; }
        [ModelAttributes(Field = "optv_name")]
        [ModelAttributesAPI(Field = "Name")]
        [Attributes.Common("Name", "Ονομασία τιμής")]
        public string Name { get; internal set; }
        [ModelAttributes(Field = "optv_value")]
        [ModelAttributesAPI(Field = "Value")]
        [Attributes.Common("Value", "Τιμή")]
        public string _Value { get; set; }
        #endregion
        #region Value Getter/Setter
        private string GetValue() => IsEncrypted && _Value != null ? DecryptValue(_Value) : _Value;
        public string Value => GetValue();
        public int? ValueInt
        {
            get
            {
                var val = GetValue();
                // int.Parse throws on text that is not a number, and also on encrypted text that
                // could not be decrypted.
                return val != null ? int.Parse(val) : (int?)null;
            }
        }
        public bool? ValueBoolean
        {
            get
            {
                var val = GetValue();
                // Only "1" counts as true, matching the way ToStringForSql stores bools.
                return val != null ? (val == "1") : (bool?)null;
            }
        }
        // A value saved as the member's name (the language's default "el") is that member; an empty one is not set.
        public TEnum ValueEnum<TEnum>() => Value is string v && Enum.IsDefined(typeof(TEnum), v) ? (TEnum)Enum.Parse(typeof(TEnum), v) : string.IsNullOrEmpty(Value) ? default : ValueInt.Value.ToEnum<TEnum>();
        /// <summary>
        /// Throws when no OptionsItem matches OptionsItemId, because Item is then null.
        /// </summary>
        private bool IsEncrypted => Item.IsEncrypted;
        public void SetValue(object value)
        {
            _Value = ToStringForSql(value, IsEncrypted);
        }
        /// <summary>
        /// Bools are stored as "1" or "0" and null stays null, whether or not the value is
        /// encrypted.
        /// </summary>
        internal static string ToStringForSql(object value, bool isencrypted)
        {
            string sql = null;
            if (value == null)
            {
                sql = null;
            }else if (value is bool)
            {
                sql = (bool)value ? "1" : "0";
            }
            else
            {
                sql = value.ToString();
            }
            if (isencrypted)
                sql = EncryptValue(sql);
            return sql;
        }
      
        /// <summary>
        /// Returns the input unchanged when there is no password or decryption fails, so plain
        /// values stored earlier still read back.
        /// </summary>
        public string DecryptValue(string encrypted_value)
        {
            if (EncryptionPassword != null && alneria.API.DBTasks.Encryption.AESThenHMAC.TryDecryptWithPassword(encrypted_value, EncryptionPassword, out string decrypted))
                return decrypted;

            return encrypted_value;
        }
        #endregion
        /// <summary>
        /// Searches OptionsItem.AllItems on every access; the result is not cached.
        /// </summary>
        public alneria.ORM.Model.OptionsItem Item { get => alneria.ORM.Model.OptionsItem.AllItems?.FirstOrDefault(x => x.Code == this.OptionsItemId); }

        public string Caption => Name;
        public string TranslatedCaption { get => GetCaption(CultureName); }
        public virtual string GetCaption<CultureNamesEnum>(CultureNamesEnum language)
        {
            // Caches the first caption; a null caption is not cached, so the check runs again next
            // time.
            if (tranaslatedCaption==null)
            {
                string format = this.CaptionFormat;
                if (format==null)
                {
                        tranaslatedCaption = null;
                }
            }
            return tranaslatedCaption;
        }
        public string S<T>(string language = null, string suffix = null) where T : System.Enum => 
            tornevo.Core.Translations.S($"{(T)(object)OptionsItemId}_{GetValue()}{suffix}", language);
        internal string Describe()
        {
            return $"Code:{Code}, {Item.Fullname}, OptionsItemId={OptionsItemId}," +
                $"UserId={UserId}, Item.UserId={Item.UserId}," +
                $"Value={Value}";
        }
    }
}
