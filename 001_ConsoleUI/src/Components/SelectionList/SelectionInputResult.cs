/*
 * The four possible results of handling one input in a selection list.
 */
namespace ConsoleUI.Components.SelectionList;

public enum SelectionInputResult
{
    Continue,
    Confirmed,
    CustomInput,
    Cancelled
}
