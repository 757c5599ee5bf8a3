/*
 * Contract for an AI chat session. SendMessage posts a message list and returns the reply wrapped
 * in a Result; the contract also holds the message history and helpers for system messages.
 */
using tornevo.Core;
using tornevo.Core.API;

namespace Tlk.API.AI;

public interface IConversation
{
	Task<Result<IResponse>> SendMessage(List<IMessage> messages);
	IEnumerable<IMessage> Messages { get; set; }
	void InitNewMessage(List<IMessage> messages);

	Dict<string> GetDetails();
	void ShowResponse(IResponse response);
	void AddSystemMessage(string systemMessage);
	TSystemMessage BuildSystemMessage<TSystemMessage>(string message = null)
		where TSystemMessage : class;
}
