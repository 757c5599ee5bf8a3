/*
 * Part of MetaData that drives a form's editors from their Tag strings and from the dictionaries
 * fillFields, MultipleFilters, PrintValues and PrintValuesText. The recursive walkers
 * PreparePrintValues, PreFillValues and PostDo each visit a control and then all its children, so
 * calling them on a form or container covers the whole tree. Init creates the issue dictionary,
 * popup menu and print link, so it has to run before code that uses those fields.
 * DoGridControlSize wires grid events that best-fit the columns and strip HTML from filter lists
 * and printed cells. The closing handler asks the open views whether they may close before the
 * form shuts.
 */
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Helpers;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Views.Grid;
using CustomColumnDisplayTextEventArgs = DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraCharts;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrintingLinks;
using DevExpress.XtraRichEdit;
using DevExpress.XtraTab;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraWizard;
using tornevo;
using tornevo.Core;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Rectangle = System.Drawing.Rectangle;


namespace DaltaVio
{
	public partial class MetaData: IDisposable
	{
		#region HandleVirtualKeyboard
		private void ModalForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// An immediate exit skips the virtual keyboard cleanup and every closing check, and
			// leaves e.Cancel untouched.
			if (Configuration.ExitImmediately())
			{
				tornevo.Core.Log.WriteLine("ModalForm_FormClosing: ExitImmediately", true);
				System.Windows.Forms.Application.Exit();
				return;
			}

			// The virtual keyboard is closed before any veto, so it is gone even if closing is
			// then cancelled.
			bool cancel = false;
			requestToCloseVirtualKeyboard = true;
			CloseVirtualKeyboard(new object());
			if (!ByPassRequestClosing)
			{
				if (IsModal)
				{
					if (!this.RequestClosing(true))
					{
						cancel = true;
					}
				}
				else
				{
					// Each open user control is asked in turn. When one refuses, its document is
					// brought to the front and the confirmation dialog decides. A "no" cancels and
					// stops the loop. A "yes" resets cancel, so later controls are still asked.
					foreach (var item in GetOpenedUserControls)
					{
						if (item != null)
						{
							cancel = !item.RequestClosing(false);
							if (cancel)
							{
								_Program.mainForm.DocManager.View.ActivateDocument(item.UC);

								cancel = !RequestClosingDialog();
								if (cancel)
								{
									break;
								}
							}
						}
					}
				}
			}

			e.Cancel = cancel;
			// The flag is cleared whether or not the close was cancelled.
			ClosingRequested = false;
		}

		private void ModalForm_RegisteredKeyEventsFormClosed(object sender, FormClosedEventArgs e)
		{
			// The closed form is dropped from the registration list, so the list does not keep
			// holding it.
			if (keydownalreadyregistered.Contains(ModalForm)) keydownalreadyregistered.Remove(ModalForm);
		}

		#endregion


		public event DataChangedHandler OnDataChanged;
		private void dt_RowChanged(object sender, DataRowChangeEventArgs e)
		{
			// Target is the object behind the delegate, which for a multicast delegate is the last
			// subscriber. The event is not raised when that object is userform.
			if(OnDataChanged is not null && !OnDataChanged.Target.Equals(userform))
				OnDataChanged?.Invoke(this, new DataChangedArgs()
					{
				        DataRow = e.Row,
						TableName = e.Row.Table.TableName,
						Action = e.Action
					});
		}

		public void Init()
		{
			mandatory_field_is_empty = Resource1.mandatory_field_is_empty;
			controls_with_issues = new Dictionary<string, object>();
			popup = new PopupMenu();
			link = new CompositeLink(new DevExpress.XtraPrinting.PrintingSystem());
			link.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
			// The hidden-command list is built only while it is null, so a value assigned earlier
			// is kept. When built, it holds every value of PrintingSystemCommand, parsed back from
			// the enum's names.
			if (HiddenPrintCommands == null)
			{
				List<PrintingSystemCommand> hidecommands = new List<PrintingSystemCommand>();
				Enum.GetNames(typeof(PrintingSystemCommand)).ToList().ForEach(p => hidecommands.Add((PrintingSystemCommand)Enum.Parse(typeof(PrintingSystemCommand), p)) );
				HiddenPrintCommands = hidecommands.ToArray();
			}
		}

