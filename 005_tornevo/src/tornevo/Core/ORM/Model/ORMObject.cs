using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Web.Script.Serialization;
using System.Xml.Serialization;
using Microsoft.SqlServer.Server;
using System.Linq.Expressions;
using tornevo.Core.API;
using tornevo.Core.PersistentData;
using alneria.Connectivity;


namespace tornevo.Core.ORM.Model
{
    public abstract class ORMObject : IComparable
    {
        public IEnumerable<ORMObject> Children = null;
        public virtual void LoadChildren(bool ondemand = true)
        {
        }

        /// <summary>
        /// Custom field definitions as (entity, field) pairs, read from CommonLists.CustomFields.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, CustomField>> CustomFields =>
            CommonLists.CustomFields?.SelectMany(p => p.Value.Select(v => new KeyValuePair<string, CustomField>(p.Key, v)));
        private string _Language;

        /// <summary>
        /// The row the object was read from (the nested objects of a JSON reply are read from it
        /// by SetObject).
        /// </summary>
        protected Dict row_dict = null;

        /// <summary>
        /// Which fetch filled the object (set by the connection after loading it).
        /// </summary>
        public DataFetchKind DataFetchKind { get; set; }

        /// <summary>
        /// Foreign-key relationships of all ORM types, keyed by RelationshipInfo.Key.
        /// </summary>
        public static Dictionary<string, RelationshipInfo> Relationships = new Dictionary<string, RelationshipInfo>();

        /// <summary>
        /// The database version the model attributes are matched against (SinceVersion).
        /// </summary>
        public static string GetCurrentVersion() => Configuration.DatabaseVersion ?? Configuration.PublishVersion;

        public string Language
        {
            get { return _Language; }
            set { _Language = value; }
        }   

        internal List<Tuple<string, int>> Cf_PropCode = null;

        /// <summary>
        /// Only concrete ORMObject types in this assembly are scanned. GetOrderedProps runs first
        /// so each type's property cache exists before its DBMetadata is built.
        /// </summary>
        static List<DBMetadata> LoadAllDBMetadata()
        {
            Type[] types = Assembly.GetExecutingAssembly().GetTypes().Where(p =>
               typeof(ORMObject).IsAssignableFrom(p) && !p.IsAbstract).ToArray();

            List<DBMetadata> list = new List<DBMetadata>();
            foreach (var type in types)
            {
                GetOrderedProps(type);
                DBMetadata dbmetadata = new DBMetadata(type);

                if (dbmetadata != null)
                    list.Add(dbmetadata);
            }

            return list;
        }

        public ORMObject()
        {
            GetOrderedProps();
        }

        /// <summary>
        /// Builds a nested object of type T from the entry key of the row (a JSON object).
        /// </summary>
        protected T SetObject<T>(string key) where T : ORMObject
        {
            if (row_dict == null || !row_dict.ContainsKey(key) || row_dict[key] == null)
                return null;
            var value = row_dict[key] as Dict ?? (row_dict[key] is Dictionary<string, object> d ? new Dict(d) : null);
            if (value == null)
                return null;
            return Activator.CreateInstance(typeof(T), new object[] { value }) as T;
        }

        object current = null;

        public List<PropertyInfo> GetOrderedProps()
        {
            return GetOrderedProps(GetType());

        }
        
        private static Dictionary<Type, List<PropertyInfo>> AllOrderedProps = new Dictionary<Type, List<PropertyInfo>>();
        public static Dictionary<Type, Dictionary<PropertyInfo, AllAttrs>> ModelAttributes = new Dictionary<Type, Dictionary<PropertyInfo, AllAttrs>>();
        public static Dictionary<Type, Dictionary<PropertyInfo, AllAttrsMany>> ModelAttributesMany = new Dictionary<Type, Dictionary<PropertyInfo, AllAttrsMany>>();

        /// <summary>
        /// Static fields initialize in text order, so customFields, AllOrderedProps and
        /// ModelAttributes already exist when LoadAllDBMetadata runs here and calls
        /// GetOrderedProps. Moving this field above them would hand that method null dictionaries.
        /// </summary>
        static List<DBMetadata> dbmetadata = LoadAllDBMetadata();

        public static List<DBMetadata> DbMetadata => dbmetadata;

        /// <summary>
        /// With empty the list starts empty (the caller adds what it needs); otherwise every type
        /// is scanned again, e.g. for a connection to another kind of database.
        /// </summary>
        public static void ResetDBMetadata(bool empty = false)
        {
            dbmetadata = empty ? new List<DBMetadata>() : LoadAllDBMetadata();
        }

        public static DBMetadata GetDBMetadata<T>() where T : ORMObject => GetDBMetadata(typeof(T));

        public static DBMetadata GetDBMetadata(Type ormtype)
        {
            var dbm = dbmetadata.FirstOrDefault(p => p.ORMClass == ormtype);
            if (dbm != null)
                return dbm;

            // Types missed by the startup scan are added on first use.
            var x = new DBMetadata(ormtype);
            dbmetadata.Add(x);
            return x;
        }

        /// <summary>
        /// By table name, or (with no table name) by primary key field. Returns null when no known
        /// type uses the table.
        /// </summary>
        public static DBMetadata GetDBMetadata(string tablename, string primarykeyfield = null)
        {
            if (tablename == null && primarykeyfield != null)
                return dbmetadata.FirstOrDefault(p => p.PrimaryKeyField == primarykeyfield);
            return dbmetadata.FirstOrDefault(p => p.Table == tablename);
        }

        public DBMetadata DBMetaData { get { return GetDBMetadata(GetType()); } }

        /// <summary>
        /// The database helpers (parameters, types) of the current connection.
        /// </summary>
        protected static Db Db => Configuration.conn?.Db;

        /// <summary>
        /// Bound properties come first, then by InvokingOrder (PropertyManager), so the row
        /// constructors fill plain columns before any unbound function runs. With
        /// admin_showallpropinorm every property with model attributes is listed, whatever its
        /// SinceVersion.
        /// </summary>
        public static List<PropertyInfo> GetOrderedProps(Type type, bool admin_showallpropinorm = false)
        {
            if (!AllOrderedProps.ContainsKey(type))
            {
                var (ordered, many) = PropertyManager.GetOrderedProps(type);
                AllOrderedProps[type] = ordered;
                ModelAttributesMany[type] = many;
                ModelAttributes[type] = PropertyManager.FromMany(many);
            }
            if (admin_showallpropinorm)
                return ModelAttributesMany[type].Where(p => p.Value.ModelAttrs.Any()).Select(p => p.Key).ToList();
            return AllOrderedProps[type];
        }

