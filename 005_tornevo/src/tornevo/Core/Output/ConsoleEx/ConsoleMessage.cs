#region

using tornevo.Core.API.Storage;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using Newtonsoft.Json;
using Tlk.API.AI;

#endregion

namespace tornevo.Core.Output.ConsoleEx;

/// <summary>
///     Represents a message in the conversation using the core ChatRole properties.
/// </summary>
public class ConsoleMessage : StoreItemBase, IMessage
{
    public ConsoleMessage() { }

    /// <summary>
    /// A message typed now, named by the client that sends it.
    /// </summary>
    public ConsoleMessage(string name, string textContent) : base(name, null)
    {
        TextContent = textContent;
    }
   
    /// <summary>
    ///     Gets or sets the text content of the message.
    /// </summary>
    [ModelAttributesAPI("TextContent")]
    public string TextContent { get; set; }

    /// <summary>
    ///     Gets or sets the image content associated with the message, if any.
    /// </summary>
    [JsonIgnore]
    public ImageValue? ImageContent { get; set; }

    [JsonIgnore]
    public AIUser? Author { get; set; }

    [JsonIgnore]
    public CommandType? CommandType { get; set; }

    [ModelAttributesAPI("CommandTypeName")]
    public string? CommandTypeName { get; set; }

    [ModelAttributesAPI("Status")]
    public CommandStatus Status { get; set; }

    [ModelAttributesAPI("CommonMessage")]
    public CommonMessages? CommonMessage { get; set; }

    /// <summary>
    /// Includes the creation ticks and prompt text, or "-" when no command is set, so matching text
    /// at different times gets different IDs.
    /// </summary>
    [JsonIgnore]
    public override string ItemSignatureId => $"{Name}_{CreatedAt?.Ticks}_{CommandType?.PromptText ?? "-"}";

    [JsonIgnore]
    public Dictionary<string, string> Metadata { get; set; } = new();


    public override string ToString()
    {
        return TextContent;
    }
    /// <summary>
    /// The name defaults to the stored CommandTypeName, and only its first word is matched against
    /// the prompt texts.
    /// </summary>
    public void SetCommandType(List<CommandType>? commands, string? name = null)
    {
        name ??= CommandTypeName;
        // Both a missing name and an empty command list throw rather than returning.
        if (name == null)
            throw new Exception("CommandType name is null.");
        if (commands == null || commands.Count == 0)
            throw new Exception("CommandType list is null or empty.");

        var promptText = name.Split(" ").FirstOrDefault();
        this.CommandType = commands.FirstOrDefault(x => x.PromptText == promptText);
        // When no command matches, CommandTypeName is cleared to null, so a second call with no
        // name then throws.
        this.CommandTypeName = this.CommandType?.PromptText;
    }
}