		public static   void SetDefaultEmptyValues(BindingSource source)
		{
			// When the binding source's data is not a DataView, dt is null and null is passed to
			// the table overload.
			System.Data.DataTable dt = (source.DataSource as DataView)?.Table;
			SetDefaultEmptyValues(dt);
		}

		
		public void PreparePrintValues(Control control)
		{
			// The "print" check is case-sensitive. The key is the control name with the editor
			// words removed wherever they occur. For example, "AmountSpinEdit" gives "Amount".
			if ( (control.Tag != null) && (control.Tag.ToString().Contains("print")) )
			{

				string ctrlname = control.Name.Replace("LookUpEdit", "").Replace("TextEdit", "").Replace("SpinEdit", "").Replace("DateEdit", "").Replace("PopupContainerEdit", "");
				if (!PrintValuesText.ContainsKey(ctrlname)) PrintValuesText.Add(ctrlname, "");
				PrintValuesText[ctrlname] = control.Text;

				// Only editors derived from TextEdit also store their raw EditValue. All tagged
				// controls store their display text.
				if (control is TextEdit)
				{
					if (!PrintValues.ContainsKey(ctrlname)) PrintValues.Add(ctrlname, "");
					PrintValues[ctrlname] =  (control as TextEdit).EditValue;
				}
			}
			if (control.Controls != null)
			{
				foreach (var item in control.Controls)
				{
					PreparePrintValues(item as Control);
				}
			}
		}


