namespace alneria.API.Admin
{
	/// <summary>
	/// The admin commands the program takes as its first command-line argument (matched by name,
	/// ignoring case). The short description is the member's name, which AdminAPIAttribute.AdminAPI
	/// maps back to the member.
	/// </summary>
	public enum AdminAPIEnum
	{
		[AdminAPI("Shows the admin information of the installation", nameof(none), true)]
		none = 0,
		[AdminAPI("Migrates the local database to the cloud database", nameof(DataMigrationFlow), true)]
		DataMigrationFlow,
		[AdminAPI("Starts the program as a web API client, without remote login", nameof(WebApi))]
		WebApi,
	}
}
