/*
 * Request lifecycle states; InProgress is zero, the default for an unset status.
 */
namespace tornevo.Core.API;

public enum RequestStatusEnum
{
	InProgress = 0,
	Completed = 1,
	Failed = 2,
}
