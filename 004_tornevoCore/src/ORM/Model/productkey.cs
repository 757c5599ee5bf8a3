/*
 * Models the records a LimeLMMapper reads from a key-licensing service, plus a request shape, an
 * AWS IAM access-key holder and a GitHub-style user mapped through GithubIssuesMapper. A
 * ProductKeysResult row is turned into ProductKey objects in its LoadChildren, and each
 * ProductKey's LoadChildren in turn builds its ProductKeyFeature and ProductKeyActivation lists
 * from nested dictionaries. Most ProductKey properties are not stored columns but lookups by name
 * in the Features list, so they depend on that list having been loaded first. ProductKeyActivation
 * and OwnerData supply matching caption and row arrays that ProductKey wraps into MdTable views.
 */
using tornevo.Core.API;
using tornevo.Core.Licensing;
using tornevo.Core.ORM;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using Amazon.IdentityManagement.Model;

namespace tornevo.Core.ORM.Model
{
    [ClassAttributes (TableName = "ProductKeys", IsApiProviderReady = false)]
    public class ProductKey : ORMObject<LimeLMMapper>, ITimeValue
    {
        /// <summary>
        /// Code starts at -1 rather than 0, and Visible starts true; Visible has no mapped field,
        /// so only this constructor or a caller sets it.
        /// </summary>
        public ProductKey()
        {
            Code = -1;
            Visible = true;
        }
        public ProductKey(Dict row, LimeLMMapper ormmapper) : base(row, ormmapper: ormmapper)
        { }

        /// <summary>
        /// Expects row_dict["features"] to be a Dict whose "feature" entry is a List&lt;object&gt;
        /// of Dicts, and likewise "activations" holding an "act" list; each element becomes a child
        /// object through ORMapper.CreateInstance. A missing or null outer key leaves the matching
        /// list untouched, so Features stays null for a key built without it.
        /// </summary>
        public override void LoadChildren(bool ondemand)
        {
            
            if (row_dict.ContainsKey("features") && row_dict["features"] != null)
            {
                var x = (row_dict["features"] as Dict)["feature"] as List<object>;
                Features = x.ToArray().Select(x => ORMapper.CreateInstance<ProductKeyFeature>(x as Dict)).ToList();
            }

            if (row_dict.ContainsKey("activations") && row_dict["activations"] != null)
            {
                var y = (row_dict["activations"] as Dict)["act"] as List<object>;
                Activations = y.ToArray().Select(x => ORMapper.CreateInstance<ProductKeyActivation>(x as Dict)).ToList();

            }

        }

        [ModelAttributes(Field = "id", Order =0)]
        public override int Code { get; set; }

        public override bool Visible { get; set; }
        [ModelAttributes("acts", ApiProvider = APIProviderEnum.Advanced, Order = 0)]
        public int Acts { get; set; }

        [ModelAttributes("acts_used", ApiProvider = APIProviderEnum.Advanced, Order = 0)]
        public int ActsUsed { get; set; }

        [ModelAttributes("version_id", ApiProvider = APIProviderEnum.Client)]
        public int VersionId { get; set; }

        [ModelAttributes("created", ApiProvider = APIProviderEnum.Advanced, Order = 50)]
        public DateTime Created { get; set; }

        [ModelAttributes("total_deacts", ApiProvider = APIProviderEnum.Advanced, Order = 51)]
        public int TotalDeacts { get; set; }

        /// <summary>
        /// Computed display text. For example, ActsUsed 2 and Acts 5 give "2 / 5".
        /// </summary>
        [ModelAttributes(ApiProvider = APIProviderEnum.Server, Order = 9)]
        public string ActivationsUsed
        {
            get
            {
                return ActsUsed.ToString() + " / "+ Acts.ToString();
            }
        }

        [ModelAttributes("deac_limit", ApiProvider = APIProviderEnum.Client)]
        public string DeacLimit { get; set; }
        [ModelAttributes("for_tfs", ApiProvider = APIProviderEnum.Client)]
        public string ForTfs { get; set; }

