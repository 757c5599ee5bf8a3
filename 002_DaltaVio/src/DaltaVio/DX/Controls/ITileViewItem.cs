/*
 * Read-only data that one tile in a tile view supplies: names, description, two text lines, two
 * labels, two image keys, priority name, initials, a status and a selected state. Members returns
 * further items of the same interface, so one tile can stand for a group of tiles. ImageCollection
 * gives the item its own Dict<string> of images beside the two image keys.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;

using tornevo.Core;

namespace DaltaVio.DX.Controls {
    public interface ITileViewItem {
        bool Selected { get; }
        string Name { get; }
        string FullName { get; }
        string Description { get; }
        string Line1 { get; }
        string Line2 { get; }
        string Label1 { get; }
        string Label2 { get; }
        string Image2 { get; }
        string Image1 { get; }
        string PriorityName { get; }
        string Initials { get; }
        TileItemStatus Status { get; }
        IEnumerable<ITileViewItem> Members { get; }
        Dict<string> ImageCollection { get; }
    }
}
