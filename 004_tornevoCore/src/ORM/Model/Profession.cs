/*
 * ORM model for the Professions table: Code maps to prof_code with API provider AO_Payload,
 * Visible to prof_visible with AO_REST; marked not API-provider ready.
 */
namespace tornevo.Core.ORM.Model
{
	[ClassAttributes(TableName = "Professions", IsApiProviderReady = false)]
	public class Profession : ORMObject
	{		
		[ModelAttributes(Field = "prof_code", ApiProvider = ORM.APIProviderEnum.AO_Payload)]
		public override int Code { get; set; }

		[ModelAttributes(Field = "prof_visible", ApiProvider = ORM.APIProviderEnum.AO_REST)]
		public override bool Visible { get; set; }



		public Profession() { }
	}
}