        [ModelAttributes("allow_vm", ApiProvider = APIProviderEnum.Client)]
        public string AllowVm { get; set; }

        [ModelAttributes("email", ApiProvider = APIProviderEnum.Advanced, Order = 0)]
        public string Email { get; set; }

        [ModelAttributes("key", ApiProvider = APIProviderEnum.Advanced, Order = 3)]
        public string Key { get; set; }

        public List<ProductKeyFeature> Features { get; set; }
        public List<ProductKeyActivation> Activations { get; set; }

        /// <summary>
        /// Returns null for a null or empty activation list, so callers get no table rather than a
        /// header-only one. The captions come from the first activation, and each row is that
        /// activation's ToArray, so the caption and row orders must stay aligned in
        /// ProductKeyActivation.
        /// </summary>
        [ModelAttributes(ApiProvider = APIProviderEnum.Server, Order = 45)]
        public tornevo.Core.API.MdTable ActivationList
        {
            get
            {
                if (Activations == null || !Activations.Any())
                    return null;

                return new tornevo.Core.API.MdTable(Activations.Select(x => x.ToArray()).ToList(), Activations[0].CaptionsArray());
            }
        }

        /// <summary>
        /// Reads the "expires" feature and parses it with the exact pattern of a four-digit year,
        /// two-digit month and day, and 24-hour time. Any other layout makes ParseExact throw a
        /// FormatException. A key without that feature yields null. Like the other feature lookups
        /// below, it reads Features and so relies on LoadChildren having filled it.
        /// </summary>
        [ModelAttributes(Field = "expires", ApiProvider = APIProviderEnum.Advanced, Order = 4)]
        public DateTime? Expires
        {
            get 
            {
                var expires = Features.FirstOrDefault(x => x.Name == "expires");
                if (expires != null)
                    return DateTime.ParseExact(expires.Value, "yyyy-MM-dd HH:mm:ss", Configuration.culture);

                return null;
            }
        }
        /// <summary>
        /// Lists each authorized recipient on its own line, with an empty string substituted when
        /// ToTextLines yields null.
        /// </summary>
        [ModelAttributes(ApiProvider = APIProviderEnum.Server, Order = 0)]
        public string AuthorizedRecipientsList
        {
            get
            {
                return AuthorizedRecipientsArray.ToTextLines(false, columns: 1) ?? "";
            }
        }

        /// <summary>
        /// Prefixes each recipient with the owner. For example, owner "A" and recipients ["x","y"]
        /// become the lines "A -&gt; x" and "A -&gt; y". The ?. lets a null recipient array pass
        /// through to ToTextLines instead of failing in Select.
        /// </summary>
        [ModelAttributes(ApiProvider = APIProviderEnum.Server, Order = 20)]
        public string AuthorizedRecipientsList2
        {
            get
            {
                return (AuthorizedRecipientsArray?.Select(x => Owner + " -> " + x)).ToTextLines(false, columns: 1) ?? "";
            }
        }

        [ModelAttributes(Field = "auth_recipients", ApiProvider = APIProviderEnum.Advanced, Order = 0)]
        public string AuthorizedRecipients
        {
            get
            {
                var field = Features.FirstOrDefault(x => x.Name == "auth_recipients");
                if (field != null)
                    return field.Value;

                return null;
            }
        }
        /// <summary>
        /// Parses the auth_recipients feature text as a JSON string array. A missing feature or
        /// text that TryParseJson rejects both give null, so callers cannot tell those two cases
        /// apart.
        /// </summary>
        public string[] AuthorizedRecipientsArray
        {
            get
            {
                string[] result = null;
                if (AuthorizedRecipients != null && API.Utils.Text.TryParseJson(AuthorizedRecipients, ref result))
                {
                    return result;
                }

                return null;
            }
        }

