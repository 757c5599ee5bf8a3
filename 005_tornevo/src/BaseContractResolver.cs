/*
 * Gives JSON contract resolvers opt-in logging for chosen properties. A subclass registers names
 * through AddPropertyLogging. The Log overloads then write only while Logging is on and, where a
 * member or property name is given, only for a registered name.
 */
using System.Collections;
using System.Reflection;
using Newtonsoft.Json.Serialization;
using tornevo.Core.ORM;
using tornevo.Core.API.Utils.Serialization;
using static tornevo.Core.Configuration;
using tornevo.Core.ORM.Model.Logging;
using Newtonsoft.Json;

public abstract class BaseContractResolver : DefaultContractResolver
{
	public List<string> LogProperties { get; protected set; }
    protected BaseContractResolver()
    {
        LogProperties = new List<string>();
    }


	public bool Logging { get; protected set; } = false;
	public APIProviderEnum[]? AcceptAdditionalFlags {get; internal set;}

    protected void Log(string text)
    {
        if (Logging)
            APIContractResolverUtils.Log(text);
    }

    /// <summary>
    /// Members are matched by MemberInfo.Name alone, so a registered name applies to every member
    /// with that name, whatever type declares it.
    /// </summary>
    protected void Log(MemberInfo member, string text)
    {
        if (Logging && LogProperties.Contains(member.Name))
            APIContractResolverUtils.Log(member, text);
    }

    protected void Log(MemberInfo member, JsonProperty p)
    {
        if (Logging && LogProperties.Contains(member.Name))
            APIContractResolverUtils.Log(member, p);
    }

    protected void Log(string member, JsonProperty p)
    {
        if (Logging && LogProperties.Contains(member))
            APIContractResolverUtils.Log(member, p);
    }
    
    protected void Log(string member, string text){
    	if(Logging && LogProperties.Contains(member))
    		Configuration.ConsoleOut.LogInfo(text);
    }
    
    protected void Log(IList<JsonProperty> all){
		if(!Logging)
		    	return;
    		    
    	
    	// Keyed by JSON property name, and ToDictionary throws when two properties share a name,
    	// so then the call fails and nothing is logged.
    	Dictionary<string,JsonProperty> allDictf = all.ToDictionary(x=>x.PropertyName);
    	
    	foreach(var componentProperty in this.LogProperties)
    	{
    		if(allDictf.TryGetValue(componentProperty, out var newProp))
    		{
    			Log(componentProperty, newProp.ToJsonString());
    		}
    	}
    }
    
    /// <summary>
    /// Registering any name also switches Logging on, which enables the unfiltered Log(string)
    /// overload as well.
    /// </summary>
    protected void AddPropertyLogging(string propertyName)
    {
        Logging = true;
        if (!LogProperties.Contains(propertyName))
            LogProperties.Add(propertyName);
    }

}
