/*
 * Declares a console theme: the styles, marker texts and page size that prompts, tables and logs
 * read, plus two ways to build a prompt label. Every member is settable, so a theme can be built
 * or adjusted after it is created.
 */
#nullable enable
using System.Collections.Generic;
using Spectre.Console;

namespace tornevo.Core.Output.Components
{
    /// <summary>
    /// The styles and marker texts of one console theme, used by prompts, tables and logs.
    /// </summary>
    public interface IAnsiConsoleStyles
    {
        Style DisabledStyle { get; set; }
        Style InputPromptStyle { get; set; }
        /// <summary>
        /// Four members hold texts rather than styles: LabelSeparator, RequiredText,
        /// MultiSelectionInstructions and OptionalText. DefaultPageSize is the only number.
        /// </summary>
        string LabelSeparator { get; set; }
        Style LabelSeparatorStyle { get; set; }
        string RequiredText { get; set; }
        Style LabelPromptStyle { get; set; }
        Style ChoicesStyle { get; set; }
        Style DefaultValueStyle { get; set; }
        Style HighlightStyle { get; set; }
        Style RequiredPromptStyle { get; set; }
        Style ErrorStyle { get; set; }
        Style SuccessStyle { get; set; }
        string MultiSelectionInstructions { get; set; }
        int DefaultPageSize { get; set; }
        Style TableTitleStyle { get; set; }
        Style TableHeaderStyle { get; set; }
        Style TitleStyle { get; set; }
        Style OptionalStyle { get; set; }
        string OptionalText { get; set; }

        /// <summary>
        /// Both methods take a nullable ControlInfo and an optional inputValue. GetPromptLabel
        /// returns one string, while PromptMarkup returns the prompt as a list of parts, each
        /// tagged by PromptStyles.PromptParts, and its Text may be null.
        /// </summary>
        string GetPromptLabel(ControlInfo? info, string? inputValue = null);
        List<(PromptStyles.PromptParts Part, string? Text)> PromptMarkup(ControlInfo? info, string? inputValue = null);
    }
}