        /// <summary>
        /// The "mods" feature parsed as an int, or 0 when the feature is absent. A present but
        /// non-numeric value makes Int32.Parse throw.
        /// </summary>
        [ModelAttributes(Field = "mods", ApiProvider = APIProviderEnum.Advanced, Order = 15)]

        public int Modules
        {
            get
            {
                var field = Features.FirstOrDefault(x => x.Name == "mods");
                if(field != null)
                    return Int32.Parse(field.Value);

                return 0;
            }
        }
        [ModelAttributes(Field = "operator_owner", ApiProvider = APIProviderEnum.Advanced, Order = 21)]

        public string OperatorOwner
        {
            get
            {
                return Features.FirstOrDefault(x => x.Name == "operator_owner")?.Value;
            }
        }

        [ModelAttributes(Field = "awsiam", ApiProvider = APIProviderEnum.Advanced, Order = 26)]
        public string AWSIAM
        {
            get
            {
                return Features.FirstOrDefault(x => x.Name == "awsiam")?.Value;
            }
        }

        /// <summary>
        /// True only when the "payment" feature is exactly "1". Any other text, including "true",
        /// and a missing feature both give false.
        /// </summary>
        [ModelAttributes(ApiProvider = APIProviderEnum.Advanced, Order = 16)]

        public bool Payment
        {
            get
            {
                var field = Features.FirstOrDefault(x => x.Name == "payment");
                if (field != null)
                    return field.Value == "1";

                return false;
            }
        }
        [ModelAttributes(ApiProvider = APIProviderEnum.Advanced, Order = 1)]

        public string Owner
        {
            get
            {
                return Features.FirstOrDefault(x => x.Name == "owner")?.Value;
            }
        }

        [ModelAttributes(ApiProvider = APIProviderEnum.Advanced, Order = 5)]

        public string VerifiedEmail
        {
            get
            {
                return Features.FirstOrDefault(x => x.Name == "verifiedemail")?.Value;
            }
        }

        [ModelAttributes(ApiProvider = APIProviderEnum.Advanced, Order = 52)]

        public string Notes
        {
            get
            {
                return Features.FirstOrDefault(x => x.Name == "notes")?.Value;
            }
        }

        /// <summary>
        /// Bundles this key's primary owner details into an OwnerData, the same type
        /// SecondaryOwnersData parses, so primary and secondary owners share one shape. Modules is
        /// converted to text, so a missing "mods" feature becomes "0".
        /// </summary>
        public OwnerData GetOwnerData()
        {
            return new OwnerData()
            {
                email = this.Email,
                expires = this.Expires,
                mods = this.Modules.ToString(),
                owner = this.Owner,
                authrecipients = this.AuthorizedRecipientsArray,
            };
        }

        /// <summary>
        /// Raw text of the "secondary_owners" feature. SecondaryOwnersData parses it into OwnerData
        /// records, while SecondaryOwners splits it on separators; the two read the same text in
        /// different ways.
        /// </summary>
        [ModelAttributes(Field = "secondary_owners", ApiProvider = APIProviderEnum.Advanced, Order = 0)]

        public string SecondaryOwnersFlat
        {
            get
            {
                var field = Features.FirstOrDefault(x => x.Name == "secondary_owners");
                if (field != null)
                    return field.Value;

                return null;
            }
        }

        /// <summary>
        /// These five plain properties are not derived from Features and carry no ModelAttributes;
        /// they hold whatever a caller assigns.
        /// </summary>
        public string SecondaryOwnersFirst_Owner { get; set; }
        public string SecondaryOwnersFirst_Readonly { get; set; }
        public string SecondaryOwnersFirst_Expires { get; set; }
        public string SecondaryOwnersFirst_Email { get; set; }
        public string SecondaryOwnersFirst_Mods { get; set; }


        public OwnerData[] SecondaryOwnersData
        {
            get
            {
                return OwnerData.ParseSecondaryOwners(SecondaryOwnersFlat);
            }
        }

