/*
 * Severity levels for a tile, from Disabled at -1 up to Critical at 3. Each level carries a Common
 * label that can differ from its name, so Normal maps to Low and Warning to Medium.
 */
using tornevo.Core.ORM.Model.Attributes;

namespace DaltaVio.DX.Controls {
    public enum TileItemStatus {
        [Common("Disabled")]
        Disabled = -1,
        [Common("Low")]
        Normal = 0,
        [Common("Info")]
        Information = 1,
        [Common("Medium")]
        Warning = 2,
        [Common("High")]
        Critical = 3
    }
}
