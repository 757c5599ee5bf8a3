/*
 * ORM model for the T_CustomersDTax table: Code maps to tcdt_code with API provider AO_Payload,
 * Visible to tcdt_visible with AO_REST; marked not API-provider ready.
 */
namespace tornevo.Core.ORM.Model
{
	[ClassAttributes(TableName = "T_CustomersDTax", IsApiProviderReady = false)]
	public class T_CustomersDTax : ORMObject
	{		
		[ModelAttributes(Field = "tcdt_code", ApiProvider = ORM.APIProviderEnum.AO_Payload)]
		public override int Code { get; set; }

		[ModelAttributes(Field = "tcdt_visible", ApiProvider = ORM.APIProviderEnum.AO_REST)]
		public override bool Visible { get; set; }



		public T_CustomersDTax() { }
	}
}
