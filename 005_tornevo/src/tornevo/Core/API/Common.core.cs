/*
 * Static helpers for three jobs: validating ORM records, handling JSON settings files, and
 * building small text and localized messages. The validation checks read an ORMField through a
 * Provider and return a ResultItem when the check fails or null when it passes, so a caller can
 * stop at the first non-null item. The settings helpers resolve file names against
 * Configuration.app_data_dir unless a path is given. Reads report problems as errors on a
 * Result<Dict> and do not throw. Messages come from Resource1, and GetTranslation can force the
 * English culture.
 */
#pragma warning disable 1591
#nullable disable

/* fairly static services. */

using System.Linq;
using System;
using tornevo.Core.API;
using tornevo.Core.ORM;
using tornevo.Core.API.Utils;
using Newtonsoft.Json;
using tornevo.Core.ORM.Model;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Data;
using System.Globalization;
namespace tornevo.Core.API
{
    public class CommonAPI
    {

        /// <summary>
        /// Fails only when the array has zero elements, returning an item that carries the caller's
        /// tag and message; any non-empty array passes.
        /// </summary>
        public static ResultItem CheckArray<T>(T[] ar, string tag, string message)
        {
            if(ar.Length==0)
                return new ResultItem(){Tag=tag,Message=message};

            return null;
        }

        /// <summary>
        /// Behaves exactly like the provider overload of CheckNullOrEmptyString, so a non-null
        /// value that is not a string always passes.
        /// </summary>
        public static ResultItem CheckStringNonEmpty<T>(Provider<T> provider, string propertyname) where T : ORMObject, new()
        {
            return CheckNullOrEmptyString(provider.GetField(propertyname));
        }

        /// <summary>
        /// For v "abc" the result is the unique-field message followed by " : (abc)"; null leaves
        /// the message unchanged, while an empty string still appends " : ()".
        /// </summary>
        public static string MessageUniqueFieldWithValue(string v)
        {
            var m=Resource1.Common_Unique_Field;
            if (v != null)
                m += " : (" + v + ")";
            return m;
        }
        public static ResultItem CheckNullOrEmptyString<T>(Provider<T> provider, string ormfieldname) where T : ORMObject, new()
        {
            return CheckNullOrEmptyString(provider.GetField(ormfieldname));
        }
        public static ResultItem CheckNullOrEmptyString(ORMField ormfield)
        {
            // Only null values and strings that are empty or all whitespace fail; a non-string
            // value such as 0 passes this check.
            if (ormfield.Value == null || ((ormfield.Value is string) && string.IsNullOrWhiteSpace((string)ormfield.Value)))
                return ResultItem.GetForORMField(Resource1.Common_FieldCannotBeEmpty, ormfield);

            return null;

        }
        public static bool CheckIfChanged<T>(Provider<T> provider, string propertyname) where T : ORMObject, new()
        {
            var ormfield = provider.GetField(propertyname);
            // Matches on PropertyInfo identity against the keys of the object's changed-property
            // set, so it is true only when that exact property is recorded as changed.
            return provider.Object.GetChangedProperties().Any(x => ormfield.PropertyInfo == x.Key);
        }



        public static ResultItem CheckAboveZero<T>(Provider<T> provider, string propertyname) where T : ORMObject, new()
        {
            return CheckAboveZero(provider.GetField(propertyname));
        }


        public static ResultItem CheckNotZero<T>(Provider<T> provider, string propertyname) where T : ORMObject, new()
        {
            return CheckNotZero(provider.GetField(propertyname));
        }


        public static ResultItem CheckNotNegative<T>(Provider<T> provider, string propertyname) where T : ORMObject, new()
        {
            return CheckNotNegative(provider.GetField(propertyname));
        }

      
        /// <summary>
        /// Objects that do not implement ISupportCustomFields, or that have no allowed custom
        /// fields for cf_entity, pass at once; otherwise the result of the first required visible
        /// field that is empty is returned.
        /// </summary>
        public static ResultItem CheckRequiredCustomFields<T>(string cf_entity, Provider<T> provider) where T : ORMObject, new()
        {
            

            if(provider.Object is ISupportCustomFields && provider.Object is ORMObject obj2 )
            {
             
                var cfs = obj2.GetAllowedCustomFieldsForRecord(cf_entity, false);

                if (cfs!=null && cfs.Length > 0)
                {
                    var required_cfs = cfs.Where(x => x.Visible && x.cufi_required);
                    // required_cfs is a deferred Where query, so its filter runs during the
                    // foreach below, after this setup call has run.
                    obj2.SetupAllowedCustomFieldsIfEmpty();
                    foreach (var item in required_cfs)
                    {
                        var propname = obj2.GetCustomFieldPropertyName(item.Code);
                        // Each custom field is looked up by its generated property name and then
                        // given the same null-or-whitespace check as an ordinary field.
                        var res = CheckNullOrEmptyString(provider, propname);
                        if (res != null)
                            return res;
                    }
                }
            }
            return null;
            
        }
        public static ResultItem CheckInternalRecord<T>(Provider<T> provider) where T : ORMObject, new()
        {
            return CheckInternalRecord<T>(provider.Object);
        }

