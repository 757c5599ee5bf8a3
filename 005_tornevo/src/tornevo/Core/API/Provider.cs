using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using Tlk.API.Utils;

namespace tornevo.Core.API
{
    /// <summary>
    /// Use this class to wrap an entity and check its API parameters.
    /// </summary>
    /// <typeparam name="T">The type of object for this provider</typeparam>
    public class Provider<T> where T : ORMObject, new()
    {

        #region Properties


        private T oObject;
        /// <summary>
        /// Target object of this API
        /// </summary>
        internal T Object
        {
            get
            {
                return oObject;
            }
            set
            {
                oObject = value;
            }
        }

        /// <summary>
        /// The status of this operation
        /// </summary>
        private Result result;
        internal Result Result
        {
            get
            {
                return result;
            }
            set
            {
                result = value;
            }
        }
        private long checkVersion;
        public long CheckVersion
        {
            get
            {
                return checkVersion;
            }
            set
            {
                checkVersion = value;
            }
        }

        /// <summary>
        /// The stage of the operation the checks run in.
        /// </summary>
        public ProviderPhase Phase { get; set; }

        /// <summary>
        /// Set when the user has already confirmed, so the checks ask no questions.
        /// </summary>
        public bool ForceConfirmations { get; set; }

        /// <summary>
        /// A provider for another entity, in the same phase and with the same confirmations.
        /// </summary>
        internal Provider<K> CreateSame<K>(K ormobject) where K : ORMObject, new()
            => new Provider<K>(ormobject, null) { Phase = Phase, ForceConfirmations = ForceConfirmations };

