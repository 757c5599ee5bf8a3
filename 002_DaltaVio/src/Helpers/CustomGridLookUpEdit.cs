/*
 * Declares a GridLookUpEdit variant whose settings live in a RepositoryItemCustomGridLookUpEdit,
 * registered once by the static constructor before the first instance is created.
 */
using System.ComponentModel;
using DevExpress.XtraEditors;

namespace Helpers
{

    public class CustomGridLookUpEdit : GridLookUpEdit
    {

        static CustomGridLookUpEdit()
        {
            RepositoryItemCustomGridLookUpEdit.RegisterCustomGridLookUpEdit();
        }

        public CustomGridLookUpEdit() : base() { }

        public override string EditorTypeName
        {
            get
            {
                // The name this editor reports to the DevExpress editor registry for its
                // repository item.
                return "CustomGridLookUpEdit";
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemCustomGridLookUpEdit Properties
        {
            get
            {
                // The as-cast returns null if the underlying properties object is of another type.
                return base.Properties as RepositoryItemCustomGridLookUpEdit;
            }
        }
    }
}
