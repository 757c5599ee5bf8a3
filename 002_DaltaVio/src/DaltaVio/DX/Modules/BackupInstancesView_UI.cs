/*
 * Lists BackupInstance records, either loaded from Folders or limited to one given instance, and
 * caps the list at MaxRecords when that is positive. Also declares two Item collection classes: a
 * bare test subclass and a designer variant that only sets size and padding.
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
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid;
using tornevo.Core.API.Utils;
using DevExpress.XtraBars.Ribbon;
using DevExpress.Utils.Drawing;
using DevExpress.XtraPrinting;
using DevExpress.Data;
using DevExpress.XtraGrid.Views.Layout;
using System.Drawing;
using DevExpress.XtraCharts;
using DevExpress.XtraGrid.Views.Tile;

namespace DaltaVio.DX.Modules {
	public class BackupInstancesView_UI : CollectionView_UI<BackupInstance> {
		public BackupInstancesView_UI() {
		}
		/// <summary>
		/// Passed to the view's GetData; must be set before Init, because Init reloads.
		/// </summary>
		internal string[] Folders { get;set;}
		/// <summary>
		/// When set, this is the only row shown, and Folders is not read.
		/// </summary>
		BackupInstance UseOnlyThis=null;
		internal void Init(BackupInstance useonlythis,int max_records) {
			var view = new BackupInstancesView();
			UseOnlyThis=useonlythis;
			Init(view,ActivityEnum.None,max_records);
			Reload();
		}
		
		internal override IEnumerable<ITimeValue> GetData(DateTime? from, DateTime? to, tornevo.Core.ORM.ListViews.DataEntityEnum? datatype = null) {
			// Blocks until the asynchronous folder scan completes.
			IEnumerable<ITimeValue> items= UseOnlyThis==null ? AsyncHelper.BlockUntilCompletion(() => (Listview as BackupInstancesView).GetData(Folders)) : new System.Collections.Generic.List<BackupInstance>() {this.UseOnlyThis};
			// MaxRecords 0 means no cap; 10 would keep the first 10 items.
			if(MaxRecords>0) items=items.Take(MaxRecords);
			return items;
		}
	}
	
	public class CollectionView_UI_Test : CollectionView_UI<tornevo.Core.ORM.Model.Item> {
		
	}

	[System.ComponentModel.DesignerCategory("")]
	public class CollectionView_UI_design : CollectionView_UI_Test {
		/// <summary>
		/// Hides the base InitializeComponent with `new`; it only sets an 890x481 size and 6-pixel
		/// padding.
		/// </summary>
		new void InitializeComponent() {
			SuspendLayout();
			Appearance.Options.UseBackColor=true;
			AutoScaleDimensions=new SizeF( 6F, 13F);
			Name="CollectionView_UI_design";
			Padding=new Padding( 6 );
			Size=new Size( 890, 481 );
			ResumeLayout( false );
		}
	}

}