        /// <summary>
        /// Builds a table from the parsed secondary owners, using OwnerData's captions as headers,
        /// and returns null when parsing gives null or no entries.
        /// </summary>
        [ModelAttributes(ApiProvider = APIProviderEnum.Server, Order = 25)]

        public MdTable SecondaryOwnersTable
        {
            get
            {
                var x = SecondaryOwnersData;
                if(x != null && x.Any())
                {
                    var sotable = new MdTable(x.Select(x => (object[])x.ToArray()).ToList(), OwnerData.CaptionsArray());
                    return sotable;
                }

                return null;
            }
        }

        /// <summary>
        /// Splits the raw secondary-owner text on either ';' or ','. For example, "a;b,c" gives
        /// ["a","b","c"]. Parts are not trimmed, and empty parts from doubled separators are kept.
        /// Null, empty or whitespace-only text gives null.
        /// </summary>
        public string[] SecondaryOwners
        {
            get
            {
                var field = Features.FirstOrDefault(x => x.Name == "secondary_owners");
                if (field != null && !String.IsNullOrWhiteSpace (field.Value))
                    return field.Value.Split(new[] { ';', ',' });

                return null;
            }
        }

        /// <summary>
        /// Composite format template whose single {0} placeholder LimeLMLink fills with Code.
        /// </summary>
        static string limelmurl = "https://wyday.com/limelm/pkey/{0}/";
        [ModelAttributes(ApiProvider = APIProviderEnum.Advanced, Order = 2)]
        public string LimeLMLink
        {
            get
            {
                return String.Format(limelmurl, Code);
            }
        }

        /// <summary>
        /// Part of ITimeValue. It reports the current Configuration.Now on every read, not a time
        /// stored with the key.
        /// </summary>
        public DateTime TimeStamp { get { return Configuration.Now; } }

        /// <summary>
        /// ITimeValue's numeric value is simply the key id widened to decimal.
        /// </summary>
        public decimal Value { get { return Code; } }

    }

    public class LimeLMRequest : ORMObject
    {
        /// <summary>
        /// The last name of the owner of the key. In this case it is the only one owner.
        /// </summary>
        [ModelAttributes(Field = "lastname")]
        public string Lastname { get; set; }

        /// <summary>
        /// The name of the owner of the key
        /// </summary>
        [ModelAttributes(Field = "owner")]
        public string AFM { get; set; }

        /// <summary>
        /// Mapped to "secondary_owner_afm", the counterpart of AFM for the secondary owner.
        /// </summary>
        [ModelAttributes(Field = "secondary_owner_afm")]
        public string SecondaryOwnerAFM { get; set; }

        /// <summary>
        /// The email address of the authorized email addresses of the owner.
        /// </summary>
        [ModelAttributes(Field = "auth_recipient")]
        public string AuthorizedRecipient { get; set; }
        /// <summary>
        /// The name of second owner 
        /// </summary>
        [ModelAttributes(Field = "secondary_owner")]
        public string SecondaryOwner { get; set; }
        /// <summary>
        /// The email address of the owner
        /// </summary>
        [ModelAttributes(Field = "email")]
        public string Email { get; set; }

        /// <summary>
        /// whether or not this is a paid key.
        /// </summary>
        [ModelAttributes(Field = "payment")]
        public bool Payment { get; set; }

        /// <summary>
        /// The expiration date of the license.
        /// </summary>
        [ModelAttributes(Field = "expires")]
        public DateTime Expires { get; set; }

        /// <summary>
        /// Add or subtract days to the expiration date and time
        /// </summary>
        public int? ExpiresDelta { get; set; }

        /// <summary>
        /// Add or subtract from existing number of activations
        /// </summary>
        public int? ActsDelta { get; set; }

        /// <summary>
        /// The license modules that are enabled for the user. 
        /// </summary>
        [ModelAttributes(Field = "mods")]
        public int? Mods { get; set; }

