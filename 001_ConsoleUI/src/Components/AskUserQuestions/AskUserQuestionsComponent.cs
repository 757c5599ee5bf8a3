using System;
using System.Collections.Generic;
using System.Linq;
using ConsoleUI.Components.SelectionList;
using Spectre.Console;

namespace ConsoleUI.Components.AskUserQuestions;

/// <summary>
/// Component for asking users multiple questions with tabbed navigation and selection support.
/// </summary>
public class AskUserQuestionsComponent
{
    private readonly List<Question> _questions = new List<Question>();
    private readonly List<QuestionAnswer> _answers = new List<QuestionAnswer>();
    private readonly TabComponent _tabComponent = new TabComponent();
    private readonly List<SelectionListComponent> _selectionLists = new List<SelectionListComponent>();
    private AskUserQuestionsColors _colors = new AskUserQuestionsColors();
    private SelectionListColors _selectionColors = new SelectionListColors();
    private int _submitOptionIndex = 0;
    private string _customAnswerPlaceholder = "Type something.";
    private int _customInputs = 0;

    public AskUserQuestionsComponent()
    {
        // Every tab change puts the new question's highlight on its first option and the submit
        // choice back on Submit.
        _tabComponent.TabChanged += (oldIndex, newIndex) =>
        {
            // Reset highlight on the newly entered tab
            if (newIndex < _selectionLists.Count)
                _selectionLists[newIndex].SetHighlightedIndex(0);
            _submitOptionIndex = 0;
        };
    }

    /// <summary>
    /// Gets or sets the color configuration for this component.
    /// </summary>
    public AskUserQuestionsColors Colors
    {
        get => _colors;
        set => _colors = value ?? new AskUserQuestionsColors();
    }

    /// <summary>
    /// Gets or sets the color configuration for the tab component.
    /// </summary>
    public TabColors TabColors
    {
        get => _tabComponent.Colors;
        set => _tabComponent.Colors = value;
    }

    /// <summary>
    /// Gets or sets the color configuration for the selection lists.
    /// </summary>
    public SelectionListColors SelectionColors
    {
        get => _selectionColors;
        set
        {
            _selectionColors = value ?? new SelectionListColors();
            // Update all existing selection lists
            foreach (var sl in _selectionLists)
                sl.Colors = _selectionColors;
        }
    }

    /// <summary>
    /// Gets or sets the custom answer placeholder text shown when Custom is true.
    /// </summary>
    public string CustomAnswerPlaceholder
    {
        get => _customAnswerPlaceholder;
        set => _customAnswerPlaceholder = value ?? "Type something.";
    }

    /// <summary>
    /// Gets or sets the number of custom input options to automatically add for each question.
    /// Default is 0. Used when a question specifies neither its own count nor placeholders.
    /// </summary>
    public int CustomInputs
    {
        get => _customInputs;
        set => _customInputs = Math.Max(0, value);
    }

    /// <summary>
    /// Adds a question to ask the user.
    /// </summary>
    /// <param name="question">The question to ask.</param>
    /// <returns>This instance for method chaining.</returns>
    public AskUserQuestionsComponent AddQuestion(Question question)
    {
        _questions.Add(question);
        // Answers are kept index-aligned with questions and tabs; RenderUI and the tab completion
        // callback rely on position i meaning the same question in all three lists.
        _answers.Add(new QuestionAnswer { Header = question.Header, Question = question.QuestionText });

        // Determine how many custom inputs to add
        var placeholders = question.CustomInputPlaceholders;
        // An explicit count wins even when it is smaller than the number of placeholders;
        // otherwise the placeholder count is used, then the component default.
        var customInputCount = question.CustomInputs.HasValue 
            ? question.CustomInputs.Value 
            : (placeholders.Count > 0 ? placeholders.Count : _customInputs);

        var selectionList = new SelectionListComponent
        {
            Options = new SelectionListOptions
            {
                MultiSelect = question.MultiSelect,
                ShowFooter = true,
                FooterText = "Enter to select · Tab/Arrow keys to navigate · Esc to cancel",
                CustomInputs = customInputCount
            }
        };

        foreach (var option in question.Options)
        {
            selectionList.AddItem(option.Label, option.Description);
        }
        
        // Add custom input options with per-instance placeholders
        for (int i = 0; i < customInputCount; i++)
        {
            // Inputs beyond the supplied placeholders use the shared placeholder text.
            var placeholder = i < placeholders.Count ? placeholders[i] : _customAnswerPlaceholder;
            selectionList.AddCustomInput(placeholder, "");
        }

        // Bind the selection list to the answer data so it accumulates results
        selectionList.BoundData = _answers[^1];
        // All lists share one colours object, so changing a property on it affects every question.
        selectionList.Colors = _selectionColors;
        _selectionLists.Add(selectionList);
        
        // Add tab for this question
        _tabComponent.AddContentTab(question.Header);
        
        return this;
    }

