/*
 * Lists card-payment acquirers as enum members. Each member's PaymentsAcquirers attribute carries
 * a key, an English name, a Greek name and two numbers. Every value is set explicitly and does not
 * follow member order, so reordering members never changes a value. Casting a stored integer back
 * to this enum relies on these exact numbers.
 */
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.ORM.Enums;

/// <summary>
/// Payments acquiring service providers
/// </summary>
public enum POSAcquirersEnum
{
  /// <summary>
  /// The fourth attribute argument repeats the member's own value here and in every other
  /// attributed member, e.g. 117 for CooperativeBankOfEpirus; keep the two matching when adding an
  /// entry so the pattern holds.
  /// </summary>
  [PaymentsAcquirers("CooperativeBankOfEpirus", "Cooperative Bank of Epirus Limited-Liability Cooperative", "Συνεταιριστική Τράπεζα Ηπείρου ΣΥΝ.Π.Ε.", 117, 0)]
  CooperativeBankOfEpirus = 117,

  /// <summary>
  /// Epay is the only member whose last attribute argument is 2; every other attributed member
  /// passes 0.
  /// </summary>
  [PaymentsAcquirers("Epay", "epay - Euronet Merchant Services Foundation Payments Single-Member S.A.", "epay - Euronet Merchant Services Ίδρυμα Πληρωμών ΜΑΕ", 103, 2)]
  Epay = 103,

  [PaymentsAcquirers("CooperativeBankOfCentralMacedonia", "Cooperative Bank of Central Macedonia Limited-Liability Cooperative", "Συνεταριστική Τράπεζα Κεντρικής Μακεδονίας ΣΥΝ.Π.Ε.", 118, 0)]
  CooperativeBankOfCentralMacedonia = 118,

  [PaymentsAcquirers("CooperativeBankOfKarditsa", "Cooperative Bank of Karditsa Limited-Liability Cooperative", "Συνεταριστική Τράπεζα Καρδίτσας ΣΥΝ.Π.Ε.", 113, 0)]
  CooperativeBankOfKarditsa = 113,

  [PaymentsAcquirers("VivaPaymentServices", "Viva Payment Services Sole Proprietorship S.A.", "Viva Υπηρεσίες Πληρωμών Μονοπρόσωπη Α.Ε.", 116, 0)]
  VivaPaymentServices = 116,

  [PaymentsAcquirers("NBGPay", "NBG PAY SA", "NBG PAY Α.Ε.", 108, 0)]
  NBGPay = 108,
      
  [PaymentsAcquirers("NexiPaymentsHellas", "Nexi Payments Hellas S.A.", "Nexi Πληρωμών Ελλάς Α.Ε.", 138, 0)]
  NexiPaymentsHellas = 138,

  [PaymentsAcquirers("Worldline", "Worldline Merchant Acquiring Greece SA", "Worldline Merchant Acquiring Greece SA", 109, 0)]
  Worldline = 109,

  [PaymentsAcquirers("AtticaBank", "Attica Bank Limited Liability Banking Company", "Attica Bank Ανώνυμη Τραπεζική Εταιρεία", 114, 0)]
  AtticaBank = 114,

  [PaymentsAcquirers("Everypay", "Everypay Payment Services Sole Proprietorship S.A.", "Everypay Υπηρεσίες Πληρωμών Μονοπρόσωπη Ανώνυμη Εταιρεία", 111, 0)]
  Everypay = 111,

  [PaymentsAcquirers("ProCreditBank", "ProCredit Bank (Bulgaria) EAD -Thessaloniki Branch", "ProCredit Bank (Bulgaria) EAD -Thessaloniki Branch", 104, 0)]
  ProCreditBank = 104,

  /// <summary>
  /// Values jump here from the 100s to the 600s and stay sparse throughout, so code must not treat
  /// them as a dense range or an array index.
  /// </summary>
  [PaymentsAcquirers("MyPOS", "myPOS Limited", "myPOS Limited", 619, 0)]
  MyPOS = 619,

  [PaymentsAcquirers("CosmotePayments", "Cosmote Payments Single-Member SA", "Cosmote Payments Μονοπρόσωπη ΑΕ", 110, 0)]
  CosmotePayments = 110,

  [PaymentsAcquirers("Adyen", "Adyen N.V.", "Adyen N.V.", 651, 0)]
  Adyen = 651,
  
  [PaymentsAcquirers("PancretanBank", "PANCRETAN BANK SA", "ΠΑΓΚΡΗΤΙΑ ΤΡΑΠΕΖΑ Α.Ε.", 140, 0)]
  PancretanBank = 140,
  
  [PaymentsAcquirers("JCC", "JCC PAYMENT SYSTEMS LIMITED", "JCC PAYMENT SYSTEMS LIMITED", 521, 0)]
  JCC = 521,

  [PaymentsAcquirers("SumUp", "SumUp Limited", "SumUp Limited", 647, 0)]
  SumUp = 647,

  [PaymentsAcquirers("Datecs", "Datecs Payment Technology", "Datecs Payment Technology", 645, 0)]
  Datecs = 645,
  
  [PaymentsAcquirers("ArgoPaymentServices", "ARGO PAYMENT SERVICES SA", "ARGO PAYMENT SERVICES Α.Ε.", 112, 0)]
  ArgoPaymentServices = 112,

  [PaymentsAcquirers("PhoenixPayments", "UAB Phoenix Payments", "UAB Phoenix Payments", 641, 0)]
  PhoenixPayments = 641,

  [PaymentsAcquirers("Paynt", "Paynt UAB", "Paynt UAB", 648, 0)]
  Paynt = 648,

  [PaymentsAcquirers("MyPay", "MYPAY SA", "MYPAY ΑΕ", 150, 0)]
  MyPay = 150,

  /// <summary>
  /// Demo carries no PaymentsAcquirers attribute, so reflection reading that attribute finds none
  /// for it and gets no names or numbers.
  /// </summary>
  Demo = 652
}
