/*
 * API input and output models for login credentials layered on AppCredentials. Setters write both
 * a local backing field and the matching base member, so values set through the API model reach
 * the base credentials, while getters read the local field and InstallationId falls back to the
 * base value. The attributes mark properties for the API and give each an English and a Greek
 * caption; LoginResponse carries a UserInfo as its content.
 */
using System;
using Tlk.API.Licensing;
using tornevo.Core.ORM.Model;
using alneria.Connectivity;
using System.Data.Common;
using Microsoft.Win32;

namespace tornevo.Core.WebAPI
{
    [ClassAttributes(IsApiProviderReady = true)]
    public class UserInfoInputLogin : UserInfo
    {
        private string secretKey;
        private int? installationId;
        private API.StageEnum stage;
        private string userloginpass;

        public String ItemSignatureId { get; set; }

        [ModelAttributesAPIYes]
        [ORM.Model.Attributes.Common("Secret key", "Κλειδί ασφαλείας")]
        public string SecretKey
        {
            get => secretKey;
            set
            {
                secretKey = value;
                // The base copy is what the inherited credentials use; the getter reads only the
                // local field, so a value set on the base alone is not seen here.
                base.SecretKey = secretKey;
            }
        }

        [ModelAttributesAPI]
        [ORM.Model.Attributes.Common("Remote installation id", "Id απομακρυσμένης εγκατάστασης")]
        public new int? InstallationId 
        {
            // With no local value this defers to UserInfo.InstallationId, which in turn falls back
            // to AppCredentials.
            get => installationId ?? base.InstallationId;
            set
            {
                installationId = value;
                base.InstallationId = value;
            } 
        }

        [ModelAttributesAPI]
        [ORM.Model.Attributes.Common("User login password", "Κωδικός πρόσβασης χρήστη")]
        public string UserLoginPass
        {
            get => userloginpass;
            set
            {
                userloginpass = value;
                // Forwards to UserInfo.UserLoginPass, which keeps the password in its own field
                // and does not pass it on to AppCredentials.
                base.UserLoginPass = value;
            }
        } 
    }

    [ClassAttributes(IsApiProviderReady = true)]
    public class UserInfoInput : UserInfo
    {
        private string secretKey;
        private int? installationId;

        [ModelAttributesAPIYes]
        [ORM.Model.Attributes.Common("Secret key", "Κλειδί ασφαλείας")]
        public string SecretKey
        {
            get => secretKey;
            set
            {
                secretKey = value;
                base.SecretKey = secretKey;
            }
        }
    }

    [ClassAttributes(IsApiProviderReady = true)]
    public class UserInfo : AppCredentials
    {
        private string username;
        private string userloginpass;

        /// <summary>
        /// A private property that hides an inherited member of the same name; the public
        /// InstallationId getter prefers it.
        /// </summary>
        private new int? installationId { get; set; }

        public UserInfo() : base(null, null, null, null)
        {
        }

        public UserInfo(int installationId, string secretKey, string dbserver_name)
            :base(installationId, secretKey, DbServerDetails.GetCommon(dbserver_name))
        {
            
        }

        /// <summary>
        /// A missing installation id becomes -1, and appc.DbServer is dereferenced, so it must not
        /// be null.
        /// </summary>
        public UserInfo(AppCredentials appc) : this(
            appc.InstallationId ?? -1,
            appc.SecretKey,
            appc.DbServer.Name
            )
        {
        }

        [ModelAttributesAPI]
        [ORM.Model.Attributes.Common("User's product key", "Product key χρήστη")]
        public string ProductKey { get; set; }

        [ModelAttributesAPI]
        [ORM.Model.Attributes.Common("Username", "Όνομα λογαριασμού")]
        public string Username
        {
            get => username;
            set
            {
                username = value;
                // Setting Username also sets UserId, so through this setter the two always change
                // together.
                UserId = username;
            }
        }


        [ModelAttributesAPI]
        [ORM.Model.Attributes.Common("Remote installation id", "Id απομακρυσμένης εγκατάστασης")]
        public new int? InstallationId
        {
            get => installationId ?? base.InstallationId;
            set
            {
                installationId = value;
                base.InstallationId = value;
            }
        }

        [ModelAttributesAPI]
        [ORM.Model.Attributes.Common("User login password", "Κωδικός πρόσβασης χρήστη")]
        public string UserLoginPass
        {
            get => userloginpass;
            set
            {
                userloginpass = value;
            }
        }
        public override void ReplaceSensitiveValues()
        {
            base.ReplaceSensitiveValues();
        }
    }

    [ClassAttributes(IsApiProviderReady = true)]
    public class LoginResponse
    {
        public LoginResponse()
        {
            
        }

        [ModelAttributesAPI]
        [ORM.Model.Attributes.Common("User info", "Πληροφορίες χρήστη")]
        public UserInfo Content { get; set; }
    }
}
