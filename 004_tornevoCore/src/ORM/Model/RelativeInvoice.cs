/*
 * ORM model for the RelativeInvoices table: Code maps to invr_code with API provider AO_Payload,
 * Visible to invr_visible with AO_REST; marked not API-provider ready.
 */
namespace tornevo.Core.ORM.Model
{
	[ClassAttributes(TableName = "RelativeInvoices", IsApiProviderReady = false)]
	public class RelativeInvoice : ORMObject
	{		
		[ModelAttributes(Field = "invr_code", ApiProvider = ORM.APIProviderEnum.AO_Payload)]
		public override int Code { get; set; }

		[ModelAttributes(Field = "invr_visible", ApiProvider = ORM.APIProviderEnum.AO_REST)]
		public override bool Visible { get; set; }



		public RelativeInvoice() { }
	}
}
