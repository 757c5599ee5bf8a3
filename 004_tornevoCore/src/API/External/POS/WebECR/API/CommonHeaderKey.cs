/*
 * Request header keys: the attributes hold the header name and, for two keys, a fixed value.
 */
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.API.External.POS.WebECR.API;

public enum CommonHeaderKey
{
    [Common("X-Api-Key")]
    X_Api_Key,

    [Common("Accept", "application/json")]
    Accept,

    [Common("User-Agent", "webecr-epay-client")]
    User_Agent,
}