        /// <summary>
        /// The property a selector such as x => x.Name names.
        /// </summary>
        public static PropertyInfo GetProperty<T>(Expression<Func<T, object>> selector)
        {
            Expression body = selector.Body;
            if (body is UnaryExpression unary)
                body = unary.Operand;
            return (body as MemberExpression)?.Member as PropertyInfo;
        }

        /// <summary>
        /// Returns null while no custom fields are loaded. Once entries are loaded but none match,
        /// it returns an empty array instead. Entity names match case-insensitively, and order
        /// follows the list, which fixes each slot's index.
        /// </summary>
        public static CustomField[] GetSortedcustomfields_ForEntity(string entity)
        {
            var customFields = CustomFields?.ToList();
            if ((customFields != null && customFields.Count > 0))
                return customFields.Where(p => p.Key.ToLower() == entity.ToLower()).Select(p => p.Value).ToArray();
            else
                return null;
        }

        /// <summary>
        /// The names of the first count custom-field slot properties of a type (_custom00, _custom01,
        /// ...), in slot order.
        /// </summary>
        public static string[] GetCustomFieldSlotNames(Type type, int count)
        {
            GetOrderedProps(type);
            return ModelAttributes[type].Where(p => p.Value.IsCustomField)
                .OrderBy(p => int.Parse(p.Value.Field)).Take(count).Select(p => p.Key.Name).ToArray();
        }

        /// <summary>
        /// ToDictionary throws if the key's property name also comes from GetPropertiesForApi, so
        /// the key property must not be marked for the API.
        /// </summary>
        public string ToJsonForApi(bool include_code = true)
        {
            List<ORMField> dict = this.GetPropertiesForApi();
            if (include_code)
            {
                var k = DBMetaData.PrimaryKey;
                k.Value = Code;
                dict.Insert(0, k);
            }

            Dictionary<string, object> dictionary = dict.ToDictionary(p => p.PropertyName, v => v.Value);
            
            var _json = new JavaScriptSerializer().Serialize(dictionary);
            return _json;
        }

        /// <summary>
        /// Higher ApiProvider values come first, then lower Order. Custom, unbound and
        /// APIProviderEnum.No properties are left out.
        /// </summary>
        internal List<ORMField> GetPropertiesForApi(bool setvalues = false)
        {
            List<ORMField> l = GetType()
                .GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .Where(p =>
                       {
                           var f = p.GetCustomAttributes(typeof(ModelAttributes), true).OfType<ModelAttributes>().FirstOrDefault();
                           return (f != null && f.ApiProvider != APIProviderEnum.No && f.UnboundFunction == null && !f.IsCustomField);
                       })
                .Select(p => new ORMField(p, AllAttrs.GetAllAttrs(p), p.GetValue(this, null)))
                    .OrderByDescending(p => p.FieldAttributes.ApiProvider)
                    .ThenBy(p => p.FieldAttributes.Order)
                    .ToList();

            return  l;
        }

        /// <summary>
        /// The API fields of obj as name/value pairs; with include_code the primary key comes
        /// first. Without setvalues only the names are listed (values null).
        /// </summary>
        public static Dictionary<string, object> GetPropertiesForApi(ORMObject obj, bool setvalues, bool include_code)
        {
            List<ORMField> dict = obj.GetPropertiesForApi(setvalues);
            if (include_code && obj.DBMetaData.PrimaryKey != null)
            {
                var k = obj.DBMetaData.PrimaryKey;
                k.Value = obj.Code;
                dict.Insert(0, k);
            }
            return dict.ToDictionary(p => p.PropertyName, v => setvalues ? v.Value : null);
        }

        public ORMObject(Dict row, CustomFieldValues[] customfields, bool keepinternalcopy)
            : this(row, customfields?.Select(p => p.ToDict()).ToArray(), keepinternalcopy)
        {
        }

        public ORMObject(Dict row, Dict[] customfields = null, bool keepinternalcopy = true)
        {
            row_dict = row;
            if (this is ISupportCustomFields)
            {
                Cf_PropCode = new List<Tuple<string, int>>();
            }

            // The entity name comes from the first value row, so all rows passed in must belong to
            // one entity.
            var sortedcustomfields_forentity = (customfields != null && customfields.Length > 0) ? GetSortedcustomfields_ForEntity(customfields[0]["cufi_entity"].ToString()) : null;

            foreach (PropertyInfo p in this.GetOrderedProps())
            {
                ModelAttributes ma = ModelAttributes[this.GetType()][p].ModelAttr;

                if (ma != null && row != null)
                {
                    if (!string.IsNullOrEmpty(ma.UnboundFunction))
                    {
                        var method = this.GetType().GetMethod(ma.UnboundFunction);

                        if (method != null)
                        {
                            if (row.ContainsKey(ma.Field))
                            {
                                // The method must be public, take (value, field name) and not be
                                // overloaded, or GetMethod throws AmbiguousMatchException. Its
                                // return value is ignored, and it only runs when the row has the
                                // column.
                                object v = method.Invoke(this, new object[] { row[ma.Field], ma.Field });
                            }
                        }
                    }
                    else if ((p.Name.StartsWith("_custom")) && sortedcustomfields_forentity != null && sortedcustomfields_forentity.Length > 0)
                    {
                        // A custom slot's Field is its position among the entity's custom field
                        // definitions, so _custom02 takes the third definition. If the entity has
                        // only two, the slot is skipped and stays null.
                        int ind = int.Parse(ma.Field);
                        if (sortedcustomfields_forentity.Length > ind)
                        {
                            var value = CastCustomField(customfields.Where(t => Convert.ToInt32(t["cufi_code"]) == sortedcustomfields_forentity[ind].Code),
                                                         (short)sortedcustomfields_forentity[ind].cufi_type);

                            // Records which cufi_code fills each slot, and Save uses this to find
                            // the definition again. Only ISupportCustomFields types keep the list.
                            if (Cf_PropCode != null)
                                Cf_PropCode.Add(new Tuple<string, int>(p.Name, sortedcustomfields_forentity[ind].Code));
                            p.SetValue(this, value);
                        }
                    }
                    else
                    {
                        // Null and DBNull leave the property at its default. SetValue does no
                        // conversion, so the column type must match the property type.
                        if ((!String.IsNullOrEmpty(ma.Field)) &&
                            p.CanWrite &&
                            (row.ContainsKey(ma.Field)) &&
                            row[ma.Field] != null && !(row[ma.Field] is System.DBNull)
                            && string.IsNullOrEmpty(ma.UnboundFunction)
                            )
                        {
                            // A negative RoundingDecimals turns rounding off. The column must hold
                            // a boxed decimal, or the unboxing cast throws. At 2 decimals, 2.345
                            // gives 2.35 and -2.345 gives -2.35. The rounded value is written back
                            // into the caller's row.
                            if (ma.RoundingDecimals >= 0)
                            {
                                row[ma.Field] = Decimal.Round((decimal)row[ma.Field], ma.RoundingDecimals, MidpointRounding.AwayFromZero);
                            }
                            // A nullable enum takes the stored number as the enum (as the CLR unboxes it);
                            // an enum saved by name (SaveEnumAsString) takes it back from the name. A value of
                            // another type (a union's column, that its first part gives no type: a flag read as a
                            // number, a date as text) takes the property's type, as SQL CE types the column.
                            var enumtype = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                            p.SetValue(this, !enumtype.IsEnum && !enumtype.IsInstanceOfType(row[ma.Field]) && row[ma.Field] is IConvertible && typeof(IConvertible).IsAssignableFrom(enumtype)
                                ? Convert.ChangeType(row[ma.Field], enumtype, System.Globalization.CultureInfo.InvariantCulture)
                                : !enumtype.IsEnum || row[ma.Field] is Enum ? row[ma.Field]
                                : row[ma.Field] is string name ? Enum.Parse(enumtype, name) : Enum.ToObject(enumtype, row[ma.Field]), null);
                        }
                    }
                }
            }

            // These run from the base constructor, so a derived override executes before the
            // derived constructor body. The snapshot is taken last so it holds every value set
            // above.
            LoadChildren(false);
            LoadForeignKeyObjects(false);
            if (keepinternalcopy)
                ResetCurrentObject();
        }