		public void PreFillValues(Control control)
		{
			PreFillValues(control, false);
		}
		public void PreFillValues(Control control, bool filter)
		{
			// An empty fillFields stops the walk at the top, so no child is visited either.
			if (fillFields.Count > 0)
			{
				// This branch runs in both modes. The stored value must be a List<int>, and an
				// item is checked when its integer Value is in that list. Items not in the list
				// keep their current state.
				if (control is CheckedComboBoxEdit)
				{
					CheckedComboBoxEdit _control = (CheckedComboBoxEdit)control;
					string ctrlname = control.Name.Replace("CheckedComboBoxEdit", "");
					if (fillFields.ContainsKey(ctrlname))
					{
						foreach (CheckedListBoxItem item in _control.Properties.Items)
							if ( (fillFields[ctrlname] as List<int>).Contains( (int)(item as ListBoxItem).Value ) ) item.CheckState = System.Windows.Forms.CheckState.Checked;
					}
				}
				if ((control is TextEdit) && (!filter))
				{
					TextEdit _control = (TextEdit)control;
					string ctrlname = control.Name.Replace("TextEdit", "").Replace("SpinEdit", "").Replace("DateEdit", "").Replace("PopupContainerEdit", "");
					if (fillFields.ContainsKey(ctrlname))
					{
						// Only int and string values are assigned. A value of any other type
						// leaves EditValue as it is, but the binding write, change notification
						// and modified flag below still run.
						if (fillFields[ctrlname] is int)
						{
							_control.EditValue = (int)fillFields[ctrlname];
						} 
						else 
						if (fillFields[ctrlname] is string)
						{
							_control.EditValue = fillFields[ctrlname].ToString();
						}
                        // WriteValue pushes the new value into the bound data source now, instead
                        // of waiting for the editor to validate.
                        if (_control.DataBindings["EditValue"] != null) _control.DataBindings["EditValue"].WriteValue();
						this.ValueChanged(control, new EventArgs());
						this.SetModifiedIfNotDisabled();
					}
				}
				else
				if ( (control is GridControl) && (filter) )
				{
					GridView _control = (GridView)(control as GridControl).MainView;
					foreach (GridColumn col in _control.Columns)
					{
						if (fillFields.ContainsKey(col.FieldName))
						{
							// Builds an equality filter from the stored value. For example,
							// fillFields["CustomerId"] = 5 gives "CustomerId=5".
							col.FilterInfo = new ColumnFilterInfo(col.FieldName + "=" + fillFields[col.FieldName]?.ToString());
						}
					}
				}
				if (control.Controls != null)
				{
					foreach (Control ctrl in control.Controls)
					{
						PreFillValues(ctrl, filter);
					}
				}
			}
		}
		public void PostDo(Control control)
		{
			// "disable" in the Tag is matched without regard to case. The form-wide isdisabled
			// flag also disables the control unless its Tag contains "alwaysenabled", which is
			// matched case-sensitively.
			bool disablecontrols = (control.Tag != null && control.Tag.ToString().ToLower().Contains("disable")) || (isdisabled && (control.Tag == null || !control.Tag.ToString().Contains("alwaysenabled")));

			// PopupContainerEdit is tested before TextEdit because it is also a TextEdit. This
			// order keeps popup containers enabled even on a disabled form.
			if (control is PopupContainerEdit)
			{
				(control as PopupContainerEdit).Enabled = true;
			}
			else if (control is TextEdit)
			{
				(control as TextEdit).Enabled = !disablecontrols;
			}
			else if (control is RadioGroup)
			{
				(control as RadioGroup).Enabled = !disablecontrols;
			}
			else if (control is CheckedListBoxControl)
			{
				(control as CheckedListBoxControl).Enabled = !disablecontrols;
			}
			else if (control is DevExpress.XtraEditors.DropDownButton)
			{
				(control as DevExpress.XtraEditors.DropDownButton).Enabled = !disablecontrols;
			}
			else 
			if (control is GridControl)
			{
				var transaction = ((control as GridControl).MainView as GridView);
				if (transaction != null)
				{
					transaction.BeginUpdate();
					// A grid Tag containing "list" keeps the view read-only even when the form is
					// enabled.
					transaction.OptionsBehavior.Editable = ((!disablecontrols) && (control.Tag == null || !control.Tag.ToString().ToLower().Contains("list")));
					if (disablecontrols)
					{
						transaction.FocusRectStyle = DrawFocusRectStyle.None;
						transaction.OptionsSelection.EnableAppearanceFocusedCell = false;
						transaction.OptionsSelection.EnableAppearanceFocusedRow = false;
					}
					// The new-item row is shown at the top only when the view is enabled and
					// editable, the Tag has no "hideadd", and adding rows has not been explicitly
					// set to False.
					transaction.OptionsView.NewItemRowPosition = ((!disablecontrols && transaction.OptionsBehavior.Editable && (control.Tag == null || !control.Tag.ToString().ToLower().Contains("hideadd")) && transaction.OptionsBehavior.AllowAddRows != DevExpress.Utils.DefaultBoolean.False) ? NewItemRowPosition.Top : NewItemRowPosition.None);
					transaction.EndUpdate();
				}
			}
			else if (control is CheckEdit)
			{
				(control as CheckEdit).Enabled = !disablecontrols;
			}
			else if (control is TokenEdit)
			{
				(control as TokenEdit).Enabled = !disablecontrols;
			}

			// Lookups whose field is a key of MultipleFilters open their popup as the user types.
			// They also get the popup and value-changing handlers.
			if (MultipleFilters.Count > 0)
			{
				if (control is GridControl)
				{
					if ((control as GridControl).MainView is GridView)
					{
						((control as GridControl).MainView as GridView).BeginUpdate();
						foreach (GridColumn col in ((control as GridControl).MainView as GridView).Columns)
						{
							if (MultipleFilters.ContainsKey(col.FieldName))
							{
								if (col.ColumnEdit is RepositoryItemGridLookUpEdit)
								{
									(col.ColumnEdit as RepositoryItemGridLookUpEdit).ImmediatePopup = true;
									(col.ColumnEdit as RepositoryItemGridLookUpEdit).Popup += MultipleFilter_GridLookUpEdit;
									(col.ColumnEdit as RepositoryItemGridLookUpEdit).QueryCloseUp += new System.ComponentModel.CancelEventHandler(glookupedit_QueryCloseUp);
									(col.ColumnEdit as RepositoryItemGridLookUpEdit).EditValueChanging += MultipleFilter_GridLookUpEdit_EditValueChanging;
									(col.ColumnEdit as RepositoryItemGridLookUpEdit).TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
								}
								else
								if (col.ColumnEdit is RepositoryItemLookUpEdit)
								{
									(col.ColumnEdit as RepositoryItemLookUpEdit).ImmediatePopup = true;
									(col.ColumnEdit as RepositoryItemLookUpEdit).Popup += MultipleFilter_GridLookUpEdit;
									(col.ColumnEdit as RepositoryItemLookUpEdit).EditValueChanging += MultipleFilter_GridLookUpEdit_EditValueChanging;
									(col.ColumnEdit as RepositoryItemLookUpEdit).TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
								}
							}
						}
						((control as GridControl).MainView as GridView).EndUpdate();
					}
				}
				else
				{
					if (control is GridLookUpEdit)
					{
						// A standalone lookup is matched by its ValueMember. A grid column is
						// matched by its FieldName.
						if (MultipleFilters.ContainsKey((control as GridLookUpEdit).Properties.ValueMember))
						{
							(control as GridLookUpEdit).Properties.ImmediatePopup = true;
							(control as GridLookUpEdit).Popup += MultipleFilter_GridLookUpEdit;
							(control as GridLookUpEdit).QueryCloseUp += new System.ComponentModel.CancelEventHandler(glookupedit_QueryCloseUp);
							(control as GridLookUpEdit).EditValueChanging += MultipleFilter_GridLookUpEdit_EditValueChanging;
							(control as GridLookUpEdit).Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
						}
					}
				}
			}

			if (control.Controls != null)
			{
				foreach (Control ctrl in control.Controls)
				{
					PostDo(ctrl);
				}
			}
		}

