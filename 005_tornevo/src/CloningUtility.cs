/*
 * Copies object graphs by reflection. Clone starts a fresh visited map and calls InternalCopy,
 * which shallow-copies an object with MemberwiseClone. When full is true, CopyFields and
 * RecursiveCopyBaseTypePublicFields then replace its public fields with recursively copied values.
 * Types marked DontClone and delegates become null, and primitive-like values are returned
 * unchanged. PropertiesToString separately renders readable public properties as an indented text
 * tree through one shared StringBuilder.
 */
using System.Collections;
using System.Collections.Concurrent;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using System.Text;

public static class CloningUtility
{
 
	/// <summary>
	/// A base type implementing either interface still has its own bases processed, but its own
	/// public fields are not deep-copied.
	/// </summary>
	private static readonly HashSet<Type> IgnorePrivateForInterfaces = new HashSet<Type>
	{
	    typeof(IDisposable),
	    typeof(IEnumerable)
	};

	private static readonly HashSet<Type> IgnoreTypes = new HashSet<Type>
	{
	    typeof(Attribute),
	    typeof(CompilerGeneratedAttribute) // Example: Ignoring compiler-generated attributes
	};

	/// <summary>
	/// Caches per runtime type whether DontClone is present, so the attribute lookup runs once per
	/// type.
	/// </summary>
	private static readonly Dictionary<Type, bool> TypesDontClone = new Dictionary<Type, bool>();
	private static readonly MethodInfo CloneMethod = typeof(object).GetMethod("MemberwiseClone",
	    BindingFlags.NonPublic | BindingFlags.Instance);
	private static bool EnableLog = true; // Change as needed


	// Helper to distinguish simple types
	private static bool IsSimpleType(Type type)
	{
	    return type.IsPrimitive || type.IsEnum || type.Equals(typeof(string)) ||
	           type.Equals(typeof(decimal)) || type.Equals(typeof(DateTime)) ||
	           type.Equals(typeof(DateTimeOffset)) || type.Equals(typeof(TimeSpan)) ||
	           type.Equals(typeof(Guid));
	}


	/// <summary>
	/// The clone already holds every field from MemberwiseClone, so this only overwrites the
	/// selected fields (public instance ones by default) with deep copies. Skipped fields keep the
	/// shallow copy's references.
	/// </summary>
	private static void CopyFields(object originalObject, IDictionary<Type, object> visited, object cloneObject, Type typeToReflect, bool full,
	    BindingFlags bindingFlags = BindingFlags.Public | BindingFlags.Instance, Func<FieldInfo, bool> filter = null)
	{
	    foreach (var fieldInfo in typeToReflect.GetFields(bindingFlags))
	    {
	        if (filter != null && !filter(fieldInfo))
	            continue;

	        var originalFieldValue = fieldInfo.GetValue(originalObject);
	        if (EnableLog) LogFieldInfo(fieldInfo);

	        // Handle ignored types
		    if (IgnoreTypes.Contains(fieldInfo.FieldType) || typeof(Attribute).IsAssignableFrom(fieldInfo.FieldType))
		    {
		        Console.WriteLine($"[LOG] Skipping cloning of field '{fieldInfo.Name}' of type '{fieldInfo.FieldType.FullName}'.");
		        // Attribute-typed fields are cleared in the clone rather than shared with the
		        // original.
		        fieldInfo.SetValue(cloneObject, null);
		        continue;
	    	}
	        var clonedFieldValue = InternalCopy(originalFieldValue, visited,full);
	        fieldInfo.SetValue(cloneObject, clonedFieldValue);
	    }
	}

	private static object InternalCopy(object originalObject, IDictionary<Type, object> visited, bool full)
	{
	    if (originalObject == null) return null;

	    var typeToReflect = originalObject.GetType();

	    // Handle types that shouldn't be cloned
	    if (!TypesDontClone.ContainsKey(typeToReflect))
	    	TypesDontClone.Add(typeToReflect, typeToReflect.GetCustomAttribute<DontClone>() != null);
	    // A DontClone type yields null wherever it occurs, including as the root passed to Clone.
	    if (TypesDontClone[typeToReflect])
	    {
	        Console.WriteLine("[LOG] Skipping cloning of type " + typeToReflect.FullName + " due to DontClone attribute.");
	        return null;
	    }

