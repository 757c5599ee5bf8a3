using System.Xml;
using DevLab.JmesPath;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.API.Utils.Serialization;

public static class JSonExtensions
{
	/// <summary>
    /// Performs a full JSON round-trip of any serializable object.
    /// </summary>
    /// <param name="obj">The object to serialize</param>
    /// <param name="withValidation">If true, tries deserializing it back and returns a warning if result differs</param>
    /// <returns>Result with JSON string and optional warnings</returns>
    public static Result<string> JsonDefaultSerialize<T>(this T obj, bool withValidation = false)
    {
        var result = new Result<string>();

        try
        {
            var json = obj.ToDefaultString(tojson: true);
            if (json != null)
            {
                result.Object = json;

                if (withValidation)
                {
                    var settings = new JsonSettings(new JsonSerializerSettings
                    {
                        //how to handle reference cycles
                        ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                        // How to handle duplicate references
                        PreserveReferencesHandling = PreserveReferencesHandling.Objects,

                        Formatting = Newtonsoft.Json.Formatting.Indented,
                    });
                    var back = JsonConvert.DeserializeObject<T>(json, settings.Get());
                    // Compares the text of a second serialization, so differences in property
                    // order or formatting also count as a mismatch.
                    if (back == null || back.ToDefaultString(tojson: true) is { } backJson && backJson != json)
                    {
                        result.AddWarning("Validation failed: deserialized object does not match original.");
                    }
                }
            }
            else
            {
                result.AddError("Object could not be serialized to JSON.");
            }
        }
        catch (Exception ex)
        {
            result.AddException("JSON serialization failed", ex);
            Log.Exc(ex);
        }

        return result;
    }

    public static JsonSettings GetSettingOther(this JsonSettings settings) => settings
		.WithFlags(APIProviderEnum.Other);

	/// <summary>
	/// Returns null when settings is null. Otherwise it merges the flags into the existing
	/// APIContractResolver or CompositeContractResolver, or installs a new APIContractResolver if
	/// neither is present.
	/// </summary>
	public static JsonSettings WithFlags(this JsonSettings settings, params APIProviderEnum[] flags)
	{
		if (settings == null) return null;

		BaseContractResolver resolver = null;

		if (settings?.Get().ContractResolver is APIContractResolver apiresolver)
			resolver = apiresolver;
		else if (settings?.Get().ContractResolver is CompositeContractResolver composite)
			resolver = composite;
		else resolver = new APIContractResolver();

		// Union keeps each flag only once, so calling this repeatedly with the same flags has no
		// extra effect.
		resolver.AcceptAdditionalFlags = (resolver.AcceptAdditionalFlags ?? new APIProviderEnum[] { })
			.Union(flags).ToArray();

		settings.Get().ContractResolver = resolver;
		return settings;
	}

	/// <summary>
	/// One shared JmesPath instance is used for every call to Transform.
	/// </summary>
	static JmesPath jmespath = new JmesPath();

	public static RenderInfo JSONApi(this object obj) => obj.JSONApi(null, null);

	public static RenderInfo JSONApi(this object obj, JsonSettings predefined = null) => obj.JSONApi(null, predefined);

	//To send JSON into a torneVo webui
	//renders the given object into a JSON formatted string,
	//either by beautifying (if its already a string)
	//or by serializing the object
	//using type information
	public static RenderInfo JSONApi(this object obj, Action<JsonSettings>? configureSettings = null, JsonSettings? predefined = null)
	{
		//Since we deal with a lot of JSON strings, this is the most common scenario, so we should optimize
		//if a string is given
		//Do not normalize minimized JSONs, in contrast with JSON_Obj
		if (obj is string str)
		{
			// A string is treated as JSON that has already been serialized; it is canonicalized
			// again, not serialized a second time.
			return new(
				content: str.CanonicalizeJsonText().Object,
				format: TextFormatEnum.Default,
				contenttype: ContentType.Response
			);
		}

		var settings = predefined ?? JsonUtils.GetSettingAll();
		if (obj != null && obj.JSON(configureSettings, settings) is { } json)
		{
			return new(
				content: json,
				format: TextFormatEnum.JSON,
				contenttype: ContentType.Response
			);
		}
		// Also returned when serialization produces null text.
		return null;
	}

	public static string JSON(this object obj, Action<JsonSettings>? configureSettings = null, JsonSettings? predefined = null)
	{
		var settings = predefined ??
					   JsonUtils.GetSettings(false, new JsonResolverSettings(false, false, true));

		configureSettings?.Invoke(settings);
		return obj.JSONCommon(true, settings);
	}

	public static string JSONCommon(this object input, bool canonicalize = true, JsonSettings? settings = null)
	{
		var json = JsonConvert.SerializeObject(input, settings?.Get());

		// An empty object result falls back to ToJsonString, for example with types whose contract
		// exposes no properties.
		if (json == "{}")
			json = input.ToJsonString(settings);

		if (canonicalize)
			json = json.CanonicalizeJsonText().Object;

		return json;
	}

    /// <summary>
    /// Converts an array of dictionaries into a list of objects of type T.
    /// </summary>
    /// <typeparam name="T">The target type to deserialize to (e.g., Actor, IFsMetaBase, Workflow)</typeparam>
    /// <param name="dicts">Array of dictionaries.</param>
    /// <returns>A result with the list of typed objects. Items that could not be deserialized are skipped.</returns>
    public static Result<List<T>>? DeserializeToList<T>(this Dict[] dicts)
    {
        if (dicts == null) return null;

        Result<List<T>> result = new();
        List<T> list = new List<T>();

        foreach (Dict item in dicts)
        {
            Result<T> r=JsonUtils.Deserialize<T>(item);
            result.Merge(r);
            if(r.Finished&&r.Object!=null)
                list.Add(r.Object);
        }
        result.Object = list;
        return result;
    }

    //Apply a jmes expression (simmilar to a query in SQL) to a given text (maybe a JSON)
    public static string Transform(this string text, string expression) =>
		jmespath.TransformAsync(text, expression).GetAwaiter().GetResult();
}
