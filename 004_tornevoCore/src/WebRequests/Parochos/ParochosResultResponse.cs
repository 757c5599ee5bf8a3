/*
 * Stores Parochos sign-provider traffic on an InvoiceSigning record and links the response to the
 * invoice document. SaveRequestData and SaveResponseData record each payload's schema version and
 * store the payload compressed as Base64 in the serialization that version maps to; the response
 * also sets status and QR code. UpdateTaggedInvoiceDoc reconciles an optional caller-supplied
 * external system id with the one in the response and writes it as the invoice document's tag.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using System;
using System.Xml.Serialization;

namespace tornevo.Core.WebRequests.Parochos;

public class ParochosResultResponse : ParochosResult<ParochosResponse>, ISignProviderResponse
{
    public override void SaveRequestData<K>(InvoiceSigning invsign, AadeBookInvoiceType invdoc, K resptype)
    {
        // Only a ParochosResponseType carries the request document, so other types leave the
        // request fields untouched.
        if (resptype is ParochosResponseType response)
        {
            invsign.RequestSchemaVersion = InvoiceSigning.GetSchemaVersion<ParochosRequestDoc>(RequestKind!.Value);
            var requestSerializationType = InvoiceSigning.GetFromSchemaVersion(invsign.RequestSchemaVersion);
            invsign.RequestText = CompressToBase64(response.GetRequestDoc, requestSerializationType);
        }
    }

    public override void SaveResponseData<K>(InvoiceSigning invsign, K resptype)
    {
        invsign.ResponseSchemaVersion = InvoiceSigning.GetSchemaVersion<K>(RequestKind!.Value);
        var responseSerializationType = InvoiceSigning.GetFromSchemaVersion(invsign.ResponseSchemaVersion);
        invsign.ResponseText = CompressToBase64(resptype!, responseSerializationType);
        // Status is set only when statusCode parses as a status enum value; otherwise the previous
        // status stays.
        if (Enum.TryParse<MyData.ResponseTypeStatusCodeEnum>(resptype!.statusCode, out var parsedResp))
            invsign.Status = (int?)parsedResp;

        if (resptype is ParochosResponseType parochosResponse)
        {
            invsign.insi_sign2 = parochosResponse.SendResponse.Signing.QrCode;
        }
    }

    public override object GetActualResponse(InvoiceSigning invsign) => invsign.MyDataResponse;
    public override object GetActualRequest(InvoiceSigning invsign) => invsign.GetAadeBookInvoiceType().Object;

    internal void UpdateTaggedInvoiceDoc(string? externalSystemId = null) =>
        UpdateTaggedInvoiceDoc(this, externalSystemId);

    public static Result UpdateTaggedInvoiceDoc<T>(ParochosResult<T> response, string? externalSystemId = null)
        where T : ParochosResponse
    {
        Result<Tagged<AadeBookInvoiceType>> result = new();
        var responseExtSysId = response.Object.Response.ExternalSystemId;
        // Both ids missing, or both present but different, is an error; otherwise the caller's id
        // wins, e.g. caller null and response "A17" gives the tag "A17".
        if ((externalSystemId.GetValueOrNull() is null)
            && (responseExtSysId.GetValueOrNull() is null))
        {
            result.AddError("Both provided ExternalSystemId and response's id are missing.");
            return result;
        }
        else if ((externalSystemId.GetValueOrNull() is not null)
            && (responseExtSysId.GetValueOrNull() is not null)
            && (externalSystemId != responseExtSysId))
        {
            result.AddError($"Provided ExternalSystemId (`{externalSystemId}`) and " +
                $"id in response (`{responseExtSysId}`) do not match.");
            return result;
        }

        var tagValue = externalSystemId.GetValueOrNull() ?? responseExtSysId.GetValueOrNull();

        // An existing tag is never replaced by a different one; setting the same value again
        // passes.
        if ((response.InvoicesDoc?.Tag is var prevTag) && (prevTag != null)
            && (tagValue != prevTag))
        {
            result.AddError($"InvoiceDoc is already related to an id (`{prevTag}`).");
            return result;
        }

        if (response?.InvoicesDoc != null)
            response.InvoicesDoc.Tag = tagValue;

        return result;
    }
}
