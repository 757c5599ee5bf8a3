/*
 * Data to be signed: a timestamp, plus its values as an object array.
 */
using System;

namespace tornevo.Core.API.External.POS;

#region Provider Digital Signatures
public interface ISignatureData
{

    DateTimeOffset SignatureDateTime { get; set; }

    object[] GetArray();
}
#endregion
