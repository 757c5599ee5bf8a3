/*
 * Central JSON helpers built on Json.NET and the JsonSettings wrapper. They build serializer
 * settings and round-trip objects through the API contract resolver to keep only resolver-approved
 * members. They also read item lists from NDJSON or array text or files, and deserialize single
 * objects after cleaning the text. Further helpers compare two objects by their JSON, append or
 * write lists and items to files, and flatten a JSON object's top level into strings. Most methods
 * report failures in a Result; the string list reader and OnlyApiReady2 let Json.NET exceptions
 * propagate.
 */
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;
using Formatting = Newtonsoft.Json.Formatting;

namespace tornevo.Core.API.Utils.Serialization;

public class JsonUtils
{
	public static string SensitiveReplacement = "REDACTED";

	/// <summary>
	/// Helper method to get a complete set of serialization settings for various API requirements  
	/// </summary>
	public static JsonSettings
		GetSettingAll(bool enableMaskForSensitive = false,
			bool ignoreResolver = false,
			bool allownulls = false, //legacy: This is expressed by the UpdateRequirement now
			bool keepNullsWhenSerializing = false, //To make the difference between "prop = null" and the prop not existing in the sent json string
			IContractResolver[] jsonConverters = null,
			PreserveReferencesHandling preserveReferencesHandling = PreserveReferencesHandling.None,
			NullValueHandling nullValueHandling = NullValueHandling.Ignore)
		=> GetSettings(enableMaskForSensitive, new JsonResolverSettings(true, true, ignoreResolver,
				allowNulls: allownulls, keepNullsWhenSerializing: keepNullsWhenSerializing,
				jsonConverters: jsonConverters), preserveReferencesHandling, nullValueHandling)
			.GetSettingOther();

    //To generate some settings to be used within a Deserialization method
    public static JsonSettings GetSettings(bool enableMaskForSensitive = false, JsonResolverSettings? settings = null,
        PreserveReferencesHandling preserveReferencesHandling = PreserveReferencesHandling.None,
        NullValueHandling nullValueHandling = NullValueHandling.Ignore,
        Type? attribute = null,
        DecideFieldSource? fieldSource = null,
		MessageVisibility? visibility=null,
        Func<PropertyInfoExt, bool, Required>? customRequiredHandling = null)=>
        JsonResolverSettings.GetSettingsBase(enableMaskForSensitive, settings, preserveReferencesHandling, nullValueHandling, attribute, fieldSource, visibility, customRequiredHandling);

    /// <summary>
    /// Shortcut that keeps codes and read-only properties and also accepts members flagged with
    /// APIProviderEnum.Other.
    /// </summary>
    public static object ForApiWithOther(object Object) => OnlyApiReady2(Object, true, true, true, ma_cond: null, acceptAdditionalFlags: new[] { APIProviderEnum.Other });

    public static object OnlyApiReady2(object Object,
		bool allow_not_api_ready_classes = true,
		bool include_codes = false,
		bool include_readonly = false,
		Func<ModelAttributes, bool> ma_cond = null,
		APIProviderEnum[] acceptAdditionalFlags = null,
		bool keepNullsWhenSerializing = false
		)
	{
		var settings = JsonUtils.GetSettings(
				enableMaskForSensitive: false,
				settings: new JsonResolverSettings(
					includeCodes: include_codes,
					includeReadonly: include_readonly,
					includeNotApiReadyObjects: false,
					keepNullsWhenSerializing: keepNullsWhenSerializing,
					acceptAdditionalFlags: acceptAdditionalFlags)
				);

		// Serializes through the configured resolver, then parses the text back into an untyped
		// tree (a JObject for objects). The result therefore holds only the members the resolver
		// let through and no longer refers to the source object.
		var json = JsonConvert.SerializeObject(Object, settings?.Get());
		var result = JsonConvert.DeserializeObject<object>(json);

		return result;
	}

	/// <summary>
	/// Lowercases only the first character, so "Name" gives "name"; an empty name makes Substring
	/// throw, because it needs at least one character.
	/// </summary>
	private static string LowerCaseFirstChar(string name)
	{
		return name.Substring(0, 1).ToLower() + name.Substring(1);
	}

