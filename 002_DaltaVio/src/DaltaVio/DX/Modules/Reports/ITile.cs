using System;

namespace DaltaVio.DX.Modules.Reports
{
    /// <summary>
    /// The slots of a tile in the tile lists (TileView.TileView_Columns maps each to a field of the
    /// list's records).
    /// </summary>
    public interface ITile
    {
        string Title { get; }
        string SubTitle { get; }
        string PlainText { get; }
        DateTime? Date { get; }
        bool Read { get; }
        int Priority { get; }
    }
}
