/*
 * Service provider entry with empty names, no id or URL, and priority 0.
 */
namespace tornevo.Core.ORM.Model.myDATA;

public class ServiceProviderAttribute : ProviderAttribute
{
	public ServiceProviderAttribute()
		: base(MyDATAProviders.Provider_Service, "", "", "", null, null, 0)
	{
	}
}
