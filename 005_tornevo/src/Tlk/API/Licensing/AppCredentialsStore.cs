using Newtonsoft.Json;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Storage;
using tornevo.Core.API.Utils;
using tornevo.Core.Model;

namespace Tlk.API.Licensing {

    public class AppCredentialsStore : StoreBase<AppCredentials> {

        public StageEnum Stage { get; private set; }

        public AppCredentialsStore(StoreDatasource ds, StageEnum stage = StageEnum.Testing) : base(ds, "credstore", false) {
            Stage = stage;
            Items = new List<AppCredentials>();
        }

        public CredentialsToken GetOneActiveToken(AppCredentials cred) {
            return GetAll(cred.BaseUrl, cred.UserId)
                .Where(x => x.Token != null && x.Token.IsActiveOrNotSet)
                .Select(x => x.Token)
                .OrderByDescending(x => x.ExpiresAt_Utc)
                .FirstOrDefault();
        }

        public virtual Result<K> GetOne<K>(StageEnum? stage = null, ServiceKindEnum? serviceKind = null,
                                           Func<K, bool>? itemValue = null, int expected = 1,
                                           string? name = null, OrderExpression order = OrderExpression.None) where K : AppCredentials {
            var res = new Result<K>();
            var all = GetAll<K>(stage: stage, serviceKind: serviceKind,
                                itemValue: itemValue, name: name, order: order);

            if (res.Check(LogResults(all, expected)).HasErrors) return res;

            res.Object = all.FirstOrDefault();
            return res;
        }

        public virtual IEnumerable<K> GetAll<K>(StageEnum? stage = null, ServiceKindEnum? serviceKind = null,
                                                Func<K, bool>? itemValue = null,
                                                string? name = null, OrderExpression order = OrderExpression.None) where K : AppCredentials {
            var func = new Func<K, bool>(x => {
                bool res = true;
                if (stage.HasValue && stage != x.Stage) return false;
                if (serviceKind.HasValue && serviceKind != x.ServiceKind) return false;
                return res;
            });
            if (itemValue != null) {
                var existingValue = func;
                func = x => existingValue(x) && itemValue(x);
            }
            return base.GetAll<K>(func, name, order);
        }

        public List<AppCredentials> GetAll(string friendlyName, ServiceKindEnum? serviceKind = null, StageEnum? stage = null) {
            return Items.Where(x => {
                bool res = true;
                if (friendlyName != null && x.Name != friendlyName) return false;
                if (stage.HasValue && x.Stage != stage) return false;
                if (serviceKind.HasValue && x.ServiceKind != serviceKind) return false;
                return res;
            }).ToList();
        }

        public IEnumerable<AppCredentials> GetAll(string baseurl, string username) {
            return GetAll(null).Where(x => x.BaseUrl == baseurl && x.UserId == username);
        }

        public AppCredentials? GetOne(AppCredentials cred) {
            return GetAll(cred.BaseUrl, cred.UserId).FirstOrDefault();
        }

        public Result Set(AppCredentials cred, bool hidesensitive = true, bool replace = true, bool? save = null) {
            Result res = new();
            if (!res.Check(cred.ValidateCredentials())) return res;

            if (hidesensitive) cred.HideSecretKey();

            Add(cred, replace);

            if (save ?? SaveAlways) SaveToFile();
            return res;
        }

        protected override Result LogResults(IEnumerable<AppCredentials> all, int? expectmax = null, string? itemlabel = null) {
            return base.LogResults(all, expectmax, itemlabel: "credentials");
        }

        public Result<AppCredentials> GetOne(string friendlyName, ServiceKindEnum service, int? expected = null) {
            var res = new Result<AppCredentials>();
            var all = GetAll(friendlyName, serviceKind: service);
            if (res.Check(LogResults(all, expected)).HasErrors) return res;

            res.Object = all.FirstOrDefault();
            return res;
        }

        public Result<AppCredentials> GetOne(string friendlyName, StageEnum stage, ServiceKindEnum service, int? expected = null) {
            var res = new Result<AppCredentials>();
            var all = GetAll(friendlyName, serviceKind: service, stage: stage);
            int count = all.Count();
            if (res.Check(LogResults(all, expected)).HasErrors) return res;

            res.Object = all.FirstOrDefault();
            return res;
        }

        public Result<AppCredentials> GetOne(string baseurl, string username, int expectmax = 1) {
            var res = new Result<AppCredentials>();
            var all = GetAll(baseurl, username);
            int count = all.Count();
            if (res.Check(LogResults(all, expectmax)).HasErrors) return res;

            res.Object = all.FirstOrDefault();
            return res;
        }

        public Result<AppCredentials> GetOne(StageEnum testing, ServiceKindEnum service, string friendlyName) {
            var res = new Result<AppCredentials>();
            var one = base.GetAll(x => x.Stage == testing && x.ServiceKind == service, friendlyName, OrderExpression.Latest).FirstOrDefault();
            if (one != null) res.Object = one;
            return res;
        }
    }
}
