using System;
using System.Collections.Generic;
using System.Linq;
using ConsoleUI.Utils;
using Spectre.Console;

namespace ConsoleUI.Components.SelectionList;

/// <summary>
/// A selectable list component for console applications with support for single and multi-select modes.
/// </summary>
public class SelectionListComponent
{
    /// <summary>
    /// Items are kept in insertion order; an item's position is its 1-based on-screen number minus
    /// one and the key used by the selection set and custom-row map.
    /// </summary>
    private readonly List<SelectionItem> _items = new List<SelectionItem>();
    private int _highlightedIndex = 0;
    /// <summary>
    /// Holds item positions, not labels, so two items with the same label can be checked
    /// separately; it is kept in step with each item's IsSelected flag.
    /// </summary>
    private readonly HashSet<int> _selectedIndices = new HashSet<int>();
    private SelectionListColors _colors = new SelectionListColors();
    private SelectionListOptions _options = new SelectionListOptions();
    private ISelectionListData? _boundData;

    /// <summary>
    /// Gets or sets the optional bound data for accumulating selection results.
    /// </summary>
    public ISelectionListData? BoundData
    {
        get => _boundData;
        set => _boundData = value;
    }
    /// <summary>
    /// Maps a custom input's item position to the console row it was last drawn on; it is rebuilt
    /// on every Render, and prompting is refused for any position not recorded here.
    /// </summary>
    private readonly Dictionary<int, int> _customInputRows = new Dictionary<int, int>();
    /// <summary>
    /// Set only when a printable key starts custom entry, so the prompt can echo that first
    /// character instead of losing it.
    /// </summary>
    private char? _initialInputChar;

    /// <summary>
    /// Gets or sets the color configuration for this component.
    /// </summary>
    public SelectionListColors Colors
    {
        get => _colors;
        set => _colors = value ?? new SelectionListColors();
    }

    /// <summary>
    /// Gets or sets the display options for this component.
    /// </summary>
    public SelectionListOptions Options
    {
        get => _options;
        set => _options = value ?? new SelectionListOptions();
    }

    /// <summary>
    /// Gets the currently highlighted option index (0-based).
    /// </summary>
    public int HighlightedIndex => _highlightedIndex;

    /// <summary>
    /// Gets the total number of selectable options.
    /// </summary>
    public int TotalOptions => _items.Count;

    /// <summary>
    /// Gets whether the highlighted item is a custom input option.
    /// </summary>
    public bool IsCustomInputHighlighted => 
        _highlightedIndex >= 0 && _highlightedIndex < _items.Count && _items[_highlightedIndex].IsCustomInput;

    /// <summary>
    /// Gets or sets the custom text for the highlighted custom input item.
    /// </summary>
    public string? CustomText
    {
        // The getter returns the first item that has text, while the setter writes to the first
        // custom input, so with several custom inputs the two can refer to different items.
        get => _items.FirstOrDefault(i => i.HasCustomText)?.CustomText;
        set
        {
            var item = _items.FirstOrDefault(i => i.IsCustomInput);
            if (item != null)
                item.CustomText = value;
        }
    }

    /// <summary>
    /// Gets whether any custom input has text entered.
    /// </summary>
    public bool HasCustomText => _items.Any(i => i.HasCustomText);

    /// <summary>
    /// Gets the set of selected indices (for multi-select mode).
    /// </summary>
    public IReadOnlyCollection<int> SelectedIndices => _selectedIndices;

    /// <summary>
    /// Gets the list of all selection items.
    /// </summary>
    public IReadOnlyList<SelectionItem> Items => _items;

    /// <summary>
    /// Gets the list of custom input items with their indices.
    /// </summary>
    public IEnumerable<(int Index, SelectionItem Item)> CustomInputItems => 
        _items.Select((item, idx) => (Index: idx, Item: item))
              .Where(x => x.Item.IsCustomInput);

    /// <summary>
    /// Adds an item to the selection list.
    /// </summary>
    /// <param name="item">The item to add.</param>
    /// <returns>This instance for method chaining.</returns>
    public SelectionListComponent AddItem(SelectionItem item)
    {
        _items.Add(item);
        return this;
    }

