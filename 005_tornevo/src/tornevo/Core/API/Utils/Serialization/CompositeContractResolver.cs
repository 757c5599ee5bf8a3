/*
 * Chains several contract resolvers. When Json.NET asks for a type's contract, each registered
 * resolver is tried in order, and the first non-null contract wins and has its properties logged.
 * If no resolver answers, the inherited resolver builds the contract. The chain is printed once,
 * at construction.
 */
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace tornevo.Core.API.Utils.Serialization;

public class CompositeContractResolver : BaseContractResolver
{
	private readonly IList<IContractResolver> _resolvers;

	public CompositeContractResolver(params IContractResolver[] resolvers)
	{
		// Copied into a List so that Add can extend the chain later; resolvers added after
		// construction are not in the printed chain.
		_resolvers = resolvers.ToList();

		NamingStrategy = new DefaultNamingStrategy();
		Log("Contract resolver chain:");
		foreach (var resolver in _resolvers)
		{
			Log("- " + resolver.GetType().Name);
		}
	}

	public void Add(IContractResolver resolver)
	{
		_resolvers.Add(resolver);
	}

	/// <summary>
	/// Returns a fresh copy, so callers cannot change the chain through it.
	/// </summary>
	public IReadOnlyList<IContractResolver> Resolvers => _resolvers.ToList();

	protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
	{
		return base.CreateProperty(member, memberSerialization);
	}

	protected override List<MemberInfo> GetSerializableMembers(Type objectType)
	{
		var members = base.GetSerializableMembers(objectType);

		return members;
	}

	protected override JsonContract CreateContract(Type objectType)
	{
		Log($"\nResolving contract for {objectType.Name}");

		foreach (var resolver in _resolvers)
		{
			Log($"Trying resolver: {resolver.GetType().Name}");
			var contract = resolver.ResolveContract(objectType);
			if (contract != null)
			{
				if (contract is JsonObjectContract objContract)
				{
					Log($"\nFinal property states for {objectType.Name}:");
					foreach (var prop in objContract.Properties)
					{
						Log(prop.PropertyName, "\nProperty in CreateContract() : " + prop.PropertyName);
						Log(prop.PropertyName, prop);
					}
				}

				return contract;
			}
		}

		Log("No resolver handled it, using base resolver");
		return base.CreateContract(objectType);
	}
}