        static bool IsNullableType(Type type)
        {
            return type.IsGenericType && type.GetGenericTypeDefinition().Equals(typeof(Nullable<>));
        }
        
        public ORMObject(DataRow row, Dict[] customfields = null, bool keepinternalcopy = true)
        {
            Cf_PropCode = null;
            current = null;

            List<CustomField> sortedcustomfields_forentity = null;

            if (this is ISupportCustomFields)
            {
                Cf_PropCode = new List<Tuple<string, int>>();
            }

            if ((customfields != null && customfields.Length > 0))
            {
                // Unlike GetSortedcustomfields_ForEntity, this compares case-sensitively with the
                // lowercased entity name. Keys must be stored in lower case to match here.
                sortedcustomfields_forentity = ORMObject.CustomFields.Where(p => p.Key == (string)customfields[0]["cufi_entity"].ToString().ToLower()).Select(p => p.Value).ToList();
            }

            foreach (PropertyInfo p in this.GetOrderedProps())
            {
                ModelAttributes ma = ModelAttributes[this.GetType()][p].ModelAttr;

                if (ma != null)
                {
                    if (!string.IsNullOrEmpty(ma.UnboundFunction))
                    {
                        var method = GetType().GetMethod(ma.UnboundFunction);

                        if (method != null)
                        {
                            if (row.Table.Columns.Contains(ma.Field))
                            {
                                var v = method.Invoke(this, new object[] { row[ma.Field], ma.Field });
                            }
                        }
                    }
                    else if ((p.Name.StartsWith("_custom")) && sortedcustomfields_forentity != null && sortedcustomfields_forentity.Count > 0)
                    {
                        int ind = int.Parse(ma.Field);
                        if (sortedcustomfields_forentity.Count > ind)
                        {
                            var value = CastCustomField(customfields.Where(t => Convert.ToInt32(t["cufi_code"]) == sortedcustomfields_forentity[ind].Code),
                                                         (short) sortedcustomfields_forentity[ind].cufi_type);

                            if (Cf_PropCode != null)
                                Cf_PropCode.Add(new Tuple<string, int>(p.Name, sortedcustomfields_forentity[ind].Code));
                            p.SetValue(this, value);
                        }
                    }
                    else
                    {
                       
                        if ((!String.IsNullOrEmpty(ma.Field)) &&
                            p.CanWrite && 
                            (row.Table.Columns.Contains(ma.Field)) && 
                            !(row[ma.Field] is System.DBNull)
                            && string.IsNullOrEmpty(ma.UnboundFunction)
                            )
                        {
                            if (ma.RoundingDecimals >= 0)
                            {
                                // Writing the rounded value back also marks an unchanged DataRow
                                // as Modified.
                                row[ma.Field] = Decimal.Round((decimal)row[ma.Field], ma.RoundingDecimals, MidpointRounding.AwayFromZero);
                            }                                
                            // A nullable enum takes the stored number as the enum (as the CLR unboxes it);
                            // an enum saved by name (SaveEnumAsString) takes it back from the name. A value of
                            // another type (a union's column, that its first part gives no type: a flag read as a
                            // number, a date as text) takes the property's type, as SQL CE types the column.
                            var enumtype = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                            p.SetValue(this, !enumtype.IsEnum && !enumtype.IsInstanceOfType(row[ma.Field]) && row[ma.Field] is IConvertible && typeof(IConvertible).IsAssignableFrom(enumtype)
                                ? Convert.ChangeType(row[ma.Field], enumtype, System.Globalization.CultureInfo.InvariantCulture)
                                : !enumtype.IsEnum || row[ma.Field] is Enum ? row[ma.Field]
                                : row[ma.Field] is string name ? Enum.Parse(enumtype, name) : Enum.ToObject(enumtype, row[ma.Field]), null);
                        }
                    }
                }
            }

            LoadChildren(false);
            LoadForeignKeyObjects(false);

            if (keepinternalcopy)
                ResetCurrentObject();
        }

        /// <summary>
        /// Returns null for no rows and a typed scalar for exactly one row. Several rows give a
        /// list of CustomFieldValues, whatever the type. Decimal.Parse and DateTime.Parse use the
        /// current culture, and Boolean.Parse accepts only "True" or "False" in any case.
        /// </summary>
        private object CastCustomField(IEnumerable<Dict> customvalue, short type)
        {
            if (customvalue == null || customvalue.Count() == 0)
                return null;

