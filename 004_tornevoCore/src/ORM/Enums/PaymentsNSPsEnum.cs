/*
 * Lists payment network service providers as enum members. Each member's PaymentsNSPs attribute
 * gives a key, English and Greek names, a number, the POSProtocolType used with that provider, two
 * more numbers, two flags and optional named settings. The protocol argument ties each provider to
 * a POSProtocolType bit, so providers can be matched against protocol masks. Values are explicit
 * and sparse, so a new member needs a value that is not already taken.
 */
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.ProviderService.NSPs;

namespace tornevo.Core.ORM.Enums;

/// <summary>
/// Payment NSPs
/// </summary>
public enum PaymentsNSPsEnum
{
  /// <summary>
  /// The two demo members use GenericBase64 and GenericHex, repeat one number in both numeric slots
  /// (99 and 98), and keep their first flag false while still setting InTestingStage explicitly.
  /// </summary>
  [PaymentsNSPs("DemoProviderBase64", "Demo Provider SA", "Demo Provider AE", 199, POSProtocolType.GenericBase64, 99, 99, false, false, InTestingStage = false)]
  DemoBase64 = 199,

  [PaymentsNSPs("DemoProviderHEX", "Demo Provider SA", "Demo Provider AE", 198, POSProtocolType.GenericHex, 98, 98, false, false, InTestingStage = false)]
  DemoHex = 198,

  /// <summary>
  /// Only this member sets SupportsISVPartner; every other entry leaves that named property at the
  /// attribute's default.
  /// </summary>
  [PaymentsNSPs("VivaPayServ", "Viva Payment Services", "Viva Υπηρεσίες Πληρωμών Μονοπρόσωπη Α.Ε.", 116, POSProtocolType.Viva_Cloud, 6, 6, true, false, InTestingStage = false, SupportsISVPartner = true)]
  VivaPaymentServices = 116,

  /// <summary>
  /// Common_WebECR is one of the three bits combined in POSProtocolType.WebECR_Based, so for this
  /// and the other WebECR entries a bitwise AND with WebECR_Based is nonzero, e.g. 8 &amp;
  /// (8|16|32) gives 8. HasFlag(WebECR_Based) would instead require all three bits and is false for
  /// any single protocol.
  /// </summary>
  [PaymentsNSPs("MellonTech", "Mellon Technologies", "Mellon Technologies Ανώνυμη Εμπορική Εταιρεία Συστημάτων και Υπηρεσιών Ιδιωτική Επιχείρηση Παροχής Υπηρεσιών Ασφάλειας", 130, POSProtocolType.Common_WebECR, 2, 3, true, false, InTestingStage = false)]
  MellonTechnologies = 130,

  [PaymentsNSPs("Cardlink", "Cardlink", "Mονοπρόσωπη Ανώνυμη Εταιρία Διαχειρίσεως και Λειτουργίας Δικτύων Ηλεκτρονικών Συναλλαγών ΚΑΡΝΤΛΙΝΚ - ΚΑΡΝΤΛΙΝΚ Μ.Α.Ε", 122, POSProtocolType.Common_WebECR, 2, 201, true, false, InTestingStage = false)]
  Cardlink = 122,

  [PaymentsNSPs("CosmotePayments", "Cosmote Payments Single-Member SA", "Cosmote Payments Μονοπρόσωπη ΑΕ", 130, POSProtocolType.Common_WebECR, 2, 0, true, false, InTestingStage = false)]
  CosmotePayments = 110,

  /// <summary>
  /// Members passing POSProtocolType.Unknown (0) also pass false as the first flag and omit
  /// InTestingStage; since 0 AND any mask is 0, they never match a protocol mask. Every member
  /// whose first flag is true names a concrete protocol.
  /// </summary>
  [PaymentsNSPs("Euronet", "Euronet Card Services SA", "Euronet Card Services ΑΕ", 120, POSProtocolType.Unknown, 2, 2, false, false)]
  Euronet = 120,

  [PaymentsNSPs("InnovSolutions", "Innovative Solutions and Services MEPE - INSS", "Καινοτόμες Λύσεις και Υπηρεσίες ΜΕΠΕ - INSS", 128, POSProtocolType.Unknown, 0, 0, false, false)]
  InnovativeSolutions = 128,

  [PaymentsNSPs("Epay", "epay - Euronet Merchant Services Payments Foundation Single-Member S.A.", "epay - Euronet Merchant Services Ίδρυμα Πληρωμών ΜΑΕ", 103, POSProtocolType.EPay_WebECR, 2, 8, true, false, InTestingStage = false)]
  Epay = 103,

  [PaymentsNSPs("NexiGreece", "Nexi Greece Processing Services Sole Proprietorship S.A.", "Nexi Greece Processing Services Μονοπρόσωπη Α.Ε.", 137, POSProtocolType.Common_WebECR, 2, 4, true, false, InTestingStage = false)]
  NexiGreece = 137,

