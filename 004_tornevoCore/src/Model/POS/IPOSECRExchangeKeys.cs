/*
 * IPOSECRExchangeKeys extends IPOSECRInit's EcrId with a settable SessionKey and a read-only
 * Checksum.
 */
namespace tornevo.Core.Model.POS;

public interface IPOSECRInit
{
    string EcrId { get; set; }
}

public interface IPOSECRExchangeKeys : IPOSECRInit
{    
    string SessionKey { get; set; }

    string Checksum { get; }
}
