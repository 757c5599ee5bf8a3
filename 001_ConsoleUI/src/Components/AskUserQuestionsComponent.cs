using System;
using System.Collections.Generic;
using System.Linq;
using ConsoleUI.Components.SelectionList;
using ConsoleUI.Utils;
using Spectre.Console;

namespace ConsoleUI.Components
{
    /// <summary>
    /// Represents an option for a question with a label and detailed description.
    /// </summary>
    public class QuestionOption
    {
        public string Label { get; set; }
        public string Description { get; set; }

        public QuestionOption(string label, string description)
        {
            Label = label;
            Description = description;
        }
    }

    /// <summary>
    /// Represents a single question with header, text, options, and multi-select capability.
    /// </summary>
    public class Question
    {
        public string Header { get; set; }           // Short tab label
        public string QuestionText { get; set; }       // Full question text
        public List<QuestionOption> Options { get; set; } = new List<QuestionOption>();
        public bool MultiSelect { get; set; }
        public List<string> CustomInputPlaceholders { get; set; } = new List<string>();
        /// <summary>
        /// Number of custom input fields to add after regular options.
        /// Each input field is independent and can be filled separately.
        /// </summary>
        public int? CustomInputs { get; set; }

        public Question(string header, string questionText, bool multiSelect = false)
        {
            Header = header;
            QuestionText = questionText;
            MultiSelect = multiSelect;
        }

        public Question AddOption(string label, string description)
        {
            Options.Add(new QuestionOption(label, description));
            return this;
        }

        public Question AddCustomInput(string placeholder = "Type something...")
        {
            CustomInputPlaceholders.Add(placeholder);
            return this;
        }

        /// <summary>
        /// Sets the number of custom input fields to display.
        /// Each input field is independent with its own label and placeholder.
        /// </summary>
        public Question SetCustomInputs(int count)
        {
            // Negative counts are clamped to zero.
            CustomInputs = Math.Max(0, count);
            return this;
        }
    }

    /// <summary>
    /// Holds the answer for a single question.
    /// </summary>
    public class QuestionAnswer : ISelectionListData
    {
        public string Header { get; set; } = string.Empty;
        public string Question { get; set; } = string.Empty;
        public List<string> SelectedOptions => _selectedOptions;
        public List<string> CustomTexts => _customTexts;

        IList<string> ISelectionListData.SelectedOptions => _selectedOptions;
        IList<string> ISelectionListData.CustomTexts => _customTexts;

        /// <summary>
        /// First custom input text (backward compatible).
        /// </summary>
        public string CustomText
        {
            // An empty first entry reads as null, so a field that was cleared looks the same as
            // one that was never filled.
            get => _customTexts.Count > 0 && !string.IsNullOrEmpty(_customTexts[0]) ? _customTexts[0] : null;
            set
            {
                // Clearing keeps the slot as an empty string rather than removing it, so later
                // custom texts stay at the same positions.
                if (string.IsNullOrEmpty(value))
                {
                    if (_customTexts.Count > 0)
                        _customTexts[0] = string.Empty;
                }
                else
                {
                    if (_customTexts.Count > 0)
                        _customTexts[0] = value;
                    else
                        _customTexts.Add(value);
                }
            }
        }

        /// <summary>
        /// True when any custom field is filled, not just the first one, so CustomText can be null
        /// while this is true.
        /// </summary>
        public bool IsCustomAnswer => _customTexts.Any(t => !string.IsNullOrEmpty(t));
        public bool HasAnswer => _selectedOptions.Count > 0 || IsCustomAnswer;

        private readonly List<string> _selectedOptions = new List<string>();
        private readonly List<string> _customTexts = new List<string>();
    }
}
