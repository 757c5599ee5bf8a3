/*
 * Holds one blue colour theme for Spectre.Console prompts. Each new instance builds all six styles
 * in its constructor. The fields are public and writable, so a caller can replace any single style
 * afterwards.
 */
using Spectre.Console;

namespace tornevo.Core.API.Utils
{
    public class OceanBlueBase
    {
        public const int DefaultPageSize = 10;
        /// <summary>
        /// In Spectre markup, grey70 wraps the whole hint and deepskyblue1 marks the key names;
        /// each [/] closes the most recently opened style.
        /// </summary>
        public const string MultiSelectionInstructions = "[grey70](Press [deepskyblue1]<space>[/] to toggle, [deepskyblue1]<enter>[/] to accept)[/]";

        public Style ChoicesStyle;
        public Style DefaultValueStyle;
        public Style ErrorStyle;
        public Style HighlightStyle;
        public Style PromptStyle;
        public Style SuccessStyle;

        public OceanBlueBase()
        {
            ChoicesStyle = new Style(Color.SteelBlue1);
            DefaultValueStyle = new Style(Color.Aqua, decoration: Decoration.Italic);
            ErrorStyle = new Style(Color.Salmon1, decoration: Decoration.Bold);
            HighlightStyle = new Style(Color.White, Color.DodgerBlue1);
            PromptStyle = new Style(Color.DeepSkyBlue1, decoration: Decoration.Bold);
            SuccessStyle = new Style(Color.MediumSpringGreen, decoration: Decoration.Bold);
        }
    }
}
