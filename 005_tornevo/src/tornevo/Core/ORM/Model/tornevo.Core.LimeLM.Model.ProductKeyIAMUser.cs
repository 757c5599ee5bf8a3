/*
 * Holds one access-key credential: user name, key id, secret and creation date, plus an optional
 * remote database access string. It is built either empty or from an AWS SDK AccessKey. It can be
 * turned back into an AccessKey, a comma-joined id and secret string, or a name/value dictionary.
 */
namespace tornevo.Core.ORM.Model
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using tornevo.Core.API;
    using tornevo.Core.API.Utils;
    using tornevo.Core.Utils.Markdown;

    public class ProductKeyIAMUser : ORMObject
    {

        public ProductKeyIAMUser() : base()
        {
            
        }
        
        /// <summary>
        /// Copies four fields from the SDK key, so aws_accesskey must not be null. dbremoteaccess
        /// defaults to null when omitted.
        /// </summary>
        public ProductKeyIAMUser(Amazon.IdentityManagement.Model.AccessKey aws_accesskey, string dbremoteaccess = null) : this()
        {
            AccessKeyId = aws_accesskey.AccessKeyId;
            SecretAccessKey = aws_accesskey.SecretAccessKey;
            Username = aws_accesskey.UserName;
            CreateDate = aws_accesskey.CreateDate;
            RemoteDbAccess = dbremoteaccess;
        }
        [ModelAttributes(ApiProvider = APIProviderEnum.Yes, Order = 1)]
        public string Username { get; set; }
        
        [ModelAttributes(ApiProvider = APIProviderEnum.Yes, Order = 2)]
        public string AccessKeyId { get; set; }

        [ModelAttributes(ApiProvider = APIProviderEnum.Yes, Order = 3)]
        public string SecretAccessKey { get; set; }

        [ModelAttributes(ApiProvider = APIProviderEnum.Optional, Order = 7)]
        public string RemoteUserId { get; set; } = null;
        
        [ModelAttributes(ApiProvider = APIProviderEnum.Yes, Order = 5)]
        public DateTime CreateDate { get; private set; }

        /// <summary>
        /// Builds a new AccessKey on every read, so changes made to the returned object do not flow
        /// back into this instance.
        /// </summary>
        public Amazon.IdentityManagement.Model.AccessKey AwsCredentials => 
            new Amazon.IdentityManagement.Model.AccessKey()
            {
                AccessKeyId = AccessKeyId,
                SecretAccessKey = SecretAccessKey,
                UserName = Username,
                CreateDate = CreateDate
            };
        
        [ModelAttributes(ApiProvider = APIProviderEnum.Yes, Order = 6)]
        public string RemoteDbAccess { get; set; }
        
        /// <summary>
        /// Joins id and secret with one comma. For example, id "A1" and secret "S2" give "A1,S2"; a
        /// null part adds nothing, so a null secret gives "A1,".
        /// </summary>
        public string ToRegKeyValue => AccessKeyId + "," + SecretAccessKey;

        /// <summary>
        /// Rebuilt on every read. CreateDate keeps only the date part, for example "2020-01-31"
        /// with no time.
        /// </summary>
        public Dict<string> IKeyValuePairs => new Dict<string>()
        {
            { "AccessKeyId", AccessKeyId },
            { "SecretAccessKey", SecretAccessKey },
            { "Username", Username },
            { "CreateDate", CreateDate.ToString("yyyy-MM-dd") },
            { "RemoteDbAccess", RemoteDbAccess },
            { "ToRegKeyValue", ToRegKeyValue }
        };

    }
}
