using tornevo;
using System.Linq;

using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.aws.myDATAProvider.UBL;

/// <summary>
/// Each member carries a Common attribute with its label and code letter. The member name matches
/// the code letter, so renaming a member changes the code it stands for.
/// </summary>
public enum VATCategoryCode
{ /// Standard rate .
   /// <summary>
   /// Codes are UN/ECE 5305 VAT category letters; AE is two letters, so code fields must not assume
   /// one character.
   /// </summary>
   [Common("Standard rate", "S")]
   S,

   /// Exempt from Tax .
   [Common("Exempt from Tax", "E")]
   E,

   /// Zero rated goods .
   [Common("Zero rated goods", "Z")]
   Z,

   /// Free export item, VAT not charged .
   [Common("Free export item, VAT not charged", "G")]
   G,

   /// Services outside scope of tax .
   [Common("Services outside scope of tax", "O")]
   O,

   /// Vat Reverse Charge .
   [Common("Vat Reverse Charge", "AE")]
   AE,

   /// VAT exempt for EEA intra-community supply of goods and services .
   [Common("VAT exempt for EEA intra-community supply of goods and services", "K")]
   K,

   /// Canary Islands general indirect tax .
   [Common("Canary Islands general indirect tax", "L")]
   L,

   /// Tax for production, services and importation in Ceuta and Melilla .
   [Common("Tax for production, services and importation in Ceuta and Melilla", "M")]
   M,

   /// Transferred(VAT), In Italy .
   [Common("Transferred (VAT), In Italy", "B")]
   B
}
