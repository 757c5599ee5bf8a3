/*
 * Grid helpers for custom-field columns, header context buttons, column discovery and cancelling
 * new rows. A custom field is a column whose field name starts with "_custom" followed by a
 * number. GetGridColumnsWithTextAndParentCaptions filters the first view's columns with HasCaption
 * and labels them with the captions of the enclosing layout items. When there are no such
 * captions, it uses the grid's own text as checked by HasText. CancelNewRowProcess backs out of an
 * uncommitted new row and clears the active editor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using tornevo.Core.DataTypes.Utilities;
using DaltaVio.DX.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Frames;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using tornevo.Core.API.Utils;
using DaltaVio.DX.Controls.DXLayout;
using tornevo.Core;

namespace DaltaVio.DX.Controls.DXGrid
{
    public static class Extensions
    {
        public static bool IsCustomField(this GridColumn gc) => gc.FieldName != null && gc.FieldName.StartsWith("_custom");
        public static int GetCustomFieldNumber(this GridColumn gc) => !IsCustomField(gc) ? -1 : GetCustomFieldNumber( gc.FieldName );
        /// <summary>
        /// Every "_custom" occurrence is removed and the rest is parsed, so "_custom12" gives 12
        /// and other names give -1; a non-numeric remainder such as "_customX" makes int.Parse
        /// throw FormatException.
        /// </summary>
        public static int GetCustomFieldNumber(this string fieldname) => !fieldname.StartsWith("_custom") ? -1 : int.Parse(fieldname.Replace("_custom", ""));

        internal static ContextButton CreateContextButton(IconType iconType, string tooltip, int iconSize = 12)
        {
            var cb = new SimpleContextButton();
            cb.AlignmentOptions.Panel = ContextItemPanel.Header;
            cb.AlignmentOptions.Position = ContextItemPosition.Inner;
            cb.ImageOptionsCollection.ItemNormal.SvgImage = DXImage.GetVariousSvgImage(iconSize, iconType);
            // Names from the enum attribute come first and the member name is appended last, so
            // the first entry is the attribute's first name when there is one, else the member
            // name.
            var names = iconType.GetEnumAttr<tornevo.Core.API.Utils.EnumAttribute, IconType>()?.Names.ToList() ?? [];
            names.Add(iconType.ToString());
            var name = names.First();
            // The button name is "btn" plus that name, while Tag keeps the bare name.
            cb.Name = $"btn{name}";
            cb.Tag = name;
            cb.ToolTip = tooltip;

            return cb;
        }

        /// <summary>
        /// gets all columns of a grid where text captions exist
        /// </summary>
        /// <param name="gridControl"></param>
        /// <param name="lc"></param>
        /// <param name="onlyVisible"></param>
        /// <param name="onlyEditable"></param>
        /// <param name="onlyWithText"></param>
        /// <returns></returns>
        public static IEnumerable<(IComponent, string text, List<string> parents)> GetGridColumnsWithTextAndParentCaptions(this GridControl gridControl, LayoutControl lc = null, bool onlyVisible = true, bool onlyEditable = true, bool onlyWithText = true)
        {
            var list = new List<(IComponent, string, List<string> parents)>();
            // Only the first view is examined; if it is not a ColumnView the result is empty.
            if (gridControl.Views.FirstOrDefault() is ColumnView cv)
            {
                var columns = cv.Columns.Where(x => (!onlyVisible || x.Visible) && (!onlyEditable || !x.ReadOnly) && (!onlyWithText || HasCaption(x)));
                var parentCaptions = new List<string>();
                if (lc != null)
                {
                    var itm = lc.GetItemByControl(gridControl);
                    // The texts of all layout items enclosing the grid become the parent caption
                    // path.
                    parentCaptions.AddRange(itm.GetAllParentItems().Select(p => p.Text).ToList());
                }
                // Without layout captions a single entry is used: ": " plus the grid text when it
                // has real text, otherwise an empty string.
                if (parentCaptions.Count == 0)
                {
                    var added = HasText(gridControl) ? ": " + gridControl.Text : "";
                    parentCaptions.Add(added);
                }
                // The last entry of the path is marked with "(Grid)".
                var pcc = parentCaptions.Last();
                if (pcc != null)
                    parentCaptions[parentCaptions.Count-1] = pcc.AppendText("(Grid)");
                // All returned tuples share the same parentCaptions list instance, so changing it
                // for one column changes it for all of them.
                list.AddRange(columns.Select(x => (x as IComponent, x.GetCaption(), parentCaptions)));         
            }
            return list;
        }
        /// <summary>
        /// gets the Control Text if available or the Name
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        public static string GetText(this GridControl control) => control.HasText() ? control.Text : control.Name;

        /// <summary>
        /// The text counts only when it is not empty and is not merely a copy of the control name.
        /// </summary>
        public static bool HasText(this GridControl control) => !control.Text.IsEmpty() && control.Text != control.Name;
        /// <summary>
        /// A caption counts only when it is not empty and differs from the column name.
        /// </summary>
        public static bool HasCaption(this GridColumn gc) => !gc.Caption.IsEmpty() && gc.Caption != gc.Name;

        public static bool CancelNewRowProcess(this GridView view)
        {
            bool ret = false;
            // Returns false without touching anything when the view does not have focus.
            if (!view.IsFocusedView) return ret;

            // Pending edits are discarded only on the new-item row, and only this case makes the
            // method return true.
            if (view.FocusedRowHandle == GridControl.NewItemRowHandle)
            {
                view.CancelUpdateCurrentRow();
                ret = true;
            }
            // this prevents the grid from closing the row editor
            if (view.ActiveEditor is GridLookUpEdit gle)
            {
                gle.EditValue = null;
            }
            else if (view.ActiveEditor is BaseEdit be)
            {
                be.EditValue = null;
            }
            // The return value reports only the new-row cancel; the editor value is cleared
            // whenever an editor is active, even on an existing row.
            return ret;
        }
    }
}
