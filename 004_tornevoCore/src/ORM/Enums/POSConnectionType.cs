namespace tornevo.Core.ORM.Enums;

/// <summary>
/// POS Connection type. Future should be deprecated. Easier to add a field on the pos devices table.
/// </summary>
public enum POSConnectionType
{
  /// <summary>
  /// Zero is EthernetWifi, so an unset value reads as EthernetWifi.
  /// </summary>
  EthernetWifi = 0,
  GPRS = 1,
  SoftPOS = 2
}