    /// <summary>
    /// Shows the questionnaire and collects answers.
    /// </summary>
    /// <returns>A tuple containing the list of answers and the result.</returns>
    public (List<QuestionAnswer> Answers, InputResult Result) Ask()
    {
        // This runs before the submit tab is added; calling Ask again adds another Submit tab each
        // time.
        _tabComponent.SetCurrentTab(0);
        
        // Reset selection lists to first option
        foreach (var list in _selectionLists)
            list.SetHighlightedIndex(0);
        
        // Add submit tab as action tab
        _tabComponent.AddActionTab("Submit", "✓");

        // Hide cursor for better UX
        Console.CursorVisible = false;

        try
        {
            while (true)
            {
                RenderUI();
                var result = HandleInput();

                if (result == InputResult.Submit)
                {
                    var answeredQuestions = _answers.Where(a => a.HasAnswer).ToList();
                    return (answeredQuestions, result);
                }
                
                if (result == InputResult.Cancel)
                {
                    return (new List<QuestionAnswer>(), result);
                }
            }
        }
        finally
        {
            Console.CursorVisible = true;
            // Runs on every exit path, including exceptions, so the terminal gets its cursor back
            // and is cleared.
            Console.Clear();
        }
    }

    /// <summary>
    /// Renders the UI to the console.
    /// </summary>
    private void RenderUI()
    {
        // The callback is given tab indices, which match answer indices only for the content tabs
        // it is called for.
        _tabComponent.UpdateCompletionStates(i => _answers[i].HasAnswer);
        
        Console.Clear();
        _tabComponent.Render();
        Console.WriteLine();

        if (_tabComponent.IsOnContentTab)
        {
            RenderQuestionTab();
        }
        else
        {
            RenderSubmitTab();
        }
    }

    /// <summary>
    /// Renders the current question tab.
    /// </summary>
    private void RenderQuestionTab()
    {
        int tabIndex = _tabComponent.CurrentTabIndex;
        var question = _questions[tabIndex];
        var selectionList = _selectionLists[tabIndex];

        // Question text
        AnsiConsole.MarkupLine($"[{_colors.QuestionText}]{Spectre.Console.Markup.Escape(question.QuestionText)}[/]");
        Console.WriteLine();
        
        // Render selection list
        selectionList.Render();
    }

