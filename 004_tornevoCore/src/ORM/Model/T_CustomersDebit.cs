/*
 * ORM model for the T_CustomersDebit table: Code maps to tcud_code with API provider AO_Payload,
 * Visible to tcud_visible with AO_REST; marked not API-provider ready.
 */
namespace tornevo.Core.ORM.Model
{
	[ClassAttributes(TableName = "T_CustomersDebit", IsApiProviderReady = false)]
	public class T_CustomersDebit : ORMObject
	{		
		[ModelAttributes(Field = "tcud_code", ApiProvider = ORM.APIProviderEnum.AO_Payload)]
		public override int Code { get; set; }

		[ModelAttributes(Field = "tcud_visible", ApiProvider = ORM.APIProviderEnum.AO_REST)]
		public override bool Visible { get; set; }



		public T_CustomersDebit() { }
	}
}
