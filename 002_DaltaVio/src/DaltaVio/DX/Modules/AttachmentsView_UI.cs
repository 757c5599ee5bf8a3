/*
 * Shows FilesInfo attachment records as tiles, optionally scoped to an owning record, and styles
 * each tile by whether its file or folder exists and whether it is attached. Files open directly
 * when local, or after a blocking download when remote. Dropped files become new records that are
 * saved at once. GetData reads record, so record must be set before Init, which reloads the data.
 * Double-clicking a tile does nothing; opening goes through RowOpen or the "open" and "show"
 * context buttons.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DaltaVio.DX.Modules.Reports;
using DevExpress.XtraGrid.Views.Base;
using tornevo.Core.ORM.ListViews;
using System.Collections.Generic;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM;
using DevExpress.XtraGrid.Views.Grid;
using tornevo.Core;
using DaltaVio.ORM;
using DevExpress.XtraLayout;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Tile;
using DevExpress.XtraNavBar;
using DevExpress.Skins;
using DevExpress.Utils.Helpers;
using System.Drawing;
using tornevo.Core.Utils;
using System.Threading.Tasks;
using System.IO;
using tornevo.Core.API.Utils;
using tornevo.Core.API.DBTasks;
using tornevo.Core.API;
using DevExpress.XtraEditors.Repository;

namespace DaltaVio.DX.Modules {

	public class AttachmentsView_UI : CollectionView_UI<FilesInfo> {
		/// <summary>
		/// When null, dropped files get EntityCode 0 and an empty Entity, and GetData is passed
		/// null.
		/// </summary>
		protected ORMObject record=null;
		public AttachmentsView_UI() {
			RowOpen+=AttachmentsView_UI_RowOpen;
		}

		void AttachmentsView_UI_RowOpen(object sender, FilesInfo e) {
			DownloadOpenFile(e);
		}
		
		void GridControl1_DragDrop(object sender, DragEventArgs e) {
		}
		
		void GridControl1_DragEnter(object sender, DragEventArgs e) {

		}
		
		public DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit repositoryItemHyperLinkEdit1=null;

		/// <summary>
		/// Stores record first, because the Init it calls reloads data and GetData reads record.
		/// </summary>
		internal void Init(ORMObject record,DaltaVio.DX.Modules.Reports.AttachmentsView view, MetaData metadata) {
			this.record=record;
			this.Init(view,ActivityEnum.None,metadata:metadata);
		}
				
		public override void Init(tornevo.Core.ORM.ListViews.ListView listview, ActivityEnum activity,int maxrecords=0, MetaData metadata=null) {
			base.Init(listview,activity,maxrecords:maxrecords,metadata:metadata);
			// Loads the data before the tile events are hooked and the colors are set.
			Reload(false);

			TileView.ItemCustomize+=TileView_ItemCustomize;
			TileView.ContextButtonClick+=Tileview_ContextButtonClick;
			TileView.OptionsEditForm.ShowOnDoubleClick=DevExpress.Utils.DefaultBoolean.False;
			UpdateColors();
		}

		/// <summary>
		/// Replaces the edit form's first panel content with a layout generated from FilesInfo
		/// metadata under the key "editform_FilesInfo". Negative row handles are skipped, so no
		/// form is built for them.
		/// </summary>
		internal override void GridView1_EditFormPrepared(object sender, EditFormPreparedEventArgs e) {
			if(e.RowHandle<0) return;
			var obj=View.GetRow(e.RowHandle) as FilesInfo;

			var lc = new LayoutControl();
			lc.Height = 600;
			lc.Dock=DockStyle.Fill;
			var layoutControlGroup1=lc.AddGroup();
            layoutControlGroup1.TextVisible=false;
			e.Panel.Controls[0].Controls.Clear();
			e.Panel.Controls[0].Controls.Add(lc);
			var o = new ORMObject_UI<FilesInfo>(layoutControlGroup1, obj);
			ActivityEnum act=ActivityEnum.Update;
			o.CreateLayoutItems("editform_"+typeof(FilesInfo).Name);
			o.BindControls();
		}
		
		internal override void GridView1_ShowingPopupEditForm(object sender, ShowingPopupEditFormEventArgs e) {
			base.GridView1_ShowingPopupEditForm(sender, e);
			// Applies a fixed 400x350 size after the base setup, overriding any size it set.
			e.EditForm.Width=400;
			e.EditForm.Height=350;
		}

		internal override void EnablePopupEditForm(DevExpress.XtraGrid.Views.Tile.TileView tileview) {
			base.EnablePopupEditForm(tileview);
			// Uses the row's Description field as the popup caption.
			tileview.OptionsEditForm.FormCaptionFormat="{Description}";
		}

		Color UnreadTextColor;
		/// <summary>
		/// Derives the highlight color from the current skin. Focused and hovered tiles use that
		/// color at alpha 40 out of 255, which gives a faint tint.
		/// </summary>
		void UpdateColors() {
			UnreadTextColor = CommonColors.GetQuestionColor(LookAndFeel);
			this.TileView.Appearance.GroupText.ForeColor = UnreadTextColor;
			this.TileView.Appearance.ItemFocused.BackColor = Color.FromArgb(40, UnreadTextColor);
			this.TileView.Appearance.ItemHovered.BackColor = Color.FromArgb(40, UnreadTextColor);
		}
		void TileView_ItemCustomize(object sender, TileViewItemCustomizeEventArgs e) {
			var o = TileView.GetRow(e.RowHandle) as FilesInfo;
			// Leaves a tile untouched when it has no FullFilename element.
			if(e.Item["FullFilename"]==null) return;
			// Marks a tile as missing only when neither the file nor its folder exists; otherwise
			// it shows the file's system icon at 16x16.
			if(!o.IsFileExists && !o.IsFolderExists) {
				e.Item["FullFilename"].ImageUri="delete;size16x16;Office2013";
				e.Item["FullFilename"].Appearance.Normal.ForeColor=tornevo.Core.AppAppearance.GetColor("Critical");
            }  else {
				e.Item["FullFilename"].Image=FileSystemHelper.GetImage(o.FullFilename,IconSizeType.Medium,new Size(16,16));
			}
			// Highlights records that are not yet attached, giving them colored text and a bold
			// description.
			if(!o.IsAttached) {
				e.Item["IsAttached"].Appearance.Normal.BackColor=UnreadTextColor;
				e.Item["DateTimeAdded"].Appearance.Normal.ForeColor=UnreadTextColor;
				e.Item["Description"].Appearance.Normal.ForeColor=UnreadTextColor;
				e.Item["Description"].Appearance.Normal.FontStyleDelta=System.Drawing.FontStyle.Bold;
			}
		}
		
		
		/// <summary>
		/// Opens a local file that exists. A remote file is downloaded first, then opened. A local
		/// file that does not exist is skipped, and an empty result is returned.
		/// </summary>
		public static FlowResult<FilesInfo> DownloadOpenFile(FilesInfo f) {
			var result=new FlowResult<FilesInfo>();
            if(!f.IsRemoteFile && File.Exists(f.FullFilename))
				ProcessUtils.StartProcess(f.FullFilename);
			else if(f.IsRemoteFile) {
				var task = new TaskCompletionSource<FlowArgs<FilesInfo>>();
				var flow = new DownloadTaskFlow(task);
				flow.PrepareFlow(f);
				// Blocks the calling thread until the download flow completes the task.
				var t = task.Task.GetAwaiter().GetResult();
				// Stops and returns the merged result if the download did not finish.
				if(!result.CheckAndMerge(t.Result).Finished) return result;
				var origfilename=t.Result.Object.FullFilename;
				var tmppath=Path.GetDirectoryName(origfilename);
				// Renames the downloaded file to the record's Filename in the same directory, so
				// it opens under its real name.
				var newfilename=Path.Combine(tmppath,f.Filename);
				// Deletes any existing file first, because File.Move throws when the destination
				// exists.
				if(File.Exists(newfilename)) File.Delete(newfilename);
				File.Move(origfilename,newfilename);

				ProcessUtils.StartProcess(newfilename);
			} 
			return result;
		}

		/// <summary>
		/// Empty override, so double-clicking a tile does nothing here.
		/// </summary>
		protected override void Tileview_ItemDoubleClick(object sender, TileViewItemClickEventArgs e) {
			
		}
		
		/// <summary>
		/// "open" opens the containing directory when the folder exists; "show" opens the file
		/// itself when it exists. Rows with negative handles are ignored.
		/// </summary>
		private void Tileview_ContextButtonClick(object sender, DevExpress.Utils.ContextItemClickEventArgs e) {
			if(e.Item.Tag as string == "open") {
				var row=e.DataItem as TileViewItem;
				if(row!=null && row.RowHandle>-1) {
					var o=GetCurrentRecord(row.RowHandle);
					if(o.IsFolderExists) {
						var path=Path.GetDirectoryName(o.FullFilename);
						ProcessUtils.StartProcess(path);
					}
				}	 
			} else if(e.Item.Tag as string == "show") {
				var row=e.DataItem as TileViewItem;
				if(row!=null && row.RowHandle>-1) {
					var o=GetCurrentRecord(row.RowHandle);
					if(o.IsFileExists) {
						ProcessUtils.StartProcess(o.FullFilename);
					}
				}	
			
			}
		}

		/// <summary>
		/// Each dropped path becomes a record whose Description is its Filename, and all records
		/// are saved after the loop. For example, with a record of Code 15 the result is Entity
		/// "invoices" and EntityCode 15; with no record it is Entity "" and EntityCode 0.
		/// </summary>
		protected override void DoDropFiles(string[] files) {
			foreach(var f in files) {
				var code=record==null ? 0:record.Code;
				var attach=new tornevo.Core.ORM.Model.FilesInfo(f,null,"",true,null,null);
				attach.Description=attach.Filename;
				attach.Entity=code>0 ? "invoices":"";
				attach.EntityCode=code;
				attach.DateTimeAdded=Configuration.Now;
				AddRecord(attach);
			}
			Save();
		}
						
		/// <summary>
		/// Accepts every drop without checking the files.
		/// </summary>
		protected override bool ValidateDropFiles(string[] files) {
			return true;
		}

		/// <summary>
		/// Ignores the date range and datatype and returns the view's data for the stored record.
		/// </summary>
		internal override IEnumerable<ITimeValue> GetData(DateTime? from, DateTime? to, tornevo.Core.ORM.ListViews.DataEntityEnum? datatype = null) {
			return (Listview as DaltaVio.DX.Modules.Reports.AttachmentsView).GetData(record );
		}

		/// <summary>
		/// Saves every loaded record one by one, not just the new ones.
		/// </summary>
		protected override void Save() {
			foreach(tornevo.Core.ORM.Model.FilesInfo f in DataSourceGen) {
				f.SaveChanges();
            }
		}
		
		internal void ReloadView() {
			Reload();
		}
		}
}