    /// <summary>
    /// Adds a selectable item to the list.
    /// </summary>
    /// <param name="label">The option label.</param>
    /// <param name="description">Optional description for the option.</param>
    /// <returns>This instance for method chaining.</returns>
    public SelectionListComponent AddItem(string label, string description = "")
    {
        _items.Add(new SelectionItem(label, description));
        return this;
    }

    /// <summary>
    /// Adds a custom input option that allows free-form text entry.
    /// </summary>
    /// <param name="placeholder">Placeholder text shown when no custom text has been entered.</param>
    /// <param name="description">Optional description for this custom input option.</param>
    /// <returns>This instance for method chaining.</returns>
    public SelectionListComponent AddCustomInput(string placeholder = "Type something.", string description = "")
    {
        _items.Add(SelectionItem.CreateCustomInput(placeholder, description));
        return this;
    }

    /// <summary>
    /// Clears all options from the list.
    /// </summary>
    public void Clear()
    {
        _items.Clear();
        _selectedIndices.Clear();
        _highlightedIndex = 0;
        _customInputRows.Clear();
    }

    /// <summary>
    /// Resets the current selection state whilst keeping options.
    /// </summary>
    public void ResetSelection()
    {
        _selectedIndices.Clear();
        _highlightedIndex = 0;
        foreach (var item in _items)
            item.IsSelected = false;
    }

    /// <summary>
    /// Sets the highlighted index programmatically.
    /// </summary>
    /// <param name="index">The index to highlight (0-based).</param>
    public void SetHighlightedIndex(int index)
    {
        if (index >= 0 && index < TotalOptions)
            _highlightedIndex = index;
    }

    /// <summary>
    /// Sets the answered state for a specific item by index.
    /// </summary>
    /// <param name="index">The item index (0-based).</param>
    /// <param name="isAnswered">Whether the item has been answered.</param>
    public void SetItemAnswered(int index, bool isAnswered)
    {
        if (index >= 0 && index < _items.Count)
            _items[index].IsAnswered = isAnswered;
    }

    /// <summary>
    /// Sets the answered state for multiple items by their labels.
    /// </summary>
    /// <param name="answeredLabels">The labels of items that should be marked as answered.</param>
    public void SetAnsweredFromLabels(IEnumerable<string> answeredLabels)
    {
        // Matching is by exact label, so every item sharing a listed label is marked answered.
        var answeredSet = new HashSet<string>(answeredLabels);
        foreach (var item in _items)
            item.IsAnswered = answeredSet.Contains(item.Label);
    }

    /// <summary>
    /// Sets the multi-selected indices.
    /// </summary>
    /// <param name="indices">The indices to mark as selected.</param>
    public void SetSelectedIndices(IEnumerable<int> indices)
    {
        // Only the index set is cleared here; IsSelected flags on items left out of the new set
        // stay as they were.
        _selectedIndices.Clear();
        foreach (var idx in indices)
        {
            // Out-of-range indices are skipped silently rather than throwing.
            if (idx >= 0 && idx < _items.Count)
            {
                _selectedIndices.Add(idx);
                _items[idx].IsSelected = true;
            }
        }
    }

    /// <summary>
    /// Renders the selection list to the console.
    /// </summary>
    public void Render()
    {
        // Sync runs before drawing so the answered marks and custom texts reflect the bound
        // answer, even after another tab changed it.
        SyncFromBoundData();
        // Rows are recorded again while drawing, because Console.Clear and a new layout make the
        // old row numbers meaningless.
        _customInputRows.Clear();
        
        for (int i = 0; i < _items.Count; i++)
        {
            if (_items[i].IsCustomInput)
                RenderCustomInputItem(i);
            else
                RenderItem(i);
        }

        if (_options.ShowFooter)
        {
            Console.WriteLine();
            AnsiConsole.MarkupLine($"[{_colors.Footer}]{_options.FooterText}[/]");
        }
    }

