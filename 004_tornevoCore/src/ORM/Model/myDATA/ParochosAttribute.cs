/*
 * Entry for one external invoicing provider at priority 40, passing one public key for testing and
 * one for production to the base, where GetPublicKey picks the key by stage.
 */
using tornevo.Core.API.External;
using tornevo.Core.API.Utils.Security;

namespace tornevo.Core.ORM.Model.myDATA;

public class ParochosAttribute : OtherProviderAttribute
{
	private const string publicKeyTesting = "MFkwEwYHKoZIzj0CAQYIKoZIzj0DAQcDQgAEKJ6LUIXQ335/OfUBP2Bj5AaAPKtBvmpeF2MJYGc2Vs34cjpI49/KpcggcjJ1lWPnfV/DLShNUa9yUFHLjSwm/g==";

	private const string publicKeyProduction = "MFkwEwYHKoZIzj0CAQYIKoZIzj0DAQcDQgAEtqto9tAOJwfz5u/fZHFDx9fSIILi9AiuLvn72m69fSrRsWd0fGKxwbg/mzu+KV0yYG2NkiktB7Oin7ulvH816g==";

	/// <summary>
	/// Always true here, unlike subclasses that override it to false.
	/// </summary>
	public override bool EnabledForUsers => true;

	public ParochosAttribute()
		: base(MyDATAProviders.Provider_ParochosGR, "app.mydataprovider.parochos", "Πάροχος Λύσεων Πληροφορικής Α.Ε.", "Parochos.gr", "019", "https://parochos.gr/", "119", 40, new ECDSAKeyHandler(tornevo.Core.API.StageEnum.Testing, "MFkwEwYHKoZIzj0CAQYIKoZIzj0DAQcDQgAEKJ6LUIXQ335/OfUBP2Bj5AaAPKtBvmpeF2MJYGc2Vs34cjpI49/KpcggcjJ1lWPnfV/DLShNUa9yUFHLjSwm/g=="), new ECDSAKeyHandler(tornevo.Core.API.StageEnum.Production, "MFkwEwYHKoZIzj0CAQYIKoZIzj0DAQcDQgAEtqto9tAOJwfz5u/fZHFDx9fSIILi9AiuLvn72m69fSrRsWd0fGKxwbg/mzu+KV0yYG2NkiktB7Oin7ulvH816g=="))
	{
		// No disabling reason is set, B2G and POS processing are both on; the entry at priority
		// 100 leaves B2G off.
		base.Enabled = ProviderReasonEnum.None;
		base.B2GEnabled = true;
		base.ProviderAADE = ProvidersInvoicingEnum.ParohosLyseonPliroforikisAE;
		base.EnablePOSProcessing = true;
		// Testing uses this fixed owner AFM instead of the registered owner's AFM used by the IAPR
		// entry.
		base.OwnerAFM_Testing = "000000050";
	}
}
