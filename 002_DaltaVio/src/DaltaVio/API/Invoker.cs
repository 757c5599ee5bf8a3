/*
 * Routes a slash-separated path such as "Orders/Save:Invoice/42" to a static method marked with
 * ModelAttributes on a class in the API namespace, binds string arguments to its parameters by
 * name, and returns the Result the method produces. Execute splits the path into class, method, an
 * optional ":TypeName" that picks an ORMObject subclass as the generic argument, and an optional
 * numeric code. When the method's first parameter is named "provider", Execute builds that
 * provider first: either around a new object filled by SetProperties, or around the record loaded
 * by code. FillMethodParameters then fills the remaining parameters. Both it and SetProperties
 * convert values through ParseArgument, and any ResultException raised along the way is turned
 * into a returned Result.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using DaltaVio.Model;
using DaltaVio.ORM;

namespace DaltaVio.API
{
    internal class Invoker
    {
        /// <summary>
        /// Prepended to the first path segment, so "Orders" is looked up as the type
        /// "DaltaVio.API.Orders" through Type.GetType.
        /// </summary>
        public static string classprefix = "DaltaVio.API.";
        private static string _genericname;
        public static string genericname
        {
            get { return Invoker._genericname; }
            set { Invoker._genericname = value; }
        }

        /// <summary>
        /// Only ResultException is caught here; any other exception raised while resolving or
        /// invoking propagates to the caller.
        /// </summary>
        internal static Result Execute(string path, ArgumentsAsString arguments, long? checkversion = null)
        {
            try
            {
                // The version is used only to create a ConnContext when none exists yet; an
                // existing context is left as it is.
                if (!checkversion.HasValue)
                    checkversion = Conn.AskForCurrentVersion();

                if (Conn.ConnContext == null)
                    Conn.ConnContext = new Sql.ConnContext((System.Int64)checkversion, null);

                // RemoveEmptyEntries drops empty segments, so "/Orders//Save/" still gives the two
                // parts "Orders" and "Save".
                string[] parts = path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                string object_name = parts[0];

                var method_name = parts[1];
                Type gtype = null;
                // For "Save:Invoice", the method name becomes "Save" and the generic type name
                // becomes "Invoice".
                if (method_name.Contains(":"))
                {
                    string[] vals = method_name.Split(':');
                    method_name = vals[0];
                    string genericname = vals[1];
                   
                    // Takes the first non-abstract ORMObject-derived type in this assembly whose
                    // simple Name matches; with no match gtype stays null and the method is used
                    // without a generic argument.
                    gtype = Assembly.GetExecutingAssembly().GetTypes()
                        .FirstOrDefault(p => typeof(ORMObject).IsAssignableFrom(p) && !p.IsAbstract && p.Name == genericname);
                }
                string code = null;
                if (parts.Length > 2) code = parts[2];
                List<object> ordered_args = new List<object>();
                                
                // Only methods carrying ModelAttributes qualify, and if several share the name the
                // first one returned by reflection is used.
                var m = Type.GetType(classprefix + object_name).GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                        .FirstOrDefault(p => p.GetCustomAttributes(typeof(ModelAttributes), true).OfType<ModelAttributes>()
                            .FirstOrDefault() != null && p.Name == method_name);
                if (gtype != null) m = m.MakeGenericMethod(gtype);
                var args = m.GetParameters();

                // The provider convention is chosen purely by the name of the first parameter.
                if (args[0].Name == "provider")
                {
                    var provider = args[0].ParameterType;
                    dynamic new_obj = null;
                    if (code == null)
                    {
                        // This branch builds the object from gtype, so it relies on the
                        // ":TypeName" suffix having been resolved.
                        var ct = provider.GetConstructor(new Type[] { gtype, typeof(long?) });
                        var gtc = gtype.GetConstructor(new Type[] { });
                        dynamic obj = gtc.Invoke(new object[] { });
                        // The arguments are copied onto the fresh object before it is wrapped by
                        // the provider.
                        SetProperties(obj, arguments);
                        new_obj = ct.Invoke(new object[] { obj, null });
                        // If the provider reports an unfinished Result, that Result is returned
                        // and the target method is not invoked.
                        if (!new_obj.Result.Finished)
                            return (Result)new_obj.Result;
                    }
                    else
                    {
                        var ct = provider.GetConstructor(new Type[] { typeof(int), typeof(long?) });
                        new_obj = ct.Invoke(new object[] { int.Parse(code), null });
                        // A loaded record counts as missing when its Code is below 1 or it is not
                        // Visible; the error is tagged "Code".
                        var add = new_obj.Object.Code < 1 || new_obj.Object.Visible == false;
                        if (add)
                        { 
                            return new Result(new ResultItem { Message = Resource1.Common_RecordDoesntExist, Tag = "Code" });
                        }
                        SetProperties(new_obj.Object, arguments);
                    }
                    // The provider fills parameter slot 0, so FillMethodParameters starts binding
                    // at index 1.
                    ordered_args.Add(new_obj);

                    FillMethodParameters(m, ordered_args, arguments);

                    return (Result)m.Invoke(null, ordered_args.ToArray());
                }
                else
                {
                    arguments = arguments ?? new ArgumentsAsString();
                    // Without a provider, the path code is passed as an ordinary "Code" argument
                    // and bound by name.
                    if (code != null) arguments.Add("Code", code);
                    FillMethodParameters(m, ordered_args, arguments);
                    return (Result)m.Invoke(null, ordered_args.ToArray());
                }


            }
            catch (ResultException ex)
            {
                return new Result(ex.ResultItem);
            }
        }

        private static void FillMethodParameters(MethodInfo method, List<object> ordered_args, ArgumentsAsString arguments)
        {
            // Keys are lower-cased and trimmed to match lower-cased parameter names; two keys that
            // become equal after this would make ToDictionary throw.
            Dictionary<string, string> args = arguments.ToDictionary(p => p.Key.ToLower().Trim(), p => p.Value);
            ParameterInfo[] parameters = method.GetParameters();
            // Starting at ordered_args.Count skips the slots that are already filled.
            for (int i = ordered_args.Count; i < parameters.Length; i++)
            {
                var pinfo = parameters[i];
                var key = pinfo.Name.ToLower();
                object value = null;

                // A missing or blank value counts as absent: optional parameters get their
                // declared default, and required ones raise MissingRequiredArgument tagged with
                // the parameter name.
                if (!args.ContainsKey(key) || String.IsNullOrWhiteSpace(args[key]))
                {
                    if (!pinfo.IsOptional)
                        throw new ResultException
                        {
                            ResultItem = new ResultItem { Message = Resource1.Common_MissingRequiredArgument, Tag = pinfo.Name }
                        };
                    value = pinfo.DefaultValue;
                }
                else
                {
                    value = ParseArgument(pinfo.Name, pinfo.ParameterType, args[key]);
                    if (!pinfo.IsOptional && value == null)
                        throw new ResultException
                        {
                            ResultItem = new ResultItem { Message = Resource1.Common_WrongArgument, Tag = pinfo.Name }
                        };
                }
                ordered_args.Add(value);
            }
        }

        /// <summary>
        /// Stops at the first key that fails and returns a Result holding only that item; an empty
        /// argument set yields an empty Result.
        /// </summary>
        internal static Result SetProperties(dynamic new_obj, ArgumentsAsString arguments)
        {
            Result r = new Result();
            foreach (var pair in arguments)
            {
                // Each key is resolved to an ORMField through the object's DBMetaData, and its
                // value is parsed to the property's declared type.
                ORMField field = new_obj.DBMetaData.GetField(pair.Key) as ORMField;
                if (field != null)
                {
                    try
                    {
                        object value = ParseArgument(field.PropertyName, field.PropertyInfo.PropertyType, pair.Value);
                        field.SetValue(value, new_obj);
                    }
                    catch (ResultException ex)
                    {
                        r.Items.Add(ex.ResultItem);
                        return r;
                    }
                }
                else
                {
                    // A key that matches no field gives FieldDoesntExist tagged with that key.
                    r.Items.Add(new ResultItem
                    {
                        Tag = pair.Key,
                        Message = Resource1.Common_FieldDoesntExist
                    });
                    return r;
                }
            }
            return r;
        }

        private static void CreateParameterValue(ParameterInfo p)
        {
        }

        /// <summary>
        /// Returns null for blank non-string values; any other failure, such as "12a" for an int,
        /// is rethrown as a WrongArgument ResultException carrying the inner exception's message in
        /// Message2.
        /// </summary>
        private static object ParseArgument(string name, Type type, string value)
        {
            try
            {
                if (type == typeof(string))
                {
                    return value;
                }
                else if (type == typeof(Nullable<int>) || type == typeof(int))
                {
                    if (String.IsNullOrWhiteSpace(value)) return null;
                    return int.Parse(value);
                }
                else if (type == typeof(Nullable<decimal>) || type == typeof(decimal))
                {
                    if (String.IsNullOrWhiteSpace(value)) return null;
                    return decimal.Parse(value);
                }
                else if (type == typeof(Nullable<bool>) || type == typeof(bool))
                {
                    if (String.IsNullOrWhiteSpace(value)) return null;
                    // Accepts "1" and "0" in addition to the text that bool.Parse understands.
                    if (value == "1") return true;
                    if (value == "0") return false;
                    return bool.Parse(value);
                }
                else if (type.IsEnum)
                {
                    if (String.IsNullOrWhiteSpace(value)) return null;
                    // Enum values are parsed as a plain int.
                    return int.Parse(value);
                }
                else
                    throw new Exception();
            }
            catch (Exception ex)
            {
                throw new ResultException
                {
                    ResultItem = new ResultItem
                    {
                        Message = Resource1.Common_WrongArgument,
                        Tag = name,
                        Message2 = ex.Message
                    }
                };
            }
        }


    }
}
