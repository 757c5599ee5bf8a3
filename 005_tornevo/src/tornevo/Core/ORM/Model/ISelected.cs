/*
 * Selection state, plus a settable caption for the selected item.
 */
namespace tornevo.Core.ORM.Model;

public interface ISelected
{
    bool Selected { get; set; }
    string SelectedCaption { get; set; }
}
