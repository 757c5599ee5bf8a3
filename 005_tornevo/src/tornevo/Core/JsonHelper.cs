/*
 * Turns JSON text into plain nested objects. ToObject walks a parsed token tree recursively,
 * mapping objects to Dict, arrays to List<object> and integers to int or long.
 * DeserializeRecursive parses the text through ToObject and casts the outcome to the requested
 * type. ConvertJObjectToAnonymous is a separate path over an existing JObject that recurses only
 * into nested objects and into arrays made wholly of objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace tornevo.Core;

public static class JsonHelper
{
	/// <summary>
	/// Throws if obj is not a List&lt;object&gt;, and also if any non-null element is not a Dict.
	/// </summary>
	public static List<Dict> AsDictList( this object obj) => (obj as List<object>).Cast<Dict>().ToList();

	public static Dict AsDict( this object obj) => obj as Dict;
	public static T DeserializeRecursive<T>(string json) where T : class
	{
		if (string.IsNullOrWhiteSpace(json))
			return null;

		var token = Newtonsoft.Json.Linq.JToken.Parse(json);
		object result = ToObject(token);

		if (result is T typedResult)
			return typedResult;

		if (result is List<object> list)
		{
			// A top-level array is returned as-is for a collection type; otherwise its first
			// element is returned. For example, "[{\"a\":1}]" read as Dict gives that one object,
			// and an empty array gives null.
			return typeof(T).IsAssignableTo(typeof(IEnumerable))? result as T: list.FirstOrDefault() as T;
		}

		return result as T;
	}


	public static object DeserializeRecursive(string json)
	{
		return DeserializeRecursive<object>(json);
	}

	public static Dict ConvertJObjectToAnonymous(this Newtonsoft.Json.Linq.JObject jObject)
	{
		var dictionary = jObject.ToObject<Dict>();
		var anonymousObject = new Dict();

		foreach (var kvp in dictionary)
		{
			if (kvp.Value is Newtonsoft.Json.Linq.JObject nestedJObject)
			{
				anonymousObject[kvp.Key] = ConvertJObjectToAnonymous(nestedJObject);
			}
			else if (kvp.Value is Newtonsoft.Json.Linq.JArray nestedArray &&
			         nestedArray.All(item => item is Newtonsoft.Json.Linq.JObject))
			{
				anonymousObject[kvp.Key] = nestedArray.Select(item => ConvertJObjectToAnonymous((Newtonsoft.Json.Linq.JObject)item)).ToArray();
			}
			else
			{
				anonymousObject[kvp.Key] = kvp.Value;
			}
		}

		return anonymousObject;
	}

	public static object ToObject(this Newtonsoft.Json.Linq.JToken token)
    {
        switch (token.Type)
        {
            case Newtonsoft.Json.Linq.JTokenType.Object:
                return new Dict(token.Children<Newtonsoft.Json.Linq.JProperty>()
                                           .ToDictionary(prop => prop.Name, prop => ToObject(prop.Value)));
            case Newtonsoft.Json.Linq.JTokenType.Array:
                return token.Select(ToObject).ToList();
        }
        var value = (Newtonsoft.Json.Linq.JValue) token;
        if (value.Type == Newtonsoft.Json.Linq.JTokenType.Integer)
        {
            if (value.Value is long)
            {
                var longValue = value.ToObject<long>();
                // For example, 42 comes back as an int and 3000000000 as a long.
                if (longValue <= Int32.MaxValue)
                {
                    var intValue = Convert.ToInt32(longValue);
                    return intValue;
                }
                return longValue;
            }
            return value.ToObject<int>();
        }
        // Strings, floats, booleans and JSON null return their raw underlying value.
        return value.Value;
    }
}
