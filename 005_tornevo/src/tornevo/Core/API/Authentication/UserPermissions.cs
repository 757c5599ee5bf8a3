/*
 * Works out the current user's role and checks it against capability names. GetUserRole builds the
 * role once and caches it in static fields. With a local database every capability is allowed.
 * With a remote database it fetches the remote registration info, compares the configured owner
 * user id with the remote user id, and lets GetRole pick one of two allow-all roles.
 * CheckMethodUserRole reads a CapabilityAttribute from the calling method and passes its name to
 * CheckUserRole; both return null when access is allowed and a ResultItem naming the missing
 * capability otherwise.
 */
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Reflection;
using tornevo.Core.ORM.Model;
using tornevo.Core.Registration;
using System;
using System.Runtime.CompilerServices;
using alneria.Connectivity;
using Tlk.API.Licensing;

namespace tornevo.Core.API.Authentication {
    public static class UserPermissions
    {
        public static InstallationInfo ownerfolderinfo=null;

        /// <summary>
        /// Every read calls GetUserRole, which returns the cached role after the first success;
        /// ReturnOrLog turns the Result into the role.
        /// </summary>
        public static Role UserRole => GetUserRole().ReturnOrLog();
        public static Role AllowAllRole = new Role { AllowAll = true, IsPrimaryUserOwner = true };



        /// <summary>
        /// Returns null when the role has the capability, otherwise an error item naming the role
        /// and the missing capability.
        /// </summary>
        internal static ResultItem CheckUserRole(string capability)
        {

            if (!UserRole.HasCap(capability))
                return new ResultItem($"User's role '{UserRole.RoleName}' " +
                    $"missing required capability '{capability}'.");


            return null;
        }

        /// <summary>
        /// CallerMemberName fills methodname with the caller's name, so a call from method Save
        /// looks up the CapabilityAttribute on T.Save; without such an attribute no check is made
        /// and null is returned.
        /// </summary>
        public static ResultItem CheckMethodUserRole<T>([CallerMemberName] string methodname = "") {
            var name = ReflectionUtils.GetMethodAttribute<T,CapabilityAttribute>( methodname)?.CapName;
            if (name != null)
                return CheckUserRole(name);

            return null;
        }


        static UserRegInfoRemote? userRegInfoRemote = null;

        /// <summary>
        /// Clears all three caches so that the next GetUserRole rebuilds the role from the
        /// connection and configuration.
        /// </summary>
        private static void ResetCache() {
            role = null;
            userRegInfoRemote=null;
            isPrimaryRemoteOwner = null;
        }
        static Role role = null;
        static bool? isPrimaryRemoteOwner = null;
        /// <summary>
        /// Passed to GetRole as its first flag; while it is true, GetRole chooses only between the
        /// two allow-all roles.
        /// </summary>
        static bool allowAll = true;
        public static Result<Role> GetUserRole(bool forceReload=false)
        {

            var res = new Result<Role>();
          
            try {
                if (forceReload)
                    ResetCache();

                // A cached role short-circuits every later lookup until forceReload resets it.
                if (role != null) {
                    res.Object = role;
                    return res;
                }

                // The else binds to the nested if, so the registration info is fetched only for a
                // remote database and only when not already cached; an error from that fetch is
                // returned without caching anything.
                if (!ConnBase.RemoteDB)
                    // ALL permissions
                    role = res.Object = AllowAllRole;
                else
                  if (userRegInfoRemote == null) {
                    res.CheckValue(GetUserRegInfoRemote(), out var r);
                    if (res.HasErrors)
                        return res;
                    userRegInfoRemote = r;
                }


                // This stays null for a local database, so the owner check runs only for remote
                // connections.
                if (userRegInfoRemote != null) {
                    var uid = Configuration.options.OwnerBase.UserId;
                    if (uid != null && int.TryParse(uid, out var idvalue)) {
                        // Computed once per cache: with OwnerBase.UserId "42" and RemoteUserId 42
                        // it becomes true. A null or non-numeric id leaves it null, and reading
                        // its Value below then throws, which the catch turns into an error result.
                        isPrimaryRemoteOwner ??= idvalue == userRegInfoRemote.RemoteUserId;
                    }

                    // role of primary owner
                    if (res.CheckValue(GetRole(allowAll, isPrimaryRemoteOwner.Value), true, true).HasErrors)
                        return res;

                    role = res.Object;
                }
            }

            catch (Exception e) {
                res.AddException("Error getting user role", e);

            }

            return res;
        }

        /// <summary>
        /// Maps the two flags to a role: the primary owner gets AllowAllRole and any other user
        /// gets AllowAllNotPrimaryOwnerRole. With allowAll false no role is chosen and an error is
        /// returned; otherwise LoadChildren(true) loads the chosen role's children before it is
        /// cached.
        /// </summary>
        private static Result<Role> GetRole(bool allowAll, bool isPrimaryRemoteOwner) {
            var res = new Result<Role>();
            if (allowAll && isPrimaryRemoteOwner)
                res.Object = AllowAllRole;
            else {
                if (allowAll && !isPrimaryRemoteOwner)
                    res.Object = AllowAllNotPrimaryOwnerRole;
            } 

            if (res.Object == null)
                // if user is not registed as role
                res.AddError("No role found for the user");
            else
                // load permisons / capabi
                res.Object?.LoadChildren(true);
            
            
            return res;

        }

        public static Role AllowAllNotPrimaryOwnerRole = new Role { AllowAll = true, IsPrimaryUserOwner = false };

        private static Result<UserRegInfoRemote> GetUserRegInfoRemote() {
            var res = new Result<UserRegInfoRemote>();
            try
            { 
                // Fails with an error unless the connection is remote and a database server name
                // is configured; that name selects which registration info is read.
                if (ConnBase.RemoteDB && Configuration.conn_server?.DbServer?.Name!=null) {
                    // .remote.connect
                    var res2 = UserRegInfo.GetUserRegInfoForRemote(Configuration.conn_server.DbServer.Name);
                    if (res.CheckValue(res2, true, true).HasErrors)
                        return res;
                    
                }
                else
                    res.AddError("Error getting user registration info");

            }
            catch (Exception e) {
                res.AddException("Error getting user registration info", e);
            }

            return res;
        }
    }
}
