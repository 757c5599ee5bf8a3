/*
 * Exposes a selection list's selected options, custom texts and whether an answer exists.
 */
using System.Collections.Generic;

namespace ConsoleUI.Components.SelectionList;

public interface ISelectionListData
{
    IList<string> SelectedOptions { get; }
    IList<string> CustomTexts { get; }
    bool HasAnswer { get; }
}
