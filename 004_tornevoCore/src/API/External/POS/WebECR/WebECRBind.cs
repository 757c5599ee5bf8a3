/*
 * Request and response shapes for the two WebECR binding steps, first ecrbind and then
 * ecrkeyexchange. The WebECRProvider attribute ties each class to an endpoint template, where {id}
 * stands for the terminal identifier, and marks it as the request or the response model. Both
 * key-exchange classes also implement IPOSECRInit, so they carry the EcrId from the initial bind
 * step.
 */
using tornevo.Core.Model.POS;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.API.External.POS.WebECR;

[WebECRProvider("terminal/{id}/ecrbind/", APISchemaKind.RequestModel)]
public class WebECRBindInitRequest : IPOSECRInit
{
    public WebECRBindInitRequest()
    {
    }

    [ModelAttributesAPI("EcrId")] public string EcrId { get; set; }
}

[WebECRProvider("terminal/{id}/ecrbind/", APISchemaKind.ResponseModel)]
public class WebECRBindInitResponse : IPOSECRInit
{
    public WebECRBindInitResponse()
    {
    }

    [ModelAttributesAPI("EcrId")] public string EcrId { get; set; }
    /// <summary>
    /// ControlMessage has no ModelAttributesAPI mapping, unlike EcrId.
    /// </summary>
    public string ControlMessage { get; set; }
}

[WebECRProvider("terminal/{id}/ecrkeyexchange/", APISchemaKind.RequestModel)]
public class WebECRBindExchangeKeysRequest : IPOSECRExchangeKeys, IPOSECRInit
{
    public WebECRBindExchangeKeysRequest()
    {
    }

    [ModelAttributesAPI("EcrId")] public string EcrId { get; set; }
    [ModelAttributesAPI("SessionKey")] public string SessionKey { get; set; }
    /// <summary>
    /// The API field "Kcv" is mapped to a property named Checksum. Code that reads or writes this
    /// value uses the name Checksum, not Kcv.
    /// </summary>
    [ModelAttributesAPI("Kcv")] public string Checksum { get; set; }
    public string ControlMessage { get; set; }
}

[WebECRProvider("terminal/{id}/ecrkeyexchange/", APISchemaKind.ResponseModel)]
public class WebECRBindExchangeKeysResponse : IPOSECRExchangeKeys, IPOSECRInit
{
    public WebECRBindExchangeKeysResponse()
    {
    }

    [ModelAttributesAPI("EcrId")] public string EcrId { get; set; }
    [ModelAttributesAPI("SessionKey")] public string SessionKey { get; set; }
    [ModelAttributesAPI("Kcv")] public string Checksum { get; set; }
}