    /// <summary>
    /// Synchronises the component state from the bound data.
    /// </summary>
    private void SyncFromBoundData()
    {
        if (_boundData == null) return;

        // Labels are compared as a set, so duplicate entries in SelectedOptions count once.
        var selectedSet = new HashSet<string>(_boundData.SelectedOptions);
        
        // Sync non-custom items answered state
        foreach (var item in _items.Where(i => !i.IsCustomInput))
        {
            item.IsAnswered = selectedSet.Contains(item.Label);
        }

        // Sync custom inputs from CustomTexts list
        var customInputs = _items.Select((item, idx) => (Item: item, Index: idx)).Where(x => x.Item.IsCustomInput).ToList();
        // Custom texts are matched to custom inputs by position among custom inputs only: the
        // second custom input reads CustomTexts[1], and any input beyond the list's length is
        // cleared to null.
        for (int i = 0; i < customInputs.Count; i++)
        {
            var (item, _) = customInputs[i];
            // Get the text for this custom input by position
            item.CustomText = i < _boundData.CustomTexts.Count ? _boundData.CustomTexts[i] : null;
        }
    }

    /// <summary>
    /// Saves the current selection state to the bound data.
    /// </summary>
    public void SaveToBoundData()
    {
        if (_boundData == null) return;

        // In single-select mode, the highlighted item at the moment of confirming becomes the
        // answer.
        var highlightedItem = GetHighlightedItem();
        bool isCustomInput = highlightedItem?.IsCustomInput ?? false;

        if (_options.MultiSelect)
        {
            // For multi-select, save non-custom selected options
            _boundData.SelectedOptions.Clear();
            foreach (var idx in _selectedIndices)
            {
                // Indices past the end are skipped, so a stale index left after Clear cannot
                // throw.
                if (idx < _items.Count && !_items[idx].IsCustomInput)
                    _boundData.SelectedOptions.Add(_items[idx].Label);
            }
            // Save custom texts as separate entries for multi-select
            _boundData.CustomTexts.Clear();
            foreach (var item in _items.Where(i => i.IsCustomInput))
            {
                // Every custom input writes one entry, empty if it has no text, so positions stay
                // aligned with SyncFromBoundData.
                _boundData.CustomTexts.Add(item.CustomText ?? string.Empty);
            }
        }
        else
        {
            // For single-select, store either selected option OR custom text
            if (isCustomInput && highlightedItem.HasCustomText)
            {
                // Custom text selected - only save custom text, not the option label
                _boundData.SelectedOptions.Clear();
                _boundData.CustomTexts.Clear();
                // Counts the custom inputs up to and including the highlighted one; for example,
                // with items [A, B, custom, custom] and the highlight at 3, the result is 2 - 1 =
                // 1.
                var customIndex = _items.Take(_highlightedIndex + 1).Count(i => i.IsCustomInput) - 1;
                // Pads with empty strings so the text lands at the same position SyncFromBoundData
                // reads it from.
                while (_boundData.CustomTexts.Count <= customIndex)
                    _boundData.CustomTexts.Add(string.Empty);
                _boundData.CustomTexts[customIndex] = highlightedItem.CustomText;
            }
            else if (!isCustomInput && highlightedItem != null)
            {
                // Regular option selected - only save option, not custom text
                _boundData.SelectedOptions.Clear();
                // Only this label is kept, replacing any earlier answer or custom text.
                _boundData.SelectedOptions.Add(highlightedItem.Label);
                _boundData.CustomTexts.Clear();
            }
        }
    }

    /// <summary>
    /// Saves a specific custom input's text to the bound data.
    /// For single-select, calling this implies the custom text is the selected answer,
    /// so any selected option label is cleared.
    /// For multi-select, this adds the custom text while preserving other selections.
    /// </summary>
    private void SaveCustomTextToBoundData(int customInputIndex, string text)
    {
        if (_boundData == null) return;

        // In single-select mode there is one answer, so an option label or another custom text
        // saved earlier is removed first.
        if (!_options.MultiSelect)
        {
            // Single-select: setting custom text means this is the answer, not an option
            _boundData.SelectedOptions.Clear();
            _boundData.CustomTexts.Clear();
        }

        // Ensure list is large enough
        while (_boundData.CustomTexts.Count <= customInputIndex)
            _boundData.CustomTexts.Add(string.Empty);
        _boundData.CustomTexts[customInputIndex] = text;
    }

