/*
 * Tells prompt messages apart from request messages for an AI role's action.
 */
namespace Tlk.API.AI;

public enum ActionKind
{
	PromptMessage,
	RequestMessage,
}
