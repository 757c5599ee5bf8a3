/*
 * Attachment tile list scoped to one record, built on InvoiceAttachmentsView, accepting dropped
 * files, and shown as tiles.
 */
using System.Windows.Forms;
using DaltaVio.DX.Modules.Reports;
using DevExpress.XtraGrid.Views.Base;
using tornevo.Core.ORM.ListViews;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM;
using DevExpress.XtraGrid.Views.Grid;
using tornevo.Core;
using DaltaVio.ORM;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Tile;
using DevExpress.XtraNavBar;
using DevExpress.Skins;
using DevExpress.Utils.Helpers;
using tornevo.Core.Utils;
using tornevo.Core.API.Utils;
using tornevo.Core.API.DBTasks;
using tornevo.Core.API;

namespace DaltaVio.DX.Modules {
	public class InvoiceAttachmentsView_UI : AttachmentsView_UI {

		public InvoiceAttachmentsView_UI() {	
		}
		public void Init(ORMObject record) {
			AllowDropFiles=true;
			var attachmentsview=new InvoiceAttachmentsView();
			// Assigned before Init because Init reloads, and GetData reads record.
			this.record=record;
			this.Init(attachmentsview,ActivityEnum.None,metadata:metadata);
			// Switches the grid's main view to tiles after Init has configured it.
			GridControl.MainView=TileView;
		}
		
		void InvoiceAttachmentsView_UI_RowOpen(object sender,FilesInfo e) {
			DownloadOpenFile(e);
		}
		
	}
}
