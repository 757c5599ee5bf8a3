/*
 * Hyperlink editor control tied to the attachment repository item through the shared editor name,
 * which its static constructor registers. The constructor and each value change reset the caption
 * and the icon. Properties exposes the settings typed as the attachment repository item.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace DaltaVio.DX.Controls
{
    [ToolboxItem(true)]
    public class ucAttachmentsEdit : HyperLinkEdit
    {
        static ucAttachmentsEdit() {
            RepositoryItemucAttachmentsEdit.RegisterucAttachmentsEdit();
        }
        public ucAttachmentsEdit()
        {
            Properties.Caption = "test2";
            Properties.Image = DaltaVio.Properties.Resources.Today_16x16;
            EditValueChanged += UcAttachmentsEdit_EditValueChanged;
        }

        private void UcAttachmentsEdit_EditValueChanged(object sender, EventArgs e)
        {
            Properties.Caption = "test2";
            Properties.Image = DaltaVio.Properties.Resources.Today_16x16;
        }

        /// <summary>
        /// Content serialization lets the designer save the item's settings. The cast yields null
        /// if the underlying properties are another repository type.
        /// </summary>
        [DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public new RepositoryItemucAttachmentsEdit Properties {
            get { return base.Properties as RepositoryItemucAttachmentsEdit; }
        }
        public override string EditorTypeName {
            get {
                return RepositoryItemucAttachmentsEdit.CustomEditName;
            }
        }
    }
}
