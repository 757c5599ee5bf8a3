/*
 * Holds process-wide static caches of lookup data read through the configured connection: custom
 * fields and their values, roles, capabilities, role-capability links, translated messages and
 * snapshot periods. Most caches load lazily on the first read of their property, and their Reset
 * method sets the field to null so the next read reloads from the database. Messages work
 * differently: the property returns the field as it stands, so PopulateMessages has to run before
 * Messages is read. CustomFieldValues is never loaded from the database here; it only grows as
 * GetCustomFieldValues registers lists for new keys.
 */
using tornevo.Core.API;
using System;
using System.Collections.Generic;
using System.Linq;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using alneria.Connectivity;
using alneria.ORM.Model;
using Amazon.Runtime.Internal.Transform;

namespace tornevo.Core.PersistentData {
    public class CommonLists {

        #region Conn

        /// <summary>
        /// Resolved from Configuration on every access, so each load uses whatever connection is
        /// current at that moment.
        /// </summary>
        static ConnBase conn => Configuration.conn;
        static Db db => conn.Db;

        #endregion


        public static List<IUserFavourite> VoucherTypes { get; set; }

        #region CustomFields

        static Dictionary<string, CustomField[]> customFields;

            #region CustomFieldValues
            /// <summary>
            /// Lookups go through TryGetValueNocase and GetExactKeyName, so callers may pass a key
            /// whose case differs from the stored one.
            /// </summary>
            static OptimizedDictionary<string, OptimizedList<CustomFieldValues>> customfieldvalues;

            public static OptimizedDictionary<string, OptimizedList<CustomFieldValues>> CustomFieldValues
            {
                // Created empty on first read and recreated after ResetCustomFieldValues clears
                // it.
                get {
                    if (customfieldvalues == null)
                        customfieldvalues = new OptimizedDictionary<string, OptimizedList<CustomFieldValues>>();
                    return customfieldvalues;
                }
            }

            public static void ResetCustomFieldValues() => customfieldvalues = null;

            public static void ResetCustomFieldValues(string key, params int[] entity_codes)
            {
                // When entity codes are given this is a filtered copy, so removal below walks the
                // copy and deletes the same items from the stored list.
                var fieldValues = GetCustomFieldValues(key, entity_codes);
                if (fieldValues != null && fieldValues.Any())
                {
                    // Removal needs the key exactly as stored, because the key passed in may
                    // differ in case.
                    var fieldValuesKey = CustomFieldValues.GetExactKeyName(key);
                    if (fieldValuesKey != null) {
                        foreach (var item in fieldValues)
                            CustomFieldValues[fieldValuesKey].Remove(item);
                    }
                }               
            }

            public static OptimizedList<CustomFieldValues> GetCustomFieldValues(string key, int[] entity_codes = null)
            {
                OptimizedList<CustomFieldValues> values;
                if (CustomFieldValues.TryGetValueNocase(key, out values))
                {
                    // Without a filter the stored list itself is returned, so changes by the
                    // caller land in the cache; a filtered result is a new list and its changes do
                    // not.
                    if (entity_codes == null || entity_codes.Length == 0)
                        return values;
                    else
                        return values.Where(x => entity_codes.Contains(x.cufv_code_entity)).ToOptimizedList();
                } else
                {
                    // An unknown key gets an empty list registered under it, so later calls return
                    // that same instance.
                    var newValues = new OptimizedList<CustomFieldValues>();
                    CustomFieldValues.Add(key, newValues);
                    return newValues;
                }
            }

            #endregion

        #endregion

        #region SnapshotDate

        static Dictionary<Resolution, SnapshotDate[]> snapshotdates;

        public static Dictionary<Resolution, SnapshotDate[]> SnapshotDates {
            get {
                if (snapshotdates == null)
                    LoadSnapshotDates();
                return snapshotdates;
            }
        }

        /// <summary>
        /// Builds periods only for the annual, semiannual and quarterly resolutions over a fixed
        /// range set in code; any other resolution is absent from the dictionary.
        /// </summary>
        public static void LoadSnapshotDates()
        {
            DateTime start = new DateTime(2020, 1, 1);
            DateTime end = new DateTime(2030, 12, 31);

            snapshotdates = new Dictionary<Resolution, SnapshotDate[]>() {
                { Resolution.Annually,    DateUtils.GetAllAnnualDates(start, end).Select(x => new SnapshotDate(Resolution.Annually,   x.Item1, x.Item2)).ToArray()},
                { Resolution.Semiannually,DateUtils.GetAllSemiannualDates(start, end).Select(x => new SnapshotDate(Resolution.Semiannually, x.Item1, x.Item2)).ToArray() },
                { Resolution.Quarterly,   DateUtils.GetAllQuarterDates(start, end).Select(x => new SnapshotDate(Resolution.Quarterly, x.Item1, x.Item2)).ToArray() },
            };
        }

        public static SnapshotDate GetSnapshotDate(DateTime datetime, Resolution resolution)
        {
            // Both period bounds are inclusive; a date outside every period returns null, and a
            // resolution not built above makes the indexer throw.
            return SnapshotDates[resolution].FirstOrDefault(x => x.DateBegin <= datetime && x.DateEnd >= datetime);
        }

        /// <summary>
        /// Periods are picked by the year of their start date only.
        /// </summary>
        internal static List<SnapshotDate> GetSnapshotDatesByYear(Resolution resolution, int year) => 
            SnapshotDates[resolution].Where(x => x.DateBegin.Year == year).ToList();

        #endregion

        #region Messages