        public static bool IsInternalRecord(ORMObject obj) =>  obj.IsInternalRecord;
        public static ResultItem CheckInternalRecord<T>(T obj) where T : ORMObject, new()
        {
            // An internal record produces a user-visible error with the cannot-delete message;
            // every other record passes.
            if (IsInternalRecord(obj))
                return  new ResultItem(
                    Resource1.Common_CannotDeleteAnInternalRecord, 
                    MessageVisibility.User,  
                    kind: ResultItemKindEnum.Error
                    );

            return null;
        }
        public static ResultItem CheckAboveZero(ORMField ormfield)
        {
            // Null, zero and negative values all fail with the "cannot be empty" message, e.g. 0
            // and -1 fail while 0.5 passes; Convert.ToDecimal throws for a value it cannot
            // convert.
            if (ormfield.Value == null || Convert.ToDecimal(ormfield.Value) <= 0)
                return new ResultItem() { Message = Resource1.Common_FieldCannotBeEmpty, Tag = ormfield.PropertyName, Field = ormfield.FieldAttributes.Field };

            return null;
        }
        public static ResultItem CheckNotZero(ORMField ormfield)
        {
            // Only null or exactly zero fails, so -3 passes here.
            if (ormfield.Value == null || Convert.ToDecimal(ormfield.Value) == 0)
                return new ResultItem() { Message = Resource1.Common_FieldCannotBeEmpty, Tag = ormfield.PropertyName, Field = ormfield.FieldAttributes.Field };

            return null;
        }

        public static ResultItem CheckNotNegative(ORMField ormfield)
        {

           
            // Unlike the two checks above, null passes; only a value below zero fails.
            if (ormfield.Value != null && Convert.ToDecimal(ormfield.Value) < 0)
                return new ResultItem() { Message = Resource1.Common_FieldValueCannotBeNegative, Tag = ormfield.PropertyName, Field = ormfield.FieldAttributes.Field };

            return null;
        }


        public static string GetTranslation(string name, CultureNamesEnum Language)
        {

            CultureInfo culture = null;

            // Only en selects a culture; for any other language culture stays null, and
            // ResourceManager then uses the current UI culture.
            if (Language == CultureNamesEnum.en)
                culture = Configuration.english_culture;

            return Resource1.ResourceManager.GetString(name, culture);


        }

        public static Result<Dict> ReadJsonSettings(string filename, string[] keys, string path = null)
        {
            var res = new Result<Dict>();
            var lack = new List<string>();
            var mirare = ReadJsonSettings(filename, path);
            if (mirare.Finished)
            {
                // Keeps only the requested keys; e.g. keys {a,b} with a file holding a and c gives
                // Object {a} plus the error "missing keys: b", so Object is set even when the
                // error is added.
                var found = mirare.Object.Where(x => keys.Contains(x.Key)).ToDictionary(x => x.Key, x => x.Value);
                res.Object = new Dict(found);
                lack.AddRange(keys.Where(x => !found.Keys.Contains(x)));
                if (lack.Any())
                    res.AddError("missing keys: " + string.Join(", ", lack));

                return res;
            }
            else
            {
                // When the read fails, its errors are copied over and Object is left unset.
                res.MergeItems(mirare);
                return res;
            }
            
        }


        public static void DeleteJsonSettings(string filename, string path = null)
        {
            var file = GetJsonSettingsFilename(filename, path);
            // A file that does not exist is silently ignored.
            if(System.IO.File.Exists(file))
                System.IO.File.Delete(file);
        }
        public static string GetJsonSettingsFilename(string filename, string path = null)
        {
            // With a null path the app data directory is used; Path.Combine returns filename alone
            // when filename is rooted.
            path = path ?? Configuration.app_data_dir;
            return System.IO.Path.Combine(path, filename);

        }
        public static Result<Dict> ReadJsonSettings(string filename, string path = null)
        {



            var res = new Result<Dict>();
            var file = GetJsonSettingsFilename(filename, path);
            if (System.IO.File.Exists(file))
            {
                try
                {
                    var json = System.IO.File.ReadAllText(file);
                    // The JSON is deserialized recursively, then converted with AsDict before
                    // being stored.
                    var set = JsonHelper.AsDict(JsonHelper.DeserializeRecursive<Dict>(json));
                    res.Object = set;
                    return res;
                }
                catch (Exception exc)
                {
                    // Both I/O and parse failures are logged and returned as an error instead of
                    // being thrown.
                    Log.Exc(exc);
                    res.AddError(exc.Message);
                    return res;
                }
            }
            else
            {
                res.AddError("Filename not found.");
                return res;
            }

        }

        public static void WriteJsonSettings(Dict settings, string filename, string path = null)
        {

            var json = JsonConvert.SerializeObject(settings);
            var file = GetJsonSettingsFilename(filename, path);
            // Replaces any existing file completely; there is no catch, so write failures reach
            // the caller.
            System.IO.File.WriteAllText(file, json);
        }

        public static Result<string> GetValue(string filename, string key)
        {
            var res = new Result<string>();
            var sets = ReadJsonSettings(filename, new string[] { key });
            // A value that exists but is not a string, such as a number, takes the else branch, so
            // res gets only the items already in sets, which may be none.
            if (sets.Finished && sets.Object != null && sets.Object.ContainsKey(key) && sets.Object[key] is string)
                res.Object = sets.Object[key] as string;
            else
                res.MergeItems(sets);

            return res;
        }


        public static bool IsAlphaNumeric(string text)
        {
            // The * quantifier lets the empty string match, so "" returns true; only ASCII letters
            // and digits are accepted.
            Regex regex = new Regex("^[a-zA-Z0-9]*$");
            return regex.IsMatch(text);
        }

        public static bool IsUnsignedInteger(string text) => TextUtils.IsUnsignedInteger(text);

        public static readonly string NEWLINE = System.Environment.NewLine;


        public static string UnauthorizedAccess(ProviderAPIClientBase apiclient)
        {
            // A null client or an empty name inserts nothing; "Orders" becomes " `Orders` " before
            // TextUtils.F places it into the message.
            var apiname = apiclient?.ApiName ?? "";
            if (!String.IsNullOrEmpty(apiname))
                apiname = " `" + apiname + "` ";
            return TextUtils.F(Resource1.Common_Error_UnauthorizedAccess, apiname);
        }
    }
}
