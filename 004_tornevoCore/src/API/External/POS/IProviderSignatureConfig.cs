/*
 * Settings for a provider's digital signature and data encoding, with its key pair read and
 * written as a (publicKey, privateKey) string tuple.
 */
using tornevo.Core.API.Utils;

namespace tornevo.Core.API.External.POS;

#region Provider Digital Signatures

public interface IProviderSignatureConfig 
{

    DigitalSignatureConfig DigitalSignatureConfig { get; set; }

    DataEncoding DataEncoding { get; set; }


    (string publicKey, string privateKey) GetKeys();
    void SetKeys((string publicKey, string privateKey) keys);


}

#endregion