        /// <summary>
        /// Oprator Owner
        /// </summary>
        [ModelAttributes(Field = "operator_owner")]
        public string OperatorOwner { get; set; }

        /// <summary>
        /// Extra notes to store in the stored key
        /// </summary>
        [ModelAttributes(Field = "notes")]
        public string Notes { get; set; }


        /// <summary>
        /// is verifiedemail
        /// </summary>
        [ModelAttributes(Field = "verifiedemail")]
        public string Verifiedemail { get; set; }


        /// <summary>
        /// Also carries no ModelAttributes; it is a plain value set by the caller.
        /// </summary>
        public int ActivationId { get; set; }

        /// <summary>
        ///  Update the IAM user credentials
        /// </summary>
        public bool? UpdateIAMUser { get; set; }

    }

    /// <summary>
    /// Holds one IAM access key's identity and secret for display, filled from an AWS SDK
    /// AccessKey.
    /// </summary>
    public class ProductKeyIAMUser : ORMObject
    {
        public ProductKeyIAMUser()
        {

        }
        /// <summary>
        /// Copies the four values from the SDK object. CreateDate has a private setter, so this
        /// constructor is the only place that assigns it.
        /// </summary>
        public ProductKeyIAMUser(AccessKey aws_accesskey) : this()
        {
            this.AccessKeyId = aws_accesskey.AccessKeyId;
            this.SecretAccessKey = aws_accesskey.SecretAccessKey;
            this.Username = aws_accesskey.UserName;
            this.CreateDate = aws_accesskey.CreateDate;
        }

        [ModelAttributes(ApiProvider = APIProviderEnum.Advanced, Order = 1)]
        public string Username { get; set; }

        [ModelAttributes(ApiProvider = APIProviderEnum.Advanced, Order = 2)]
        public string AccessKeyId { get; set; }

        [ModelAttributes(ApiProvider = APIProviderEnum.Advanced, Order = 3)]
        public string SecretAccessKey { get; set; }

        [ModelAttributes(ApiProvider = APIProviderEnum.Advanced, Order = 4)]
        public DateTime CreateDate { get; private set; }
    }

    [ClassAttributes(TableName = "LimeLMResult", IsApiProviderReady = false)]
    public class ProductKeysResult : ORMObject<LimeLMMapper>
    {

        public ProductKeysResult()
        {
            Code = -1;
        }
        public ProductKeysResult(Dict row, LimeLMMapper ormmapper) : base(row, ormmapper: ormmapper)
        {
        }

        /// <summary>
        /// Expects row_dict["pkeys"] to be a Dict whose "pkey" entry is a List&lt;object&gt; of
        /// Dicts, each turned into a ProductKey by the mapper. A missing or null "pkeys" leaves
        /// ProductKeys null rather than empty.
        /// </summary>
        public override void LoadChildren(bool ondemand)
        {
            if (row_dict.ContainsKey("pkeys") && row_dict["pkeys"] != null)
            {
                var x = (row_dict["pkeys"] as Dict)["pkey"] as List<object>;
                ProductKeys = x.Select(x => ORMapper.CreateInstance<ProductKey>(x as Dict)).ToList();
            }
        }

        [ModelAttributes(Field = "id")]
        public override int Code { get; set; }

        public override bool Visible { get; set; }

        [ModelAttributes(Field = "stat")]
        public string Status { get; set; }

        /// <summary>
        /// Multiple Product keys, e.g. from the search method
        /// </summary>
        [ModelAttributes()]
        public List<ProductKey> ProductKeys { get; set; }
    }

    public class ProductKeyActivation : ORMObject<LimeLMMapper>
    {
        public ProductKeyActivation()
        {
            Code = -1;
        }
        public ProductKeyActivation(Dict row, LimeLMMapper ormmapper) : base(row, ormmapper: ormmapper)
        {
        }

        [ModelAttributes("id")]
        public override int Code { get; set; }

