/*
 * Holds one period at a given Resolution and builds a caption that numbers it among the same
 * year's periods of that Resolution. Its position is kept in Index after the first lookup.
 */
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using tornevo.Core.PersistentData;
using System;

namespace alneria.ORM.Model;

public class SnapshotDate : ORMObject

{
    public SnapshotDate()
    {
        Code = -1;
    }

    public SnapshotDate(Resolution resolution, DateTime datebegin, DateTime dateend) : this()
    {
        Visible = true;
        this.Resolution = resolution;
        DateBegin = datebegin;
        DateEnd = dateend;
    }

    public override int Code { get; set; }
    public override bool Visible { get; set; }
    public Resolution Resolution { get; set; }
    public DateTime DateBegin { get; set; }
    public DateTime DateEnd { get; set; }

    public int? Index { get; set; }
    /// <summary>
    /// Index is looked up only while it is null, so later changes to Resolution or DateBegin keep
    /// the old number. The translated pattern's first slot gets the 1-based position, so an Index
    /// of 2 prints 3, and its second slot gets DateBegin's year.
    /// </summary>
    public string GetCaption(string suffix, object? language)
    {
        if (!Index.HasValue)
        {
            var list = CommonLists.GetSnapshotDatesByYear(this.Resolution, this.DateBegin.Year);
            Index = list.IndexOf(this);
        }

        return string.Format(TranslateUtils.TranslateEnum<Resolution>(suffix, this.Resolution), Index.Value + 1,
            DateBegin.Year);
    }
}