        /// <summary>
        /// Marks the items of the result as belonging to the row at index (a line of a grid).
        /// </summary>
        internal void UpdateResult(Result result, int index)
        {
            foreach (var item in result.Items)
                item.Index = index;
        }
        #endregion
        #region General
        /// <summary>
        /// Use this method to retrieve a cleared ORMField object. This will clear the old value too.
        /// </summary>
        /// <param name="propname"></param>
        /// <returns></returns>
        internal ORMField GetField(string propname)
        {
            return (Object as ORMObject).DBMetaData.GetField(propname, Object as ORMObject);
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Creates an entity provider object from a primary key. This will result in a provider object that contains the entity retrieved from the database.
        /// </summary>
        /// <param name="code">The code of the entity</param>
        /// <param name="checkversion">The version of the entity</param>
        public Provider(int code, long? checkversion = null)
            : this(Configuration.conn.ORMObject<T>(ORMObject.GetDBMetadata(typeof(T)).PrimaryKeyField + " = " + code),
            checkversion)
        {

        }


        /// <summary>
        /// Creates an entity provider object from an ORMObject. This will result in a provider object that contains the given entity.
        /// </summary>
        /// <param name="ormobject">The ORMObject instance for the entity</param>
        /// <param name="checkversion">The version of the entity</param>
        public Provider(T ormobject, long? checkversion = null)
        {

            // A null entity is replaced with a fresh instance, so Object is never null after
            // construction and the checks below run against default values.
            if (ormobject == null)
                ormobject = new T();
            this.Result = new Result();
            // Parameter checks run only for types whose metadata is marked API-ready; other types
            // are wrapped without any check and Result stays empty.
            if (ORMObject.GetDBMetadata(typeof(T)).IsApiProviderReady)
            {

      
                // The false argument is passed to GetPropertiesForApi as given; the returned list
                // drives every check in the loop.
                List<ORMField> props = ormobject.GetPropertiesForApi(false);
                if (DEBUG)
                {
                    Log.WriteLine(PrintApiParametersInfo(props.ToArray()));

                }

                foreach (ORMField ormfield in props)
                {
                    #region PARAMETER EVALUATION

                    // Apply Default Value parameter to every parameter
                    if (ormfield.FieldAttributes.ApiDefaultValue != null)
                    {
                        // A property counts as unset when it is null or equals its type's default,
                        // e.g. 0 for int or false for bool. So an explicit 0 is also overwritten
                        // by the API default.
                        var val0 = ormfield.PropertyInfo.GetValue(ormobject, null);
                        if (val0 == null || GetDefaultValue(val0.GetType()).Equals(val0))
                            ormfield.PropertyInfo.SetValue(ormobject, ormfield.FieldAttributes.ApiDefaultValue, null);
                    }
                    // Optional Parameters:
                    // Replace null with Empty if its string
                    if (ormfield.FieldAttributes.ApiProvider == APIProviderEnum.Optional)
                    {
                        // Optional strings become string.Empty rather than null; optional
                        // properties of other types keep their null.
                        var val = ormfield.PropertyInfo.GetValue(ormobject, null);

                        if (val == null)
                        {
                            if (ormfield.PropertyInfo.PropertyType == typeof(string))
                                ormfield.PropertyInfo.SetValue(ormobject, string.Empty, null);
                        }

                    }

                    // Mandatory Parameters:
                    // Check Nulls, anyway
                    if (ormfield.FieldAttributes.ApiProvider == APIProviderEnum.Yes) // mandatory
                    {
                        var val = ormfield.PropertyInfo.GetValue(ormobject, null);
                        // The value is copied onto the field first because CheckNullOrEmptyString
                        // reads it from the ORMField, not from the entity.
                        ormfield.Value = val;
                        Result.Check(CommonAPI.CheckNullOrEmptyString(ormfield));

                        #endregion
                        #region TYPE EVALUATION
                        // Mandatory enums are checked twice: the value must be a defined member,
                        // and a defined member below zero is reported as an empty field.
                        if (ormfield.PropertyInfo.PropertyType.IsEnum)
                        {
                            //Check undefined enum value
                            if (!ormfield.PropertyInfo.PropertyType.IsEnumDefined(val))
                                Result.Items.Add(new ResultItem() { Message = string.Format(Resource1.Common_EnumValueIsNotDefined, val), Tag = ormfield.PropertyInfo.Name });
                            //Check non-nullable enum
                            else if ((int)val < 0)
                                Result.Items.Add(new ResultItem() { Message = Resource1.Common_FieldCannotBeEmpty, Tag = ormfield.PropertyInfo.Name });
                        }
                        #endregion



                    }
                }


            }
            // Both branches assign the entity, so a caller gets Object even when Result reports
            // failures and must check Result itself.
            if (Result.Finished == false)
            {
                Object = ormobject;
                return;
            }



            // At this point all mandatory parameters are checked
            Object = ormobject;


        }

        private static bool DEBUG = false;

        /// <summary>
        /// Prints one tab-separated row per field: name, type with default, provider mode, enum
        /// values. Columns are padded to 20, 50, 10, 50 and 20 characters.
        /// </summary>
        private static string PrintApiParametersInfo(ORMField[] args)
        {

            var sb = new StringBuilder();

            foreach (var item in args)
            {
                sb.AppendLine(string.Format("{0,-20}\t{1,-50}\t{2,-10}\t{3,-50}\t{4,-20}", item.PropertyName, PrintAcceptableValues(item, true), item.FieldAttributes.ApiProvider, PrintAcceptableValues(item, false), ""));
            }
            return sb.ToString();

        }

        private static string PrintAcceptableValues(ORMField ormfield, bool printonlytypenames)
        {
            Type t = null;
            var result = "";
            // Nullable properties are described by their underlying type, so int? prints as Int32.
            if (ormfield.PropertyInfo.PropertyType.IsNullable()         )
                t = Nullable.GetUnderlyingType(ormfield.PropertyInfo.PropertyType);
            else
                t = ormfield.PropertyInfo.PropertyType;

            if (printonlytypenames)
            {
                result = t.Name;
                if (ormfield.FieldAttributes.ApiDefaultValue != null)
                    result += " [default: " + (ormfield.FieldAttributes.ApiDefaultValue.GetType().IsEnum ? Convert.ToInt32(ormfield.FieldAttributes.ApiDefaultValue) : ormfield.FieldAttributes.ApiDefaultValue) + "]";
            }
            else
            {
                if (t.IsEnum)
                {

                    var dict = new List<Tuple<int, string>>();
                    foreach (var val in Enum.GetValues(t))
                        dict.Add(new Tuple<int, string>((int)val, val.ToString()));
                    // Enum members are listed by ascending numeric value as value:name pairs
                    // joined by " / ", e.g. " (0:A / 1:B)".
                    result += " (" + string.Join(" / ", dict.OrderBy(k => k.Item1).Select(k => k.Item1 + ":" + k.Item2)) + ")";
                    

                }

            }
            return result;
        }
        #endregion
        #region Class Helpers
        /// <summary>
        /// Returns the zero value of a value type, or null for a reference type.
        /// </summary>
        public static object GetDefaultValue(Type type)
        {
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }
        #endregion

        internal ResultItem CheckObjectExists()
        {
            // A Code of 1 or lower counts as no record, so codes 0 and 1 both fail this check.
            if (Object == null || Object.Code <= 1)
                return new ResultItem() { Message = Resource1.Common_RecordDoesntExist, Tag = "Code" };
            return null;
        }
    }
}
