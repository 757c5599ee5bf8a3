/*
 * Holds one row of the CustomFields table as a model object: its code, entity, type, name,
 * required flag, list type and visibility. Each value sits in a private field behind a property
 * whose ModelAttributes names the field it pairs with. Objects are either made empty, with Code
 * -1, or built from a DataRow or Dict through the base ORMObject constructors. The type has no
 * children to load.
 */
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Linq.Dynamic;
using DaltaVio.Model;
using DevExpress.XtraCharts;



namespace DaltaVio.ORM.Model
{
    [ClassAttributes(TableName = "CustomFields")]
    public class CustomFields : ORMObject
    {
        private int _cufi_code;
        private string _cufi_entity;
        private CustomFieldsTypesEnum _cufi_type;
        private string _cufi_name;
        private bool _cufi_required;
        private CustomFieldsListTypesEnum _cufi_list;
        private bool _cufi_visible;

        /// <summary>
        /// A new object starts with Code -1, while the row constructors leave every value to the
        /// base class.
        /// </summary>
        public CustomFields()
        {
            Code = -1;
        }

        /// <summary>
        /// Both row constructors only pass the row on to ORMObject and set no field here.
        /// </summary>
        public CustomFields(DataRow row) : base(row) { }

        public CustomFields(Dict row) : base(row) { }

        [ModelAttributes(Field = "cufi_code", PreviewOrder = -1)]
        public override int Code
        {
            get => _cufi_code;
            set => _cufi_code = value;
        }

        [ModelAttributes(Field = "cufi_entity", PreviewOrder = -1)]
        public string cufi_entity
        {
            get => _cufi_entity;
            set => _cufi_entity = value;
        }
        [ModelAttributes(Field = "cufi_type", PreviewOrder = -1)]
        public CustomFieldsTypesEnum cufi_type
        {
            get => _cufi_type;
            set => _cufi_type = value;
        }

        [ModelAttributes(Field = "cufi_name", PreviewOrder = -1)]
        public string cufi_name
        {
            get => _cufi_name;
            set => _cufi_name = value;
        }

        [ModelAttributes(Field = "cufi_required", PreviewOrder = -1)]
        public bool cufi_required
        {
            get => _cufi_required;
            set => _cufi_required = value;
        }
        [ModelAttributes(Field = "cufi_list", PreviewOrder = -1)]
        public CustomFieldsListTypesEnum cufi_list
        {
            get => _cufi_list;
            set => _cufi_list = value;
        }

        /// <summary>
        /// Visible is the only property here that sets ApiProvider, here to APIProviderEnum.No.
        /// </summary>
        [ModelAttributes(Field = "cufi_visible", ApiProvider = APIProviderEnum.No, PreviewOrder = -1)]
        public override bool Visible
        {
            get => _cufi_visible;
            set => _cufi_visible = value;
        }

        /// <summary>
        /// Left empty, so loading children, on demand or not, does nothing for this type.
        /// </summary>
        public override void LoadChildren(bool ondemand) { }
    }
}