    /// <summary>
    /// Renders a single selection item to the console.
    /// </summary>
    /// <param name="index">The index of the item to render.</param>
    private void RenderItem(int index)
    {
        var item = _items[index];
        bool isHighlighted = index == _highlightedIndex;

        string indicator = isHighlighted 
            ? ColorUtils.AnsiColor(">", _colors.SelectionIndicator, null, false) 
            : " ";

        // Number and label use different colours based on answered/highlighted state
        string labelColor;
        if (item.IsAnswered)
        {
            labelColor = _colors.AnsweredCheckmark;
        }
        else if (isHighlighted)
        {
            labelColor = _colors.OptionLabel;
        }
        else
        {
            labelColor = _colors.OptionLabelUnselected;
        }

        string numPrefix = $"[{labelColor}]{index + 1}.[/]";
        // The markup tags are built by concatenation and the label is escaped, so '[' in a label
        // cannot break the markup.
        string answeredMark = item.IsAnswered ? " [" + _colors.AnsweredCheckmark + "]✓[/]" : "";

        if (_options.MultiSelect)
        {
            bool isChecked = _selectedIndices.Contains(index);
            string checkbox = isChecked 
                ? $"[{_colors.MultiSelectChecked}]■[/]" 
                : $"[{_colors.MultiSelectUnchecked}]□[/]";
            
            AnsiConsole.MarkupLine($"{indicator} {numPrefix} {checkbox} " +
                $"[{labelColor}]{Markup.Escape(item.Label)}[/]{answeredMark}");
        }
        else
        {
            AnsiConsole.MarkupLine($"{indicator} {numPrefix} " +
                $"[{labelColor}]{Markup.Escape(item.Label)}[/]{answeredMark}");
        }

        if (!string.IsNullOrEmpty(item.Description))
        {
            AnsiConsole.MarkupLine($"   [{_colors.OptionDescription}]{Markup.Escape(item.Description)}[/]");
        }
    }

    /// <summary>
    /// Renders a custom input item to the console.
    /// </summary>
    /// <param name="index">The index of the custom input item to render.</param>
    private void RenderCustomInputItem(int index)
    {
        var item = _items[index];
        bool isHighlighted = index == _highlightedIndex;
        bool hasCustomText = item.HasCustomText;

        string indicator = isHighlighted 
            ? "[" + _colors.SelectionIndicator + "]>[/]" 
            : " ";

        // Custom inputs always show as answered if they have text
        string labelColor = hasCustomText 
            ? _colors.AnsweredCheckmark 
            : (isHighlighted ? _colors.OptionLabel : _colors.CustomInputPlaceholder);

        // Unlike regular items, the number prefix here always uses OptionIndex rather than the
        // answered or highlight colour.
        string numPrefix = $"[{_colors.OptionIndex}]{index + 1}.[/]";
        string labelToShow = hasCustomText ? item.CustomText! : item.Label;
        string answeredMark = hasCustomText 
            ? " [" + _colors.AnsweredCheckmark + "]✓[/]" 
            : "";
        string cursor = isHighlighted && !hasCustomText 
            ? " [" + _colors.CustomInputCursor + "]▯[/]" 
            : "";

        if (_options.MultiSelect)
        {
            bool isChecked = _selectedIndices.Contains(index);
            string checkbox = isChecked 
                ? $"[{_colors.MultiSelectChecked}]■[/]" 
                : $"[{_colors.MultiSelectUnchecked}]□[/]";
            
            // Markup without a newline is used so that CursorTop below is still the row of this
            // item, not the next one.
            AnsiConsole.Markup($"{indicator} {numPrefix} {checkbox} " +
                $"[{labelColor}]{Markup.Escape(labelToShow)}[/]{answeredMark}{cursor}");
        }
        else
        {
            AnsiConsole.Markup($"{indicator} {numPrefix} " +
                $"[{labelColor}]{Markup.Escape(labelToShow)}[/]{answeredMark}{cursor}");
        }
        
        // Record this row for custom input
        _customInputRows[index] = Console.CursorTop;
        Console.WriteLine(); // End the line so next render starts fresh
        
        if (!string.IsNullOrEmpty(item.Description))
        {
            AnsiConsole.MarkupLine($"   [{_colors.OptionDescription}]{Markup.Escape(item.Description)}[/]");
        }
    }