            if (customvalue.Count() == 1)
            {
                Dict dict = customvalue.First();

                if (dict["cufv_value"] is System.DBNull || dict["cufv_value"] == null)
                    return null;

                switch ((CustomFieldsTypesEnum)type)
                {
                    case CustomFieldsTypesEnum.Text:
                    case CustomFieldsTypesEnum.MemoText:
                        return dict["cufv_value"].ToString();
                    case CustomFieldsTypesEnum.Numeric:
                        return Decimal.Parse(dict["cufv_value"].ToString());
                    case CustomFieldsTypesEnum.DateTime:
                        return DateTime.Parse(dict["cufv_value"].ToString());
                    case CustomFieldsTypesEnum.CheckBox:
                        return Boolean.Parse(dict["cufv_value"].ToString());
                    default:
                        throw new Exception("Custom Value exception");
                }

            }
            else
            {
                return customvalue.Select(p => new CustomFieldValues(p)).ToList();
            }
        }

        /// <summary>
        /// Every object in the graph must be marked serializable, or BinaryFormatter throws.
        /// </summary>
        public static object DeepClone(object obj)
        {
            using (var ms = new MemoryStream())
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(ms, obj);
                ms.Position = 0;

                return formatter.Deserialize(ms);
            }
        }

        /// <summary>
        /// The snapshot is the baseline Save compares with when updateonlychanged is set, and the
        /// one Assign copies between.
        /// </summary>
        public void ResetCurrentObject()
        {
            this.current = null;
            current = this.Copy(false);
        }

        public virtual int Code { get; set; }
        public virtual bool Visible { get; set; }

        public virtual long CurrentVersion { get; set; }
        // Common record fields; an entity maps the ones its table has by overriding them.
        public virtual DateTime? CreatedAt { get; set; }
        public virtual DateTime? UpdatedAt { get; protected set; }
        public virtual string AppVersion { get; set; }
        public virtual string UserId { get; set; }
        public virtual string Tags { get; set; }
        public virtual string HashId { get; set; }

        /// <summary>
        /// Version of the record; 0 marks a copy that is still to be saved as a new record.
        /// </summary>
        public virtual int VersionId { get; set; }

