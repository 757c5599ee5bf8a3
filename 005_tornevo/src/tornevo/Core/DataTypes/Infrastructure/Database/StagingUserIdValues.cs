/*
 * Two fixed negative user id markers used in staging: Default is -99 and Inserted is -199.
 */
namespace tornevo.Core.DataTypes.Infrastructure.Database;

public enum StagingUserIdValues {
	Default    = -99,
	Inserted   = -199
}