    /// <summary>
    /// Handles keyboard input for the selection list.
    /// </summary>
    /// <param name="key">The key info for the pressed key.</param>
    /// <returns>The selection input result.</returns>
    public SelectionInputResult HandleInput(ConsoleKeyInfo key)
    {
        switch (key.Key)
        {
            case ConsoleKey.UpArrow:
                MoveHighlight(-1);
                break;

            case ConsoleKey.DownArrow:
                MoveHighlight(1);
                break;

            case ConsoleKey.Spacebar:
                // The bounds check guards an empty list, where the highlight is 0 but no item
                // exists.
                if (_options.MultiSelect && _highlightedIndex < _items.Count)
                {
                    var item = _items[_highlightedIndex];
                    if (item.IsCustomInput)
                    {
                        // For custom input in multi-select, prompt for text first
                        if (item.HasCustomText)
                            ToggleSelection(_highlightedIndex);
                        else
                            return SelectionInputResult.CustomInput;
                    }
                    else
                    {
                        ToggleSelection(_highlightedIndex);
                    }
                }
                else if (IsCustomInputHighlighted)
                {
                    // Signal that custom text input is needed for single-select
                    return SelectionInputResult.CustomInput;
                }
                break;

            case ConsoleKey.Enter:
                return ConfirmSelection();

            case ConsoleKey.Escape:
                return SelectionInputResult.Cancelled;

            // Navigation and function keys are ignored
            case ConsoleKey.Tab:
            // These keys are listed so they fall through with no effect instead of reaching the
            // shortcut and typing checks below.
            case ConsoleKey.PageUp:
            case ConsoleKey.PageDown:
            case ConsoleKey.End:
            case ConsoleKey.Home:
            case ConsoleKey.LeftArrow:
            case ConsoleKey.RightArrow:
            case ConsoleKey.Insert:
            case ConsoleKey.Delete:
            case ConsoleKey.F1:
            case ConsoleKey.F2:
            case ConsoleKey.F3:
            case ConsoleKey.F4:
            case ConsoleKey.F5:
            case ConsoleKey.F6:
            case ConsoleKey.F7:
            case ConsoleKey.F8:
            case ConsoleKey.F9:
            case ConsoleKey.F10:
            case ConsoleKey.F11:
            case ConsoleKey.F12:
                break;

            default:
                // Digit shortcuts are tried first, so when they are on, typing 1 through 9 on a
                // custom input picks an item instead of starting text entry.
                if (_options.EnableNumericShortcuts)
                {
                    var shortcutResult = HandleNumericShortcut(key);
                    if (shortcutResult != SelectionInputResult.Continue)
                        return shortcutResult;
                }

                // If on custom input and a printable character is typed, start custom input
                if (IsCustomInputHighlighted && IsPrintableChar(key))
                {
                    _initialInputChar = key.KeyChar;
                    return SelectionInputResult.CustomInput;
                }
                break;
        }

        return SelectionInputResult.Continue;
    }

    /// <summary>
    /// Gets and clears the initial input character (if any) that started custom input.
    /// </summary>
    /// <returns>The initial character, or null if none.</returns>
    public char? GetAndClearInitialInputChar()
    {
        var ch = _initialInputChar;
        _initialInputChar = null;
        return ch;
    }

    /// <summary>
    /// Determines if a key press is a printable character.
    /// </summary>
    /// <param name="key">The key info to check.</param>
    /// <returns>True if the key represents a printable character; otherwise, false.</returns>
    private static bool IsPrintableChar(ConsoleKeyInfo key)
    {
        // A zero KeyChar comes from keys with no character, which char.IsControl does not catch by
        // itself.
        return !char.IsControl(key.KeyChar) && key.KeyChar != '\0';
    }

