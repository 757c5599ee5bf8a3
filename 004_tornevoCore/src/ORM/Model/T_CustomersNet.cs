/*
 * ORM model for the T_CustomersNet table: Code maps to tcun_code with API provider AO_Payload,
 * Visible to tcun_visible with AO_REST; marked not API-provider ready.
 */
namespace tornevo.Core.ORM.Model
{
	[ClassAttributes(TableName = "T_CustomersNet", IsApiProviderReady = false)]
	public class T_CustomersNet : ORMObject
	{		
		[ModelAttributes(Field = "tcun_code", ApiProvider = ORM.APIProviderEnum.AO_Payload)]
		public override int Code { get; set; }

		[ModelAttributes(Field = "tcun_visible", ApiProvider = ORM.APIProviderEnum.AO_REST)]
		public override bool Visible { get; set; }



		public T_CustomersNet() { }
	}
}
