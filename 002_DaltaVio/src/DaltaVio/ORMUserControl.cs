/*
 * Builds an edit view for an ORM-mapped object type: Init records the selected code, links form
 * metadata when a hosting form is given, loads the record, then generates and binds layout items
 * into the given layout group. ReloadData fetches the row by primary key when the code is
 * positive; otherwise it keeps or creates an in-memory object. Two static helpers host the control
 * either inside a panel or in a modal frmCommon form. DBMetadata must be set in Init before
 * ReloadData runs, because the query uses its key field names.
 */
using DaltaVio.DX.Forms;
using DaltaVio.ORM;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using tornevo.Core;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using System.Windows.Forms;

namespace DaltaVio
{
    public class ORMUserControl<T>: MyUserControl<T> where T : ORMObject, new()
    {
        private DBMetadata DBMetadata = null;

        /// <summary>
        /// -1 means no record is selected; ReloadData treats any value not above zero as a new
        /// object.
        /// </summary>
        private int selectedCode = -1;
        /// <summary>
        /// the selected code for the object
        /// </summary>
        public int SelectedCode
        {
            get
            {
                return selectedCode;
            }
            set
            {
                selectedCode = value;
                // Keeps the form metadata in step; during Init this runs before Metadata exists,
                // so Init copies the code again once it is created.
                if (Metadata != null) Metadata.SelectedCode = value;
            }
        }
        /// <summary>
        /// Init this UC using the selected ORSObject
        /// </summary>
        /// <param name="ormcode"></param>
        /// <param name="lcg"></param>
        /// <param name="parentform"></param>
        /// <param name="inherit"></param>
        public virtual void Init(int ormcode, LayoutControlGroup lcg, Form parentform, bool inherit)
        {
            //the selected code
            SelectedCode = ormcode;

            if(parentform != null)
            {
                Metadata = new MetaData(this, parentform);

                Metadata.SetModifiedIfNotDisabled(ModifiedEnum.MODIFIED_NO);

                Metadata.ByPassRequestClosing = true;

                // Sizes the host form to this control's width and its height plus 30 pixels.
                if (parentform != null) parentform.Size = new System.Drawing.Size(this.Size.Width, this.Size.Height + 30);

                Metadata.ModalForm.DialogResult = DialogResult.Cancel;

                Metadata.SelectedCode = SelectedCode;
            }

            DBMetadata = ORMObject.GetDBMetadata(typeof(T));

            ReloadData();

            //create the layout items
            int cols = 2;
            // Under 600 pixels wide, fields are laid out in one column instead of two.
            if (this.Size.Width < 600) cols = 1;
            var ui = new ORM.ORMObject_UI<T>(lcg, Current_ORMObject);
            ui.CreateLayoutItems(null, default(FieldTypesEnum), false, null, true, cols, inherit);
            ui.BindControls();
        }
        /// <summary>
        /// Init this UC with a new ORMObject
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="lcg"></param>
        /// <param name="parentform"></param>
        public virtual void Init(T obj, LayoutControlGroup lcg, Form parentform, bool inherit)
        {
            Current_ORMObject = obj;

            // When obj.Code is positive, ReloadData replaces obj with the database copy, so obj's
            // unsaved field values are not shown.
            Init(obj.Code, lcg, parentform, inherit);
        }

        /// <summary>
        /// always reloads the object from database
        /// </summary>
        public override void ReloadData()
        {
            if (SelectedCode > 0)
            {
                // Only a row whose visible flag is 1 is loaded; for SelectedCode 42 the filter
                // reads "<primary key> = 42 and <visible key> = 1".
                Current_ORMObject = Configuration.conn.ORMObject<T>($"{DBMetadata.PrimaryKeyField} = {SelectedCode} and {DBMetadata.VisibleKeyField} = 1");
            }
            else if (Current_ORMObject == null || !(Current_ORMObject.Code == selectedCode))
            {
                Current_ORMObject = new T();
            }
        }


        public static ORMUserControl<T> OpenInUserControl(T obj, PanelControl container, Form parent, bool inherit)
        {
            LayoutControl lc = new LayoutControl();
            lc.Dock = DockStyle.Fill;
            LayoutControlGroup lcg = lc.AddGroup("Group");
            lcg.TextVisible = false;
            // The layout fills the caller's container, where the generated fields appear.
            container.Controls.Add(lc);

            var uc = new ORMUserControl<T>();
            uc.Init(obj, lcg, parent, inherit);

            return uc;
        }
        public static ORMUserControl<T> OpenInModalForm(T obj, Form parent, bool inherit)
        {
            using (LayoutControl lc = new LayoutControl())
            {
                lc.Dock = DockStyle.Fill;
                LayoutControlGroup lcg = lc.AddGroup("Group");
                lcg.TextVisible = false;

                var uc = new ORMUserControl<T>();

                using frmCommon<T> frm = new frmCommon<T>(obj);
                frm.Owner = parent;

                frm.RibbonSimplified = true;
                frm.RibbonVisibility = DevExpress.XtraBars.Ribbon.RibbonVisibility.Hidden;
                frm.Size = new System.Drawing.Size(1024, 740);
                frm.StartPosition = FormStartPosition.CenterParent;
                frm.MyUserControlList = new System.Collections.Generic.List<MyUserControl>() { uc };

                frm.Panel.Controls.Add(lc);

                // Passing frm as the parent makes Init create the form metadata and resize frm,
                // replacing the 1024x740 size set above.
                uc.Init(obj, lcg, frm, inherit);

                // Blocks until the dialog closes, then returns the control.
                frm.ShowDialog();
                return uc;
            }
        }

    }
}