		private void glookupedit_QueryCloseUp(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// A negative row handle means no data row is focused. Focusing row 0 before closing
			// gives the popup a row to take its value from.
			if ((sender as GridLookUpEdit).Properties.View.FocusedRowHandle < 0) (sender as GridLookUpEdit).Properties.View.FocusedRowHandle = 0;
		}

		private void TrackMenuBarItems(DevExpress.XtraBars.BarItem item)
		{
			if (item is DevExpress.XtraBars.BarButtonItem)
			{
				// The key is the item name with "AM_" and the button suffixes removed, in lower
				// case. For example, "AM_SaveBarButtonItem" becomes "save". An empty key is
				// skipped, and for a duplicate key the first item is kept.
				string key = item.Name.Replace("AM_", "").Replace("BarButtonItem", "").Replace("ButtonItem", "").ToLower();
				if ((key != "") && (!MenuBarItems.ContainsKey(key))) MenuBarItems.Add(key, item);
			}
			else if (item is DevExpress.XtraBars.BarSubItem)
			{
				// Sub-menus are walked recursively, so buttons at any depth are tracked.
				foreach (DevExpress.XtraBars.LinkPersistInfo linkveld in (item as DevExpress.XtraBars.BarSubItem).LinksPersistInfo)
				{
					TrackMenuBarItems(linkveld.Item);
				}
			}
		}

        private void DoBarItemCollection(BarItemLinkCollection itemlinks)
        {
            foreach (BarItemLink linkveld in itemlinks)
			{
				// Glyphs are looked up by caption, for each button and sub-menu and for the direct
				// children of each sub-menu.
				if (linkveld is BarButtonItemLink) ((linkveld as BarButtonItemLink).Item as BarItem).LargeGlyph = GetImage(linkveld.Caption, linkveld.Caption, ImageSizeEnum.NORMAL);
				else if (linkveld is BarSubItemLink)
                {
					((linkveld as BarSubItemLink).Item as BarItem).LargeGlyph = GetImage(linkveld.Caption, linkveld.Caption, ImageSizeEnum.NORMAL);
					foreach (LinkPersistInfo mnu in (((linkveld as BarSubItemLink).Item as BarSubItem).LinksPersistInfo))
					{
						mnu.Item.LargeGlyph = GetImage(mnu.Item.Caption, mnu.Item.Caption, ImageSizeEnum.NORMAL);
					};
                }
                // Items left at Default are not touched. Any other setting, such as NoWrap, is
                // changed to Wrap.
                if  (linkveld.Item.Appearance.TextOptions.WordWrap  != WordWrap.Default) linkveld.Item.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            }
		}

