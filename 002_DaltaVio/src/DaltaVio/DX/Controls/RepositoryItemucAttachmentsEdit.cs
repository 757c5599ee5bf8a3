/*
 * Defines an attachment hyperlink editor and registers it under one name, linking the editor
 * control, this repository item, a view info and a painter. The static constructor here and the
 * one in the control both call the registration, so the name is known before either type is used.
 * The repository item adds an ellipsis button and a value-changed handler that shows an icon only
 * while the value is a non-blank string. SetupAttachmentEdit gives an existing hyperlink
 * repository item the same setup.
 */
using DaltaVio.DX.Controls;
using DevExpress.Utils.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DaltaVio.DX.Controls
{
    [UserRepositoryItem("RegisterucAttachmentsEdit")]
    public class RepositoryItemucAttachmentsEdit : RepositoryItemHyperLinkEdit
    {
        public const string CustomEditName = "ucAttachmentsEdit";
        static RepositoryItemucAttachmentsEdit() {
            RegisterucAttachmentsEdit();
        }
        /// <summary>
        /// Applies the attachment setup to any hyperlink repository item. Unlike the constructor,
        /// it sets no initial image and hooks no button click, so the icon first appears on a value
        /// change.
        /// </summary>
        public static void SetupAttachmentEdit(RepositoryItemHyperLinkEdit edit)
        {
            edit.Buttons.Add(new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis));
            edit.EditValueChanged += RepositoryItemucAttachmentsEdit_EditValueChanged;

            edit.BrowserWindowStyle = ProcessWindowStyle.Normal;
            edit.ImageAlignment = DevExpress.Utils.HorzAlignment.Near;
            edit.SingleClick = false;

        }
        public RepositoryItemucAttachmentsEdit() {
            Buttons.Add(new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis));
            Image = MetaData.CreateStaticIcon("power_on", ImageSizeEnum.SMALL, null, null);
            EditValueChanged += RepositoryItemucAttachmentsEdit_EditValueChanged;
            BrowserWindowStyle = ProcessWindowStyle.Normal;
            ButtonClick += RepositoryItemucAttachmentsEdit_ButtonClick;
            ImageAlignment = DevExpress.Utils.HorzAlignment.Near;
            SingleClick = false;
        }

        private void RepositoryItemucAttachmentsEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
           
        }

        /// <summary>
        /// Static so one handler can serve items set up through SetupAttachmentEdit. It reads the
        /// value from the sender editor: "file.pdf" shows the icon, while null, "", "  " or a
        /// non-string value clears it.
        /// </summary>
        private static void RepositoryItemucAttachmentsEdit_EditValueChanged(object sender, EventArgs e)
        {
            var hyperlink = sender as HyperLinkEdit;
            if (hyperlink.EditValue is string && !string.IsNullOrWhiteSpace((string)hyperlink.EditValue))
            {
                hyperlink.Properties.Image = DaltaVio.Properties.Resources.Today_16x16;
            } else
            {
                hyperlink.Properties.Image = null;
            }
        }

        public override string EditorTypeName {
            get { return CustomEditName; }
        }
        /// <summary>
        /// The editor name given here must match EditorTypeName in both this item and the control.
        /// </summary>
        public static void RegisterucAttachmentsEdit() {
            Image img = null;
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(CustomEditName, typeof(ucAttachmentsEdit), typeof(RepositoryItemucAttachmentsEdit), typeof(ucAttachmentsEditViewInfo), new ucAttachmentsEditPainter(), true, img));
        }
        /// <summary>
        /// EndUpdate sits in finally so the update batch closes even when base.Assign throws or the
        /// source is another type.
        /// </summary>
        public override void Assign(RepositoryItem item) {
            BeginUpdate();
            try {
                base.Assign(item);
                RepositoryItemucAttachmentsEdit source = item as RepositoryItemucAttachmentsEdit;
                if(source == null) return;
            }
            finally {
                EndUpdate();
            }
        }
    }

    public class ucAttachmentsEditViewInfo : ButtonEditViewInfo
    {
        public ucAttachmentsEditViewInfo(RepositoryItem item) : base(item)
        {

        }
    }

    public class ucAttachmentsEditPainter : ButtonEditPainter { }
}
