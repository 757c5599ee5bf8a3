/*
 * Pairs a conversation role with its message action and a console color used for display.
 */
namespace Tlk.API.AI;

public class AIRole
{
	public ActionKind MessageAction { get; set; }
	public ConsoleColor Color { get; set; }
	public AIRole(RoleType role, ActionKind messageAction)
	{
		Role = role;
		MessageAction = messageAction;
	}
	public RoleType Role { get; set; }
}
