using System;

namespace tornevo.Core.ORM.Enums;

/// <summary>
/// Payment's specific protocol for communicating with either the payment terminal or the Hermes protocol for communicating with the NSP
/// </summary>
[Flags]
public enum POSProtocolType
{
  Unknown = 0,
  /// <summary>
  /// As a Flags value, -1 has every bit set, so Other.HasFlag(x) is true for every member.
  /// </summary>
  Other = -1, // Should NOT be used for assigning to a POS!
  Cardlink_Web = 1, // Cardlink Web protocol, implemented in the terminal
  Cardlink_TCP_Socket_DLL = 2, // Cardlink - TCP socket via DLL
  Common_TCP_Socket = 4,
  Common_WebECR = 8,
  EPay_WebECR = 16,
  Nexi_FintechIQ = 32,
  EDPS_Json_Protocol = 64,
  Viva_Cloud = 128,
  Viva_Peer_To_Peer = 256,
  Viva_App_To_App = 512,
  INSS_Cloud = 1024,
  Terminal_API = 2048,
  OPI = 4096,
  Neosoft_Web_CPR = 8192,
  ECR_Web_EFT = 16384,
  GenericBase64 = 32768,
  GenericHex = 65536,
  EFTPOSRetail = 131072, // EFTPOS paired with the fiscal box, keys exchanged through it
  /// <summary>
  /// Test with (p &amp; WebECR_Based) != 0. HasFlag(WebECR_Based) needs all three bits: 8 | 16 | 32
  /// = 56.
  /// </summary>
  WebECR_Based = Common_WebECR | EPay_WebECR | Nexi_FintechIQ // All WebECR based protocols
}