        [ModelAttributes("ip")]
        public string Ip { get; set; }

        [ModelAttributes("date")]
        public DateTime Date { get; set; }

        [ModelAttributes("type")]
        public string Type { get; set; }

        [ModelAttributes("extra_data")]
        public string ExtraData { get; set; }

        /// <summary>
        /// Markdown link whose target is just "#" and whose data-id attribute carries this
        /// activation's Code, so whatever handles the link identifies the activation from that
        /// attribute.
        /// </summary>
        public string DeactivateLink
        {
            get
            {
                return Markdown.Link("Deactivate", "#", ("data-id", Code.ToString()));
            }
        }
        /// <summary>
        /// Header order must match the cell order in ToArray: date, extra data, address with type,
        /// and the deactivate link under "[X]".
        /// </summary>
        public string[] CaptionsArray()
        {
            return new[] { "Date", "ExtraData", "Ip", "[X]" };
        }

        /// <summary>
        /// Builds the row cells in caption order, joining Ip and Type as "ip (type)". Every cell is
        /// passed through ToDefaultString, so the array returned as object[] is really a string[].
        /// Storing a non-string into it later would throw ArrayTypeMismatchException.
        /// </summary>
        public object[] ToArray()
        {
            var y = new object[] { Date, ExtraData, Ip + " (" + Type + ")", DeactivateLink };

            var x = y.Select(x => x.ToDefaultString()).ToArray();
            return x;
           
        }
    }

    public class ProductKeyFeature : ORMObject<LimeLMMapper>
    {
        public ProductKeyFeature()
        {
            this.Code = -1;
        }
        public ProductKeyFeature(Dict row, LimeLMMapper ormmapper) : base(row, ormmapper: ormmapper)
        {
        }
        [ModelAttributes("name")]
        public string Name { get; set; }

        [ModelAttributes("value")]
        public string Value { get; set; }

        /// <summary>
        /// Takes the feature name from the Field of the ModelAttributes on the selected ProductKey
        /// property, so the name always matches what the ProductKey getters look up. For example,
        /// selecting Modules with 3 gives a feature named "mods" whose value is the ToDefaultString
        /// text of 3.
        /// </summary>
        public static ProductKeyFeature Create<Tvalue>(System.Linq.Expressions.Expression<Func<ProductKey, object>> selprop, Tvalue value)
        {
            var result = new ProductKeyFeature()
            {
                Name = GetModelAttr<ProductKey>(selprop).Field,
                Value = value.ToDefaultString()
            };
            return result;
        }

    }

    public class ProductKeyFeatureRequest : ProductKeyFeature
    {
        /// <summary>
        /// For Wildcard matching, a value without any '*' is wrapped on both sides. For example,
        /// "abc" becomes "*abc*", while "ab*" is left as given. Other match kinds keep the value
        /// unchanged.
        /// </summary>
        public ProductKeyFeatureRequest(string name, string value, MatchKindEnum matchkind)
        {
            Name = name;
            Value = value;
            MatchKind = matchkind;
            if (matchkind == MatchKindEnum.Wildcard && !Value.Contains("*"))
                Value = "*" + Value + "*";
        }
        public MatchKindEnum MatchKind { get; set; }
    }

    [ClassAttributes(TableName = "Users", IsApiProviderReady = false)]
    public class User : ORMObject<GithubIssuesMapper>
    {
        public User()
        {
            Code = -1;
        }
        public User(Dict row, GithubIssuesMapper ormmapper) : base(row, ormmapper: ormmapper)
        { }

        [ModelAttributes(Field = "id")]
        public override int Code { get; set; }

        public override bool Visible { get; set; }

        /// <summary>
        /// The source's "login" field is stored as Name.
        /// </summary>
        [ModelAttributes(Field = "login")]
        public string Name { get; set; }

        [ModelAttributes(Field = "type")]
        public string Type { get; set; }
    }

}
