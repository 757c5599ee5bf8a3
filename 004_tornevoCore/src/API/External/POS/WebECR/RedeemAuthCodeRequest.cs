/*
 * Request body that trades a code for a WebECR link. The Type is fixed to "webecr" when the object
 * is built.
 */
using tornevo.Core.ORM.Model;

namespace tornevo.Core.API.External.POS.WebECR;

public class RedeemAuthCodeRequest
{
    public RedeemAuthCodeRequest(string code)
    {
        // Type is set here, so callers only supply the code.
        Type = "webecr";
        Code = code;
    }

    [ModelProperty("Type")]
    public string Type { get; set; }

    [ModelProperty("Code")]
    public string Code { get; set; }
}
