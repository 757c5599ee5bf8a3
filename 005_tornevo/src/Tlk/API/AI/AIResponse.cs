
/*
 * Models an AI reply as a message response stamped with local construction time, holding text
 * choices.
 */
namespace Tlk.API.AI;

public class AIResponse(string content, AIUser author, CommonMessages? common) : MessageResponseBase(content, author, common, DateTime.Now, null)
{
    public Choice[] Choices { get; set; } = default!;
    public class Choice
    {
        public string Text { get; set; } = default!;
    }
}
