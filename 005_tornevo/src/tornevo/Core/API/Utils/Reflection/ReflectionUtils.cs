/*
 * Static reflection helpers for finding types across assemblies, reading attributes on types,
 * methods, properties and enum members, turning lambda selectors into PropertyInfo or MethodInfo,
 * reading and writing non-public members, testing values for default or emptiness, and flattening
 * object properties into dictionaries. Selector-based methods all funnel through GetMemberInfo,
 * which unwraps the lambda body. Property-attribute queries form a chain: GetPropsWithAttr gathers
 * attributes per property, GetPropsWithOneAttr keeps the first, and GetAllPropertiesInfo and
 * GetPropNamesWithOneDescription build on that. Private access goes through TryAccessMember, which
 * chooses static or instance lookup before TryAccessMemberInternal. The only shared state is the
 * thread-safe cache of boxed default values behind IsNullOrDefault.
 */
using Newtonsoft.Json;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace tornevo.Core.API.Utils.Reflection
{
    public static class ReflectionUtils
    {
        public const BindingFlags NonPublicProperties = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetProperty;

        /// <summary>
        /// Used by GetMethodAttribute and GetMethodsWithAttribute, each of which adds NonPublic so
        /// that private methods are found too.
        /// </summary>
        public const BindingFlags DefaultLookup = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

        public static string GetAssemblyName(this Type type) => type.Assembly.GetName().Name;

        public static string GetNamespace(this Type type) => type.Namespace ?? "";

        public static string GetClassName(this Type type) => type.Name ?? "";

        /// <summary>
        /// Tries, in order, a direct cast, unwrapping Nullable&lt;T&gt;, enum conversion and
        /// Convert.ChangeType; any exception yields default(T). Example:
        /// ConvertTo&lt;int?&gt;("42") unwraps to int, ChangeType gives 42, and the boxed int casts
        /// to int?. ConvertTo&lt;int&gt;("abc") throws FormatException inside and returns 0.
        /// </summary>
        public static T ConvertTo<T>(object? value)
        {
            if (value == null) return default;
            try
            {
                if (value is T tvalue) return tvalue;
                var stype = typeof(T);
                if (stype.IsGenericType && stype.GetGenericTypeDefinition() == typeof(Nullable<>))
                {
                    if (value == null) return default;
                    // From here on, conversion targets the underlying type; the boxed result still
                    // casts to the nullable T.
                    stype = Nullable.GetUnderlyingType(stype);
                }
                if (stype.IsEnum)
                {
                    // A string is parsed as a member name (or numeric text) by Enum.Parse; any
                    // other value is treated as the underlying number by Enum.ToObject.
                    if (value is string strval) return (T)Enum.Parse(stype, strval);
                    return (T)Enum.ToObject(stype, value);
                }
                // ChangeType needs the value to implement IConvertible and uses the current
                // culture for string parsing.
                return (T)Convert.ChangeType(value, stype);
            }
            catch
            {
                return default;
            }

        }

        public static Type[] AllByAncestorType<T>(Assembly[] appassemblies) => AllByAncestorType(typeof(T), appassemblies);

        /// <summary>
        /// Returns every non-abstract type in the given assemblies that can be assigned to
        /// classType, including classType itself when it is concrete. Interfaces never appear
        /// because they are abstract. Errors are logged and rethrown.
        /// </summary>
        public static Type[] AllByAncestorType(Type classType, Assembly[] appassemblies)
        {
            Type[] result = null;
            try
            {
                result = appassemblies.SelectMany(x => x.GetLoadableTypes()).Where(p => classType.IsAssignableFrom(p) && p.IsAbstract == false).ToArray();
            }
            catch (Exception exc)
            {
                Log.Exc(exc);
                throw;
            }
            return result;
        }

        /// <summary>
        /// Matches on the simple Name only, without namespace, so the first concrete type with that
        /// name in assembly order wins; returns null when none match.
        /// </summary>
        public static Type? AllByAncestorTypeName(string name, Assembly[] appassemblies)
        {
            Type[] result = null;
            try
            {
                result = appassemblies.SelectMany(x => x.GetLoadableTypes()).Where(p => p.Name == name && p.IsAbstract == false).ToArray();
            }
            catch (Exception exc)
            {
                Log.Exc(exc);
                throw;
            }
            Type first = result.FirstOrDefault();
            return first;
        }

        /// <summary>
        /// Binds by name across public, non-public, instance and static methods of the object's
        /// runtime type. An overloaded name makes GetMethod throw AmbiguousMatchException, and a
        /// missing one leaves genMethod null before MakeGenericMethod.
        /// </summary>
        public static object ExecuteGenericMethod(object obj, Type typeToUse, string genericmethod, params object[] args)
        {
            var genMethod = obj.GetType().GetMethod(genericmethod, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
            var genericMethod = genMethod.MakeGenericMethod(typeToUse);
            return genericMethod.Invoke(obj, args);
        }

        /// <summary>
        /// Resolves each simple assembly name (the part of FullName before the first comma) first
        /// among already loaded assemblies, then among the names those assemblies reference,
        /// loading the match. Names found in neither place are skipped, so the result can be
        /// shorter than the input; a null array yields an empty array.
        /// </summary>
        public static Assembly[] GetApplicationAssemblies(params string[] assemblynames)
        {
            if (assemblynames == null) return new Assembly[0];
            var result = new List<Assembly>();
            var assemblies = AppDomain.CurrentDomain.GetAssemblies().ToArray();
            // Collected once up front so every requested name is searched against the same
            // snapshot of references.
            var refasms = assemblies.SelectMany(x => x.GetReferencedAssemblies()).ToArray();
            foreach (var asmname in assemblynames)
            {
                var asm = assemblies.FirstOrDefault(x => x.FullName.Split(',').FirstOrDefault() == asmname);
                if (asm != null)
                {
                    result.Add(asm);
                }
                else
                {
                    var reffasm = refasms.FirstOrDefault(x => x.FullName.Split(',').FirstOrDefault() == asmname);
                    if (reffasm != null)
                    {
                        var addasm = Assembly.Load(reffasm);
                        result.Add(addasm);
                    }
                }

            }
            return result.ToArray();
        }

        /// <summary>
        /// Returns the first matching attribute on the type, or null when there is none; inherit
        /// decides whether base classes are searched.
        /// </summary>
        public static TAttr GetClassAttribute<TAttr>(this Type classtype, bool inherit = false)
        {
            var attrs = classtype.GetCustomAttributes(typeof(TAttr), inherit);
            var attr = (TAttr)attrs.FirstOrDefault();
            return attr;
        }

        public static CommonAttribute GetClassCommonAttribute(this Type classtype, bool inherit = false)
        {
            return GetClassAttribute<CommonAttribute>(classtype, inherit);
        }

        /// <summary>
        /// Collects interfaces implemented by at least two distinct types in the array, in order of
        /// first discovery, without duplicates. With zero or one type, or repeated entries of the
        /// same type, nothing is added for lack of a distinct partner.
        /// </summary>
        public static Type[] GetCommonInterfaces(Type[] types)
        {
            var result = new List<Type>();
            foreach (var outertype in types)
            {
                foreach (var innertype in types)
                {
                    if (outertype != innertype)
                    {
                        foreach (var outer in outertype.GetInterfaces())
                        {
                            foreach (var inner in innertype.GetInterfaces())
                            {
                                if (outer == inner && result.Contains(outer) == false)
                                {
                                    result.Add(outer);
                                    // Leaves only the inner loop once the shared interface is
                                    // recorded; later matches are skipped by the Contains check.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// NoInlining keeps this method's own frame on the stack, so frame 1 is always the
        /// immediate caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetCurrentMethod(int steps = 0)
        {
            var st = new StackTrace();
            // steps = 0 names the caller, steps = 1 the caller's caller, and so on.
            var sf = st.GetFrame(1 + steps);
            return sf.GetMethod().Name;
        }

        /// <summary>
        /// Reads the build time from the informational version, expected as text followed by
        /// "+buildtime:" and a timestamp in the exact format below. Without the attribute or
        /// marker, it returns default(DateTime); a malformed timestamp makes ParseExact throw.
        /// </summary>
        public static DateTime GetLinkerTime(Assembly assembly = null)
        {
            assembly = assembly ?? Assembly.GetCallingAssembly();
            var attribute = assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>();
            if (attribute?.InformationalVersion != null)
            {
                var value = attribute.InformationalVersion;
                var index = value.IndexOf("+buildtime:");

                // index > 0 also rejects a marker at the very start of the string.
                if (index > 0)
                {
                    value = value.Substring(index + "+buildtime:".Length);
                    return DateTime.ParseExact(value, $"yyyy-MM-ddTHH:mm:ss:fffZ", System.Globalization.CultureInfo.InvariantCulture);
                }
            }
            return default(DateTime);
        }

        /// <summary>
        /// Returns all types of the assembly, or, when some fail to load, logs the error and
        /// returns only the types that did load, so callers such as AllByAncestorType can keep
        /// scanning.
        /// </summary>
        public static IEnumerable<Type> GetLoadableTypes(this Assembly assembly)
        {
            if (assembly == null) throw new ArgumentNullException("assembly");
            IEnumerable<Type> result;
            try
            {
                result = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException exc)
            {
                Log.Exc(exc);
                result = exc.Types.Where(t => t != null);
            }
            return result;
        }

        /// <summary>
        /// Looks up the member named by item.ToString() on T and returns its first TAttr, or null.
        /// For an enum value ToString gives the field name, so the field's attribute is found.
        /// </summary>
        public static TAttr GetMemberAttribute<T, TAttr>(T item)
        {
            var type = typeof(T);
            var memInfo = type.GetMember(item.ToString());
            var attributes = memInfo[0].GetCustomAttributes(typeof(TAttr), false);
            return (TAttr)attributes.FirstOrDefault();
        }

        /// <summary>
        /// Requires the member to carry a DescriptionAttribute; when translate is set, the text
        /// goes through Translations.S.
        /// </summary>
        public static string GetMemberDescription<T>(T item, bool translate = false)
        {
            var attr = GetMemberAttribute<T, DescriptionAttribute>(item);
            var result = attr.Description;
            if (translate) result = Translations.S(result);
            return result;
        }

        public static string GetMemberShortDescription<T>(T item, bool translate = false)
        {
            var attr = GetMemberAttribute<T, ShortDescriptionAttribute>(item);
            var result = attr.ShortDescription;
            if (translate) result = Translations.S(result);
            return result;
        }

        /// <summary>
        /// The selector's body may be a method call or a converted member access; GetMemberInfo
        /// resolves it, and the cast demands a MethodInfo.
        /// </summary>
        public static MethodInfo GetMethod<T, Args>(this T obj, Expression<Func<T, Args>> selector)
        {
            Expression body = selector;
            if (body is LambdaExpression)
            {
                body = ((LambdaExpression)body).Body;
            }
            return (MethodInfo)GetMemberInfo(body);
        }

        /// <summary>
        /// The lambda body must itself be a method call, otherwise the cast throws
        /// InvalidCastException.
        /// </summary>
        public static MethodInfo GetMethod<TObject, TValue>(Expression<Action<TObject, TValue>> methodSelector)
        {
            var lambda = (MethodCallExpression)methodSelector.Body;
            return lambda.Method;
        }

        /// <summary>
        /// Finds the method by name among public, non-public, instance and static members; an
        /// unknown name leaves method null.
        /// </summary>
        public static TAttr GetMethodAttribute<T, TAttr>(string methodname)
        {
            var type = typeof(T);
            var attr = typeof(TAttr);
            var method = type.GetMethod(methodname, DefaultLookup | BindingFlags.NonPublic);
            var attrs = method.GetCustomAttributes(attr, false);
            return (TAttr)attrs.FirstOrDefault();
        }

        public static Dictionary<MethodInfo, TMethodAttr[]> GetMethodsWithAttribute<T, TMethodAttr>(bool include_descendant_types, bool only_with_attr)
        {
            var type = typeof(T);
            return GetMethodsWithAttribute<TMethodAttr>(type, include_descendant_types, only_with_attr);
        }

        /// <summary>
        /// Maps each method of classType, or of every concrete type assignable to it in the
        /// configured application assemblies, to its TMethodAttr attributes, with inherited
        /// attributes included. With only_with_attr, methods lacking the attribute are dropped;
        /// otherwise they map to empty arrays.
        /// </summary>
        public static Dictionary<MethodInfo, TMethodAttr[]> GetMethodsWithAttribute<TMethodAttr>(Type classType, bool include_descendant_types, bool only_with_attr)
        {
            Type[] types = null;
            if (include_descendant_types)
            {
                types = AllByAncestorType(classType, Configuration.GetApplicationAssemblies());
            }
            else
                types = new Type[] { classType };
            var attributetype = typeof(TMethodAttr);
            var result = types
                .SelectMany(x => x.GetMethods(DefaultLookup | BindingFlags.NonPublic)
                    .Select(method =>
                    {
                        var attrs = method.GetCustomAttributes(attributetype, true)?.Cast<TMethodAttr>();
                        return (method: method, attrs: attrs);
                    }).Where(d => only_with_attr == false || (d.attrs != null && d.attrs.Any())))
                        .ToDictionary(x => x.method, x => x.attrs?.ToArray());

            return result;
        }

        /// <summary>
        /// Type.GetMethod(string) looks only at public members and throws AmbiguousMatchException
        /// if the name is overloaded.
        /// </summary>
        public static bool HasMethod(this Type type, string methodName)
        {
            var methodInfo = type.GetMethod(methodName);
            return methodInfo != null;
        }

        public static bool HasMethod(this object obj, string methodName)
        {
            var type = obj.GetType();
            return HasMethod(type, methodName);
        }

        /// <summary>
        /// Needs the exact interface among those implemented, so an open generic interface does not
        /// match a constructed one.
        /// </summary>
        public static bool ImplementsInterface<Interface>(this Type type) where Interface : class
        {
            return type.GetInterfaces().Contains(typeof(Interface));
        }

        /// <summary>
        /// Checks only the type: true for every type assignable to IEnumerable except string,
        /// without looking at any instance.
        /// </summary>
        public static bool IsEmptyEnumerable(this Type type) => typeof(System.Collections.IEnumerable).IsAssignableFrom(type) && type != typeof(string);

        /// <summary>
        /// Checks in order: null or a value type equal to its default, a string judged by
        /// TextUtils.IsEmpty, then an enumerable with no items. Example: 0, an empty
        /// List&lt;int&gt; and null give true; 5 and a one-item list give false.
        /// </summary>
        public static bool IsDefaultOrEmpty(this object argument)
        {
            if (IsNullOrDefault(argument)) return true;
            if (argument is string strargument) return TextUtils.IsEmpty(strargument);
            if (IsEmptyEnumerable(argument)) return true;
            return false;
        }

        /// <summary>
        /// Non-enumerables are never empty. ICollection answers through Count without enumerating;
        /// anything else is probed with one MoveNext, which starts enumeration of lazy sequences.
        /// </summary>
        public static bool IsEmptyEnumerable(object obj)
        {
            var enumerable = obj as System.Collections.IEnumerable;
            if (enumerable == null)
                return false;
            var collection = obj as ICollection;
            if (collection != null)
                return collection.Count == 0;
            var enumerator = enumerable.GetEnumerator();
            return !enumerator.MoveNext();
        }

        /// <summary>
        /// Reference types count as default only when null. A value type is compared against its
        /// cached zeroed instance, so a boxed 0 or Guid.Empty gives true.
        /// </summary>
        public static bool IsNullOrDefault(object? argument)
        {
            if (argument == null)
                return true;
            var type = argument.GetType();
            if (type.IsValueType == false)
                return false;
            object def = GetDefaultValue(type);
            return argument.Equals(def);
        }

        /// <summary>
        /// Caches the boxed default per value type; filled by GetDefaultValue.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, object> _defaultValueCache = new ConcurrentDictionary<Type, object>();
        public static object? GetDefaultValue(this Type argumentType)
        {
            if (argumentType.IsValueType == false)
                return null;
            object? result;
            // If two threads miss together, both create a zeroed value and only the first TryAdd
            // is kept; both values are equal.
            if (_defaultValueCache.TryGetValue(argumentType, out result) == false)
            {
                result = Activator.CreateInstance(argumentType);
                _defaultValueCache.TryAdd(argumentType, result);
            }
            return result;
        }

        /// <summary>
        /// Compares against default(T) using T's equality comparer, so reference types are default
        /// only when null.
        /// </summary>
        public static bool IsNullOrDefault<T>(this T obj) => EqualityComparer<T>.Default.Equals(obj, default(T));

        public static T IfNullOrDefault<T>(this T obj, T replace)
        {
            // Returns replace whenever obj equals default(T), so 0 for int or null for a reference
            // is replaced.
            return obj.IsNullOrDefault() ? replace : obj;
        }

        /// <summary>
        /// Without an argument, the version comes from the assembly that contains this class.
        /// </summary>
        public static Version ProductVersionFromAssemblyVersion(Version version = null)
        {
            if (version == null) version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            return version;
        }

        /// <summary>
        /// Resolves a selector body to its member. MemberAccess is cast to PropertyInfo, so a field
        /// access throws InvalidCastException. Convert appears when a value-type property is boxed
        /// for Func&lt;T, object&gt;, as x =&gt; x.Id with int Id, and is unwrapped. Call gives the
        /// invoked method. Anything else throws InvalidOperationException.
        /// </summary>
        private static MemberInfo GetMemberInfo(Expression body)
        {
            switch (body.NodeType)
            {
                case ExpressionType.MemberAccess:
                    return (PropertyInfo)((MemberExpression)body).Member;

                case ExpressionType.Convert:
                    if (body is UnaryExpression) return GetMemberInfo(((UnaryExpression)body).Operand);
                    else throw new InvalidOperationException();

                case ExpressionType.Call:
                    return ((MethodCallExpression)body).Method;

                default:
                    throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Reads TAttr from the method the delegate points at, or null if it carries none.
        /// </summary>
        public static TAttr? GetFuncDescription<TPar, TRet, TAttr>(Func<TPar, TRet> func) where TAttr : Attribute
        {
            var mi = func.Method;
            TAttr? result = mi.GetCustomAttribute<TAttr>();
            return result;
        }

        /// <summary>
        /// Lookup uses the static type T, not obj's runtime type, so members declared only on a
        /// derived runtime type are not found. Throws ArgumentException when no field or writable
        /// property matches.
        /// </summary>
        public static void SetPrivate<T>(this T obj, string memberName, object value)
        {
            if (TryAccessMember(typeof(T), obj, memberName, value, isSet: true, out _))
                return;

            throw new ArgumentException($"Private member '{memberName}' " +
                $"not found on type '{typeof(T).Name}'");
        }

        /// <summary>
        /// Throws ArgumentException if no field or readable property matches; the cast to TResult
        /// fails on a mismatched type.
        /// </summary>
        public static TResult GetPrivate<T, TResult>(this T obj, string memberName)
        {
            if (TryAccessMember(typeof(T), obj, memberName, null, isSet: false, out var result))
                return (TResult)result;

            throw new ArgumentException($"Private member '{memberName}' " +
                $"not found on type '{typeof(T).Name}'");
        }

        /// <summary>
        /// Static members only; FlattenHierarchy also reaches public and protected statics of base
        /// classes.
        /// </summary>
        public static void SetPrivateStatic<T>(string memberName, object value) where T : class
        {
            if (TryAccessMemberInternal(typeof(T), null, memberName, value,
                isSet: true, bindingType: BindingFlags.Static, result: out _))
                return;

            throw new ArgumentException($"Private static member '{memberName}' " +
                $"not found on type '{typeof(T).Name}'");
        }

        public static TResult GetPrivateStatic<T, TResult>(string memberName) where T : class
        {
            if (TryAccessMemberInternal(typeof(T), null, memberName, null,
                isSet: false, bindingType: BindingFlags.Static, out var result))
                return (TResult)result;

            throw new ArgumentException($"Private static member '{memberName}' " +
                $"not found on type '{typeof(T).Name}'");
        }

        public static void SetPrivateStatic(Type type, string memberName, object value)
        {
            if (TryAccessMemberInternal(type, null, memberName, value,
                isSet: true, bindingType: BindingFlags.Static, result: out _))
                return;

            throw new ArgumentException($"Private static member '{memberName}' " +
                $"not found on type '{type.Name}'");
        }

        public static TResult GetPrivateStatic<TResult>(Type type, string memberName)
        {
            if (TryAccessMemberInternal(type, null, memberName, null,
                isSet: false, bindingType: BindingFlags.Static, out var result))
                return (TResult)result;

            throw new ArgumentException($"Private static member '{memberName}' " +
                $"not found on type '{type.Name}'");
        }

        /// <summary>
        /// Chooses the lookup: a static class (abstract and sealed) or a null obj uses static
        /// members only; otherwise instance members are tried first, then static ones. Example:
        /// with a non-null obj and a name matching a static field, instance lookup fails and the
        /// static read succeeds.
        /// </summary>
        private static bool TryAccessMember(Type type, object obj, string memberName,
            object value, bool isSet, out object result)
        {
            result = null;

            bool isStaticType = type.IsAbstract && type.IsSealed;

            if (obj == null || isStaticType)
            {
                if (TryAccessMemberInternal(type, null, memberName, value,
                    isSet, BindingFlags.Static, out result))
                    return true;
            }

            if (obj != null && !isStaticType)
            {
                if (TryAccessMemberInternal(type, obj, memberName, value,
                    isSet, BindingFlags.Instance, out result))
                    return true;
                return TryAccessMemberInternal(type, null, memberName, value,
                   isSet, BindingFlags.Static, out result);
            }


            return false;
        }

        /// <summary>
        /// Public and non-public members are searched, and fields win over properties of the same
        /// name. A property lacking the needed accessor returns false. Instance lookup sees members
        /// declared on the type and inherited non-private ones, not private members of base
        /// classes.
        /// </summary>
        private static bool TryAccessMemberInternal(Type type, object obj, string memberName,
            object value, bool isSet, BindingFlags bindingType, out object result)
        {
            result = null;
            var bindingFlags = BindingFlags.Public | BindingFlags.NonPublic | bindingType;

            // FlattenHierarchy applies only to static lookup; instance lookup already includes
            // inherited non-private members.
            if (bindingType == BindingFlags.Static)
                bindingFlags |= BindingFlags.FlattenHierarchy;

            var field = type.GetField(memberName, bindingFlags);
            if (field != null)
            {
                if (isSet)
                    field.SetValue(obj, value);
                else
                    result = field.GetValue(obj);

                return true;
            }

            var prop = type.GetProperty(memberName, bindingFlags);
            if (prop != null)
            {
                var accessorExists = isSet ?
                    prop.SetMethod != null :
                    prop.GetMethod != null;

                if (accessorExists)
                {
                    if (isSet)
                        prop.SetValue(obj, value);
                    else
                        result = prop.GetValue(obj);

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the selected property together with its single TAttr, or null for the attribute
        /// when absent; more than one TAttr makes GetCustomAttribute throw.
        /// </summary>
        public static (PropertyInfo? prop, TAttr? attr) GetPropAttribute<T, TAttr>(this Expression<Func<T, object>> prop_selector) where TAttr : Attribute
        {
            var prop = GetProperty<T>(prop_selector);
            var attr = prop.GetCustomAttribute<TAttr>();
            return (prop, attr);
        }

        /// <summary>
        /// Maps each selected property to its value, keyed by a display name: a CommonAttribute
        /// whose Describe(" / ") is non-empty supplies its Description, else the first non-empty
        /// DescriptionAttribute, else the property name. Entries with equal keys overwrite one
        /// another, so the last one wins. Throws on a null obj.
        /// </summary>
        public static Dictionary<string, object?>? GetPropertiesInfo<T>(this T obj, bool ignoredefaultvalues, params Expression<Func<T, object>>[] selectors) where T : class
        {
            if (obj == null) throw new ArgumentNullException("obj");
            var result = new Dictionary<string, object?>();
            var props = GetProperties(selectors);
            if (props != null)
            {
                foreach (var prop in props)
                {
                    var val = prop.GetValue(obj) ?? null;
                    if (ignoredefaultvalues == true)
                    {
                        // With ignoredefaultvalues, nulls and default value types such as 0 or
                        // false are skipped.
                        if (IsNullOrDefault(val)) continue;
                    }
                    var fattr = prop.GetCustomAttributes<DescriptionAttribute>().FirstOrDefault(x => TextUtils.IsEmpty(x.Description) == false);
                    string name = prop.Name;
                    if (fattr is CommonAttribute cattr && string.IsNullOrEmpty(cattr.Describe(" / ")) == false) name = cattr.Description;
                    else if (fattr?.Description is string sdescr && string.IsNullOrEmpty(sdescr) == false) name = sdescr;
                    result[name] = val;
                }
            }
            return result;
        }

        private static PropertyInfo? GetPropertyInfo(Expression? expr)
        {
            return expr switch
            {
                MemberExpression memberExpression => memberExpression.Member as PropertyInfo,
                UnaryExpression unaryExpression => (unaryExpression.Operand as MemberExpression)?.Member as PropertyInfo,
                _ => null,
            };
        }

        public static PropertyInfo[] GetInterfaceProperties<I>() => typeof(I).GetProperties();

        /// <summary>
        /// One PropertyInfo per selector, in the same order; no selectors gives an empty array.
        /// </summary>
        public static PropertyInfo[] GetProperties<T>(params Expression<Func<T, object>>[] selectors)
        {
            return selectors.Select(x => GetProperty<T>(x)).ToArray();
        }

        /// <summary>
        /// Resolves the property from the selector and also reads its current value from obj.
        /// </summary>
        public static (PropertyInfo property, KValue value) GetProperty<T, KValue>(this T obj, Expression<Func<T, KValue>> selector)
        {
            PropertyInfo info = GetProperty<T, KValue>(selector);
            return (info, (KValue)info.GetValue(obj));
        }

        public static PropertyInfo GetProperty<T>(Expression<Func<T, object>> selector) => GetProperty<T, object>(selector);

        public static (PropertyInfo? prop, TAttr? attr) GetPropWithOneAttr<T, TAttr>(Expression<Func<T, object>> selector) where TAttr : Attribute
        {
            var prop = GetProperty<T>(selector);
            var attr = prop.GetCustomAttribute<TAttr>();
            return (prop, attr);
        }

        /// <summary>
        /// The model attribute is the first ModelAttributes whose Field is not empty, or null.
        /// </summary>
        public static (PropertyInfo prop, CommonAttribute? attr, ModelAttributes? marr) GetPropWithAllAttrs<T>(Expression<Func<T, object>> selector)
        {
            var (prop, commonAttr) = GetPropWithOneAttr<T, CommonAttribute>(selector);
            var firstmodelAttr = prop.GetCustomAttributes<ModelAttributes>().FirstOrDefault(x => TextUtils.IsEmpty(x.Field) == false);
            return (prop, commonAttr, firstmodelAttr);
        }

        /// <summary>
        /// Returns the property name, its model field name and one description from its
        /// CommonAttribute; the last two are null when the attributes are absent.
        /// </summary>
        public static (string propname, string? fieldname, string? descr) GetPropertyLabels<T>(Expression<Func<T, object>> selector)
        {
            var (prop, commonAttr, marr) = GetPropWithAllAttrs<T>(selector);
            return (prop.Name, marr?.Field, commonAttr?.GetOneDescription());
        }

        /// <summary>
        /// Lists properties with their values, filtered by exact name, by a property type that can
        /// hold proptype, and by absence of excluded attributes. flags are OR'd onto public,
        /// non-public, instance and static lookup, so they can widen it but never narrow it. Keys
        /// are the CommonAttribute description when useDescription is set and one exists, else the
        /// property name; equal keys make ToDictionary throw ArgumentException.
        /// </summary>
        public static Dictionary<string, object> GetAllPropertiesInfo(this object obj, Type proptype = null, bool skipDefaultOrEmpty = false, string propname = null,
            BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static, Type[] exclude_attributes = null, bool useDescription = false, bool inherit = true)
        {
            var type = obj.GetType();
            return type.GetPropsWithOneAttr<CommonAttribute>(false, inherit, flags).Where(x => propname == null || x.Key.Name == propname).Where(x => proptype == null || x.Key.PropertyType.IsAssignableFrom(proptype))
                .Where(x => exclude_attributes == null || x.Key.GetCustomAttributesData().Select(a => a.AttributeType).Intersect(exclude_attributes).Any() == false)
                .Select(x => (name: (useDescription && x.Value != null) ? x.Value.GetOneDescription() : x.Key.Name, value: x.Key.GetValue(obj)))
                .Where(x => skipDefaultOrEmpty == false || x.value.IsDefaultOrEmpty() == false).ToDictionary(x => x.name, x => x.value);
        }

        /// <summary>
        /// Builds a nested dictionary of obj's properties, descending into values of type TVisit
        /// and into sequences of TVisit. By default properties marked with Newtonsoft's JsonIgnore
        /// are excluded. If obj is a sequence rather than a single TVisit, Build returns a list,
        /// the cast gives null, and an empty dictionary comes back.
        /// </summary>
        public static Dictionary<string, object> GetAllPropertiesInfoRecursive<TVisit>(this object obj, Type proptype = null, bool ignoredefaultvalues = false, string propname = null,
            BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static, Type[] exclude_attributes = null) where TVisit : class
        {
            if (exclude_attributes == null) exclude_attributes = new Type[] { typeof(Newtonsoft.Json.JsonIgnoreAttribute) };
            // Identity-based so that objects with overridden Equals are still tracked per instance
            // while walking the graph.
            var visited = new HashSet<object>(ReferenceEqualityComparer.Instance);

            var result = Build<TVisit>(obj, proptype, ignoredefaultvalues, propname, flags, exclude_attributes, visited) as Dictionary<string, object>;
            return result ?? new Dictionary<string, object>();
        }

        /// <summary>
        /// Compares by reference and hashes by object identity, ignoring any Equals or GetHashCode
        /// overrides.
        /// </summary>
        internal class ReferenceEqualityComparer : IEqualityComparer<object>
        {
            private ReferenceEqualityComparer() { }

            public static readonly ReferenceEqualityComparer Instance = new ReferenceEqualityComparer();

            public bool Equals(object x, object y)
            {
                return ReferenceEquals(x, y);
            }

            public int GetHashCode(object obj)
            {
                return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
            }
        }

        /// <summary>
        /// Recursive worker sharing one visited set across the whole walk. A TVisit instance
        /// becomes a dictionary of its filtered properties, a sequence of TVisit becomes a list of
        /// such dictionaries, and any other value, including non-TVisit objects and lists of other
        /// types, is returned as is. Example with TVisit Node: a Node whose Children is
        /// List&lt;Node&gt; gives a dictionary whose Children entry is a list of child
        /// dictionaries.
        /// </summary>
        private static object Build<TVisit>(
            object obj,
            Type proptype,
            bool ignoredefaultvalues,
            string propname,
            BindingFlags flags,
            Type[] exclude_attributes,
            HashSet<object> visited) where TVisit : class
        {
            if (obj != null && !obj.GetType().IsPrimitive && obj.GetType() != typeof(string))
            {
                // An object already visited, whether through a cycle or a second path to it, is
                // replaced by ToDefaultString instead of being expanded again.
                if (visited.Contains(obj))
                {
                    return obj.ToDefaultString();
                }
            }

            if (obj is IEnumerable<TVisit> enumerable)
            {
                var list = new List<Dictionary<string, object>>();
                foreach (var item in enumerable)
                {
                    // A null item makes Build return null, so the list then holds a null entry.
                    var childDict = Build<TVisit>(item, proptype, ignoredefaultvalues, propname, flags, exclude_attributes, visited) as Dictionary<string, object>;
                    list.Add(childDict);
                }
                return list;
            }
            else if (obj is TVisit)
            {
                // Marked before its properties are read, so a reference back to it further down is
                // caught.
                visited.Add(obj);

                var dict = new Dictionary<string, object>();
                var type = obj.GetType();
                // The same name, type and attribute filters apply at every depth, so a propname
                // filter also limits nested objects to properties of that name.
                foreach (var p in type.GetProperties(flags)
                    .Where(x => propname == null || x.Name == propname)
                    .Where(x => proptype == null || x.PropertyType.IsAssignableFrom(proptype))
                    .Where(x => exclude_attributes == null || x.GetCustomAttributesData()
                        .Select(a => a.AttributeType)
                        .Intersect(exclude_attributes)
                        .Any() == false))
                {

                    var value = p.GetValue(obj);
                    if (ignoredefaultvalues == true)
                    {
                        if (IsNullOrDefault(value)) continue;
                    }

                    dict[p.Name] = Build<TVisit>(value, proptype, ignoredefaultvalues, propname, flags, exclude_attributes, visited);
                }
                return dict;
            }
            else
            {
                // primitives etc.
                return obj;
            }
        }

        /// <summary>
        /// Typed variant: passes typeof(Ptype) as the property type filter and casts each value; a
        /// null value with a value-type Ptype makes the cast throw.
        /// </summary>
        public static Dictionary<string, Ptype> GetAllPropertiesInfo<Ptype>(this object obj, bool ignoredefaultvalues = false, string propname = null,
            BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static) => obj.GetAllPropertiesInfo(typeof(Ptype), ignoredefaultvalues, propname, flags)
                    .ToDictionary(x => x.Key, x => (Ptype)x.Value);

        public static Dictionary<PropertyInfo, TAttr[]> GetPropsWithAttr<T, TAttr>(bool only_with_attr, bool includeBaseProperties = true)
        {
            var targettype = typeof(T);
            return GetPropsWithAttr<TAttr>(targettype, only_with_attr, includeBaseProperties);
        }

        /// <summary>
        /// Maps property names to a CommonAttribute description, falling back to the property name
        /// when there is no attribute or it yields null.
        /// </summary>
        public static Dictionary<string, string> GetPropNamesWithOneDescription(this Type targettype, bool only_with_attr = false, bool includeBaseProperties = true, BindingFlags? flags = null)
            => targettype.GetPropNamesWithOneAttr<CommonAttribute>(only_with_attr, includeBaseProperties, flags)
               .ToDictionary(x => x.Key, x => x.Value?.GetOneDescription() ?? x.Key);

        public static Dictionary<string, TAttr> GetPropNamesWithOneAttr<TAttr>(this Type targettype, bool only_with_attr = false, bool includeBaseProperties = true, BindingFlags? flags = null)
            => targettype.GetPropsWithOneAttr<TAttr>(only_with_attr, includeBaseProperties, flags).ToDictionary(x => x.Key.Name, x => x.Value);
        
        /// <summary>
        /// Keeps only the first TAttr per property, or null when it has none.
        /// </summary>
        public static Dictionary<PropertyInfo, TAttr?> GetPropsWithOneAttr<TAttr>(this Type targettype, bool only_with_attr = false, bool includeBaseProperties = true, BindingFlags? flags = null) 
            => GetPropsWithAttr<TAttr>(targettype, only_with_attr, includeBaseProperties, 1, flags)
            .ToDictionary(x => x.Key, x => x.Value.FirstOrDefault());

        /// <summary>
        /// Returns up to maxAttributes attributes of type TAttr, all of them when maxAttributes is
        /// null, and an empty array when none exist.
        /// </summary>
        public static TAttr[] GetPropertyAttributes<TAttr>(this PropertyInfo propInfo, bool includeInheritedAttributes = true, int? maxAttributes = null)
        {
            var targetattr = typeof(TAttr);
            return propInfo.GetCustomAttributes(targetattr, includeInheritedAttributes)?.Cast<TAttr>().Take(maxAttributes ?? int.MaxValue).ToArray() ?? new TAttr[0];
        }

        /// <summary>
        /// Maps every property to its TAttr attributes; public, non-public, instance and static
        /// properties are always searched. DeclaredOnly excludes inherited properties, and
        /// bindingAttr is OR'd in, so it can only add flags. With only_with_attr, properties
        /// without the attribute are dropped; otherwise they map to empty arrays.
        /// </summary>
        public static Dictionary<PropertyInfo, TAttr[]> GetPropsWithAttr<TAttr>(this Type targettype, bool only_with_attr = false, bool includeBaseProperties = true, int? maxAttributes = null, BindingFlags? bindingAttr = null)
        {
            if (targettype == null) throw new ArgumentNullException("targettype");
            var findBindingFlags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
            if (includeBaseProperties == false)
            {
                findBindingFlags |= BindingFlags.DeclaredOnly;
            }
            if (bindingAttr.HasValue) findBindingFlags |= bindingAttr.Value;

            return targettype.GetProperties(findBindingFlags)
                .Select(prop => (prop, GetPropertyAttributes<TAttr>(prop)))
                .Where(x => only_with_attr == false || (x.Item2 != null && x.Item2.Any()))
                .ToDictionary(x => x.prop, x => x.Item2 ?? new TAttr[0]);
        }

        /// <summary>
        /// True when the property's declaring type is someType or derives from or implements it.
        /// Example: a property declared on a subclass of someType gives true, one declared on a
        /// base of someType gives false.
        /// </summary>
        public static bool IsDefinedIn(this PropertyInfo prop, Type someType)
        {
            var declaringtype = prop.DeclaringType;
            return declaringtype.IsAssignableTo(someType);
        }

        /// <summary>
        /// Only a property typed exactly List&lt;X&gt; qualifies, not arrays or IList, and X must
        /// be T or assignable to T. Example: List&lt;Derived&gt; with T = Base gives (true,
        /// typeof(Derived)); List&lt;string&gt; gives (false, null).
        /// </summary>
        public static (bool isList, Type itemType) IsListOf<T>(PropertyInfo p)
        {
            Type itemtype = default;
            var t = p.PropertyType;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && (itemtype = t.GetGenericArguments()[0]) is {} && (itemtype == typeof(T) || typeof(T).IsAssignableFrom(itemtype)))
                return (true, itemtype);
            return (false, null);
        }

        /// <summary>
        /// The selector must resolve to a property; a method call passes GetMemberInfo but fails
        /// this cast.
        /// </summary>
        private static PropertyInfo GetProperty<T, KValue>(Expression<Func<T, KValue>> selector)
        {
            Expression body = selector;
            if (body is LambdaExpression)
            {
                body = ((LambdaExpression)body).Body;
            }
            return (PropertyInfo)GetMemberInfo(body);
        }

        /// <summary>
        /// True only for Nullable&lt;X&gt; property types; reference types and plain value types
        /// give false.
        /// </summary>
        public static bool IsNullableValueType(this PropertyInfo pinfo)
        {
            Type type = pinfo.PropertyType;
            var isnullableValueType = Nullable.GetUnderlyingType(type) != null;
            return isnullableValueType;
        }

    }
}