        public static Dictionary<string, TranslatedCaptionSimple[]> Messages {
                get {
                return messages;
            }
        }
        public static void PopulateMessages(bool forceReload = false) {

            // The local database connection is preferred whenever one is configured.
            var conn = Configuration.connLocalDb != null ? Configuration.connLocalDb : Configuration.conn;

            // A filled dictionary is kept unless forceReload is set, while an empty one is always
            // refilled.
            if (messages == null)
                messages = new Dictionary<string, TranslatedCaptionSimple[]>();
            else if (!forceReload && messages.Count > 0)
                return;
            else
                messages.Clear();

            var dict = conn.SelectInitRecords("Messages", "", null, false, null, true);

            PopulateMessagesList(dict);
        }

        static void PopulateMessagesList(Dict[] dict)
        {
            Result res = new Result();

            // Failures are handled by ResultExceptionHandler.Run with a local Result that this
            // method does not pass back to the caller.
            ResultExceptionHandler.Run("PopulateMessagesList", res, () =>
            {
                var items = dict.Select(x => new Message(x)).ToList();

                // Grouping by lowercased name merges rows that differ only in case, so rows "Save"
                // in one language and "save" in another become one key "save" with two captions,
                // and Add never meets a duplicate key.
                var groups = items.GroupBy(x => x.Name.ToLower()).ToList();

                foreach (var group in groups)
                    messages.Add(new KeyValuePair<string, TranslatedCaptionSimple[]>(group.Key.ToLower(), 
                        group.SelectToArray(t => new TranslatedCaptionSimple(group.Key, t.Lang, t.Text))));
            });
        }
        public static void ResetMessages()
        {
            messages = null;
        }

        #endregion

        #region Capabilities

        public static List<Capabilities> Capabilities
        {
            // Because LoadCapabilities stores its result, later reads reuse the list, even an
            // empty one, until ResetCapabilities.
            get => capabilities ?? LoadCapabilities();
        }
        public static List<Capabilities> LoadCapabilities()
        {
            capabilities = conn.ORMListObject<Capabilities>().ToList();
            return capabilities;
        }
        public static void ResetCapabilities() => capabilities = null;             

        #endregion

        #region Roles

        public static List<Role> Roles {
            get => roles ?? LoadRoles();
        }
        public static List<Role> LoadRoles()
        {
            roles = conn.ORMListObject<Role>().ToList();
            return roles;
        }
        public static void ResetRoles() => roles = null;     

        /// <summary>
        /// Returns null when no cached role has the requested kind.
        /// </summary>
        public static Role GetRole(RolesEnum role) => Roles.FirstOrDefault(x => x.RoleKind == role);

        #endregion

        #region RoleCapabilities

        public static List<RoleCapabilities> RoleCapabilities {
            get => rolecaps ?? LoadRoleCapabilities();
        }
        public static List<RoleCapabilities> LoadRoleCapabilities()
        {
            rolecaps = conn.ORMListObject<RoleCapabilities>().ToList();
            return rolecaps;
        }
        public static void ResetRoleCapabilities() => rolecaps = null;


        /// <summary>
        /// Looks up the capability codes linked to the role, then keeps the capabilities with those
        /// codes; the query is deferred, so the cached lists are read only when the result is
        /// enumerated.
        /// </summary>
        public static IEnumerable<Capabilities> GetCapabilities(int role_code)
        {
            var rolcaps = RoleCapabilities.Where(x => x.role_code == role_code).Select(x => x.cap_code);
            return Capabilities.Where(x => rolcaps.Contains(x.Code));
        }

        #endregion

        public static Dictionary<string, CustomField[]> CustomFields {
            // LoadCustomFields can return null without storing anything, so this property may be
            // null and each later read tries loading again.
            get => customFields ?? LoadCustomFields();
        }

        /// <summary>
        /// Returns an empty list rather than null when the entity has no fields.
        /// </summary>
        public static List<CustomField> GetCustomFields(string entityName, int? voucherType = null)
        {
            CustomField[] fields;

            if (CustomFields.TryGetValueByContains(entityName, out fields, true) && fields.HasAny())
            {
                // With no voucher type every field passes that test; otherwise fields with no
                // voucher type or the same one pass, so for voucher type 3 fields set to null or 3
                // stay and those set to 5 are dropped. The entity must also match ignoring case.
                return fields.Where(x =>
                   (!voucherType.HasValue ||
                   (!x.cufi_vouchertype.HasValue || x.cufi_vouchertype.Value == voucherType.Value))
                    && entityName.EqNoCase(x.cufi_entity)).ToList();
            }
            else
                return new List<CustomField>();
        }

        public static Dictionary<string, CustomField[]> LoadCustomFields()
        {
            // #277 dont load the DbInitCustomFields until we are logged in
            if (ConnBase.RemoteDB && Configuration._AppCredentials == null)
                return null;
            customFields = conn.LoadCustomFields();
            return customFields;
        }
        public static void ResetCustomFields()=> customFields = null;


        /// <summary>
        /// Scans every entity array in dictionary order and returns the first field with the code;
        /// a null entity accepts a field of any entity.
        /// </summary>
        public static CustomField GetCustomFieldByCode(int code, string entity = null)
        {
            if (CustomFields != null) {

                foreach (var item in CustomFields)
                {
                    var ret = item.Value.FirstOrDefault(x => x.Code == code && (entity == null || x.cufi_entity.EqNoCase(entity)));
                    if (ret != null)
                        return ret;
                }
            }
            return null;
        }


        /// <summary>
        /// Backing fields for the lazy properties above; null means not loaded yet or reset.
        /// </summary>
        static Dictionary<string, TranslatedCaptionSimple[]> messages;
        static List<Capabilities> capabilities;
        static List<RoleCapabilities> rolecaps;
        static List<Role> roles;
    }
}
