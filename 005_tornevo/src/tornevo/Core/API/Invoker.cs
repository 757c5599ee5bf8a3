/*
 * Routes a text path such as "Class/Method/Code" plus loose arguments to a static API method found
 * by reflection, and returns that method's Result. Execute finds the class among APIClass
 * descendants and the method by name among those marked with ModelAttributes. It can also close
 * the method over an ORMObject type named after a colon. When the method's first parameter is
 * named provider, Execute builds the provider around either a new entity or the record given by
 * the code, copies matching arguments onto it through SetProperties, and passes it first.
 * FillMethodParameters fills the remaining parameters by name, and ParseArgument converts each
 * value to its parameter type.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils.Reflection;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.Sql;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Tlk.API.Utils;

namespace tornevo.Core.API
{
  public class Invoker
    {
        /// <summary>
        /// Prepended to the first path segment to form the full name compared with each APIClass
        /// descendant, so "Customer/Save" looks for tornevo.Core.API.Customer.
        /// </summary>
        public static string classprefix = "tornevo.Core.API.";

        public static Result Execute(string path, string text_arguments, long? checkversion = null)
        {
            // A null text gives null arguments, which the other overload replaces with an empty
            // set.
            var p = text_arguments != null ? JsonConvert.DeserializeObject<ArgumentsAsString>(text_arguments) : null;

            return Execute(path, p, checkversion);
        }

        public static Result Execute(string path, ArgumentsAsString arguments = null, long? checkversion = null)
        {
            
            try
            {
                // The version is used only to create the shared ConnContext, which is set once and
                // then kept for later calls whatever version they carry.
                if(!checkversion.HasValue)
                     checkversion = Configuration.conn.AskForCurrentVersion();

                if (alneria.Connectivity.ConnBase.ConnContext == null)
                    alneria.Connectivity.ConnBase.ConnContext = new ConnContext(checkversion.Value);

                if (arguments == null)
                    arguments = new ArgumentsAsString();
                // Empty segments are dropped, so "/Customer//Save/" splits like "Customer/Save"; a
                // path with fewer than two segments makes p[1] throw IndexOutOfRangeException,
                // which is not caught below.
                var p = path.Trim().Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);

                var class_name = p[0].Trim();

                var method_name = p[1].Trim();
                Type generictype = null;
                // A suffix such as "List:Invoice" names a non-abstract ORMObject subclass by its
                // simple name in the executing assembly; if none matches, generictype stays null
                // and the method is not closed.
                if (method_name.Contains(":"))
                {
                    var tmp_method_name = method_name.Split(':');
                    method_name = tmp_method_name[0];
                    var genericname = tmp_method_name[1];
                   
                    generictype = Assembly.GetExecutingAssembly().GetTypes().FirstOrDefault(p => typeof(ORMObject).IsAssignableFrom(p) && !p.IsAbstract && p.Name == genericname);
                }

                string str_code = null;
                // The optional third segment is the record code; further segments are ignored.
                if (p.Length > 2)
                    str_code = p[2];

                var orderd_args = new List<object>();
                var apiclasses = ReflectionUtils.AllByAncestorType<APIClass>(Configuration.GetApplicationAssemblies(false, false));
                var class_fullname = classprefix + class_name;
                var cls = apiclasses.FirstOrDefault(x => x.FullName == class_fullname);
                // FlattenHierarchy also finds static methods declared on base classes; the first
                // method with ModelAttributes and the exact name is taken, so overloads are not
                // told apart.
                var methods = cls.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
                var method = methods.FirstOrDefault(p => p.GetCustomAttributes(typeof(ModelAttributes), true).OfType<ModelAttributes>().FirstOrDefault() != null && p.Name == method_name);
                if (generictype != null)
                {
                    method = method.MakeGenericMethod(generictype);
                   
                }
                var methodAttributes = method.GetParameters();
                if (methodAttributes[0].Name == "provider")
                {
                    var fistparam = methodAttributes[0].ParameterType;
                    generictype = fistparam.GenericTypeArguments.First();
                    dynamic new_obj = null;
                    // Without a code, a fresh entity is filled from the arguments and wrapped by
                    // the provider's (entity, long?) constructor; if the provider reports its
                    // Result unfinished, that Result is returned and the API method is not called.
                    if (str_code == null)
                    {
                        var ctr = fistparam.GetConstructor(new Type[] { generictype, typeof(long?) });
                        var ctr2 = generictype.GetConstructor(new Type[] { });
                        dynamic obj = ctr2.Invoke(new object[] { });



                        SetProperties(obj, arguments);
                        new_obj = ctr.Invoke(new object[] { obj, null });
                        if (!new_obj.Result.Finished)
                            return (Result)new_obj.Result;
                    }
                    else
                    {
                        // int.Parse throws FormatException for a non-numeric code, and that
                        // exception is not turned into a Result; a loaded object with Code below 1
                        // or Visible false is reported as a missing record before any argument is
                        // applied.
                        ConstructorInfo ctr4 = fistparam.GetConstructor(new Type[] { typeof(int), typeof(long?) });
                        new_obj = ctr4.Invoke(new object[] { int.Parse(str_code), null });
                        if (new_obj.Object.Code < 1 || new_obj.Object.Visible == false)
                        {
                            return new Result(new ResultItem { Message = Resource1.Common_RecordDoesntExist, Tag = "Code" });
                        }


                        SetProperties(new_obj.Object, arguments);
                    }

                    // The provider must be added first, because FillMethodParameters starts at
                    // ordered_args.Count and so skips the first parameter.
                    orderd_args.Add(new_obj);
                    FillMethodParameters(method, orderd_args, arguments);

                    return (Result)method.Invoke(null, orderd_args.ToArray());
                }
                else
                {
                    arguments = arguments ?? new ArgumentsAsString();
                    // For plain methods the code travels as an argument named Code, filling a
                    // parameter called code like any other value.
                    if (str_code != null)
                        arguments.Add("Code", str_code);
                    FillMethodParameters(method, orderd_args, arguments);
                    return (Result)method.Invoke(null, orderd_args.ToArray());
                }


            }
            catch (ResultException ex)
            {
                // Only ResultException raised directly here or in the helpers becomes a Result;
                // reflection wraps exceptions from the invoked method or provider constructors in
                // TargetInvocationException, so those propagate.
                return new Result(ex.ResultItem);
            }




        }

        private static void FillMethodParameters(MethodInfo method, List<object> ordered_args, ArgumentsAsString arguments)
        {
            // Keys are lowercased and trimmed for case-insensitive matching; two keys differing
            // only by case or spaces make ToDictionary throw ArgumentException.
            var all_arguments = arguments.ToDictionary(p => p.Key.ToLower().Trim(), p => p.Value);

            var all_method_arguments = method.GetParameters();

            // Example: for Save(provider, int count, bool flag = false) with {"Count":"5"} and the
            // provider already added, i starts at 1, count becomes 5 and flag takes its default
            // false.
            for (var i = ordered_args.Count; i < all_method_arguments.Length; i++)
            {
                var parameter = all_method_arguments[i];

                var parametername = parameter.Name.ToLower();
                object obj = null;
                // A missing or blank value counts as absent: a required parameter raises
                // MissingRequiredArgument tagged with its name, and an optional one gets its
                // declared default.
                if (!all_arguments.ContainsKey(parametername) || string.IsNullOrWhiteSpace(all_arguments[parametername].ToString()))
                {
                    if (!parameter.IsOptional)
                        throw new ResultException(new ResultItem { Message = Resource1.Common_MissingRequiredArgument, Tag = parameter.Name });
                    obj = parameter.DefaultValue;
                }
                else
                {
                    obj = ParseArgument(parameter.Name, parameter.ParameterType, all_arguments[parametername].ToString());

                    if (!parameter.IsOptional && obj == null)
                        throw new ResultException(new ResultItem { Message = Resource1.Common_WrongArgument, Tag = parameter.Name });


                }

                ordered_args.Add(obj);
            }
        }


        public static string genericname { get; set; }

        /// <summary>
        /// An argument key must name an ORM field whose ApiProvider flags include neither ReadOnly
        /// nor No, otherwise a FieldDoesntExist item is returned at once; a parse failure also
        /// returns at once, so the Result holds at most one item and earlier fields keep their new
        /// values.
        /// </summary>
        public static Result SetProperties(dynamic new_obj, Dictionary<string, object> arguments)
        {
            var result = new Result();
            foreach (var argument in arguments)
            {
                // new_obj is dynamic, so DBMetaData and SetValue are bound at run time.
                var dbfield = new_obj.DBMetaData.GetField(argument.Key) as ORMField;
                if (dbfield != null &&
                    (dbfield.FieldAttributes.ApiProvider & (APIProviderEnum.ReadOnly | APIProviderEnum.No)) == 0)

                {
                    try
                    {
                        var new_value = ParseArgument(dbfield.PropertyName, dbfield.PropertyInfo.PropertyType,
                            argument.Value);

                        dbfield.SetValue(new_value, new_obj);
                    }
                    catch (ResultException ex)
                    {
                        result.Items.Add(ex.ResultItem);
                        return result;
                    }
                }
                else
                {
                    result.Items.Add(new ResultItem
                    {
                        Tag = argument.Key,
                        Message = Resource1.Common_FieldDoesntExist
                    });
                    return result;
                }
            }
            
            return result;
        }
        static void CreateParameterValue(ParameterInfo p)
        {

        }


        /// <summary>
        /// Every failure, including an unsupported target type, is rethrown as a ResultException
        /// with WrongArgument, the field name, the value as Tag and the original message in
        /// Message2.
        /// </summary>
        static object ParseArgument(string name, Type type, object value)
        {
            try
            {
                if (type == typeof(string))
                {
                    return value;
                }
                else if (type == typeof(int?) || type == typeof(int))
                {
                    // Blank input gives null for nullable and non-nullable targets alike;
                    // int.Parse and decimal.Parse follow the current culture.
                    if (string.IsNullOrWhiteSpace(value.ToString()))
                        return null;
                    return int.Parse(value.ToString());
                }
                else if (type == typeof(decimal?) || type == typeof(decimal))
                {
                    if (string.IsNullOrWhiteSpace(value.ToString()))
                        return null;
                    return decimal.Parse(value.ToString());
                }
                else if (type == typeof(bool?) || type == typeof(bool))
                {
                    if (string.IsNullOrWhiteSpace(value.ToString()))
                        return null;
                    // "1" and "0" are accepted as well as the case-insensitive "true" and "false"
                    // of bool.Parse.
                    if (value.ToString() == "1")
                        return true;
                    if (value.ToString() == "0")
                        return false;
                    return bool.Parse(value.ToString());
                }
                else if (type.IsEnum || type.IsNullableEnum())
                {
                    if (string.IsNullOrWhiteSpace(value.ToString()))
                        return null;
                    bool isnullableenum = type.IsNullableEnum();
                    var n_isnullableenum = isnullableenum;
                    int n;
                    if (isnullableenum)
                        type = type.GenericTypeArguments[0];

                    // Example: for a nullable enum, "2" or "Active" (matched ignoring case)
                    // becomes the enum value via Enum.ToObject; for a non-nullable enum the same
                    // inputs return the plain int.
                    if (int.TryParse(value.ToString(), out n))
                    {

                    }
                    else
                        n = (int)Enum.Parse(type, value.ToString(), true);

                    if (n_isnullableenum)
                        return Enum.ToObject(type, n);
                    return n;
                }
                else if (type.IsGenericType && value is IList)
                {
                    // A list value for a generic target is not converted and yields null.
                    return null;
                }
                else if (type == typeof(DateTime?) || type == typeof(DateTime))
                {
                    if (value is string && string.IsNullOrWhiteSpace(value.ToString()))
                        return null;
                    // Only string input is parsed, using the current culture.
                    return DateTime.Parse(value as string);
                }
                else
                    throw new Exception();


            }
            catch (Exception ex)
            {
                throw new ResultException(new ResultItem
                {
                    Message = Resource1.Common_WrongArgument,
                    Field = name,
                    Tag = $"{value}",
                    Message2 = ex.Message
                });
            }
        }
    }
}
