/*
 * Chooses whether a toggle is drawn as a switch or as a checkbox.
 */
namespace DaltaVio.DX.Controls {
    public enum ToggleKindEnum
    {
        ToggleSwitch,
        Checkbox
    }
}