  /// <summary>
  /// The attribute number is not always the member value: NexiFintechIQ is 138 but passes 137, the
  /// same number as NexiGreece, and uses Nexi_FintechIQ (32) rather than Common_WebECR.
  /// </summary>
  [PaymentsNSPs("NexiFintechIQ", "Nexi Greece Processing Services (FintechIQ) S.A.", "Nexi Greece Processing Services (FintechIQ) Α.Ε.", 137, POSProtocolType.Nexi_FintechIQ, 204, 204, true, false, InTestingStage = false)]
  NexiFintechIQ = 138,

  [PaymentsNSPs("EDPS", "EDPS S.A. SOLE PRIVATE", "EDPS AE MON IKE", 127, POSProtocolType.EDPS_Json_Protocol, 5, 5, false, false)]
  EDPS = 127,

  [PaymentsNSPs("Worldline", "Worldline Merchant Acquiring Greece SA", "Worldline Merchant Acquiring Greece SA", 109, POSProtocolType.Unknown, 0, 0, false, false)]
  Worldline = 109,

  [PaymentsNSPs("AtticaBank", "Attica Bank Limited Liability Banking Company", "Attica Bank Ανώνυμη Τραπεζική Εταιρεία", 114, POSProtocolType.Common_WebECR, 2, 210, true, false, InTestingStage = false)]
  AtticaBank = 114,

  [PaymentsNSPs("ToraDirect", "TORA Direct Sole Proprietorship SA Service Provision Company", "TORA Direct Μονοπρόσωπη ΑΕ Ανώνυμη Εταιρεία Παροχής Υπηρεσιών", 143, POSProtocolType.Common_WebECR, 2, 0, true, false, InTestingStage = false)]
  ToraDirect = 143,

  [PaymentsNSPs("Everypay", "Everypay Payment Services Sole Proprietorship", "Everypay Υπηρεσίες Πληρωμών Μονοπρόσωπη Ανώνυμη Εταιρεία", 111, POSProtocolType.Unknown, 0, 15, false, false)]
  Everypay = 111,

  [PaymentsNSPs("ProCredBank", "ProCredit Bank (Bulgaria) EAD -Thessaloniki Branch", "ProCredit Bank (Bulgaria) EAD -Thessaloniki Branch", 104, POSProtocolType.Unknown, 0, 0, false, false)]
  ProCreditBank = 104,

  [PaymentsNSPs("MyPOSTech", "myPOS Technologies EAD", "myPOS Technologies EAD", 624, POSProtocolType.Unknown, 0, 214, false, false)]
  MyPOSTechnologies = 624,

  [PaymentsNSPs("Adyen", "Adyen N.V.", "Adyen N.V.", 651, POSProtocolType.Unknown, 0, 7, false, false)]
  Adyen = 651,

  [PaymentsNSPs("Neosoft", "NEOSOFT INTEGRATED MECHANICAL ORGANIZATION SOLUTIONS LTD", "NEOSOFT ΟΛΟΚΛ. ΛΥΣΕΙΣ ΜΗΧΑΝΟΡΓΑΝΩΣΗΣ ΕΠΕ", 131, POSProtocolType.Unknown, 0, 0, false, false)]
  Neosoft = 131,

  [PaymentsNSPs("PancretBank", "PANCRETAN BANK S.A.", "ΠΑΓΚΡΗΤΙΑ ΤΡΑΠΕΖΑ Α.Ε.", 140, POSProtocolType.Common_WebECR, 2, 211, true, false, InTestingStage = false)]
  PancretanBank = 140,
  
  [PaymentsNSPs("SumUp", "SumUp Limited", "SumUp Limited", 647, POSProtocolType.Unknown, 0, 0, false, false)]
  SumUp = 647,
  
  [PaymentsNSPs("Datecs", "Datecs Payment Technology", "Datecs Payment Technology", 645, POSProtocolType.Unknown, 0, 0, false, false)]
  Datecs = 645,
  
  [PaymentsNSPs("GapPOS", "GAP POS SERVICES LTD", "GAP POS SERVICES LTD", 526, POSProtocolType.Unknown, 0, 0, false, false)]
  GapPOS = 526,

  [PaymentsNSPs("PBT", "PBT PAYMENT SOLUTIONS LTD", "PBT PAYMENT SOLUTIONS LTD", 523, POSProtocolType.Common_WebECR, 2, 213, true, false, InTestingStage = false)]
  PBT = 523,

  /// <summary>
  /// JCC uses Common_WebECR but, unlike the other Common_WebECR entries, passes false as its first
  /// flag and 0 rather than 2 as its first number, and omits InTestingStage.
  /// </summary>
  [PaymentsNSPs("JCC", "JCC PAYMENT SYSTEMS LIMITED", "JCC PAYMENT SYSTEMS LIMITED", 521, POSProtocolType.Common_WebECR, 0, 212, false, false)]
  JCC = 521,
  
  [PaymentsNSPs("MyPay", "MYPAY SA", "MYPAY ΑΕ", 150, POSProtocolType.Unknown, 0, 0, false, false)]
  MyPay = 150
}
