using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using tornevo.Core.API;
using tornevo.Core.API.Storage;
using tornevo.Core.ORM.Model;
using Tlk.API.Licensing;

namespace Tlk.API.Security.Storage
{
    /// <summary>
    /// A value kept in an environment variable of the store (secure values protected for the
    /// current user).
    /// </summary>
    public class EnvironmentVariableItem : StoreItemBase
    {
        public EnvironmentVariableItem(string name, string storedValue, bool secure) : base(name, null)
        {
            Name = name;
            StoredValue = storedValue;
            Secure = secure;
        }

        public string StoredValue { get; set; }
        public bool Secure { get; set; }
        public override string ItemSignatureId => Name;
    }

    /// <summary>
    /// Keeps named values (keys, session secrets) in environment variables of the given target,
    /// named "store name_value name", so they outlive the process where the target persists.
    /// Secure values are stored protected (DPAPI, current user).
    /// </summary>
    public class EnvironmentVariableStore : StoreBase<EnvironmentVariableItem>
    {
        private readonly EnvironmentVariableTarget target;

        public EnvironmentVariableStore(string storeName, EnvironmentVariableTarget target, bool save)
            : base(new StoreDatasource(storeName, DataSourceKind.Environment), storeName, save)
        {
            this.target = target;
        }

        private string VariableName(string name) => StoreName + "_" + name;

        public void Add(string name, string value, bool secure, bool replace)
        {
            var stored = secure ? Protect(value) : value;
            Environment.SetEnvironmentVariable(VariableName(name), stored, target);
            base.Add(new EnvironmentVariableItem(name, stored, secure), replace, false);
        }

        /// <summary>
        /// The value of name as it was added (unprotected); null when the store has none.
        /// </summary>
        public string GetSecureValue(string name)
        {
            var item = GetAll(x => x.Name == name)?.FirstOrDefault();
            var stored = item?.StoredValue ?? Environment.GetEnvironmentVariable(VariableName(name), target);
            if (stored == null)
                return null;
            return item == null || item.Secure ? Unprotect(stored) : stored;
        }

        public Task<Result> Delete(EnvironmentVariableItem item) => Delete(item, true);

        public override async Task<Result> Delete(EnvironmentVariableItem item, bool deleteInExternalStore)
        {
            if (deleteInExternalStore)
                Environment.SetEnvironmentVariable(VariableName(item.Name), null, target);
            return await base.Delete(item, deleteInExternalStore);
        }

        private static string Protect(string value) =>
            Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(value), null, DataProtectionScope.CurrentUser));

        private static string Unprotect(string value)
        {
            try
            {
                return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(value), null, DataProtectionScope.CurrentUser));
            }
            catch (Exception e) when (e is FormatException || e is CryptographicException)
            {
                // A variable set outside the store holds the plain value.
                return value;
            }
        }
    }
}
