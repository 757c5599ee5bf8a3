/*
 * A blank 684 by 427 user control that registers metadata with its parent form and then marks
 * itself as unmodified, so showing it on its own does not count as a change.
 */
using System.Windows.Forms;

namespace DaltaVio
{
    public class EmptyForm : MyUserControl
    {
        private System.ComponentModel.IContainer? components = null;

        public EmptyForm(Form parentform, int code)
        {
            InitializeComponent();
            this.Metadata = new MetaData(this, parentform);
            // Must follow the Metadata assignment, since it acts on that object.
            Metadata.SetModifiedIfNotDisabled(ModifiedEnum.MODIFIED_NO);
        }
        /// <summary>
        /// Delegates to the main constructor with a code of 0.
        /// </summary>
        public EmptyForm(Form parentform) : this(parentform, 0) { }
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
            this.SuspendLayout();
            // 
            // EmptyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "EmptyForm";
            this.Size = new System.Drawing.Size(684, 427);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