	    // Handle primitive types
	    if (IsPrimitive(typeToReflect)) return originalObject;

	    // Check if already visited
	    if (visited.ContainsKey(typeToReflect)) return visited[typeToReflect];

	    // Handle delegates
	    if (typeof(Delegate).IsAssignableFrom(typeToReflect)) return null;

	    // With full set to false this shallow copy is the whole result, except that non-primitive
	    // array elements are still copied below.
	    var cloneObject = CloneMethod.Invoke(originalObject, null);
	    Console.WriteLine("[LOG] Cloning instance of type " + typeToReflect.FullName + ".");

	    // Handle arrays
	    if (typeToReflect.IsArray)
	    {
	        var elementType = typeToReflect.GetElementType();
	        if (elementType != null && !IsPrimitive(elementType))
	        {
	            var clonedArray = (Array)cloneObject;
	            // Each element is read from the clone, which still references the original's
	            // element objects at this point, copied, and written back at the same indices.
	            clonedArray.ForEach((array, indices) =>
	            {
	                Console.WriteLine("[LOG] Cloning array element at indices [" + string.Join(",", indices) + "].");
	                array.SetValue(InternalCopy(clonedArray.GetValue(indices), visited,full), indices);
	            });
	        }
	    }

	    // Recorded before fields are copied, so nested recursion that reaches this type again gets
	    // this clone back and stops.
	    visited[typeToReflect] = cloneObject;
	    Console.WriteLine("[LOG] Added type " + typeToReflect.FullName + " to visited.");

	    // Copy public fields and base fields recursively
	    if (full)
	    {
	    	CopyFields(originalObject, visited, cloneObject, typeToReflect, full);
	    	RecursiveCopyBaseTypePublicFields(originalObject, visited, cloneObject, typeToReflect,full);
	    }

	    Console.WriteLine("[LOG] Finished cloning instance of type " + typeToReflect.FullName + ".");

	    return cloneObject;
	}

	/// <summary>
	/// Recurses to the topmost base first, so the most basic type's public fields are copied before
	/// those nearer the runtime type. Each base is entered once per visited map, and the walk stops
	/// once the map holds more than 30 entries.
	/// </summary>
	private static void RecursiveCopyBaseTypePublicFields(object originalObject, IDictionary<Type, object> visited, object cloneObject, Type typeToReflect,bool full)
	{
	    if (typeToReflect.BaseType != null)
	    {
	        var baseType = typeToReflect.BaseType;

	        // Handle ignored types
	        if (IgnoreTypes.Contains(baseType) || typeof(Attribute).IsAssignableFrom(baseType))
	        {
	            Console.WriteLine($"[LOG] Skipping base type {baseType.FullName} as it is in IgnoreTypes or derives from System.Attribute.");
	            return;
	        }

	        if (visited.ContainsKey(baseType))
	        {
	            Console.WriteLine($"[LOG] Base type {baseType.FullName} already processed. Skipping to prevent infinite recursion.");
	            return;
	        }

	        // Prevent deep recursion
	        if (visited.Count > 30)
	        {
	            Console.WriteLine($"[LOG] Maximum recursion depth reached. Aborting further processing.");
	            return;
	        }

	        visited[baseType] = cloneObject;

	        // Log base type being processed
	        Console.WriteLine($"[LOG] Processing base type: {baseType.FullName}");

	        // Recursively handle the base types of the base type
	        RecursiveCopyBaseTypePublicFields(originalObject, visited, cloneObject, baseType,full);

	        // Handle exit conditions
	        if (baseType.GetInterfaces().Intersect(IgnorePrivateForInterfaces).Any())
	        {
	            Console.WriteLine($"[LOG] Base type {baseType.FullName} implements an ignored interface. Exiting.");
	            return;
	        }

	        // Copy public fields from base type
	        CopyFields(originalObject, visited, cloneObject, baseType, full, BindingFlags.Public | BindingFlags.Instance,
	                   info => info.IsPublic);

	        Console.WriteLine($"[LOG] Copied public fields from {baseType.FullName} to clone.");
	    }
	}