        /// <summary>
        /// Raised by NotifyPropertyChanged (data objects that recompute on a change of their rows).
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
            => PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));

        /// <summary>
        /// The culture a language name (e.g. "el", "en") stands for; null when it names none.
        /// </summary>
        public static CultureNamesEnum? GetCultureName(string culturename)
            => Enum.TryParse(culturename, true, out CultureNamesEnum c) ? c : (CultureNamesEnum?)null;

        /// <summary>
        /// The record's Language as a culture (el when none is set).
        /// </summary>
        public virtual CultureNamesEnum CultureName
        {
            get => GetCultureName(Language) ?? CultureNamesEnum.el;
            set => Language = value.ToString();
        }

        /// <summary>
        /// Clears the creation and update times, so a copy is stamped anew when it is saved.
        /// </summary>
        public virtual void ResetAuditProperties()
        {
            CreatedAt = null;
            UpdatedAt = null;
        }

        /// <summary>
        /// The connection the record reads its related records through.
        /// </summary>
        public virtual ConnBase Conn => Configuration.conn;

        /// <summary>
        /// Rounds an amount by the rule of the version that made the record (appversion, else
        /// AppVersion); a null amount stays null.
        /// </summary>
        public decimal AmountRounding(decimal amount, string appversion = null, int? decimals = null, MidpointRounding? mode = null)
            => tornevo.Core.API.Utils.MathUtils.AmountRounding(amount, appversion ?? AppVersion, decimals, mode);
        public decimal? AmountRounding(decimal? amount, string appversion = null, int? decimals = null, MidpointRounding? mode = null)
            => tornevo.Core.API.Utils.MathUtils.AmountRounding(amount, appversion ?? AppVersion, decimals, mode);

        /// <summary>
        /// The value of this record for the custom field named cufi_name (null when the entity has
        /// no such field).
        /// </summary>
        public object GetCustomFieldValue(string cufi_name) => CustomFieldProperty(cufi_name)?.GetValue(this, null);

        /// <summary>The slot (_custom00..) that holds the custom field named cufi_name, null when the entity has none.</summary>
        PropertyInfo CustomFieldProperty(string cufi_name)
        {
            var defs = DBMetaData.Table == null ? null : GetSortedcustomfields_ForEntity(DBMetaData.Table);
            int ind = defs == null ? -1 : Array.FindIndex(defs, d => d.cufi_name == cufi_name);
            if (ind < 0) return null;
            return GetOrderedProps().FirstOrDefault(p => p.Name.StartsWith("_custom")
                        && int.TryParse(ModelAttributes[GetType()][p].Field, out int i) && i == ind);
        }

        /// <summary>
        /// How the record is named in short texts (messages, logs); by default its type and code.
        /// </summary>
        public virtual string ShortDescription => GetType().Name + " " + Code;

        /// <summary>
        /// How the record is shown in lists and lookups; by default its short description.
        /// </summary>
        public virtual string Caption => ShortDescription;

        /// <summary>
        /// Makes the snapshot of the loaded values an empty T, so every value of this object counts
        /// as changed on the next SaveChanges (a record built from an edited grid row); keepcode
        /// keeps the code in the snapshot.
        /// </summary>
        public void AssignEmptyCurrent<T>(bool keepcode) where T : ORMObject, new()
        {
            var empty = new T();
            if (keepcode) empty.Code = Code;
            current = empty;
        }

        /// <summary>
        /// With copy_current_object_only, mo's snapshot is copied into this one's snapshot instead
        /// of copying the live values.
        /// overwriteWithDefaultTypeValue false leaves a property with no match as it was;
        /// shouldEvaluateReferences also copies the properties without a field (children lists,
        /// loaded foreign objects) that both types have by name.
        /// </summary>
        public void Assign(ORMObject mo, bool copy_current_object_only = false, bool overwriteWithDefaultTypeValue = true, bool shouldEvaluateReferences = false)
        {
            if (copy_current_object_only)
            {
                dynamic x1, x2;
                x1 = mo.current;
                x2 = this.current;

                Assign(x1, x2, overwriteWithDefaultTypeValue, shouldEvaluateReferences);
            }
            else
            {
                Assign(mo, this, overwriteWithDefaultTypeValue, shouldEvaluateReferences);
            }
        }

        /// <summary>
        /// Properties are paired by name and Field. A target property with no match is cleared
        /// rather than left as it was, unless overwrite is false.
        /// </summary>
        private static void Assign(ORMObject from, ORMObject to, bool overwrite = true, bool references = false)
        {
            Dictionary<PropertyInfo, AllAttrs> fromprops = ModelAttributes[from.GetType()];

            foreach (var this_prop in ModelAttributes[to.GetType()])
            {
                KeyValuePair<PropertyInfo, AllAttrs> from_prop =
                    fromprops.FirstOrDefault(p => p.Key.Name == this_prop.Key.Name && p.Value.Field == this_prop.Value.Field);

                if (from_prop.Value != null &&
                    from_prop.Value.Field != null &&
                    from_prop.Value.Field == this_prop.Value.Field &&
                    this_prop.Key.CanWrite      // a value computed from others (TotalBeforeDiscount) has no setter
                    )
                {
                    this_prop.Key.SetValue(to, from_prop.Key.GetValue(@from, null), null);
                }
                else if (references && this_prop.Value.Field == null && this_prop.Key.CanWrite
                         && from.GetType().GetProperties().FirstOrDefault(p => p.Name == this_prop.Key.Name) is PropertyInfo from_ref
                         && from_ref.CanRead && this_prop.Key.PropertyType.IsAssignableFrom(from_ref.PropertyType))
                {
                    this_prop.Key.SetValue(to, from_ref.GetValue(@from, null), null);
                }
                else if (overwrite && this_prop.Key.CanWrite && this_prop.Value.ModelAttr != null) // computed properties (IsPrivateIndividual) have no setter; an alias (taxa_code) is no field of its own
                {
                    if (this_prop.Key.DeclaringType.IsValueType)
                        this_prop.Key.SetValue(to, Activator.CreateInstance(this_prop.Key.DeclaringType), null);
                    else
                        this_prop.Key.SetValue(to, null, null);
                }
            }
        }
        
        /// <summary>
        /// A custom slot is listed only when its index is below the entity's definition count: with
        /// three definitions, _custom00 to _custom02. Other fields need an Order above 0. The
        /// result is lazy and reads ModelAttributes when enumerated.
        /// </summary>
        internal static IEnumerable<PropertyInfo> GetFieldsForLayoutItems(Type type, string entity, FieldTypesEnum fieldstype)
        {
            int cnt_cf_for_entity = CustomFields.Count(k => k.Key.ToLower() == entity?.ToLower());

            if (!ModelAttributes.ContainsKey(type))
            {
                var x = GetOrderedProps(type);
            }
            
            var result = ModelAttributes[type].Where(p =>
                      {
                          if (p.Value.IsCustomField && (fieldstype == FieldTypesEnum.CustomFieldsOnly || fieldstype == FieldTypesEnum.Both))
                          {                              
                              int ind = int.Parse(p.Value.Field);
                              if (cnt_cf_for_entity > ind)
                                  return true;
                              else
                                  return false;
                          }
                          else if ((fieldstype == FieldTypesEnum.NormalOnly || fieldstype == FieldTypesEnum.Both) && p.Value.Order > 0)
                              return true;
                          else
                              return false;
                      })
                .OrderBy(p => p.Value.Order).ThenBy(p => p.Value.Field).Select(p => p.Key);

            return result;
        }

        public static Dict[] GetCustomFieldValuesDict(string table, int? cufi_code = null, int[] entity_codes = null, (int from, int to)? given_range = null)
        {
            // The connection filters by the custom field, by the entity codes and by the code range
            // when each is given.
            var values = Configuration.conn.GetCustomFieldValues(table, cufi_code, entity_codes, given_range);
                        
            return values;
        }

        /// <summary>
        /// cufv_code_entity must be a boxed int, or the cast throws.
        /// </summary>
        public static Dict[] JoinCustomFields(Dict[] customvalues, int code)
        {
            return customvalues.Where(p => (int)p["cufv_code_entity"] == code).ToArray();
        }

        /// <summary>
        /// The values of one record out of a batch load (CustomFields.BatchLoad); null stays null.
        /// </summary>
        public static CustomFieldValues[] JoinCustomFields(CustomFieldValues[] customvalues, int code)
        {
            return customvalues?.Where(p => p.cufv_code_entity == code).ToArray();
        }

        /// <summary>
        /// Replaces the custom-field slots with the given values (of this record). Without
        /// forcereload slots that already hold a value keep it.
        /// </summary>
        public void SetCustomFieldValues(IEnumerable<CustomFieldValues> values, bool forcereload = true)
        {
            var entity = DBMetaData.Table;
            var defs = entity == null ? null : GetSortedcustomfields_ForEntity(entity);
            if (defs == null || values == null)
                return;
            foreach (PropertyInfo p in GetOrderedProps().Where(p => p.Name.StartsWith("_custom")))
            {
                int ind = int.Parse(ModelAttributes[GetType()][p].Field);
                if (defs.Length <= ind || (!forcereload && p.GetValue(this, null) != null))
                    continue;
                var dicts = values.Where(v => v.cufi_code == defs[ind].Code).Select(v => v.ToDict()).Where(d => d != null);
                p.SetValue(this, CastCustomField(dicts, (short)defs[ind].cufi_type));
            }
        }

        /// <summary>
        /// The custom field definition that fills the slot propname (e.g. "_custom02") of this
        /// record.
        /// </summary>
        public Result<CustomField> GetCustomFieldByFieldName(string propname)
        {
            var result = new Result<CustomField>();
            var prop = GetOrderedProps().FirstOrDefault(p => p.Name == propname);
            var defs = DBMetaData.Table == null ? null : GetSortedcustomfields_ForEntity(DBMetaData.Table);
            if (prop == null || defs == null || !int.TryParse(ModelAttributes[GetType()][prop].Field, out int ind) || defs.Length <= ind)
            {
                result.Items.Add(new ResultItem() { Message = "Custom field not found: " + propname, Tag = propname });
                return result;
            }
            result.Object = defs[ind];
            return result;
        }

        /// <summary>
        /// The custom field definitions of entity (sorted as the slots _custom00.. are filled) that
        /// the record allows (ISupportCustomFields.IsAllowedCustomField: an invoice's, those of its
        /// voucher type). The definitions come from CommonLists.CustomFields, loaded once;
        /// forcereload changes nothing here.
        /// </summary>
        public CustomField[] GetAllowedCustomFieldsForRecord(string entity, bool forcereload = false)
            => string.IsNullOrEmpty(entity) ? null : GetSortedcustomfields_ForEntity(entity)?.Where(cf => !(this is ISupportCustomFields s) || s.IsAllowedCustomField(cf)).ToArray();

        /// <summary>
        /// Makes sure the slot attributes of this type are read, and that a record that supports
        /// custom fields knows which definition each slot holds (Cf_PropCode, what Save writes the
        /// values by): one read without custom values (a new record, or one with none stored yet)
        /// ties its slots to the definitions by index, as the constructor does for one read with
        /// values.
        /// </summary>
        public void SetupAllowedCustomFieldsIfEmpty()
        {
            if (!ModelAttributes.ContainsKey(GetType()))
                GetOrderedProps();
            if (this is ISupportCustomFields && (Cf_PropCode ??= new List<Tuple<string, int>>()).Count == 0 && DBMetaData.Table != null)
            {
                var defs = GetSortedcustomfields_ForEntity(DBMetaData.Table) ?? new CustomField[0];
                foreach (var p in ModelAttributes[GetType()].Where(p => p.Value.IsCustomField && int.Parse(p.Value.Field) < defs.Length))
                    Cf_PropCode.Add(new Tuple<string, int>(p.Key.Name, defs[int.Parse(p.Value.Field)].Code));
            }
        }

        /// <summary>
        /// The slot property (e.g. "_custom02") that holds the custom field cufi_code for this
        /// record's entity, or null.
        /// </summary>
        public string GetCustomFieldPropertyName(int cufi_code)
        {
            var defs = DBMetaData.Table == null ? null : GetSortedcustomfields_ForEntity(DBMetaData.Table);
            int ind = defs == null ? -1 : Array.FindIndex(defs, d => d.Code == cufi_code);
            if (ind < 0) return null;
            SetupAllowedCustomFieldsIfEmpty();
            return ModelAttributes[GetType()].FirstOrDefault(p => p.Value.IsCustomField
                        && int.TryParse(p.Value.Field, out int i) && i == ind).Key?.Name;
        }

        /// <summary>
        /// The field of the named property when it changed since the snapshot
        /// (GetChangedProperties), null when it kept its value.
        /// </summary>
        public ORMField IsPropertyChanged(string propertyname, bool ignorecase)
        {
            var changed = GetChangedProperties().FirstOrDefault(p => string.Equals(p.Key.Name, propertyname,
                ignorecase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal)).Key;
            return changed == null ? null : DBMetaData.GetField(changed.Name, this);
        }

        /// <summary>
        /// The bound properties whose value differs from the snapshot (ResetCurrentObject), with
        /// their attributes. Without a snapshot every bound property counts as changed.
        /// Lists of custom values are compared by their JSON text, as Save does.
        /// </summary>
        public IEnumerable<KeyValuePair<PropertyInfo, ModelAttributes>> GetChangedProperties()
        {
            SetupAllowedCustomFieldsIfEmpty();
            var result = new List<KeyValuePair<PropertyInfo, ModelAttributes>>();
            foreach (var p in ModelAttributes[GetType()])
            {
                if (p.Value.Field == null || p.Value.UnboundFunction != null) continue;
                if (current != null)
                {
                    object now = p.Key.GetValue(this, null);
                    object old = p.Key.GetValue(current, null);
                    if (now == null && old == null) continue;
                    if (old != null && old.Equals(now)) continue;
                    if (old is List<CustomFieldValues> && now is List<CustomFieldValues>
                        && new JavaScriptSerializer().Serialize(old) == new JavaScriptSerializer().Serialize(now))
                        continue;
                }
                result.Add(new KeyValuePair<PropertyInfo, ModelAttributes>(p.Key, p.Value.ModelAttr));
            }
            return result;
        }

        /// <summary>
        /// A where clause "field = @field and ..." over the named properties, with their current
        /// values as parameters.
        /// </summary>
        public (string, DbParameter[]) PrepareForWhereClause(params string[] propertynames)
        {
            var fields = propertynames.Select(n => DBMetaData.GetField(n, this)).ToArray();
            string where = string.Join(" and ", fields.Select(f => f.FieldAttributes.Field + " = @" + f.FieldAttributes.Field));
            DbParameter[] parameters = fields.Select(f => Configuration.conn.Db.DbParameter("@" + f.FieldAttributes.Field, f.Value ?? DBNull.Value)).ToArray();
            return (where, parameters);
        }

        /// <summary>
        /// name is a slot (_custom02) or, as Invoices.CalculateDefaultCustomFields passes it, a custom field's name;
        /// an entity without that custom field has nothing to set.
        /// </summary>
        public void SetCustomFieldValue(string name, object value)
        {
            (GetOrderedProps().FirstOrDefault(p => p.Name == name) ?? CustomFieldProperty(name))?.SetValue(this, value);
        }

        public virtual void LoadForeignKeyObjects(bool ondemand = true)
        {

        }
        
        #region IComparable Members

        public int CompareTo(object obj)
        {
            throw new NotSupportedException();
        }
        #endregion

        public static SqlDbType ToSqlDbType(Type clrType)
        {
            return (new SqlMetaData("", SqlDbType.NVarChar, clrType)).SqlDbType;
        }
        
        public virtual DataChange Delete(bool cascadedelete = false, bool harddelete = false, bool donttouch = false)
        {
            return Delete(DBMetaData.Table, cascadedelete, harddelete, donttouch);
        }
        public virtual DataChange Delete(string table, bool cascadedelete, bool harddelete = false, bool donttouch = false)
        {
            // Children are deleted before the parent, and only those already loaded into Children.
            // Entries without a table are skipped, and the returned count covers this record only.
            if (cascadedelete && this.Children != null)
            {
                foreach (ORMObject child in this.Children)
                {
                    if (!String.IsNullOrEmpty(child.DBMetaData.Table))
                    {
                        child.Delete(cascadedelete, harddelete, donttouch);
                    }
                }
            }

            var result = Configuration.conn.DeleteLocalRecord(table, DBMetaData.PrimaryKeyField, Code, null, false, harddelete, donttouch);

            DataChange change = new DataChange
            {
                ExecutionType = TypeOfChange.Delete,
                NumberOfAffected = result.Number
            };

            return change;
        }

        /// <summary>
        /// A built-in record (stored, code below 1000). A new record (Code below 1) is not one: its
        /// callers refuse to change internal records (CountryVATAPI, ReportsAPI, ItemForm).
        /// </summary>
        public bool IsInternalRecord => Code > 0 && !IsUserRecord();

        public bool IsUserRecord()
        {
            if (Code >= 1000) // 0-999 are internal records
                return true;
            else
                return false;
        }

        /// <summary>
        /// Is: no other visible row holds the value; Value: the value checked; Code: the key of
        /// the row that holds it already.
        /// </summary>
        public (bool Is, object Value, int? Code) IsUnique(string propertyname, string whereclause, DbParameter[] where_params = null, bool selfexclude = true)
        {
            var dbm = DBMetaData;
            ORMField fd = dbm.GetField(propertyname, this);
            
            string entityfieldname = fd.FieldAttributes.Field;
            if (selfexclude)
                whereclause += (!string.IsNullOrWhiteSpace(whereclause) ? " and " : "") + DBMetaData.PrimaryKeyField + " <> @" + DBMetaData.PrimaryKeyField;
            // With selfexclude, table Items, key item_code, field item_name and visible flag
            // item_visible, this gives "select top(1) item_code from [Items] where item_visible =
            // 1 and item_name = @item_name and item_code <> @item_code". Only visible rows count,
            // and whereclause is inserted as raw SQL text.
            var (top, limit) = Configuration.conn.LimitRecordsSQLText(1); // TOP(1) on SQL CE, LIMIT 1 on SQLite and MySQL
            string query = string.Format("select " + top + "{1} from [{0}] where {3} = 1 and {2} = @{2}" + (!string.IsNullOrWhiteSpace(whereclause) ? " and " + whereclause : "") + limit,
                dbm.Table, dbm.PrimaryKeyField, entityfieldname, dbm.VisibleKeyField);
            
            var Db = Configuration.conn.Db;
            DbParameter[] parameters = new DbParameter[2];
            parameters[0] = Db.DbParameter("@" + dbm.PrimaryKeyField, Code);
            // Strings over 4000 characters exceed the nvarchar length limit, so on the local
            // database they are bound as NText.
            parameters[1] = Db.DbParameter("@" + entityfieldname, fd.Value ?? DBNull.Value, GetSqlType(fd.PropertyInfo.PropertyType, (!ConnBase.RemoteDB && (fd.Value is string) && (fd.Value as string).Length > 4000)));
            if (where_params != null)
                parameters = parameters.Concat(where_params.Where(w => !parameters.Any(x => x.ParameterName == w.ParameterName))).ToArray();


            Dict[] r = Configuration.conn.QueryScriptList(query, parameters);

            // True when no other visible row holds the same value.
            return (r.Length <= 0, fd.Value, r.Length > 0 ? Convert.ToInt32(r[0][dbm.PrimaryKeyField]) : (int?)null);
        }
        
        /// <summary>
        /// conn saves through another connection (Configuration.conn when null).
        /// </summary>
        public virtual DataChange Save(bool customfieldsonly = false, bool donttouch = false, bool forceinsert = false, string cstring = null, ConnBase conn = null)
        {
            return SaveInner(false, customfieldsonly, donttouch, forceinsert, cstring, conn);
        }

        /// <summary>
        /// donttouch leaves the updated timestamp as it is; forceInsert inserts even a record that
        /// has a Code (keeping that Code); cstring saves into another database.
        /// </summary>
        protected DataChange SaveInner(bool updateonlychanged, bool customfieldsonly, bool donttouch = false, bool forceInsert = false, string cstring = null, ConnBase conn = null)
        {
            conn = conn ?? Configuration.conn;
            var Db = conn.Db;
            SetupAllowedCustomFieldsIfEmpty();
                
            var props = ModelAttributes[GetType()];

            // The primary key is never written, and neither are unbound or NonUpdatable fields.
            // Only bound properties (with model attributes and a field) are written; the
            // dictionary also lists the others (DBMetaData, ...).
            props = props.Where(x => x.Key.Name != DBMetadata.code_propertyname).
                Where(p => p.Value.ModelAttr != null && !string.IsNullOrEmpty(p.Value.Field)).
                Where(p => p.Value.UnboundFunction == null && !p.Value.NonUpdatable).
                ToDictionary(p => p.Key, p => p.Value);

            if (customfieldsonly)
                props = props.Where(p => (p.Value.IsCustomField)).ToDictionary(p => p.Key, p => p.Value);            
            
            int pcode = Code;
            // Versioning applies only to IAuditable objects with a positive Audit_VersionId, and
            // their inserts go to the versions table.
            bool versioning_enabled = this is IAuditable && ((IAuditable)this).Audit_VersionId > 0;

            DbParameter[] pparameters_propsvalues = props.Select(p =>
                {
                    try
                    {
                        // Columns of an extra table are only written when versioning is on.
                        if (!versioning_enabled && !string.IsNullOrWhiteSpace(p.Value.ExtraTable))
                        {
                            return null;
                        }

                        object this_prop_value = null;

                        // The visible column is always written as true, whatever the property
                        // holds.
                        if (p.Key == DBMetaData.VisibleKey.PropertyInfo) // force visible
                            this_prop_value = true;
                        else
                        {
                            this_prop_value = p.Key.GetValue(this, null);
                            if (p.Key.PropertyType.IsEnum)
                                this_prop_value = (Int32)this_prop_value;                            
                        }

                        // Change detection applies only to stored records (Code above 0) and needs
                        // the snapshot in current. An object built with the parameterless
                        // constructor has none, so GetValue(current) would throw. Returning null
                        // drops the column from the update.
                        if (pcode > 0
                            && updateonlychanged
                            )
                        {
                            var old_prop_value = (dynamic)p.Key.GetValue(current, null);
                            if (p.Key.PropertyType.IsEnum)
                                old_prop_value = (Int32)old_prop_value;

                            if ((this_prop_value == null && old_prop_value == null) || // null = null so no need to update the value                            
                                (old_prop_value != null && old_prop_value.Equals(this_prop_value)) // old_prop_value and this_prop_value has the same value
                                )
                            {
                                return null;
                            }

                            // List values are compared through their JSON text because List.Equals
                            // compares references.
                            if (old_prop_value != null && old_prop_value is List<CustomFieldValues> && this_prop_value is List<CustomFieldValues>)
                            {
                                var old_values = new JavaScriptSerializer().Serialize(this_prop_value);
                                var new_values = new JavaScriptSerializer().Serialize(old_prop_value);
                                if (old_values == new_values)
                                    return null;
                            }
                        }


                        if (p.Value.IsCustomField)
                        {
                            // A null custom value is skipped, so saving never clears a stored
                            // custom value.
                            if (this_prop_value == null)
                                return null;                            
                            var cf_propescode_pair = Cf_PropCode.FirstOrDefault(c => c.Item1 == p.Key.Name);
                            CustomField sortedcustomfields_field = null;

                            if (cf_propescode_pair != null)
                                sortedcustomfields_field = CustomFields.FirstOrDefault(k => cf_propescode_pair.Item2 == k.Value.Code).Value;
                            
                            if (sortedcustomfields_field == null)
                                return null;                            

                            System.Type type = null;
                            type = typeof(string);
                            if (this_prop_value is List<CustomFieldValues>)
                            {
                                // Multi-valued custom fields save each value themselves and add no
                                // parameter.
                                foreach (var c in this_prop_value as List<CustomFieldValues>)
                                {
                                    c.SaveInner(true, false, conn: conn);
                                }
                                return null;
                            }
                            else
                            {
                                // The cufi_code travels in the parameter name until the split
                                // below: code 17 gives "@_cufi_code_17". Scalar custom values are
                                // always bound as NVarChar, whatever type they were cast to.
                                return Db.DbParameter("@_cufi_code_" + sortedcustomfields_field.Code, this_prop_value ?? DBNull.Value, GetSqlType(type, false));
                            }
                        }
                        else
                        {
                            return Db.DbParameter("@" + p.Value.Field, this_prop_value ?? DBNull.Value, GetSqlType(p.Key.PropertyType, (!ConnBase.RemoteDB && ((this_prop_value is string) && (this_prop_value as string).Length > 4000))));
                        }
                    }
                    catch (Exception e)
                    {
                        // throw; rethrows with the original stack trace after logging.
                        Log.Exc(e);
                        throw;
                    }
                }
            ).ToArray();


            // Null entries (skipped or unchanged fields) are dropped, and custom values are split
            // off for their own table.
            var pparameters_cutomfields = pparameters_propsvalues.Where(p => p != null && p.ParameterName.StartsWith("@_cufi_code_")).ToArray();
            pparameters_propsvalues = pparameters_propsvalues.Where(p => p != null && !p.ParameterName.StartsWith("@_cufi_code_")).ToArray();

            DataChange change = new DataChange();

            // A Code of 0 or below marks an unsaved record, so this inserts. forceInsert inserts a
            // record with its own Code as the key.
            if (pcode < 1 || forceInsert)
            {
                string table = versioning_enabled ? DBMetaData.TableVersions : DBMetaData.Table;
                var identityinsert = IdentityInsert.No;
                if (pcode > 0)
                {
                    pparameters_propsvalues = pparameters_propsvalues.Concat(new[] { Db.DbParameter("@" + DBMetaData.PrimaryKeyField, pcode) }).ToArray();
                    identityinsert = IdentityInsert.IncludePrimaryKey;
                }
                change.ExecutionType = TypeOfChange.Insert;
                change.NumberOfAffected = 1;
                change.AffectedCode = pcode = conn.InsertLocalRecord(table, pparameters_propsvalues, identityinsert, cstring, DBMetaData.PrimaryKeyField);
                ResetCurrentObject();
            }
            else
            {
                change.ExecutionType = TypeOfChange.Update;
                // The changed fields, new and previous value (the import's change log lists them; none when nothing changed).
                change.Object.ORMFields = pparameters_propsvalues.Any() ? GetChangedProperties().Select(p => DBMetaData.GetField(p.Key.Name, this)).Where(f => f != null)
                    .Select(f => { f.OrigValue = current == null ? null : f.PropertyInfo.GetValue(current, null); return f; }).ToArray() : new ORMField[0];
                // When nothing changed, no statement runs, NumberOfAffected stays 0 and the
                // snapshot is kept.
                if (pparameters_propsvalues.Any())
                {
                    change.NumberOfAffected = conn.UpdateLocalRecords(DBMetaData.Table, DBMetaData.PrimaryKeyField + " = " + pcode,
                                              pparameters_propsvalues.ToArray(), true, cstring, donttouch,
                                              DBMetaData.PrimaryKeyField, null);
                    ResetCurrentObject();
                }
            }

            // Custom values are written after the main row because they need pcode. On insert,
            // pcode is only known once InsertLocalRecord has returned the new key.
            if (Enumerable.Count(pparameters_cutomfields) > 0)
            {
                foreach (var cf in pparameters_cutomfields)
                {
                    int code_name = Int32.Parse(cf.ParameterName.Replace("@_cufi_code_", ""));
                    cf.ParameterName = "@cufv_value";
                    // The row is keyed on field code and entity code, so an entity holds at most
                    // one row per custom field.
                    conn.InsertOrReplaceLocalRecord("CustomFieldValues",
                                                             new DbParameter[] { cf, Db.DbParameter("@cufv_code_entity", pcode), Db.DbParameter("@cufi_code", code_name) },
                                                             "cufi_code = " + code_name + " and cufv_code_entity = " + pcode,
                                                             "cufv_visible", IdentityInsert.No, null);
                }
            }

            // Code is set only after the custom values are written, and only when the insert
            // returned a positive key.
            if (change.ExecutionType == TypeOfChange.Insert && change.AffectedCode > 0)
            {
                this.Code = change.AffectedCode;
            }

            return change;
        }

        /// <summary>
        /// This object as XML.
        /// </summary>
        public string SerializeObject() => SerializeObject(this);

        public string SerializeObject<T>(T toSerialize)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(toSerialize.GetType());

            using (StringWriter textWriter = new StringWriter())
            {
                xmlSerializer.Serialize(textWriter, toSerialize);
                return textWriter.ToString();
            }
        }

        /// <summary>
        /// Decimal maps to Money, which keeps four decimal places. Types not listed, such as float
        /// or char, throw ArgumentOutOfRangeException.
        /// </summary>
        public static SqlDbType GetSqlType(Type clrtype, bool isntext = false)
        {
            if (clrtype == typeof(int) || clrtype == typeof(int?))
                return SqlDbType.Int;
            else if (clrtype == typeof(bool) || clrtype == typeof(bool?))
                return SqlDbType.Bit;
            else if (clrtype == typeof(DateTime) || clrtype == typeof(DateTime?))
                return SqlDbType.DateTime;
            else if (clrtype == typeof(decimal) || clrtype == typeof(decimal?))
                return SqlDbType.Money;
            else if (clrtype == typeof(double) || clrtype == typeof(double?))
                return SqlDbType.Float;
            else if (clrtype == typeof(long) || clrtype == typeof(long?))
                return SqlDbType.BigInt;
            else if (clrtype == typeof(byte?[]) || clrtype == typeof(byte[]))
                return SqlDbType.Image;
            else if (clrtype == typeof(string) && !isntext)
                return SqlDbType.NVarChar;
            else if (clrtype == typeof(string) && isntext)
                return SqlDbType.NText;
            else if (clrtype == typeof(short) || clrtype == typeof(short?))
                return SqlDbType.SmallInt;
            else if (clrtype == typeof(byte) || clrtype == typeof(byte?))
                return SqlDbType.TinyInt;
            else if (clrtype == typeof(Guid) || clrtype == typeof(Guid?))
                return SqlDbType.UniqueIdentifier;
            else if ((Nullable.GetUnderlyingType(clrtype) ?? clrtype).IsEnum)   // nullable enums too (CustomerTypeEnum?, ...)
                return SqlDbType.Int;
            else throw new ArgumentOutOfRangeException("sqlType" + clrtype.Name);
        }
    }


}
