/*
 * Entry for another external invoicing provider at priority 100, with its own public keys per
 * stage, plus a builder for permanent invoice links on its user portal. The portal endpoint is
 * resolved on the first link request and kept on the instance, so later calls reuse it whatever
 * stage or service kind they pass.
 */
using System.Collections.Generic;
using System.Linq;
using tornevo.Core.API;
using tornevo.Core.API.External;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Security;
using tornevo.Core.API.Utils.URI;
using tornevo.Core.WebRequests.Provider;
using Tlk.API.Licensing;

namespace tornevo.Core.ORM.Model.myDATA;

public class WelnevexAttribute : OtherProviderAttribute
{
	private const string publicKeyTesting = "MFkwEwYHKoZIzj0CAQYIKoZIzj0DAQcDQgAEWkPa64w/RFkSkZ7vmElmkVvCSHz+BsIqONYRzELX+aYEH5I4XSLM5HpoWEibLuYF06CIsQwXM4JVaAkB5s5wqg==";

	private const string publicKeyProduction = "MFkwEwYHKoZIzj0CAQYIKoZIzj0DAQcDQgAE0aPNiwqoOfcDvyTyrTxAF/T5NhSZa3VfwtqPJo43z8tYJonVbrMplPfPd8JFGO6ZmnUgGse5ybB5+lw4zZU7bw==";

	/// <summary>
	/// Null until the first link request fills it.
	/// </summary>
	private EndpointInfo userPortalEndpoint;

	public override bool EnabledForUsers => true;

	public WelnevexAttribute()
		: base(MyDATAProviders.Provider_Welnevex, "app.mydataprovider.tornevo", "welneVex : Πάροχος ηλ. τιμολόγησης", "welnevex.gr", "021", "https://www.welnevex.gr", "121", 100, new ECDSAKeyHandler(tornevo.Core.API.StageEnum.Testing, "MFkwEwYHKoZIzj0CAQYIKoZIzj0DAQcDQgAEWkPa64w/RFkSkZ7vmElmkVvCSHz+BsIqONYRzELX+aYEH5I4XSLM5HpoWEibLuYF06CIsQwXM4JVaAkB5s5wqg=="), new ECDSAKeyHandler(tornevo.Core.API.StageEnum.Production, "MFkwEwYHKoZIzj0CAQYIKoZIzj0DAQcDQgAE0aPNiwqoOfcDvyTyrTxAF/T5NhSZa3VfwtqPJo43z8tYJonVbrMplPfPd8JFGO6ZmnUgGse5ybB5+lw4zZU7bw=="))
	{
		// No disabling reason is set, POS processing is on and B2G is off.
		base.Enabled = ProviderReasonEnum.None;
		base.B2GEnabled = false;
		base.ProviderAADE = ProvidersInvoicingEnum.WelneVex;
		base.EnablePOSProcessing = true;
	}

	/// <summary>
	/// Returns null unless the endpoint URL is set and parameters HasAny. Otherwise each path is
	/// appended with AddPath, then only the parameter values are added in dictionary order: as
	/// '/'-joined segments by default, or as query parameters. E.g. paths {"doc"} with values 5 and
	/// ab add "doc" and then "/5/ab".
	/// </summary>
	public override string GetPermanentInvoiceLink(string[] paths, Dictionary<string, string> parameters, StageEnum? stage = null, bool paramsAsPathSegments = true, ServiceKindEnum serviceKind = ServiceKindEnum.UserPortal)
	{
		string text = null;
		if (userPortalEndpoint == null)
		{
			// The stage and service kind of the first call fix the endpoint for all later calls on
			// this instance.
			userPortalEndpoint = ProviderDeploymentInfo.GetEndpoint(serviceKind, null, stage);
		}
		string url = userPortalEndpoint.Url;
		if (url != null && parameters.HasAny())
		{
			text = url;
			foreach (string path in paths)
			{
				text = text.AddPath(path);
			}
			if (parameters != null && parameters.Count > 0)
			{
				text = ((!paramsAsPathSegments) ? text.AddQueryParameters(parameters) : (text + "/" + parameters.Select((KeyValuePair<string, string> x) => x.Value).ToText("/")));
			}
		}
		return text;
	}
}
