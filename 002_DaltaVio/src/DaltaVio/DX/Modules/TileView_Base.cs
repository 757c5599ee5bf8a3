/*
 * Base user control that picks a tile template and tile height for a DevExpress TileView from the
 * grid's current width. A derived class assigns tileView, then calls Init. Init stores the
 * starting template and sets the tile height. It also hooks the view's CustomItemTemplate event
 * and the grid's SizeChanged event. After that, each resize can swap the template, and the
 * template event then looks up the matching named template. The template property is the state
 * that the resize handler, the template handler and SetHeight all share.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Tile;
using System.Windows.Forms;
using System.Drawing;

namespace DaltaVio.DX.Modules
{
    public class TileView_Base : DevExpress.XtraEditors.XtraUserControl
    {
        //CONSTRUCTING
        public TileView_Base() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must be set by the derived class before Init runs, because Init and SetHeight both read
        /// it.
        /// </summary>
        protected TileView tileView = null;
        private System.ComponentModel.IContainer components = null;
        public TileView TileView => tileView;
        protected TileViewTemplateEnum defaultTemplate { get; set; }
        protected TileViewTemplateEnum template { get; set; }

        public virtual void Init(GridControl gc, TileViewTemplateEnum defaultTemplate = TileViewTemplateEnum.Default)
        {
            // defaultTemplate and template start out equal, so SetHeight and the first template
            // lookup use the value passed in.
            this.defaultTemplate = template = defaultTemplate;
            SetHeight();
            TileView.CustomItemTemplate += new TileViewCustomItemTemplateEventHandler(tileview_CustomItemTemplate);
            // The lambda compares against the Init parameter defaultTemplate, not the property.
            // Example: the grid shrinks from 400 to 280 px, so the template goes to CompactWidth;
            // growing back past 300 px restores the parameter value.
            gc.SizeChanged += (s, e) => {
                var last = template;
                if (gc.Width <= 300) template = TileViewTemplateEnum.CompactWidth;
                else template = defaultTemplate;
                // Height and data refresh only when the template actually changes, so repeated
                // resizes within one width band cost nothing.
                if (template != last)
                {
                    SetHeight();
                    TileView.RefreshData();
                }
            };
        }

        /// <summary>
        /// Each tile's template is chosen by the enum's name, so every non-Default value needs a
        /// template with that exact name in e.Templates.
        /// </summary>
        protected virtual void tileview_CustomItemTemplate(object sender, TileViewCustomItemTemplateEventArgs e)
        {
            if (template != TileViewTemplateEnum.Default)
            {
                e.Template = e.Templates[template.ToString()];
            }
            else e.Template = null;
        }

        /// <summary>
        /// Only CompactHeight gets 50 px tiles; every other template, including CompactWidth, gets
        /// 80 px. The width is always 560.
        /// </summary>
        protected virtual void SetHeight()
        {
            if (template == TileViewTemplateEnum.CompactHeight) tileView.OptionsTiles.ItemSize = new Size(560, 50);
            else tileView.OptionsTiles.ItemSize = new Size(560, 80);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();

            // 
            // TileView_Base
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Name = "TileView_Base";
            Size = new System.Drawing.Size(488, 299);
            ResumeLayout(false);
        }
		


        #endregion
    }
}