    /// <summary>
    /// Renders the submit tab.
    /// </summary>
    private void RenderSubmitTab()
    {
        // Title
        AnsiConsole.MarkupLine("[" + _colors.SubmitTitle + "]Review your answers[/]");
        Console.WriteLine();

        var answeredCount = _answers.Count(a => a.HasAnswer);
        var totalCount = _questions.Count;

        if (answeredCount < totalCount)
        {
            AnsiConsole.MarkupLine("[" + _colors.SubmitWarning + "]⚠ You have not answered all questions[/]");
            Console.WriteLine();
        }

        // Show summary of answers
        for (int i = 0; i < _questions.Count; i++)
        {
            var answer = _answers[i];
            if (answer.HasAnswer)
            {
                AnsiConsole.MarkupLine("[" + _colors.SubmitQuestionBullet + "]•[/] " + Spectre.Console.Markup.Escape(answer.Question));
                var allSelections = new List<string>();
                allSelections.AddRange(answer.SelectedOptions);
                // Empty custom texts are placeholders that keep positions aligned, so they are
                // left out of the summary.
                allSelections.AddRange(answer.CustomTexts.Where(t => !string.IsNullOrEmpty(t)));
                var displayText = string.Join(", ", allSelections);
                AnsiConsole.MarkupLine($"  [{_colors.SubmitAnswerArrow}]→[/] " +
                    $"[{_colors.SubmitAnswer}]{Spectre.Console.Markup.Escape(displayText)}[/]");
            }
        }

        Console.WriteLine();
        AnsiConsole.MarkupLine("[" + _colors.SubmitPrompt + "]Ready to submit your answers?[/]");
        Console.WriteLine();

        string opt1Indicator = _submitOptionIndex == 0 ? "[" + _selectionColors.SelectionIndicator + "]>[/]" : " ";
        string opt2Indicator = _submitOptionIndex == 1 ? "[" + _selectionColors.SelectionIndicator + "]>[/]" : " ";
        string opt1Color = _submitOptionIndex == 0 ? _selectionColors.OptionLabel : _selectionColors.OptionLabelUnselected;
        string opt2Color = _submitOptionIndex == 1 ? _selectionColors.OptionLabel : _selectionColors.OptionLabelUnselected;

        AnsiConsole.MarkupLine(opt1Indicator + " 1. [" + opt1Color + "]Submit answers[/]");
        AnsiConsole.MarkupLine(opt2Indicator + " 2. [" + opt2Color + "]Cancel[/]");
    }

    /// <summary>
    /// Handles keyboard input.
    /// </summary>
    private InputResult HandleInput()
    {
        var key = AnsiConsole.Console.Input.ReadKey(true) ?? default;

        if (_tabComponent.IsOnContentTab)
            return HandleQuestionInput(key);
        else
            return HandleSubmitInput(key);
    }

    /// <summary>
    /// Handles input for question tabs.
    /// </summary>
    private InputResult HandleQuestionInput(ConsoleKeyInfo key)
    {
        // Tab and left/right arrows are used by the tabs first and never reach the selection list.
        if (_tabComponent.HandleNavigationKey(key) != TabNavigationResult.None)
            return InputResult.Continue;

        int tabIndex = _tabComponent.CurrentTabIndex;
        var selectionList = _selectionLists[tabIndex];

        var result = selectionList.HandleInput(key);

        switch (result)
        {
            case SelectionInputResult.Confirmed:
                // Save answer using bound data
                selectionList.SaveToBoundData();

                // Auto-advance to next tab after answering (last question advances to submit tab)
                _tabComponent.MoveToNextTab();
                // MoveToNextTab wraps by default, but from the last question it reaches the submit
                // tab, which comes after it.
                break;

            case SelectionInputResult.CustomInput:
                // The return value is ignored because PromptCustomInput has already saved the text
                // to the bound answer.
                selectionList.PromptCustomInput();
                break;

            case SelectionInputResult.Cancelled:
                return InputResult.Cancel;
        }

        return InputResult.Continue;
    }

    /// <summary>
    /// Handles input for the submit tab.
    /// </summary>
    private InputResult HandleSubmitInput(ConsoleKeyInfo key)
    {
        // Navigation keys are handled here too, but the switch below still runs; none of those
        // keys appear in it.
        _tabComponent.HandleNavigationKey(key);

        switch (key.Key)
        {
            case ConsoleKey.UpArrow:
                _submitOptionIndex = 0;
                break;

            case ConsoleKey.DownArrow:
                _submitOptionIndex = 1;
                break;

            case ConsoleKey.Enter:
            case ConsoleKey.D1:
            case ConsoleKey.NumPad1:
                // Pressing 1 submits whichever option is highlighted; Enter follows the highlight.
                if (_submitOptionIndex == 0 || key.Key == ConsoleKey.D1 || key.Key == ConsoleKey.NumPad1)
                    return InputResult.Submit;
                else
                    return InputResult.Cancel;

            case ConsoleKey.D2:
            case ConsoleKey.NumPad2:
                return InputResult.Cancel;

            case ConsoleKey.Escape:
                return InputResult.Cancel;
        }

        return InputResult.Continue;
    }
}
