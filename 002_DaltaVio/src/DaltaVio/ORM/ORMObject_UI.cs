/*
 * Links ORMObject models to DevExpress controls. UpdateColumnsForCustomFields rebuilds the
 * custom-field columns of a list presenter's grid from the entity's sorted definitions, keeping
 * the positions of columns that were visible before. BindControls walks a layout group and matches
 * each control's Tag against the model's attribute fields. It binds editors to object properties
 * or fills a grid with custom field values, and with no object it blanks the control texts. A
 * private popup-close handler moves a year-view date pick to the last second of the picked month.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using System.Web;
using System.Windows.Forms;

using DaltaVio.DX;
using DaltaVio.DX.Modules;
using System.ComponentModel;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraLayout;
using DevExpress.Utils;
using DaltaVio.ORM;
using tornevo.Core.ORM.Model;

namespace DaltaVio.ORM
{
    public class ORMObject_UI
    {
        /// <summary>
        /// Gives 15 per line, e.g. 3 lines give 45.
        /// </summary>
        private static int SetControlHeight(int numberoflines=1, bool captionontop=true)
        {
            return 15 * numberoflines;
        }

        public static void UpdateColumnsForCustomFields<T>(string entity, ListPresenter<T> listPresenter) where T : ORMObject, new()
        {
            var grid = listPresenter.gridViewCore;

            // Snapshots the name, visibility and position of every column whose string Tag
            // contains "customfield", so the rebuilt columns can reuse them.
            var current_cfs = (from p in grid.Columns.Where(p => p.Tag is string && (p.Tag as string).Contains("customfield")) select new { p.Name,p.Visible,p.VisibleIndex }).ToArray();
            foreach (var c in current_cfs)
            {
                // Each snapshotted column is looked up by name and removed; the snapshot array
                // keeps its values after removal.
                grid.Columns.RemoveAt(grid.Columns.IndexOf(grid.Columns.FirstOrDefault(p => p.Name == c.Name)));
            }

            // custom fields - do tego order wazny, z tych co jeszcze nie mamy na grid musimy dodac!
            var cfs = ORMObject.GetSortedcustomfields_ForEntity(entity);
            // A null list leaves the grid with no custom field columns; only the hidden-column
            // captions are refreshed.
            if (cfs != null)
            {
                // Pairs each definition with its earlier column, but only if that column was
                // visible, then orders by the old VisibleIndex. The value 9999 pushes new or
                // hidden fields to the end, e.g. old indexes 4 and 1 plus one new field give the
                // order 1, 4, new.
                var added_cfs = 
                    cfs.Select(p => new { Data = p, ColumnPrevious = current_cfs.FirstOrDefault(c => c.Name == p.Code.ToString() && c.Visible) }).
                    OrderBy(p => p.ColumnPrevious != null ? p.ColumnPrevious.VisibleIndex : 9999).ToList();

                for (int i = 0; i < added_cfs.Count; i++)
                {
                    // The definition's Code is the column name, the same key used to match the
                    // snapshot.
                    var col_name = added_cfs[i].Data.Code.ToString();
                    var settings = FieldView_UI.ConfigCommonGridCustomField(col_name, cfs);
                    var column = FieldView_UI.ConfigCommonGridFields(null, col_name, true, settings, cfs);
                    // A field that was visible gets back its old position; the others are added
                    // hidden with VisibleIndex -1.
                    if (added_cfs[i].ColumnPrevious != null)
                    {
                        column.VisibleIndex = added_cfs[i].ColumnPrevious.VisibleIndex;
                        column.Visible = true;
                    }
                    else
                    {
                        column.VisibleIndex = -1;
                        column.Visible = false;
                    }
                    // Inserting at 0 leaves the columns in reverse of the sorted list inside the
                    // collection; on-screen order comes from VisibleIndex.
                    grid.Columns.Insert(0, column);
                }
            }

            // Refreshes the captions of hidden columns so the newly added hidden custom fields are
            // included.
            listPresenter.UpdateHiddenColumnsCaption();
        }

        private static void ORMObject_UI_Closed(object sender, DevExpress.XtraEditors.Controls.ClosedEventArgs e)
        {
            // Only a normal close is handled; other close modes leave the value as it is.
            if (e.CloseMode == PopupCloseMode.Normal)
            {
                // In year view the user picks a month, so the value is moved to the end of that
                // month.
                if ((sender as DateEdit).Properties.VistaCalendarViewStyle == VistaCalendarViewStyle.YearView)
                {
                    object value = (sender as DateEdit).EditValue;
                    if (value is DateTime)
                    {
                        DateTime date = (DateTime)value;
                        DateEdit edit = sender as DateEdit;
                        // The first day of the month plus one month, minus one second, gives the
                        // month's last day at 23:59:59. For example, February in a leap year gives
                        // the 29th. Any time part of the pick is dropped.
                        DateTime month_end = new DateTime(date.Year, date.Month, 1);
                        month_end = month_end.AddMonths(1);
                        edit.EditValue = month_end.AddSeconds(-1);
                    }
                }
            }
        }

        private static void ORMObject_UI_EditValueChanged(object sender, EventArgs e)
        {
        }

        // lcg =grupa wszystkich control danej formy! UWAGA na przechowywanie info w Tag-ach... dobrze bysmy tego pilnowali
        internal static void BindControls<T>(LayoutControlGroup lcg, T obj, bool read_only = true, bool emptyvalues = false) where T : ORMObject
        {
            // BINDING...

            if (obj != null)
            {
                // Only items whose control has a string Tag take part; the Tag holds bracketed
                // field names.
                foreach (LayoutControlItem lci in lcg.Items.OfType<LayoutControlItem>())
                {
                    if (lci.Control == null || !(lci.Control.Tag is string)) continue;

                    // Finds the first attribute whose field appears in the Tag as "[field]", or as
                    // "[_custom" plus the field plus "]" for custom fields. For example, a Tag
                    // containing "[name]" matches Field name. When nothing matches, the default
                    // pair has a null Key.
                    var prop = ORMObject.ModelAttributes[obj.GetType()].Where(p => ((string)(lci.Control.Tag)).Contains("[" + 
                        (p.Value.IsCustomField ? "_custom" : "")+ p.Value.Field + "]")).FirstOrDefault();

                    if (prop.Key != null)
                    {
                        if (lci.Control is DevExpress.XtraEditors.BaseEdit)
                        {
                            var c = lci.Control as DevExpress.XtraEditors.BaseEdit;                        

                            if (c != null)
                            {
                                // With emptyvalues the editor is cleared and no binding is made.
                                if (emptyvalues) c.EditValue = "";   // nie jestesmy teraz w sytuacji clone....
                                else
                                {
                                    // Binding
                                    var bind = new Binding("EditValue", obj, prop.Key.Name);

                                    // SetUpControls - binding do pola ENUM
                                    if (!read_only &&
                                        (prop.Key.PropertyType.IsEnum ||
                                         prop.Key.PropertyType.IsNullableEnum()))
                                    {
                                        // For editable enum properties, the editor value is parsed
                                        // back into the enum from its text, using the underlying
                                        // type for nullable enums. A null value passes through
                                        // unchanged.
                                        ConvertEventHandler ceh_parser = new ConvertEventHandler((sender, e) =>
                                        {
                                            if (e.Value == null) return;
                                            Type in_type = prop.Key.PropertyType.IsEnum ? prop.Key.PropertyType : Nullable.GetUnderlyingType(prop.Key.PropertyType);
                                            e.Value = Enum.Parse(in_type, e.Value.ToString());
                                        });
                                        bind.Parse += ceh_parser;
                                    }

                                    // Old bindings are cleared first, because WinForms throws when
                                    // a second binding is added for the same EditValue property.
                                    c.DataBindings.Clear();
                                    c.DataBindings.Add(bind);
                                }

                                // Read-only is set after binding and also applies in the
                                // empty-values case.
                                if (read_only) c.Properties.ReadOnly = true;
                            }
                        }
                        else if (lci.Control is DevExpress.XtraGrid.GridControl)
                        {
                            var c = lci.Control as DevExpress.XtraGrid.GridControl;                        
                            var v = c.MainView as DevExpress.XtraGrid.Views.Grid.GridView;
                            // Auto-populated columns are turned off, so only the columns added
                            // below show.
                            v.OptionsBehavior.AutoPopulateColumns = false;

                            // binding
                            var value=prop.Key.GetValue(obj, null);
                            // The property value is wrapped as a BindingList of CustomFieldValues;
                            // a null value empties the grid.
                            c.DataSource = value == null ? null : new BindingList<CustomFieldValues>(value as List<CustomFieldValues>);
                            
                            // The link column uses a hyperlink editor set up for attachments.
                            RepositoryItemHyperLinkEdit ph_editor = new RepositoryItemHyperLinkEdit();
                            DaltaVio.DX.Controls.RepositoryItemucAttachmentsEdit.SetupAttachmentEdit(ph_editor);


                            // Shows the value, the date and the first link of each custom field
                            // value.
                            v.Columns.AddRange(new GridColumn[]{new DevExpress.XtraGrid.Columns.GridColumn()
            { FieldName = "cufv_value", Visible = true, ColumnEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit() },
            new DevExpress.XtraGrid.Columns.GridColumn(){ FieldName = "cufv_datetime",Visible = true},
            new DevExpress.XtraGrid.Columns.GridColumn(){ FieldName = "cufv_link_1",Visible = true,ColumnEdit = ph_editor}
});

                            MetaData.EnableEditFormStatic(v);
                        }

                    }
                }
            }
            else
            {
                // empty form for new object...
                for (int i = 0; i < lcg.Items.ItemCount; i++)
                {
                    // Items are visited by index, and entries that aren't layout control items
                    // with a control are skipped.
                    if (lcg.Items[i] is LayoutControlItem && (lcg.Items[i] as LayoutControlItem).Control != null)
                        (lcg.Items[i] as LayoutControlItem).Control.Text = string.Empty;        // UWAGA - nie uzywamy clear bo dzialaja binding - ktorych przypisanie usuwamy...
                }
            }
        }

    }
}
