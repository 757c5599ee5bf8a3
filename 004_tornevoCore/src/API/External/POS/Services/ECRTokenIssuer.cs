/*
 * Two enums: whether ECR tokens stay one per line or are grouped together, and the fiscal box
 * error kinds. Each error's CommonAttribute holds Greek text and, as its third argument, a code
 * string that differs from the enum value.
 */
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Net.Security;
using System.Security.Cryptography;

 
using tornevo.Core.API.External.FiscalBox;
using tornevo.Core.API.External.POS.WebECR;
using tornevo.Core.API.External.POS;
using tornevo.Core.API.POS;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Enums;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.ORM.Model.Logging;
using tornevo.Core.Model.POS;

namespace tornevo.Core.API.External.POS.Services;

public enum ECRTokenGroupStrategy
{
    KeepByLine,
    GroupAll
}

public enum FiscalBoxError
{
    [CommonAttribute("Καμία", null, "0")]
    None = 0,

    /// <summary>
    /// The attribute code "10" is separate from the enum value 1, so looking up by one does not
    /// give the other.
    /// </summary>
    [CommonAttribute("Απαιτείται κλείσιμο ημέρας", null, "10")]
    NeedToCloseDay = 1,  // - Απαιτείται το κλείσιμο της ημέρας • Day close is required

    [CommonAttribute("Υπάρχουν εκκρεμή payment tokens", null, "149")]
    PendingTokenExist = 2,  // - Υπάρχουν εκκρεμή payment tokens • There are pending payment tokens

    /// <summary>
    /// Unlike the members above, this one has no CommonAttribute.
    /// </summary>
    DuplicateEftposId = 3
}
