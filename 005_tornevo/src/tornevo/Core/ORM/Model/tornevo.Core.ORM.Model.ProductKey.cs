/*
 * Wraps one product-key record read from a row dictionary. The row constructor passes the row to
 * the base mapper, and LoadChildren turns the nested feature and activation lists into child
 * objects. Many properties are computed on every read by finding a feature by name in Features, so
 * Features must be assigned before those getters, Describe, GetOwnerData or the AWS helpers run.
 * Feature values then flow into OwnerData, into markdown tables for display, and into a
 * ProductKeyIAMUser through GetAwsCreds and GetProductKeyIAMUser.
 */
namespace tornevo.Core.ORM.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Linq;
    using Newtonsoft.Json;
    using tornevo.Core.API;
    using tornevo.Core.API.Utils;
    using tornevo.Core.API.Utils.AnsiConsoleExt;
    using tornevo.Core.Licensing;
    using tornevo.Core.Utils.Markdown;
    using MdTable = tornevo.Core.Utils.Markdown.MdTable;

    [ClassAttributes(TableName = "ProductKeys", IsApiProviderReady = false)]
    public class ProductKey : ORMObject<LimeLMMapper>, ITimeValue
    {
        /// <summary>
        /// A key built without a row starts with Code -1 and visible. Features stays null, so any
        /// feature-backed getter throws until Features is set.
        /// </summary>
        public ProductKey() : base()
        {
            Code = -1;
            Visible = true;
        }

        public ProductKey(Dict row, LimeLMMapper ormmapper) : base(row, null, ormmapper)
        {
        }

        /// <summary>
        /// Reads row_dict["features"]["feature"] and row_dict["activations"]["act"]. Each must be a
        /// Dict that holds a List of Dict entries, and each entry becomes a child through
        /// ORMapper.CreateInstance. If a key is absent or null, the matching list keeps its
        /// previous value.
        /// </summary>
        public override void LoadChildren(bool ondemand)
        {
            if (row_dict.ContainsKey("features") && row_dict["features"] != null)
            {
                var feat = (row_dict["features"] as Dict)["feature"] as List<object>;
                Features = feat.ToArray().Select(x => ORMapper.CreateInstance<ProductKeyFeature>(x as Dict)).ToList();
            }

            if (row_dict.ContainsKey("activations") && row_dict["activations"] != null)
            {
                var rp = (row_dict["activations"] as Dict)["act"] as List<object>;
                Activations = rp.ToArray().Select(x => ORMapper.CreateInstance<ProductKeyActivation>(x as Dict)).ToList();

            }

        }

        [ModelAttributes(Field = "id", Order = 0)]
        public override int Code { get; set; }

        public override bool Visible { get; set; }
        [ModelAttributes("acts", ApiProvider = APIProviderEnum.Yes, Order = 0)]
        public int Acts { get; set; }

        [ModelAttributes("acts_used", ApiProvider = APIProviderEnum.Yes, Order = 0)]
        public int ActsUsed { get; set; }
        [ModelAttributes("version_id", ApiProvider = APIProviderEnum.No)]
        public int VersionId { get; set; }
        [ModelAttributes("created", ApiProvider = APIProviderEnum.Yes, Order = 5)]
        public DateTime Created { get; set; }
        [ModelAttributes("total_deacts", ApiProvider = APIProviderEnum.Yes, Order = 51)]
        public int TotalDeacts { get; set; }
        /// <summary>
        /// Used and total counts as text. For example, ActsUsed 2 and Acts 5 give "2 / 5".
        /// </summary>
        [ModelAttributes(ApiProvider = APIProviderEnum.ReadOnly, Order = 9)]
        public string ActivationsUsed => ActsUsed.ToString() + " / " + Acts.ToString();

        [ModelAttributes("deac_limit", ApiProvider = APIProviderEnum.No)]
        public string DeacLimit { get; set; }

        [ModelAttributes("for_tfs", ApiProvider = APIProviderEnum.No)]
        public string ForTfs { get; set; }

        [ModelAttributes("allow_vm", ApiProvider = APIProviderEnum.No)]
        public string AllowVm { get; set; }
        [ModelAttributes("email", ApiProvider = APIProviderEnum.Yes, Order = 0)]
        public string Email { get; set; }

        [ModelAttributes("key", ApiProvider = APIProviderEnum.Yes, Order = 3, WidgetAttributes = WidgetAttr.CopyToClipboard)]
        public string Key { get; set; }
        public List<ProductKeyFeature> Features { get; set; }
        public List<ProductKeyActivation> Activations { get; set; }

        [ModelAttributes(ApiProvider = APIProviderEnum.ReadOnly, Order = 45)]
        public MdTable ActivationList
        {
            get => (Activations != null && Activations.Any()) ?
                new MdTable(
                    Activations.Select(x => new ORMFields(x.GetORMFieldArray())).ToList<TColContent>()
                ) : null;
        }

        /// <summary>
        /// Null when no "expires" feature exists. A value exactly equal to Configuration.Now counts
        /// as not expired.
        /// </summary>
        public bool? HasExpired => (Expires.HasValue) ? Expires.Value < Configuration.Now : null;
        
        [ModelAttributes(Field = "expires", ApiProvider = APIProviderEnum.Yes, Order = 6)]
        public DateTime? Expires
        {
            get
            {
                var _exp = Features.FirstOrDefault(x => x.Name == "expires");
                if (_exp != null)
                {
                    return DateTime.ParseExact(_exp.Value, "yyyy-MM-dd HH:mm:ss",
                        Configuration.culture);
                }
                return null;
            }
        }
        
        [ModelAttributes(ApiProvider = APIProviderEnum.ReadOnly, Order = 22)]
        public string AuthorizedRecipientsList2
        {
            get => (AuthorizedRecipientsArray != null ?
                AuthorizedRecipientsArray.Select(x => Owner + " -> " + x) : null).ToTextLines() ?? "";
        }
        [ModelAttributes(Field = "auth_recipients", ApiProvider = APIProviderEnum.Yes, Order = 0)]
        public string AuthorizedRecipients
        {
            get
            {
                var _res = Features.FirstOrDefault(x => x.Name == "auth_recipients");
                if (_res != null) return _res.Value;
                return null;
            }
        }

        /// <summary>
        /// Parses the auth_recipients feature as a JSON string array. It returns null when the
        /// feature is missing or the parse fails.
        /// </summary>
        public string[] AuthorizedRecipientsArray
        {
            get
            {
                string[] _rr3 = null;
                if (AuthorizedRecipients != null)
                if (AuthorizedRecipients.TryParseJson(out _rr3, true))
                {
                    return _rr3;
                }
                return null;
            }
        }

        [ModelAttributes(Field = "remote", ApiProvider = APIProviderEnum.Yes, Order = 100)]
        public string Remote
        {
            get
            {
                var _res = Features.FirstOrDefault(x => x.Name == "remote");
                if (_res != null) return _res.Value;
                return null;
            }
        }
        /// <summary>
        /// Same JSON parsing as AuthorizedRecipientsArray, applied to the "remote" feature.
        /// </summary>
        public string[] RemoteArray
        {
            get
            {
                string[] _rr3 = null;
                if (Remote != null)
                    if (Remote.TryParseJson(out _rr3, true))
                    {
                        return _rr3;
                    }

                return null;
            }
        }
        
        [ModelAttributes(Field = "remote_user_id", ApiProvider = APIProviderEnum.Yes,  Order = 100)]
        public int? RemoteUserId
        {
            get
            {
                var _res = Features.FirstOrDefault(x => x.Name == "remote_user_id");
                if (_res != null) return int.Parse(_res.Value);
                return null;
            }
        }

        [ModelAttributes(Field = "mods", ApiProvider = APIProviderEnum.Yes, Order = 15)]
        public int Modules
        {
            get
            {
                var _res = Features.FirstOrDefault(x => x.Name == "mods");
                if (_res != null) return int.Parse(_res.Value);
                return 0;
            }
        }

        [ModelAttributes(Field = "operator_owner", ApiProvider = APIProviderEnum.Yes, Order = 21,
            WidgetAttributes = WidgetAttr.DeleteLink)]
        public string OperatorOwner
        {
            get
            {
                var _res = Features.FirstOrDefault(x => x.Name == "operator_owner");
                if (_res != null) return _res.Value;
                return null;
            }
        }

        /// <summary>
        /// The text before the first comma of AWSIAM. For example, "ID,SECRET" gives "ID".
        /// </summary>
        [ModelAttributes(ApiProvider = APIProviderEnum.ReadOnly, Order = 4,  WidgetAttributes = WidgetAttr.HideHalf)]
        public string AWSUser => AWSIAM?.Split(',').FirstOrDefault() ?? null;
        
        [ModelAttributes(Field = "awsiam", ApiProvider = APIProviderEnum.Yes, Order = 0)]
        public string AWSIAM
        {
            get
            {
                var _res = Features.FirstOrDefault(x => x.Name == "awsiam");
                if (_res != null) return _res.Value;
                return null;
            }
        }

        [ModelAttributes(ApiProvider = APIProviderEnum.Yes, Order = 16)]
        public bool Payment
        {
            get
            {
                var _res = Features.FirstOrDefault(x => x.Name == "payment");
                if (_res != null) return _res.Value == "1";
                return false;
            }
        }

        [ModelAttributes(ApiProvider = APIProviderEnum.Yes, Order = 1)]
        public string Owner
        {
            get
            {
                var _res = Features.FirstOrDefault(x => x.Name == "owner");
                if (_res != null) return _res.Value;
                return null;
            }
        }

        [ModelAttributes(ApiProvider = APIProviderEnum.Yes, Order = 7,  WidgetAttributes = WidgetAttr.CopyToClipboard)]
        public string VerifiedEmail
        {
            get
            {
                var _res = Features.FirstOrDefault(x => x.Name == "verifiedemail");
                if (_res != null) return _res.Value;
                return null;
            }
        }
        
        [ModelAttributes(ApiProvider = APIProviderEnum.Yes, Order = 52)]
        public string Notes
        {
            get
            {
                var _res = Features.FirstOrDefault(x => x.Name == "notes");
                if (_res != null) return _res.Value;
                return null;
            }
        }
        
        /// <summary>
        /// A null isPrimary becomes true, and a missing remote user id becomes 0. Owner,
        /// recipients, expiry and modules are read from features at call time.
        /// </summary>
        public OwnerData GetOwnerData(bool? isPrimary = null)
        {
            return new OwnerData()
            {
                email = Email,
                expires = Expires,
                mods = Modules.ToString(),
                owner = Owner,
                authrecipients = AuthorizedRecipientsArray,
                remote = Remote,
                remote_userid = RemoteUserId ?? 0,
                isprimaryowner = isPrimary ?? true,
                pkey = Key
            };
        }

        [ModelAttributes(Field = "secondary_owners", ApiProvider = APIProviderEnum.Yes, Order = 0)]
        public string SecondaryOwnersFlat
        {
            get
            {
                var _res = Features.FirstOrDefault(x => x.Name == "secondary_owners");
                if (_res != null) return _res.Value;
                return null;
            }
        }
        public string SecondaryOwnersFirst_Owner { get; set; }
        public string SecondaryOwnersFirst_Readonly { get; set; }
        public string SecondaryOwnersFirst_Expires { get; set; }
        public string SecondaryOwnersFirst_Email { get; set; }
        public string SecondaryOwnersFirst_Mods { get; set; }


        /// <summary>
        /// Parsed again on every read from the flat secondary_owners string.
        /// </summary>
        public OwnerData[] SecondaryOwnersData => OwnerData.ParseSecondaryOwners(SecondaryOwnersFlat);

        [ModelAttributes(ApiProvider = APIProviderEnum.ReadOnly, Order = 25)]
        public MdTable SecondaryOwnersTable
        {
            get
            {
                var _rr = SecondaryOwnersData;
                if (_rr != null && _rr.Any())
                {
                    return new MdTable(
                        _rr.Select(x => x.GetSecondaryOwnerFields(ignoreExpires: true))
                            .ToList<TColContent>()
                    );
                }
                return null;
            }
        }
        
        public string[] SecondaryOwners
        {
            get
            {
                var _res = Features.FirstOrDefault(x => x.Name == "secondary_owners");
                if (_res != null && !string.IsNullOrWhiteSpace(_res.Value)) return _res.Value.Split(new char[] { ';', ',' });
                return null;
            }
        }
        
        [ModelAttributes(ApiProvider = APIProviderEnum.Yes, Order = 2)]
        public string LimeLMLink => string.Format(limelmurl, Code);

        /// <summary>
        /// Implements ITimeValue with the current time as the timestamp and Code as the value, so
        /// TimeStamp changes on every read.
        /// </summary>
        public DateTime TimeStamp => Configuration.Now;
        public decimal Value => Code;

        public int SecondaryOwnersCount
        {
            get
            {
                return SecondaryOwners?.Length ?? 0;
            }
        }

        /// <summary>
        /// Builds label/value pairs and drops those with null values. A missing Activations list or
        /// OperatorOwner is therefore left out, while Remote and RemoteUserId show "-" instead.
        /// Labels are colored blue, values go through EnsureMarkup, and the pairs are joined with
        /// three spaces.
        /// </summary>
        public string Describe()
        {
            var _r = new Dictionary<string, string>();

            // When Expires is null, the date part is empty and only the colored suffix remains,
            // with an empty day count.
            _r.Add("Expires", Expires + ConsoleUI.Utils.ColorUtils.Yellow($" ({Expires?.TotalDaysUntilNow()} days ago)"));
            _r.Add("ActUsed", ActivationsUsed.ToString());
            _r.Add("Paid", Payment.ToDefaultString());
            _r.Add("Operator", OperatorOwner);
            _r.Add("AuthRec", AuthorizedRecipients);
            _r.Add("Sec", SecondaryOwnersFlat);
            _r.Add("Acts", Activations?.Count.ToString());
            _r.Add("email", Email.ToDefaultString());
            _r.Add("Remote", Remote ?? "-");
            _r.Add("RemoteUserId", RemoteUserId?.ToString() ?? "-");

            return _r.Where(kv => kv.Value != null).Select(kv => ConsoleUI.Utils.ColorUtils.Blue(kv.Key + ": ") +
                      kv.Value.EnsureMarkup()
                       ).ToText("   ");
        }
        
        /// <summary>
        /// AWSIAM must split into exactly two comma-separated parts. For example, "ID,SECRET" gives
        /// ("ID","SECRET"), while "a,b,c" or a missing feature adds an error and leaves Object
        /// unset.
        /// </summary>
        public Result<(string keyid, string secret)> GetAwsCreds()
        {
            var _res = new Result<(string keyid, string secret)>();

            var _ss = AWSIAM?.Split(",");
            if (_ss != null && _ss.Length == 2)
                _res.Object = (_ss[0], _ss[1]);
            else
                _res.AddError($"No or invalid AWS IAM data found for productkey {Owner}.");
            
            return _res;
        }

        public Result<ProductKeyIAMUser> GetProductKeyIAMUser()
        {
            var _res = new Result<ProductKeyIAMUser>();
            var _r = GetAwsCreds();
            // Copies any errors from GetAwsCreds into this result and returns before the tuple is
            // read.
            if (_res.Check(_r).HasErrors) return _res;
            
            var (keyid, secret) = _r.Object;
            // Catches empty parts that the two-part split allows. For example, "ID," passes
            // GetAwsCreds with an empty secret but fails here. The user name is taken from Owner,
            // not from the first part.
            if (keyid != null && keyid.Length > 0 && secret != null && secret.Length > 0)
                _res.Object = new ProductKeyIAMUser(new Amazon.IdentityManagement.Model.AccessKey()
                {
                    UserName = Owner,
                    AccessKeyId = keyid,
                    Status = "Active", // StatusType.Active (a string in the stand-in; the SDK converts the text)
                    SecretAccessKey = secret
                });       
            else
                _res.AddError($"No or invalid AWS IAM data found for productkey {Owner}.");
            
            return _res;
        }


        /// <summary>
        /// Format template with one placeholder, which LimeLMLink fills with Code.
        /// </summary>
        private static string limelmurl = "https://wyday.com/limelm/pkey/{0}/";
    }
}
