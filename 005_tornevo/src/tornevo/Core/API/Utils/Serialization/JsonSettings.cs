using Newtonsoft.Json;

namespace tornevo.Core.API.Utils.Serialization;

/// <summary>
/// A pair of serializer settings: the normal ones and, when masking of sensitive data is on, a
/// second set that masks it. Get() hands out the masked set while UseForSensitive is set.
/// </summary>
public class JsonSettings
{
	private readonly JsonSerializerSettings settings;
	private readonly JsonSerializerSettings settingsSensitive;

	public JsonSettings() : this(null, null)
	{
	}

	public JsonSettings(JsonSerializerSettings settings, JsonSerializerSettings settingsSensitive = null)
	{
		this.settings = settings ?? new JsonSerializerSettings();
		this.settingsSensitive = settingsSensitive;
	}

	/// <summary>
	/// Set while serializing a copy that is safe to log (sensitive values masked).
	/// </summary>
	public bool UseForSensitive { get; set; }

	/// <summary>
	/// The settings without masking.
	/// </summary>
	public JsonSerializerSettings Normal => settings;

	public JsonSerializerSettings Get() => UseForSensitive && settingsSensitive != null ? settingsSensitive : settings;
}
