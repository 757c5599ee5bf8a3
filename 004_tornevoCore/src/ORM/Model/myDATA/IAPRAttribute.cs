/*
 * Describes the direct IAPR transmission route as a provider entry with priority 10, the IAPR
 * channel, and the registered owner's AFM for testing.
 */
using tornevo.Core.API;
using tornevo.Core.Registration;

namespace tornevo.Core.ORM.Model.myDATA;

public class IAPRAttribute : ProviderAttribute
{
	public IAPRAttribute()
		: base(MyDATAProviders.Provider_IAPR, "app.mydata", "ERP myDATA", "ERP myDATA", null, null, 10)
	{
		TransmissionChannel = TransmissionChannelEnum.IAPR;
		CommonTransmittionDescription = Resource1.MyDATA_Common_Service_Caption_MyDATA;
		OwnerAFM_Testing = UserRegInfo.OwnerAFM;
	}
}