    /// <summary>
    /// Moves the highlight up or down in the list.
    /// </summary>
    /// <param name="direction">Positive for down, negative for up.</param>
    private void MoveHighlight(int direction)
    {
        if (TotalOptions == 0) return;
        int newIndex = _highlightedIndex + direction;

        if (_options.WrapAround)
        {
            // Adding TotalOptions keeps the modulo positive: with 4 items, moving up from 0 gives
            // (-1 + 4) % 4 = 3.
            newIndex = (newIndex + TotalOptions) % TotalOptions;
        }
        else
        {
            // Clamps to the first and last item.
            newIndex = Math.Max(0, Math.Min(newIndex, TotalOptions - 1));
        }

        _highlightedIndex = newIndex;
    }

    /// <summary>
    /// Toggles the selection state of the item at the given index.
    /// </summary>
    /// <param name="index">The index of the item to toggle.</param>
    private void ToggleSelection(int index)
    {
        if (_selectedIndices.Contains(index))
        {
            _selectedIndices.Remove(index);
            _items[index].IsSelected = false;
        }
        else
        {
            _selectedIndices.Add(index);
            _items[index].IsSelected = true;
        }
        // Saved at once, so a toggle counts without Enter on that tab.
        SaveToBoundData();
    }

    /// <summary>
    /// Confirms the current selection.
    /// </summary>
    /// <returns>The selection input result.</returns>
    private SelectionInputResult ConfirmSelection()
    {
        // Enter on a custom input asks for text instead of confirming, so a custom answer is
        // always saved through the prompt path.
        if (IsCustomInputHighlighted)
            return SelectionInputResult.CustomInput;
        
        return SelectionInputResult.Confirmed;
    }

    /// <summary>
    /// Handles numeric shortcut key presses (1-9).
    /// </summary>
    /// <param name="key">The key info for the pressed key.</param>
    /// <returns>The selection input result.</returns>
    private SelectionInputResult HandleNumericShortcut(ConsoleKeyInfo key)
    {
        int? number = key.Key switch
        {
            ConsoleKey.D1 or ConsoleKey.NumPad1 => 1,
            ConsoleKey.D2 or ConsoleKey.NumPad2 => 2,
            ConsoleKey.D3 or ConsoleKey.NumPad3 => 3,
            ConsoleKey.D4 or ConsoleKey.NumPad4 => 4,
            ConsoleKey.D5 or ConsoleKey.NumPad5 => 5,
            ConsoleKey.D6 or ConsoleKey.NumPad6 => 6,
            ConsoleKey.D7 or ConsoleKey.NumPad7 => 7,
            ConsoleKey.D8 or ConsoleKey.NumPad8 => 8,
            ConsoleKey.D9 or ConsoleKey.NumPad9 => 9,
            _ => null
        };

        // Numbers above the item count are ignored. Items from the tenth on can only be reached
        // with the arrow keys.
        if (number.HasValue && number.Value <= TotalOptions)
        {
            // The shortcut moves the highlight and then confirms in one step, so the pressed item
            // becomes the saved answer.
            _highlightedIndex = number.Value - 1;
            return ConfirmSelection();
        }

        return SelectionInputResult.Continue;
    }

    /// <summary>
    /// Prompts for custom text input for a custom input item.
    /// </summary>
    /// <returns>The custom text entered, or null if cancelled.</returns>
    public string? PromptCustomInput()
    {
        if (!IsCustomInputHighlighted || !_customInputRows.ContainsKey(_highlightedIndex))
            return null;

        return PromptCustomInputAt(_highlightedIndex);
    }