	/// <summary>
	/// Resets the shared builder so each top-level call starts from an empty buffer.
	/// </summary>
	public static string PropertiesToString(this object obj, int indentLevel = 0)
	{
	    sb = new StringBuilder();
	    var visited = new HashSet<object>(new ReferenceEqualityComparer());
	    return PropertiesToString(obj, indentLevel, visited);
	}

	private static StringBuilder sb;

	/// <summary>
	/// Each call notes where its output starts in the shared builder, appends its lines, and cuts
	/// that segment out as its result. It then truncates the builder back to the start, so the
	/// caller appends the text exactly once. Example: a nested call starting at length 40 that
	/// writes 25 characters returns those 25 and leaves the length at 40.
	/// </summary>
	private static string PropertiesToString(object obj, int indentLevel, HashSet<object> visited)
	{
	    if (obj == null) return "null";

	    Type type = obj.GetType();

	    if (IgnoreTypes.Contains(type))
	        return $"<skipped type {type.Name}>";

	    // Only objects still on the current path count as circular, because each is removed on the
	    // way out, so one reached again along another branch is printed again.
	    if (visited.Contains(obj))
	        return $"<circular reference to {type.Name}>";

	    visited.Add(obj);
	    int start = sb.Length;

	    string indent = new string(' ', indentLevel * 2);

	    // Handle collections
	    if (obj is IEnumerable enumerable && !(obj is string))
	    {
	        sb.AppendLine($"{indent}{type.Name}:");
	        // Collections list their items by index, two indent levels deeper, and the collection
	        // object's own properties are not printed.
	        int i = 0;
	        foreach (var item in enumerable)
	        {
	            sb.AppendLine($"{indent}  [{i++}]:");
	            sb.Append(PropertiesToString(item, indentLevel + 2, visited));
	        }
	    }
	    else
	    {
	        // Handle object properties
	        var properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
	        foreach (var property in properties)
	        {
	            if (!property.CanRead) continue;

	            object value;
	            try
	            {
	                value = property.GetValue(obj, null);
	            }
	            catch
	            {
	                // Indexer properties also end up here, because they are read with no index
	                // arguments.
	                sb.AppendLine($"{indent}{property.Name}: <unavailable>");
	                continue;
	            }

	            // Recursion depends on the declared property type: a value declared as object that
	            // holds an int is expanded as a nested object and prints no lines, since int has
	            // no public instance properties.
	            if (value != null && !IsSimpleType(property.PropertyType) && !IgnoreTypes.Contains(property.PropertyType))
	            {
	                sb.AppendLine($"{indent}{property.Name}:");
	                sb.Append(PropertiesToString(value, indentLevel + 1, visited));
	            }
	            else
	            {
	                sb.AppendLine($"{indent}{property.Name}: {value?.ToString() ?? "null"}");
	            }
	        }
	    }

	    visited.Remove(obj);
	    string result = sb.ToString(start, sb.Length - start);
	    sb.Length = start;
	    return result;
	}

	private static void LogFieldInfo(FieldInfo fieldInfo)
	{
		Console.WriteLine("[LOG] Cloning field: " + fieldInfo.Name + " of type " + fieldInfo.FieldType.FullName);
	}

	private static bool IsPrimitive(Type type)
	{
		return type.IsPrimitive || type.IsEnum || type.Equals(typeof(string)) || type.Equals(typeof(decimal)) || type.Equals(typeof(DateTime)) || type.Equals(typeof(DateTimeOffset)) || type.Equals(typeof(TimeSpan)) || type.Equals(typeof(Guid));
	}


	/// <summary>
	/// Each call starts with an empty visited map, so nothing carries over between clones.
	/// </summary>
	public static T Clone<T>(T original, bool full = true)
	{
	    if (original == null) return default;

	    var visited = new Dictionary<Type, object>();
	    return (T)InternalCopy(original, visited,full);
	}

}
