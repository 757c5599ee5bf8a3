/*
 * Login helpers. One lists the installations that a user's credentials may open, one captions an
 * installation, and one generates random passwords. GetAllowedInstallations calls a stored
 * procedure with the user key and the plain password and wraps each returned row as an
 * InstallationInfo. It then narrows that list by whether the account needs a secret and by the
 * requested installation id. When the list ends up empty, it reports either "no installations" or
 * "wrong password", depending on which filter emptied it.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

using Newtonsoft.Json;

using Tlk.API.Licensing;

using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.WebRequests.Provider;
using tornevo.Core.API.Utils;

namespace tornevo.Core.API.Users
{
    public static class UserAuthenticationUtils
    {
        public static Result<InstallationInfo[]> GetAllowedInstallations(string usercred, int? installationid = null, string loginUserPass = null, bool validateLoginUserPass = false)
        {
            var res = new Result<InstallationInfo[]>();
            var connserver = Configuration.conn_server;

            var res_installas_enum = connserver.QueryScriptORMList<UserInstallation>("CALL Proc_GetUserInstallations(" + connserver.DbServer.ProcProxy_ParamName_UserKey + ", @userplaintextpass)"
                , new[] { connserver.Db.DbParameter(connserver.DbServer.ProcProxy_ParamName_UserKey, usercred)
                , connserver.Db.DbParameter("@userplaintextpass", loginUserPass) }
            );

            // An empty procedure result reports no installations before any filtering is done.
            if (!res_installas_enum.Any())
            {
                res.AddError(Resource1.Admin_NoAvailableInstallations);
                return res;
            }

            var installations = res_installas_enum.Select(x => new InstallationInfo(false, x.UserId, GetInstallationCaption(x, true), true, null, x)).ToArray();

            // When validation is on, an account with a secret is kept only if a non-empty password
            // was supplied; accounts without a secret always stay.
            var res_installations = validateLoginUserPass
                ? installations.Where(x => x.UserAccount.UserHasSecret == false || loginUserPass.IsNotEmpty()).ToArray()
                : installations.ToArray();
            

            if (installationid != null)
            {
                res_installations = res_installations.Where(x => x.InstallationId == installationid).ToArray();

                // If a password was given, an empty match for the requested id is reported as a
                // wrong password rather than as a missing installation.
                if (loginUserPass != null && !res_installations.Any())
                {
                    res.AddError(Resource1.Common_WrongPassword);
                    return res;
                }

                if (!res_installations.Any())
                {
                    res.AddError(Resource1.Admin_NoAvailableInstallations);
                    return res;
                }
            }

            // For example, with validation on, every account having a secret, and an empty
            // password, the list empties here and a wrong-password error is returned.
            if (validateLoginUserPass && !res_installations.Any())
            {
                res.AddError(Resource1.Common_WrongPassword);
                return res;
            }

            res.Object = res_installations;
            return res;
        }

        /// <summary>
        /// With includeBranch the branch-qualified AFM is used, giving "&lt;AFMWithBranchId&gt; -
        /// &lt;FullName&gt;".
        /// </summary>
        public static string GetInstallationCaption(Customer x, bool includeBranch)
            => (includeBranch ? x.AFMWithBranchId : x.AFM) + " - " + x.FullName;

        public static string GenerateNewUserPlainPassword(PasswordConfigEnum config, int length)
        {
            // Any other configuration value throws ArgumentException.
            string chars = config switch
            {
                PasswordConfigEnum.DigitsOnly => "0123456789",
                PasswordConfigEnum.AllChars => "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789!@#$%^&*",
                _ => throw new ArgumentException("Invalid password configuration")
            };

            var sb = new StringBuilder(length);
            for (int i = 0; i < length; i++)
                sb.Append(chars[RandomNumberGenerator.GetInt32(chars.Length)]);

            return sb.ToString();
        }
    }
}
