using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.aws.myDATAProvider.UBL;

/// <summary>
/// Units of measure of UN/ECE Recommendation 20 (BT-130) that the myDATA units map to. The member
/// name is the code.
/// </summary>
public enum UnitMeasureCode_UNECERec20
{
   [Common("piece", "H87")]
   H87,

   [Common("kilogram", "KGM")]
   KGM,

   [Common("litre", "LTR")]
   LTR,

   [Common("metre", "MTR")]
   MTR,

   [Common("square metre", "MTK")]
   MTK,

   [Common("cubic metre", "MTQ")]
   MTQ,

   [Common("each", "EA")]
   EA,

   [Common("hour", "HUR")]
   HUR,
}
