/*
 * Service kinds and deployment stages. None is -1, so API is the zero default, and Payment takes
 * the next value, 6. StageEnum starts at 1, which leaves zero unnamed.
 */
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.API;

public enum ServiceKindEnum
{
	None = -1,
	API = 0,
	APIAuthentication = 1,

	Website = 2,
	UserPortal = 3,
	Documentation = 4,
	Lambda = 5,
	Payment,
}

[Common("Environment Stage", "Περιβάλλον λειτουργίας")]
public enum StageEnum
{
	[Common("Unknown", "Άγνωστο")]
	Unknown = 1,											    // Default stage
	[Common("Demo environment", "Δοκιμαστικό περιβάλλον")]
	Testing = 20,												// TEST/DEV environment  
	[Common("Production environment", "Περιβάλλον παραγωγής")]
	Production = 30                                             // LIVE/PRODUCTION environment  
}
