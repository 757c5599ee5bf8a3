/*
 * Base for external provider entries: it sets the Provider channel and caption and keeps a license
 * key plus public ECDSA keys per stage. Subclasses decide whether users may pick the provider.
 */
using System.Linq;
using tornevo.Core.API;
using tornevo.Core.API.External;
using tornevo.Core.API.Utils.Security;

namespace tornevo.Core.ORM.Model.myDATA;

public abstract class OtherProviderAttribute : ProviderAttribute
{
	public string LicenseKey { get; }

	public ECDSAKeyHandler[] PublicKeys { get; }

	public abstract bool EnabledForUsers { get; }

	public OtherProviderAttribute(MyDATAProviders provider, string optionitemname, string description, string name, string providerId, string url, string licenseKey, int priority = 0, params ECDSAKeyHandler[] publicKeys)
		: base(provider, optionitemname, description, name, providerId, url, priority)
	{
		TransmissionChannel = TransmissionChannelEnum.Provider;
		CommonTransmittionDescription = Resource1.MyDATA_Common_Service_Caption_Provider;
		LicenseKey = licenseKey;
		PublicKeys = publicKeys;
	}

	public ECDSAKeyHandler GetPublicKey(StageEnum stage)
	{
		// Returns the first key whose Stage matches, or null when none matches or the array is
		// null.
		return PublicKeys?.FirstOrDefault((ECDSAKeyHandler X) => X.Stage == stage);
	}
}