    /// <summary>
    /// Prompts for custom text input at a specific index.
    /// </summary>
    /// <param name="index">The index of the custom input item.</param>
    /// <returns>The custom text entered, or null if cancelled.</returns>
    public string? PromptCustomInputAt(int index)
    {
        if (index < 0 || index >= _items.Count || !_items[index].IsCustomInput)
            return null;

        if (!_customInputRows.ContainsKey(index))
            return null;

        var item = _items[index];
        int row = _customInputRows[index];
        
        // Check if we have an initial character from the keypress
        char? initialChar = GetAndClearInitialInputChar();
        
        // Show cursor and position at input location
        Console.CursorVisible = true;
        // Blanks the whole row before rewriting it, because the placeholder text would otherwise
        // stay visible after the typed input. The cursor moves up relative to where it is, as
        // Mono counts colour codes as columns and so misplaces absolute rows below coloured lines.
        AnsiConsole.Cursor.MoveUp(Console.CursorTop - row);
        Console.Write("\r" + new string(' ', Console.WindowWidth) + "\r"); // Clear line
        
        // Write indicator and number prefix
        AnsiConsole.Markup($"[{_colors.SelectionIndicator}]>[/] {index + 1}. ");
        
        // Echo the character that was already typed and read the rest of the line key by key, so
        // Backspace can erase that first character too.
        string input = initialChar?.ToString() ?? "";
        Console.Write(input);
        for (var k = AnsiConsole.Console.Input.ReadKey(true); k?.Key != ConsoleKey.Enter; k = AnsiConsole.Console.Input.ReadKey(true))
        {
            if (k?.Key == ConsoleKey.Backspace && input.Length > 0) { input = input.Substring(0, input.Length - 1); AnsiConsole.Cursor.MoveLeft(); Console.Write(' '); AnsiConsole.Cursor.MoveLeft(); }
            else if (k is { } c && IsPrintableChar(c)) { input += c.KeyChar; Console.Write(c.KeyChar); }
        }
        Console.CursorVisible = false;

        // Blank or whitespace input leaves the previous text and bound data unchanged and returns
        // null.
        if (!string.IsNullOrWhiteSpace(input))
        {
            item.CustomText = input;
            
            // Save custom text to bound data
            if (_boundData != null)
            {
                // Find which custom input index this is
                var customInputIndex = _items.Take(index + 1).Count(i => i.IsCustomInput) - 1;
                SaveCustomTextToBoundData(customInputIndex, input);
            }
            
            return input;
        }

        return null;
    }

    /// <summary>
    /// Gets the currently highlighted item.
    /// </summary>
    /// <returns>The highlighted item, or null if the index is out of range.</returns>
    public SelectionItem? GetHighlightedItem()
    {
        if (_highlightedIndex >= 0 && _highlightedIndex < _items.Count)
            return _items[_highlightedIndex];
        return null;
    }

    /// <summary>
    /// Gets the list of selected item labels (excluding custom input items).
    /// </summary>
    /// <returns>A list of selected labels.</returns>
    public List<string> GetSelectedLabels()
    {
        return _selectedIndices
            .Where(i => i < _items.Count && !_items[i].IsCustomInput)
            .Select(i => _items[i].Label)
            .ToList();
    }

    /// <summary>
    /// Gets the highlighted label (for single-select mode, excluding custom input).
    /// </summary>
    /// <returns>The highlighted label, or null if on a custom input.</returns>
    public string? GetHighlightedLabel()
    {
        var item = GetHighlightedItem();
        // Returns null both when there is no highlighted item and when a custom input is
        // highlighted.
        return item?.IsCustomInput != true ? item?.Label : null;
    }

    /// <summary>
    /// Gets all custom text values from custom input items.
    /// </summary>
    /// <returns>A list of custom text values that have been entered.</returns>
    public List<string> GetCustomTextValues()
    {
        return _items
            .Where(i => i.HasCustomText)
            .Select(i => i.CustomText!)
            .ToList();
    }

    /// <summary>
    /// Gets the custom text for the highlighted item, if it's a custom input.
    /// </summary>
    /// <returns>The custom text, or null if not a custom input or no text entered.</returns>
    public string? GetHighlightedCustomText()
    {
        var item = GetHighlightedItem();
        return item?.IsCustomInput == true ? item.CustomText : null;
    }

    /// <summary>
    /// Clears all custom text values from custom input items.
    /// </summary>
    public void ClearCustomText()
    {
        foreach (var item in _items.Where(i => i.IsCustomInput))
            item.CustomText = null;
    }
}
