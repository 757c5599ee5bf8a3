namespace alneria.API.Admin
{
	/// <summary>
	/// The admin commands the program takes as its first command-line argument (matched by name,
	/// ignoring case). The short description is the member's name, which AdminAPIAttribute.AdminAPI
	/// maps back to the member.
	/// </summary>
	public enum AdminAPIEnum
	{
		[AdminAPI("Generic admin start: the login offers only installations linked to a cloud user", nameof(none), true)]
		none = 0,
		[AdminAPI("Migrates the local database to the cloud database", nameof(DataMigrationFlow), true)]
		DataMigrationFlow,
		[AdminAPI("Web API start: the login offers only local installations, no remote server", nameof(WebApi))]
		WebApi,
	}
}
