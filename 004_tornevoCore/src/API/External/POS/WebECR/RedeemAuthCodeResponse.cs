/*
 * Reply to the code redemption, holding the returned Type and Id.
 */
using tornevo.Core.ORM.Model;

namespace tornevo.Core.API.External.POS.WebECR;

public class RedeemAuthCodeResponse
{
    [ModelProperty("Type")]
    public string Type { get; set; }

    [ModelProperty("Id")]
    public string Id { get; set; }
}