    //v2: To support a file with actually a list of objects, in newline-delimited JSON (NDJSON)
    // each object encoded separately on a line
    public static Result<IEnumerable<T>>? DeserializeToList<T>(FileInfo file, bool is_ndjson = false, JsonSettings? settings = null)
    {
        Result<IEnumerable<T>> r = new();
        String filepath = file.FullName;

        // Stops early, with the error in the Result, if the file is missing; otherwise it reads
        // the whole file and hands the text to the string overload. That overload is an iterator,
        // so its parsing runs only when the returned sequence is enumerated.
        if (!r.Check(FileSystem.CheckIfExists(filepath))) return r;

        var contents = File.ReadAllText(filepath);
        r.ExecuteMerge(() => JsonUtils.DeserializeToList<T>(contents, is_ndjson, settings));

        return r;
    }

    // a non-blocking version
    public static async Task<IEnumerable<T>> DeserializeToListAsync<T>(string json, bool is_ndjson = false, JsonSettings? settings = null)
    {
        return await Task.Run(()=>DeserializeToList<T>(json, is_ndjson, settings));
    }

	// v1: To support NDJSON with every object written as a json document onto its own line
	// Problem: If an entire serialized json array (each with its own line) should be forwarded
	// it should be parsed to extract the actual array, and forwarded onto the remaining pipeline
	// without this the actual array would simply appear as "Some items"
	public static IEnumerable<T> DeserializeToList<T>(string json, bool is_ndjson = false, JsonSettings? settings = null)
	{
		// Falls back to a new JsonSettings instance, not GetSettings().
		settings = settings ?? new JsonSettings();
		if (is_ndjson)
		{
			// In NDJSON mode each nonblank line is a separate document: "{"id":1}\n\n{"id":2}"
			// yields two items and skips the blank line. A malformed line throws at that point of
			// enumeration, after the earlier items were already yielded.
			var lines = json.SplitLines();

			foreach (var line in lines)
			{
				if (string.IsNullOrWhiteSpace(line))
				{
					continue;
				}

				var item = JsonConvert.DeserializeObject<T>(line, settings?.Get());
				yield return item;
			}
		}
		else
		{
			// Otherwise the whole text must be one JSON array; a text of just null deserializes to
			// null and yields no items.
			var items = JsonConvert
				.DeserializeObject<List<T>>(json, settings?.Get());

			if (items != null)
			{
				foreach (var item in items)
					yield return item;
			}
		}
	}

	public static Result<T> Deserialize<T>(string json, JsonSettings? settings = null) 
		=> Deserialize<Result<T>, T>(json, settings);


	public static TResult Deserialize<TResult, T>(string json, JsonSettings? settings=null) where TResult : Result<T>, new()
	{
		var r = new TResult(); 


		// The text is cleaned first by UnescapeString, then EnsureValidJson, whose messages are
		// merged into the result. Json.NET runs only if that cleanup finishes, using GetSettings()
		// defaults when no settings are given.
		string jsonUnesc = json.UnescapeString();
		var cjsonResult = jsonUnesc.EnsureValidJson(false);
		r.Merge(cjsonResult);

		if (cjsonResult.Finished)
		{
			settings = settings ?? GetSettings();
			
			try
			{
				string? canonicalizedJson = cjsonResult.Object;
				T? entry = JsonConvert.DeserializeObject<T>(canonicalizedJson, settings?.Get());
				r.Object = entry;
			}
			catch (Exception ex)
			{
				// Deserialization errors are stored in the result and logged, so the caller sees
				// Object left at its default.
				r.AddException(ex);
				Log.Exc(ex);
			}


		}
		else
		{
			// On failed cleanup the errors are only printed here; the result already carries them
			// from the merge.
			Console.WriteLine($"Error cleaning JSON: {cjsonResult.ErrorsToString}");
		}

		return r;
	}

