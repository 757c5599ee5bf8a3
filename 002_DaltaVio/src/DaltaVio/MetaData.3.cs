/*
 * Sets up DevExpress editors for the form's data screens. It gives layout captions, buttons and
 * radio items keyboard mnemonics, adds tooltip icons with click-to-show hints, puts a
 * delete-button column on tree lists and grids, shows, hides and sizes layout items and grid
 * columns, and sets the modified state when the user edits. DoLayoutControl starts the chain: it
 * clears the used-letter list, then passes each group to DoLayoutControlGroup and each item to
 * DoLayoutControlItem. Those call SetShortcut and SetTooltip. Shared state includes
 * layoutItemShortcuts, LayoutControls, layoutcontrolwithtooltips and the deletebutton and
 * emptytextedit fields, which the last adddeletebutton call sets.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Security.Principal;
using System.Windows.Forms;

using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.HitInfo;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using tornevo.Core.API.Utils;
using System.Reflection.Emit;
using tornevo.Core;

namespace DaltaVio
{
    public partial class MetaData : IDisposable
    {	

        /// <summary>
        /// Removes the default error icon from LayoutControlGroup captions, searching child
        /// controls recursively until a LayoutControl is found; once one is reached, its own child
        /// controls are not searched further.
        /// </summary>
        internal void CleanTabErrorIcons(Control control)
        {

            if (control is LayoutControl)
            {
                // Only groups whose caption image is the shared default error icon are cleared, so
                // any other caption image stays in place.
                foreach (LayoutControlGroup tabgr in (control as LayoutControl).Items.OfType<LayoutControlGroup>().Where(g => g.CaptionImageOptions.SvgImage == AppAppearance.DefaultErrorIcon))
                    tabgr.CaptionImageOptions.SvgImage = null;
            }
            else if (control.Controls != null)
            {
                foreach (Control nestedControl in control.Controls)
                {
                    CleanTabErrorIcons(nestedControl);
                }

            }

        }

        private void MetaData_CellValueChanged(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e)
        {
            // A tree list cell edit, a node drop and a checked-list toggle each set the modified
            // state through SetModifiedIfNotDisabled.
            SetModifiedIfNotDisabled(ModifiedEnum.MODIFIED_YES);
        }
        private void MetaData_AfterDropNode(object sender, AfterDropNodeEventArgs e)
        {
            SetModifiedIfNotDisabled(ModifiedEnum.MODIFIED_YES);
        }

        private void MetaData_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            SetModifiedIfNotDisabled(ModifiedEnum.MODIFIED_YES);
        }

        private static void CloseVirtualKeyboard(object o)
        {

            // Acts only while the static requestToCloseVirtualKeyboard flag is set, and only if
            // the on-screen keyboard window is found.
            if (requestToCloseVirtualKeyboard)
            {
                // windows 10 virtual keyboard window properties: CMATH_NotKMPWindow, IPTip_Main_Window
                IntPtr TabTipWindow = FindWindow("IPTip_Main_Window", null);
                if (TabTipWindow.ToInt32() > 0)
                {
                    SendMessage(TabTipWindow, 0x112, SC_CLOSE, 0);//WM_SYSCOMMAND to close forcibly
                }
            }
        }

        /// <summary>
        /// Each call replaces the emptytextedit and deletebutton fields, so the cell-edit handler
        /// always hands out the items from the most recent call.
        /// </summary>
        public void adddeletebutton(TreeList treelist)
        {
            // The read-only "empty" editor is marked through its Tag, which Treelist_ShownEditor
            // checks to disable it once it is shown.
            emptytextedit = treelist.RepositoryItems.Add("TextEdit") as RepositoryItemTextEdit;
            emptytextedit.AllowFocused = false;
            emptytextedit.ReadOnly = true;
            emptytextedit.Name = "empty";
            emptytextedit.Tag = "empty";
            deletebutton = treelist.RepositoryItems.Add("ButtonEdit") as RepositoryItemButtonEdit;
            deletebutton.Buttons[0].Kind = ButtonPredefines.Delete;
            deletebutton.Click += deletebutton_Click;
            deletebutton.TextEditStyle = TextEditStyles.DisableTextEditor;
            // The owning tree list is kept in the button's Tag.
            deletebutton.Tag = treelist;
            TreeListColumn col = new TreeListColumn { Width = 30, Name = "deleteicon", VisibleIndex = 100 };
            // Equal min, max and width values fix the delete column at 30 pixels; VisibleIndex 100
            // puts it after the usual columns.
            col.MaxWidth = col.MinWidth = col.Width;
            col.OptionsColumn.ReadOnly = true;
            // The column starts unfocusable, and Treelist_CustomNodeCellEdit turns focus on when
            // it supplies the button editor.
            col.OptionsColumn.AllowFocus = false;
            treelist.Columns.Add(col);
            treelist.CustomNodeCellEdit += Treelist_CustomNodeCellEdit;
            treelist.ShownEditor += Treelist_ShownEditor;
        }

        private void Treelist_ShownEditor(object sender, EventArgs e)
        {
            //when active editor is the empty one then make it disabled
            if ((sender as TreeList).ActiveEditor.Tag is RepositoryItem)
            {
                // The editor's Tag holds its repository item; a Tag containing "empty" marks the
                // placeholder editor, which is disabled so it can't be typed into.
                RepositoryItem item= (sender as TreeList).ActiveEditor.Tag as RepositoryItem;
                if (item.Tag != null&&item.Tag.ToString().Contains("empty"))
                (sender as TreeList).ActiveEditor.Enabled = false;
            }
        }

        private void Treelist_CustomNodeCellEdit(object sender, GetCustomNodeCellEditEventArgs e)
        {
            // Matches the column by the Name given in adddeletebutton, not by caption.
            if (e.Column.Name == "deleteicon")
            {
                e.Column.OptionsColumn.AllowFocus=true;
                e.RepositoryItem = deletebutton;
            }

        }
        /// <summary>
        /// Does the same as the tree list overload for a grid's main view, and also takes the
        /// column out of tab order; the view is stored in the button's Tag.
        /// </summary>
        public void adddeletebutton(GridControl control)
        {
            GridView view = control.MainView as GridView;
            emptytextedit = control.RepositoryItems.Add("TextEdit") as RepositoryItemTextEdit;
            emptytextedit.AllowFocused = false;
            emptytextedit.ReadOnly = true;
            emptytextedit.Name = "empty";
            emptytextedit.Tag = "empty";
            deletebutton = control.RepositoryItems.Add("ButtonEdit") as RepositoryItemButtonEdit;
            deletebutton.Buttons[0].Kind = ButtonPredefines.Delete;
            deletebutton.Click += deletebutton_Click;
            deletebutton.TextEditStyle = TextEditStyles.DisableTextEditor;
            deletebutton.Tag = view;
            GridColumn col = new GridColumn { Width = 30, Name = "deleteicon", VisibleIndex = 100 };
            col.MaxWidth = col.MinWidth = col.Width;
            col.OptionsColumn.ReadOnly = true;
            col.OptionsColumn.AllowFocus = false;
            col.OptionsColumn.TabStop = false;
            view.Columns.Add(col);
            view.CustomRowCellEdit += gridview_CustomRowCellEdit;
            view.ShownEditor += gridview_ShownEditor;
        }

        private void DoLayoutControl(LayoutControl lcontrol)
        {
            // BeginUpdate and EndUpdate in finally batch all caption and appearance changes into
            // one relayout, even if a step throws.
            lcontrol.BeginUpdate();
            try
            {                
                // The used-letter list is reset for each layout control, so mnemonics are unique
                // only within one control.
                layoutItemShortcuts = new List<char>();
                lcontrol.AllowCustomization = false;
                lcontrol.ToolTipController = Tooltip;
                lcontrol.Appearance.Control.ForeColor = AppAppearance.DefaultForeColor;
                lcontrol.Appearance.DisabledLayoutItem.ForeColor = AppAppearance.DefaultLabelForeColor;
                lcontrol.Appearance.ControlDisabled.ForeColor = AppAppearance.DefaultForeColor;
                lcontrol.Dock = DockStyle.Fill;
                lcontrol.OptionsFocus.ActivateSelectedControlOnGotFocus = false;
                lcontrol.OptionsView.HighlightFocusedItem = !DisableHighlightFocusedItem;
                // Registers the control once so Control_VisibleEnabledChanged can later find which
                // layout owns a control.
                if (!LayoutControls.Contains(lcontrol)) LayoutControls.Add(lcontrol);
                foreach (var baseitem in lcontrol.Items)
                {
                    if (baseitem is LayoutControlGroup)
                    {
                        DoLayoutControlGroup(baseitem as LayoutControlGroup, lcontrol);
                    }

                }
            }
            finally
            {
                lcontrol.EndUpdate();
            }

        }

        private void SetTooltipOnControl(LayoutControl lc)
        {
            // The existing comment explains the separate controller; with it, the hint settings
            // below apply to this layout only.
            lc.ToolTipController = new ToolTipController();//need own instance, cannot use shared one
            System.Windows.Forms.MouseEventHandler mouseUp = (Object sender, MouseEventArgs e) =>
            {
                // Hints open only when the click hit-tests to a caption text area of a
                // LayoutControlItem.
                BaseLayoutItemHitInfo hi = lc.CalcHitInfo(e.Location);
                if (hi.HitType == LayoutItemHitTest.TextArea && hi.Item is LayoutControlItem)
                {
                    string tag = (hi.Item as LayoutControlItem).Tag as string;
                    if (tag != null && tag.Contains("tooltip_"))
                    {
                        // Every space-separated Tag token containing "tooltip_", including
                        // "lefttooltip_" ones, is translated through Translations.S and shown as a
                        // hint.
                        foreach (string currenttag in tag.Split(' '))
                        {
                            if (currenttag.Contains("tooltip_"))
                            {
                                var args = lc.ToolTipController.CreateShowArgs();
                                args.ToolTip = Translations.S(currenttag);
                                // Removes the "&" mnemonic markers so the hint title shows the
                                // caption as the user reads it.
                                args.Title = hi.Item.Text.Replace("&", "");
                                args.ToolTipImage = DaltaVio.Properties.Resources.comment_16x16;
                                args.Rounded = true; args.ShowBeak = true;
                                args.RoundRadius = 7;
                                args.AutoHide = false;
                                args.AllowHtmlText = DevExpress.Utils.DefaultBoolean.False;
                                // Removing before adding keeps a single HyperlinkClick
                                // subscription on the controller.
                                lc.ToolTipController.HyperlinkClick -= ToolTipController_HyperlinkClick;
                                lc.ToolTipController.HyperlinkClick += ToolTipController_HyperlinkClick;
                                lc.ToolTipController.ShowHint(args);
                            }
                        }
                    }
                }
            };
            lc.MouseUp -= mouseUp;
            lc.MouseUp += mouseUp;
        }

        private void ToolTipController_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            // Formatting with "{0}" turns a null link into an empty string, so the empty check
            // covers both.
            string url = String.Format("{0}", e.Link);
            if(!string.IsNullOrEmpty(url))
            {
                ProcessUtils.StartProcess(url);
            }
        }
        private void DoLayoutControlGroup(LayoutControlGroup g, LayoutControl lc)
        {
            // Hidden or disabled group captions get no mnemonic; when SetShortcut returns null the
            // caption is left unchanged.
            if (g.TextVisible && g.Enabled)
            {
                string s = SetShortcut(g.Text);
                if (s != null) g.Text = s;
            }
            foreach (var baseitem in g.Items)
            {
                // Only direct LayoutControlItem children of the group go on to
                // DoLayoutControlItem.
                if (baseitem is LayoutControlItem) DoLayoutControlItem(baseitem as LayoutControlItem, lc);
            }
        }
        /// <summary>
        /// Holds the uppercase letters already used as mnemonics in the current layout control;
        /// SetShortcut adds to it and DoLayoutControl resets it.
        /// </summary>
        public List<char> layoutItemShortcuts
        {
            get;
            set;
        }
        private void DoLayoutControlItem(LayoutControlItem it, LayoutControl lc)
        {
            if (!(it is EmptySpaceItem) && it.Control != null)
            {
                // Items whose caption still equals their Name, or whose caption is hidden, skip
                // this branch and fall through to the button and radio group checks.
                if (it.Text != it.Name && it.TextVisible)
                {
                    if (it.Enabled) SetShortcut(it);
                    if (it.Control != null)
                    {
                        // Visibility, enabled and text changes are watched so the item can be run
                        // through SetShortcut again later.
                        it.Control.VisibleChanged += Control_VisibleEnabledChanged;
                        it.Control.EnabledChanged += Control_VisibleEnabledChanged;
                    }
                    it.TextChanged += it_TextChanged;
                }
                else if (it.Control is SimpleButton && it.Control.Enabled)
                {
                    it.HighlightFocusedItem = DefaultBoolean.True;
                    // A button with no visible caption text gets its mnemonic in the button text
                    // instead.
                    string s = SetShortcut(it.Control.Text);                    
                    if (s != null)
                    {                        
                        it.Control.Text = s;
                    }
                }
                else if (it.Control is RadioGroup && it.Control.Enabled)
                {
                    // Each radio option gets its own letter from the same used-letter list.
                    foreach (var ri in (it.Control as RadioGroup).Properties.Items.Cast<RadioGroupItem>())
                    {
                        string s = SetShortcut(ri.Description);
                        if (s != null)
                        {
                            ri.Description = s;
                        }
                    }

                }
            }
            // Tags are checked even for empty-space items: a token starting with "tooltip_" shows
            // the icon on the right, and one starting with "lefttooltip_" shows it on the left.
            if (it.Tag is string)
            {
                string s = (string)it.Tag;
                foreach (string item in s.Split(' '))
                {
                    if (item.StartsWith("tooltip_"))
                    {
                        SetTooltip(it, lc, item);

                    }
                    if (item.StartsWith("lefttooltip_"))
                    {
                        SetTooltip(it, lc, item, ContentAlignment.MiddleLeft);

                    }
                }
            }
        }

        private void Control_VisibleEnabledChanged(object sender, System.EventArgs e)
        {
            if (sender is Control)
            {
                Control c = sender as Control;
                if (c.Visible && c.Enabled)
                {
                    // Uses the first registered layout control that contains the control; if none
                    // contains it, nothing happens.
                    LayoutControl i = LayoutControls.FirstOrDefault(p => p.GetItemByControl(c) != null);
                    if (i != null) SetShortcut(i.GetItemByControl(c));
                }
            }
        }

        private void it_TextChanged(object sender, EventArgs e)
        {
            (sender as LayoutControlItem).TextChanged -= it_TextChanged;
            // The handler is detached around the call so that any text change made inside it does
            // not call this handler again.
            SetShortcut(sender as LayoutControlItem);
            (sender as LayoutControlItem).TextChanged += it_TextChanged;

        }


        private void SetShortcut(LayoutControlItem it)
        {
            if (it == null) return;
        }
        internal string SetShortcut(string text)
        {
            // if label already has a & = already assigned shortcut?
            if (string.IsNullOrWhiteSpace(text) || text.Contains('&')) return null;
            // Example: "Name" with 'N' already used gives index 1 and 'A', returns "N&ame" and
            // adds 'A' to the used letters.
            Tuple<int, char> shortcutpair = ChooseShortcut(text, layoutItemShortcuts);
            if (shortcutpair != null)
            {
                int pos = shortcutpair.Item1;
                layoutItemShortcuts.Add(shortcutpair.Item2);
                return text.Substring(0, pos) + "&" + text.Substring(pos);
            }
            else return null;
        }
        /// <summary>
        /// Returns the first letter, by index and in uppercase, that is not in excluded_chars, or
        /// null if there is none.
        /// </summary>
        private static Tuple<int, char> ChooseShortcut(string label, List<char> excluded_chars)
        {
            for (int i = 0; i < label.Length; i++)
            {
                char k = label[i];
                // A '<' gives up at once, even when earlier letters were free; for "<password>"
                // nothing is chosen.
                if (k == '<') return null;//index of parameter `<password>`
                // Digits, spaces and symbols are skipped: for "1 Name" the scan passes '1' and ' '
                // and picks 'N' at index 2.
                if (!Char.IsLetter(k)) continue;//&abc
                // Letters are compared in their ToUpper2 form, so 'a' and 'A' count as the same
                // shortcut.
                k = label[i].ToString().ToUpper2()[0];
                if (!excluded_chars.Contains(k))
                {
                    return new Tuple<int, char>(i, k);
                }
            }
            return null;
        }
        public void SetTooltip(LayoutControlItem it, LayoutControl lc, string text, ContentAlignment align = ContentAlignment.MiddleRight)
        {

            it.Image = DaltaVio.Properties.Resources.comment2_16x16;
            it.ImageAlignment = align;


            if (it.Tag is string)
            {
                string s = (string)it.Tag;
                // Every tag token containing "tooltip_" is replaced by text, and the others are
                // kept in order.
                List<string> tags = s.Split(' ').ToList();
                for (int nr = 0; nr < tags.Count; nr++)
                {
                    if (tags[nr].Contains("tooltip_"))
                    {
                        tags[nr] = text;
                    }
                }
                it.Tag = string.Join(" ", tags.ToArray());
            }
            // The list makes sure the mouse-up hint handler is attached only once for each layout
            // control.
            if (!layoutcontrolwithtooltips.Contains(lc))
            {
                SetTooltipOnControl(lc);
                layoutcontrolwithtooltips.Add(lc);
            }

        }

        public static void Hide(LayoutControl lc, Control c, bool preserve_empty_size = false)
        {
            // Unlike Visible, hiding defaults to removing the item's space.
            MetaData.Visible(lc, c, false, preserve_empty_size);

        }
        /// <summary>
        /// Without a layout control, the control's own Visible property is set. Otherwise
        /// ContentVisible hides the content, and Visibility decides whether the blank space stays.
        /// </summary>
        public static void Visible(LayoutControl lc, Control c, bool isvisible = true, bool preserve_empty_size = true)
        {
            if (lc == null)
            {
                c.Visible = isvisible;
                return;
            }
            LayoutControlItem it1 = lc.GetItemByControl(c);
            if (it1 != null)
            {
                if (it1.Parent?.Name == "layoutControlGroup4" && !isvisible) { preserve_empty_size = false; }//always remove the empty space (for this layout control!)
                it1.ContentVisible = isvisible;
                // Example: Visible(lc, c, false) keeps the space (Always), while Hide(lc, c)
                // removes it (Never).
                it1.Visibility = isvisible || preserve_empty_size ? LayoutVisibility.Always : LayoutVisibility.Never;
            }

        }
        private void gridview_GotFocus(object sender, EventArgs e)
        {
            // skip newinrowhandle if still exists and no errors
            try
            {
                // When there are no column errors and the new-item row holds data, focus goes back
                // to that row; any exception is ignored.
                if (!(sender as GridView).HasColumnErrors && (sender as GridView).GetRow(GridControl.NewItemRowHandle) != null)
                {
                    (sender as GridView).FocusedRowHandle = GridControl.NewItemRowHandle;
                }
            }
            catch { }
            // Then focuses the first visible column in the Columns collection's order.
            foreach (GridColumn gc in (sender as GridView).Columns)
                if (gc.Visible)
                {
                    (sender as GridView).FocusedColumn = gc;
                    break;
                }
        }

        private void MemoEdit_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                MemoEdit me = sender as MemoEdit;
                // Enter moves to the next field only when the caret is at position 0 with nothing
                // selected; otherwise the memo receives the key as usual.
                if (me.SelectionStart == 0 && me.SelectionLength == 0)
                {
                    SendKeys.Send("{TAB}");
                    e.Handled = true;
                }
            }
        }

        private void MetaData_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The value check avoids setting the modified state when the event fires without a
            // change; IsModified is set directly here, not through SetModifiedIfNotDisabled.
            if ((sender as RadioGroup).EditValue != (sender as RadioGroup).OldEditValue)
            {
                this.IsModified = ModifiedEnum.MODIFIED_YES;
            }
        }


        private void popupBaseEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Only a button tagged "clear" empties the value; the flag is set unless
            // SenderIsNoSave says the sender is excluded or the form is already modified.
            if (e.Button.Tag != null && e.Button.Tag.ToString() == "clear")
            {
                (sender as PopupBaseEdit).EditValue = null;
                if (!SenderIsNoSave(sender) && IsModified != ModifiedEnum.MODIFIED_YES)
                    SetModifiedIfNotDisabled(ModifiedEnum.MODIFIED_YES);
            }
        }

        private void PopupContainerEdit_Popup(object sender, EventArgs e)
        {
            Control c= (sender as PopupContainerEdit).Properties.PopupControl;
            if (c.Controls!=null && c.Controls.Count > 0)
            {
            }
        }
        /// <summary>
        /// Columns listed here are widened by SetBestColFitForGrid when they belong to the grid
        /// view being sized.
        /// </summary>
        public List<GridColumn> GridColumnWithMaxWidth
        {
            get;
            set;
        }
        public void SetBestColFitForGrid(GridView gv, int totalwidth = -1)
        {
            // -1 means the grid control's current width is used.
            if (totalwidth == -1) totalwidth = gv.GridControl.Width;
            if (GridColumnWithMaxWidth != null)
            {
                var gcs = GridColumnWithMaxWidth.Where(p => gv.Columns.Contains(p));
                foreach (GridColumn gc in gcs)
                {
                    // Each matching column gets an equal share with one share left over: a
                    // 900-pixel grid with two listed columns gives each column 300 (integer
                    // division).
                    if (gc != null) gc.Width = totalwidth / (gcs.Count() + 1);
                }
            }
        }

        public static string AppendString(object nullablestring, string s, string? glue = null)
        {
            if (glue == null) glue = " ";
            // Example: ("a", "b") gives "a b" and (null, "b") gives "b"; a DBNull value is not
            // null, so it gives the glue followed by s.
            return (nullablestring != null ? nullablestring.ToString() + glue : "") + s;
        }
        private void gridview_DataSourceChanged(object sender, EventArgs e)
        {
        }

        private void PopupBaseEdit_KeyDown(object sender, KeyEventArgs e)
        {
            // Down arrow opens a closed popup, and Handled stops the default key handling.
            if (!(sender as PopupBaseEdit).IsPopupOpen && e.KeyCode == Keys.Down)
            {
                (sender as PopupBaseEdit).ShowPopup();
                e.Handled = true;
            }
        }

        private void PopupContainerEdit_KeyDown(object sender, KeyEventArgs e)
        {
            if (!(sender as PopupContainerEdit).IsPopupOpen && e.KeyCode == Keys.Down)
            {
                (sender as PopupContainerEdit).ShowPopup();
                e.Handled = true;
            }
        }

        private void gridview_ShownEditor(object sender, EventArgs e)
        {
            //when active editor is the empty one then make it disabled
            if ((sender as GridView).ActiveEditor.Tag is RepositoryItem)
            {
                // Does the same placeholder check as Treelist_ShownEditor for grid editors.
                RepositoryItem item = (sender as GridView).ActiveEditor.Tag as RepositoryItem;
                if (item.Tag != null && item.Tag.ToString().Contains("empty"))
                    (sender as GridView).ActiveEditor.Enabled = false;
            }
        }

        private void gridlookupedit_EditValueChanged(object sender, EventArgs e)
        {
            bool isedited = false;
            GridLookUpEdit lb = sender as GridLookUpEdit;
            // Edit and delete are enabled only for an int value other than -1; null, DBNull, a
            // value of another type or -1 disables them.
            if (lb.EditValue != null
                && lb.EditValue != DBNull.Value
                && lb.EditValue is int editvalue
                && editvalue != -1
                )
            {
                isedited = true;
            }

            // Buttons are matched by a Tag containing the editbutton or deletebutton enum name.
            foreach (EditorButton b in lb.Properties.Buttons)
                if (b.Tag != null && (b.Tag.ToString().Contains(GridRowButtonsEnum.editbutton.ToString()) || b.Tag.ToString().Contains(GridRowButtonsEnum.deletebutton.ToString())))
                {
                    b.Enabled = isedited;
                }
        }
        private void SoftDelete(DataRow dr, string primary_key)
        {
            // Hides the row instead of removing it: a key column such as "item_code" maps to
            // "item_visible", which is set to 0; the mapped column must exist in the row's table.
            string visible_key = primary_key.Replace("_code", "_visible");
            dr[visible_key] = 0;
        }
    }
}
