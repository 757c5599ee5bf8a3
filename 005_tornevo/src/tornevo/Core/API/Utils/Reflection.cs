/*
 * Reflection helpers that find interfaces, attributes, properties, methods, assemblies and types
 * at run time. Attribute lookups resolve a member from a type, a method name, an enum value or a
 * lambda selector, then read the first matching attribute. Lambda selectors all pass through the
 * private GetMemberInfo, which strips boxing conversions and yields the property or method the
 * lambda touches. Assembly discovery runs in two steps: GetApplicationAssemblies picks assemblies
 * by simple name, then AllByAncestorType scans their loadable types for concrete ones assignable
 * to a given type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.ComponentModel;

namespace tornevo.Core.API.Utils
{
    public static class Reflection
    {
        /// <summary>
        /// Returns true if class type implements the specified interface.
        /// </summary>
        /// <typeparam name="Interface"></typeparam>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool ImplementsInterface<Interface>(this Type type)
            where Interface : class
        {
            // Only the listed interfaces are checked, so asking whether an interface type
            // implements itself gives false, since GetInterfaces returns its base interfaces and
            // not the type.
            return type.GetInterfaces().Contains(typeof(Interface));
        }

        /// <summary>
        /// Returns all the common interfaces between the types
        /// </summary>
        /// <param name="types"></param>
        /// <returns></returns>
        public static Type[] GetCommonInterfaces(Type[] types)
        {
            var commoninterfaces = new List<Type>();

            foreach (var firsttype in types)
            {
                foreach (var secondtype in types)
                {
                    if (firsttype != secondtype)
                    {
                        foreach (var firstinterface in firsttype.GetInterfaces())
                        {
                            foreach (var secondinterface in secondtype.GetInterfaces())
                            {
                                if (firstinterface == secondinterface)
                                {
                                    if (!commoninterfaces.Contains(firstinterface))
                                    {
                                        commoninterfaces.Add(firstinterface);
                                        // Stops scanning secondtype's interfaces once a new match
                                        // is stored; an interface list holds no duplicates, so
                                        // nothing more there can equal firstinterface.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return commoninterfaces.ToArray();
        }

        /// <summary>
        /// Return the first attribute of the specified type from all attributes
        /// exposed by a class
        /// </summary>
        /// <param name="classtype"></param>
        /// <returns></returns>
        public static TAttr GetClassAttribute<TAttr>(Type classtype) 
        {
            // Inherited attributes are ignored; when none is found, the cast of null gives null
            // for an attribute class.
            var attr = (TAttr)classtype.GetCustomAttributes(typeof(TAttr), false).FirstOrDefault();
            return attr;
        }

        /// <summary>
        /// Return all methods of the specified type that contains a given attribute type.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TAttr"></typeparam>
        /// <returns></returns>
        public static Dictionary<MethodInfo, TAttr[]> GetMethodsWithAttribute<T, TAttr>()
        {
            var targettype = typeof(T);
            var attributetype = typeof(TAttr);

            // Covers public and non-public, instance and static methods, and reads attributes with
            // inherit set, so attributes on overridden base methods count; methods with none are
            // dropped, leaving each key with at least one attribute.
            var methods = targettype.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                .Select(method => (method, attrs: method.GetCustomAttributes(attributetype, true)?.Cast<TAttr>())).Where(x => x.attrs != null && x.attrs.Any())
                .ToDictionary(x => x.method, x => x.attrs?.ToArray());

            return methods;
        }

        /// <summary>
        /// Returns the attribute found on the method of the specified type.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TAttr"></typeparam>
        /// <returns></returns>
        public static TAttr GetMethodAttribute<T, TAttr>(string methodname)
        {
            Type targettype = typeof(T);
            Type attributetype = typeof(TAttr);

            // Finds only a public method with this name; an overloaded name makes this lookup
            // throw, and an unknown name leaves method null so the next line throws.
            var method = targettype.GetMethod(methodname);
            var attributes = method.GetCustomAttributes(attributetype, false);

            return (TAttr)attributes.FirstOrDefault();
        }

        /// <summary>
        /// Retrieve the specified attribute from a type that is a member of an enum.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TAttr"></typeparam>
        /// <param name="item"></param>
        /// <returns></returns>
        public static TAttr GetMemberAttribute<T, TAttr>(T item)
        {
            Type t = typeof(T);
            // ToString gives the enum member's name, e.g. Global for OptionsScope.Global; a
            // combined or undefined value matches no member, so the array is empty and indexing it
            // throws.
            System.Reflection.MemberInfo[] memberInfo = t.GetMember(item.ToString());
            object[] attributes = memberInfo[0].GetCustomAttributes(typeof(TAttr), false);
            return (TAttr)attributes.FirstOrDefault();
        }

        /// <summary>
        /// Retrieve the description attribute from a type that is a member of an enum.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="item"></param>
        /// <returns></returns>
        public static string GetMemberDescription<T>(T item, bool translate = false)
        {
            var memberattr = GetMemberAttribute<T, System.ComponentModel.DescriptionAttribute>(item);
            // Throws when the member has no DescriptionAttribute, since memberattr is then null.
            string description = memberattr.Description;
            // The untranslated text goes through alneria.API.L.S only when translate is true.
            if (translate)
                description = alneria.API.L.S(description);
            return description;
        }

        public static string GetMemberShortDescription<T>(T item, bool translate = false)
        {
            // Same flow as GetMemberDescription, but reads tlk.ShortDescriptionAttribute.
            var memberattr = GetMemberAttribute<T, tlk.ShortDescriptionAttribute>(item);
            string description = memberattr.ShortDescription;
            if (translate)
                description = alneria.API.L.S(description);
            return description;
        }

        /// <summary>
        /// Get the attribute of the specified property.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TAttr"></typeparam>
        /// <param name="prop_selector"></param>
        /// <returns></returns>
        public static TAttr GetPropertyAttribute<T, TAttr>(this Expression<Func<T, object>> prop_selector)
            where TAttr : Attribute
        {
            var pi = GetProperty<T>(prop_selector);
            // GetCustomAttribute returns null when the property has no TAttr.
            TAttr attr = pi.GetCustomAttribute<TAttr>();
            return attr;
        }

        /// <summary>
        /// Returns the property info and value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="KValue"></typeparam>
        /// <param name="obj"></param>
        /// <param name="selector"></param>
        /// <returns></returns>

        public static (PropertyInfo, KValue) GetProperty<T, KValue>(this T obj, Expression<Func<T, KValue>> selector)
        {
            var pi = GetProperty(selector);

            // The value is read from obj through reflection and cast to KValue.
            return (pi, (KValue)pi.GetValue(obj));
        }

        public static PropertyInfo[] GetProperties<T>(params Expression<Func<T, object>>[] selectors)
        {
            // Each selector is resolved on its own, and the result keeps their order.
            return selectors.Select(x => GetProperty(x)).ToArray();
        }

        public static PropertyInfo GetProperty<T>(Expression<Func<T, object>> selector)
        {
            // Routes the object-typed selector to the private generic overload; a value-type
            // property arrives wrapped in a Convert node, which GetMemberInfo strips.
            return GetProperty<T, object>(selector);
        }

        /// <summary>
        /// Returns the property info for the given selector.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="selector"></param>
        /// <returns></returns>
        static PropertyInfo GetProperty<T, KValue>(Expression<Func<T, KValue>> selector)
        {
            Expression body = selector;
            if (body is LambdaExpression)
            {
                // Takes the lambda body, e.g. x.Name from x => x.Name.
                body = ((LambdaExpression)body).Body;
            }

            // A body that is a method call yields a MethodInfo and fails this cast.
            return (PropertyInfo)GetMemberInfo(body);
        }

        public static MethodInfo GetMethod<T, Args>(this T obj, Expression<Func<T, Args>> selector)
        {
            Expression body = selector;
            if (body is LambdaExpression)
            {
                body = ((LambdaExpression)body).Body;
            }

            // Only a call body such as x => x.Save() yields a MethodInfo; a property selector
            // fails this cast.
            return (MethodInfo)GetMemberInfo(body);
        }

        static MemberInfo GetMemberInfo(Expression body)
        {
            // Recurses through Convert nodes, so x => (object)x.Age reaches x.Age.
            switch (body.NodeType)
            {
                case ExpressionType.MemberAccess:
                    // Field access is also a MemberAccess node and fails this cast.
                    return (PropertyInfo)((MemberExpression)body).Member;
                case ExpressionType.Convert:
                    if (body is UnaryExpression)
                        return GetMemberInfo(((UnaryExpression)body).Operand);
                    throw new InvalidOperationException();
                case ExpressionType.Call:
                    return ((MethodCallExpression)body).Method;
                default:
                    throw new InvalidOperationException();
            }
        }

        public static Assembly[] GetApplicationAssemblies(params string[] assemblynames)
        {
            // A null array gives an empty result rather than an exception.
            if (assemblynames is null) return new Assembly[]{ };
            
            var appassemblies = new List<Assembly>();
            // Both snapshots are taken once, before the loop.
            var loadedassemblies = AppDomain.CurrentDomain.GetAssemblies().ToArray();
            var referencedassemblies = loadedassemblies.SelectMany(x => x.GetReferencedAssemblies()).ToArray();

            foreach (var asmname in assemblynames)
            {
                // Compares the simple name, the text before the first comma of FullName, e.g.
                // System.Data from "System.Data, Version=..., Culture=...", so version and culture
                // are ignored.
                var appassembly = loadedassemblies.FirstOrDefault(x => x.FullName.Split([','])
                    .FirstOrDefault() == asmname);
                if (appassembly != null)
                {
                    appassemblies.Add(appassembly);
                    continue;
                }

                // Fallback for an assembly that a loaded one references but that is not loaded
                // yet; names that match neither list are skipped, so the result can be shorter
                // than the input.
                var asm = referencedassemblies.FirstOrDefault(x => x.FullName.Split([','])
                    .FirstOrDefault() == asmname);
                if (asm != null)
                {
                    var appasm = Assembly.Load(asm);
                    appassemblies.Add(appasm);
                }
            }

            return appassemblies.ToArray();
        }

        public static IEnumerable<Type> GetLoadableTypes(this Assembly assembly)
        {
            if (assembly == null) 
                throw new ArgumentNullException("assembly");
            
            IEnumerable<Type> t;

            try
            {
                t = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                Log.Exc(e);
                // On a partial load failure, the exception is logged and the types that did load
                // are returned, with the null slots of failed types removed.
                t = e.Types.Where(t => t != null);
            }

            return t;
        }

        /// <summary>
        /// Retrieves all the defined types in the assembly that are subclassed from the specified type.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="appassemblies"></param>
        /// <returns></returns>
        public static Type[] AllByAncestorType<T>(Assembly[] appassemblies)
        {
            Type[] t = null;

            try
            {
                // Keeps concrete types assignable to T: T itself when it is concrete, subclasses,
                // and implementers when T is an interface; abstract classes and interfaces are
                // excluded.
                t = appassemblies
                    .SelectMany(x => GetLoadableTypes(x))
                    .Where(p => typeof(T).IsAssignableFrom(p) && !p.IsAbstract)
                    .ToArray();

                Log.WriteLinesDebug(t.Select(x => x.FullName));

            }
            catch (Exception e)
            {
                Log.Exc(e);
                // Rethrows after logging, keeping the original stack.
                throw;
            }
            return t;
        }

        public static string ProductVersionFromAssemblyVersion(Version version = null)
        {
            if (version == null)
                version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            return string.Join(".", new string[] { version.Major.ToString(), string.Format("{0:00}", version.Minor), string.Format("{0:00}", version.Build) });
        }

        public static bool HasMethod(this Type type, string methodName)
        {
            // Looks at public methods only; an overloaded name makes GetMethod throw instead of
            // returning true.
            return type.GetMethod(methodName) != null;
        }

        public static bool HasMethod(this object obj, string methodName)
        {
            // Checks the runtime type of obj, not its declared type.
            Type type = obj.GetType();
            return HasMethod(type, methodName);
        }
    }
}
