using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using tornevo.Core;
using tornevo.Core.ORM.ListViews;
using tornevo.Core.ORM.Model;

namespace DaltaVio.DX.Modules
{
	public partial class CollectionView_UI<T>
	{
		/// <summary>
		/// The edit form of a row: a list that may not be changed (read-only mode) opens it read-only.
		/// </summary>
		internal virtual void GridView1_EditFormPrepared(object sender, EditFormPreparedEventArgs e)
		{
			if (Metadata?.IsDisabled == true)
				foreach (var editor in e.BindableControls.Values.OfType<BaseEdit>())
					editor.Properties.ReadOnly = true;
		}

		/// <summary>The popup edit form opens over the list.</summary>
		internal virtual void GridView1_ShowingPopupEditForm(object sender, ShowingPopupEditFormEventArgs e)
		{
			if (e.EditForm != null)
				e.EditForm.StartPosition = FormStartPosition.CenterParent;
		}

		/// <summary>
		/// The favourite mark of a record (IUserFavourite) is kept as soon as it changes.
		/// </summary>
		private void View_UserFavourite_CellValueChanged(object sender, CellValueChangedEventArgs e)
		{
			if (e.Column?.FieldName != Common_UserFavourite.CommonColumnName) return;
			var view = sender as ColumnView;
			if (!(view?.GetRow(e.RowHandle) is T record) || !(record is IUserFavourite fav)) return;

			// The cell is editable only where AllowUserFavourite allows it (Action_UserFavourite_Behavior).
			SaveRecordChanges(record);
		}

		/// <summary>
		/// Unbound columns with an HTML pattern (FieldView.UnboundHtmlPattern) show the pattern with
		/// the row's [Property] placeholders filled in.
		/// </summary>
		private void View_UnboundHtmlPattern(object sender, CustomColumnDataEventArgs e)
		{
			if (!e.IsGetData || e.Column == null) return;
			var fieldview = GetFieldByName(e.Column.FieldName);
			if (fieldview?.UnboundHtmlPattern is string pattern && e.Row != null)
				e.Value = ORM.ORMObject_UI<T>.ReplacePlaceholders(e.Row, pattern);
		}
	}

	/// <summary>
	/// The state of a grid view kept across a reload: the focused row, the selected rows (by the
	/// key field of the descriptor) and the first visible row.
	/// </summary>
	public class GridControlState
	{
		public class ViewDescriptor
		{
			public ViewDescriptor(string levelName, string keyFieldName)
			{
				LevelName = levelName;
				KeyFieldName = keyFieldName;
			}
			public string LevelName { get; }
			public string KeyFieldName { get; }
		}

		readonly ViewDescriptor descriptor;
		object focusedKey;
		List<object> selectedKeys = new List<object>();
		int topRowIndex;

		public GridControlState(ViewDescriptor descriptor)
		{
			this.descriptor = descriptor;
		}

		public void SaveViewInfo(GridView view)
		{
			var column = view.Columns[descriptor.KeyFieldName];
			if (column == null) return;
			focusedKey = view.GetRowCellValue(view.FocusedRowHandle, column);
			selectedKeys = view.GetSelectedRows().Select(h => view.GetRowCellValue(h, column)).Where(k => k != null).ToList();
			topRowIndex = view.TopRowIndex;
		}

		public void LoadViewInfo(GridView view)
		{
			var column = view.Columns[descriptor.KeyFieldName];
			if (column == null) return;
			view.BeginSelection();
			try
			{
				view.ClearSelection();
				for (int handle = 0; handle < view.DataRowCount; handle++)
				{
					var key = view.GetRowCellValue(handle, column);
					if (key == null) continue;
					if (key.Equals(focusedKey)) view.FocusedRowHandle = handle;
					if (selectedKeys.Contains(key)) view.SelectRow(handle);
				}
				view.TopRowIndex = topRowIndex;
			}
			finally
			{
				view.EndSelection();
			}
		}
	}
}
