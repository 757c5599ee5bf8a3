/*
 * Steps that may follow an AI exchange; Exit is the only member.
 */
namespace Tlk.API.AI;

public enum ActionNext
{
	Exit
}
