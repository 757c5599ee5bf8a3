/*
 * Priority-20 provider entry with empty names that transmits through the EAFDS channel.
 */
using tornevo.Core.API;

namespace tornevo.Core.ORM.Model.myDATA;

public class SignBoxAttribute : ProviderAttribute
{
	public SignBoxAttribute()
		: base(MyDATAProviders.Provider_SignBox, "", "", "", null, null, 20)
	{
		TransmissionChannel = TransmissionChannelEnum.EAFDS;
	}
}