        public void DoGridControlSize(GridControl control)
        {
            control.BeginUpdate();		
            var grid = control;
			var view = grid.MainView as GridView;

				// previous implementation caused EventHandler accumulation
				grid.Resize -= GridControl_Resize;
				// Each handler is removed before it is added, so repeated calls leave exactly one
				// subscription per grid and view.
				grid.Resize += GridControl_Resize;

				view.RowCountChanged -= GridControl_DataSourceChanged;
				// Each change in the view's row count triggers a new best fit, through
				// GridControl_DataSourceChanged.
				view.RowCountChanged += GridControl_DataSourceChanged;

				view.CustomColumnDisplayText -= GridView_CustomColumnDisplayText_ForHtmlTags;
				view.CustomColumnDisplayText += GridView_CustomColumnDisplayText_ForHtmlTags;
				view.ShowFilterPopupListBox -= MetaData_ShowFilterPopupListBox;
				view.ShowFilterPopupListBox += MetaData_ShowFilterPopupListBox;
				view.ShowFilterPopupCheckedListBox -= MetaData_ShowFilterPopupCheckedListBox;
				view.ShowFilterPopupCheckedListBox += MetaData_ShowFilterPopupCheckedListBox;

				view.FilterEditorCreated -= Gridview_FilterEditorCreated;
				view.FilterEditorCreated += Gridview_FilterEditorCreated;

			control.EndUpdate();
		}

		private void MetaData_ShowFilterPopupCheckedListBox(object sender, FilterPopupCheckedListBoxEventArgs e)
		{
			// Only items whose Value is a FilterItem are cleaned. Other entries of the checked
			// list keep their text.
			foreach (var item in e.CheckedComboBox.Items)
			{
				if (item is DevExpress.XtraEditors.Controls.CheckedListBoxItem)
				{
					object filteritem = (item as DevExpress.XtraEditors.Controls.CheckedListBoxItem).Value;
					if (filteritem is DevExpress.XtraGrid.Views.Grid.FilterItem)
					{
						(filteritem as DevExpress.XtraGrid.Views.Grid.FilterItem).Text = RemoveHtmlTags((filteritem as DevExpress.XtraGrid.Views.Grid.FilterItem).Text);
					}
				}
			}
		}

		private string RemoveHtmlTags(string text)
		{
			// Removes tags and non-breaking-space entities, then trims the result. For example,
			// "<b>Open</b>&nbsp;" becomes "Open". Other entities are left as they are.
			return Regex.Replace(text, @"<[^>]+>|&nbsp;", "").Trim();
		}

		void MetaData_ShowFilterPopupListBox(object sender, FilterPopupListBoxEventArgs e)
		{
			// Filter lists show the values as plain text, so tags that mark up the cells are
			// removed from the entries.
			foreach(var item in e.ComboBox.Items)
			{
				if (item is DevExpress.XtraGrid.Views.Grid.FilterItem)
				{
					(item as DevExpress.XtraGrid.Views.Grid.FilterItem).Text = RemoveHtmlTags((item as DevExpress.XtraGrid.Views.Grid.FilterItem).Text);
				}
			}
		}

		private void GridView_CustomColumnDisplayText_ForHtmlTags(object sender, CustomColumnDisplayTextEventArgs e)
		{
			// Tags are removed only while printing. On screen the display text keeps its HTML.
			if (IsPrinting)
			{
				e.DisplayText = RemoveHtmlTags(e.DisplayText);
			}
		}

		private void GridControl_DataSourceChanged(object sender, EventArgs e)
		{
			if (sender is GridView)
			{
				// This handler is attached to the view's RowCountChanged event, so the sender is
				// the view, and its grid is fitted.
				SetBestFitColumns((sender as GridView).GridControl);
			}
		}

		private void GridControl_Resize(object sender, EventArgs e)
		{
			if (sender is GridControl) SetBestFitColumns(sender as GridControl);
		}

		public void SetBestFitColumns(GridControl contol)
		{
			if (contol.MainView is GridView)
			{
				// Collections with more than 200 items are not fitted. For example, 200 rows are
				// fitted but 201 are not. A DataTable is not an ICollection, so a grid bound
				// directly to one is fitted at any size.
				if (contol.DataSource is System.Collections.ICollection && (contol.DataSource as System.Collections.ICollection).Count > 200) return;
				(contol.MainView as GridView).BestFitColumns();
				// The grid-specific fit runs after the standard BestFitColumns, so its column
				// widths are the ones that remain.
				SetBestColFitForGrid(contol.MainView as GridView);
			}
		}
    }
}
