/*
 * ORM model for the Activities table: Code maps to acti_code with API provider AO_Payload, Visible
 * to acti_visible with AO_REST, and the class is marked not API-provider ready.
 */
namespace tornevo.Core.ORM.Model
{
	[ClassAttributes(TableName = "Activities", IsApiProviderReady = false)]
	public class Activity : ORMObject
	{		
		[ModelAttributes(Field = "acti_code", ApiProvider = ORM.APIProviderEnum.AO_Payload)]
		public override int Code { get; set; }

		[ModelAttributes(Field = "acti_visible", ApiProvider = ORM.APIProviderEnum.AO_REST)]
		public override bool Visible { get; set; }



		public Activity() { }
	}
}
