/*
 * Console input and prompt kinds, plus message visibility and prompt results in the API namespace,
 * all numbered from zero in declaration order.
 */
namespace tornevo.Core
{
	public enum InputKindEnum
	{
		SingleLine,
		MultiLine,
		Secret
	}
	public enum PromptTypeEnum
	{
		Text,
		TextSecret,
		TextSelection,
		Confirmation,
		ListSelection,
		MultiListSelection,
		Multiline,
		IPAddress,
	}
}

namespace tornevo.Core.API
{
	public enum MessageVisibility
	{
		Internal,
		User,
		UserNotReady,
		ShowAllButtons,
	}
	public enum PromptResult
	{
		None,
		OK,
		Cancel,
		Abort,
		Retry,
		Ignore,
		Yes,
		No,
	}
}