	public static Result<T> Deserialize<T>(Dict dict)
	{
		var result = new Result<T>();
		try
		{
			// Round-trips the dictionary through JSON text; the deserialize step passes no
			// settings, so the API resolver is not involved.
			var json = dict.JSON();
			var entry = JsonConvert.DeserializeObject<T>(json);
			result.Object = entry;
		}
		catch (Exception ex)
		{
			result.AddException(ex);
		}

		return result;
	}

	public static ResultPair<string, string> CompareAsJson(object obj1, object obj2)
	{
		var result = new ResultPair<string, string>();

		try
		{
			result.Object = obj1.JSON();
			var second = obj2.JSON();

			// Object2 stays unset when both texts match, so a null Object2 means equal. Both sides
			// go through JSON(), which canonicalizes, so the canonical forms are compared.
			if (result.Object != second) result.Object2 = second;
		}
		catch (Exception ex)
		{
			result.AddException(ex);
		}

		return result;
	}

	public static async Task<Result> AppendNDJSonItem<T>(string filename, T item, bool? canonicalize=false)
	{
		var result = new Result();

		try
		{
			// A null canonicalize counts as false. Each call appends one record followed by
			// CommonAPI.NEWLINE, and I/O errors are returned in the result.
			var jsonItem = item.JSONCommon(canonicalize: canonicalize ?? false);

			await File.AppendAllTextAsync(
				filename,
				jsonItem + CommonAPI.NEWLINE
			);

		}
		catch (Exception ex)
		{
			result.AddException("Error appending item to log file", ex);
		}

		return result;
	}

	public static async Task<Result> AppendNDJSonList<T>(string filename, List<T> list, bool? canonicalize=false)
	{
		var result = new Result();


		try
		{
			// The whole list becomes a single JSON array record, not one line per element.
			var jsonList = list.JSONCommon(canonicalize: canonicalize ?? false);
			await File.AppendAllTextAsync(
				filename,
				jsonList + CommonAPI.NEWLINE
			);

		}
		catch (Exception ex)
		{
			result.AddException("Error appending item list to log file", ex);
		}

		return result;
	}

	public static async Task<Result> WriteJsonList<T>(string filename, List<T> list, bool? canonicalize=false)
	{
		var result = new Result();

		try
		{
			var jsonList = list.JSONCommon(canonicalize: canonicalize ?? false);

			// Replaces any existing file content, unlike the two append methods.
			await File.WriteAllTextAsync(
				filename,
				jsonList + CommonAPI.NEWLINE
			);
		}
		catch (Exception ex)
		{
			result.AddException("Error writing item list to log file", ex);
		}

		return result;
	}

	public static JsonSerializerSettings? GetSettings<TAttribute>(Formatting? formatting = null)
		where TAttribute : Attribute
	{
		// Indented unless a formatting is given; the resolver is parameterized by TAttribute.
		return new JsonSerializerSettings
		{
			Formatting = formatting ?? Formatting.Indented,
			ContractResolver = new PropertyAttributeResolver<TAttribute>()
		};
	}

	public static Result<Dictionary<string, string>> GetTopLevelProperties(string json)
	{
		var result = new Result<Dictionary<string, string>>();

		// JObject.Parse throws on text that is not a JSON object, such as an array; the exception
		// is stored in the result.
		try
		{
			var dict = new Dictionary<string, string>();

			//convert the returned json string into a dictionary with its keys and values
			//to send the parameters to the Post-Processing Code-Provider
			var entries = JObject.Parse(json);

			foreach (var prop in entries.Properties())
			{
				// Safely extract string value from JSON property
				string val = prop.Value.Type switch
				{
					JTokenType.String => prop.Value.Value<string>() ?? "",
					JTokenType.Integer => prop.Value.ToString(),
					JTokenType.Float => prop.Value.ToString(),
					JTokenType.Boolean => prop.Value.ToString().ToLower(),
					JTokenType.Null => "",
					_ => prop.Value.ToString(Formatting.None)
				};

				// Indexer assignment means a repeated name keeps the last value.
				dict[prop.Name] = val;
			}
			result.Object = dict;
		}
		catch (Exception exception)
		{
			result.AddException(exception);
		}

		return result;
	}
}
