/*
 * Declares four model classes that map database tables onto objects derived from ORMObject:
 * Associate, Note, T_TaxCredit and Item. A ClassAttributes tag on each class names its table, and
 * a ModelAttributes tag on each mapped property binds a column name to a private backing field.
 * Every class has a parameterless constructor that sets Code to -1, plus constructors that pass a
 * Dict or a DataRow on to the ORMObject base; Item also passes an array of custom Dict rows. All
 * four override LoadChildren with an empty body, so none of them loads child objects here.
 */
using System;
using System.Web;
using DaltaVio.ORM;
using System.Data.SqlClient;
using DaltaVio.ORM.Model;

namespace DaltaVio.Model
{
    /// <summary>
    /// Maps the SalesPersons table and sets IsApiProviderReady to true. Code and Visible have
    /// public setters because they override base members, while the other setters are internal or
    /// protected, so code outside this assembly or its subclasses can read those values but not
    /// assign them.
    /// </summary>
    [ClassAttributes(TableName="SalesPersons", IsApiProviderReady=true)]
	public class Associate : ORMObject
	{
		private int _code;
        /// <summary>
        /// The sale_code column is tagged ApiProvider No, whereas IntCode and Name are tagged Yes.
        /// </summary>
        [ModelAttributes(Field = "sale_code", ApiProvider = APIProviderEnum.No, PreviewOrder = -1)]
		public override int Code { get { return _code; } set { _code = value; } }
		
		private string _intcode;
        [ModelAttributes(Field = "sale_intcode", ApiProvider = APIProviderEnum.Yes, PreviewOrder = -1)]
		public string IntCode { get { return _intcode; } internal set { _intcode = value; } }
		
		private string _name;
        [ModelAttributes(Field="sale_name", ApiProvider = APIProviderEnum.Yes, PreviewOrder = -1)]
		public string Name { get { return _name; } internal set { _name = value; } }
		
		private string _address;
        [ModelAttributes(Field = "sale_address", PreviewOrder = -1)]
		public string Address { get { return _address; } protected set { _address = value; } }
		
		private bool _visible;
		[ModelAttributes(Field="sale_visible", ApiProvider = APIProviderEnum.No, PreviewOrder = -1)]
		public override bool Visible { get { return _visible; } set { _visible = value; } }
		
		/// <summary>
		/// This is nullable so that a cust_code column with no value can be held as null instead of
		/// being forced to 0.
		/// </summary>
		private int? _customerCode;
		[ModelAttributes(Field="cust_code", PreviewOrder = -1)]
		public int? CustomerCode { get { return _customerCode; } internal set { _customerCode = value; } }
		
		private string _phone;
		[ModelAttributes(Field="sale_phone", PreviewOrder = -1)]
		public string Phone { get { return _phone; } internal set { _phone = value; } }
		
		private string _email;
		[ModelAttributes(Field="sale_email", PreviewOrder = -1)]
		public string Email { get { return _email; } internal set { _email = value; } }

        private string _occupation;
        [ModelAttributes(Field = "sale_occupation", PreviewOrder = -1)]
        public string Occupation { get { return _occupation; } protected set { _occupation = value; } }
        
		private string _notes;
        [ModelAttributes(Field = "sale_notes", PreviewOrder = -1)]
		public string Notes { get { return _notes; } protected set { _notes = value; } }

        /// <summary>
        /// Sets -1 only for objects built in code; the row-based constructors below do not assign
        /// Code here.
        /// </summary>
        public Associate()
        {
            Code = -1;
        }

		/// <summary>
		/// The row goes straight to the ORMObject base constructor, and this class adds no work of
		/// its own.
		/// </summary>
		public Associate (Dict row) : base (row)
		{
		}
		
        public Associate(System.Data.DataRow row)
            : base(row)
        { }

		/// <summary>
		/// Left empty, so Associate has no children to load, whether ondemand is true or false.
		/// </summary>
		public override void LoadChildren (bool ondemand)
		{
		}
	}

    /// <summary>
    /// Maps the Notes table; unlike Associate, most property names here repeat the invn_ column
    /// names exactly.
    /// </summary>
    [ClassAttributes(TableName = "Notes")]
    public class Note : ORMObject
    {
        
        private int _code;
        [ModelAttributes(Field = "invn_code", PreviewOrder = -1)]
        public override int Code { get { return _code; } set { _code = value; } }

        private string _invn_notes;
        [ModelAttributes(Field = "invn_notes", PreviewOrder = -1)]
        public string invn_notes { get { return _invn_notes; } set { _invn_notes = value; } }

        /// <summary>
        /// The created and updated timestamps are nullable, so a note can carry no date at all
        /// rather than DateTime.MinValue.
        /// </summary>
        private System.DateTime? _invn_created;
        [ModelAttributes(Field = "invn_created", PreviewOrder = -1)]
        public System.DateTime? invn_created { get { return _invn_created; } set { _invn_created = value; } }

        private System.DateTime? _invn_updated;
        /// <summary>
        /// Only the created date has a public setter; invn_updated can be set only from this class
        /// or a subclass.
        /// </summary>
        [ModelAttributes(Field = "invn_updated", PreviewOrder = -1)]
        public System.DateTime? invn_updated { get { return _invn_updated; } protected set { _invn_updated = value; } }

        private bool _visible;
        [ModelAttributes(Field = "invn_visible", ApiProvider = APIProviderEnum.No, PreviewOrder = -1)]
        public override bool Visible { get { return _visible; } set { _visible = value; } }

        private short _invn_type;
        /// <summary>
        /// Held as a short to match the width of the invn_type column.
        /// </summary>
        [ModelAttributes(Field = "invn_type", PreviewOrder = -1)]
        public short invn_type { get { return _invn_type; } set { _invn_type = value; } }

        public Note()
        {
            Code = -1;
        }

        public Note(Dict row)
            : base(row)
        {
        }

        public Note(System.Data.DataRow row)
            : base(row)
        { }

        public override void LoadChildren(bool ondemand)
        {
        }
    }

    /// <summary>
    /// Maps T_TaxCredit; none of its ModelAttributes tags gives a PreviewOrder, unlike the other
    /// three classes.
    /// </summary>
    [ClassAttributes(TableName = "T_TaxCredit")]
    public class T_TaxCredit : ORMObject
    {
        /// <summary>
        /// Same -1 starting Code as the other models, although here the constructors come before
        /// the field declarations.
        /// </summary>
        public T_TaxCredit()
        {
            Code = -1;
        }
        public T_TaxCredit(Dict row)
            : base(row)
        {
        }
        public T_TaxCredit(System.Data.DataRow row)
            : base(row)
        { }

        public override void LoadChildren(bool ondemand)
        {
        }

        private int _taxcode;
        [ModelAttributes(Field = "ttac_code")]
        public override int Code { get { return _taxcode; } set { _taxcode = value; } }

        private int _fpacode;
        [ModelAttributes(Field = "fpa_code")]
        public int FPACode { get { return _fpacode; } set { _fpacode = value; } }

        private bool _isreduced;
        /// <summary>
        /// A boolean flag read from the ttac_rvalue column.
        /// </summary>
        [ModelAttributes(Field = "ttac_rvalue")]
        public bool IsReduced { get { return _isreduced; } set { _isreduced = value; } }

        private decimal _fpaamount;
        [ModelAttributes(Field = "ttac_amount")]
        public decimal FPAAmount { get { return _fpaamount; } set { _fpaamount = value; } }

        private DateTime _taxdate;
        /// <summary>
        /// Not nullable, so an instance whose date was never set holds DateTime.MinValue.
        /// </summary>
        [ModelAttributes(Field = "ttac_date")]
        public DateTime Date { get { return _taxdate; } set { _taxdate = value; } }

        private int _invoicecode;
        /// <summary>
        /// Holds the invi_code value as a plain int, with no navigation object attached.
        /// </summary>
        [ModelAttributes(Field = "invi_code")]
        public int InvoiceCode { get { return _invoicecode; } set { _invoicecode = value; } }

        private decimal _fpavalue;
        [ModelAttributes(Field = "ttac_fpavalue")]
        public decimal FPAValue { get { return _fpavalue; } set { _fpavalue = value; } }

        private decimal _net;
        [ModelAttributes(Field = "ttac_net")]
        public decimal NetAmount { get { return _net; } set { _net = value; } }

        private bool _visible;
        [ModelAttributes(Field = "ttac_visible", ApiProvider=APIProviderEnum.No)]
        public override bool Visible { get { return _visible; } set { _visible = value; } }
    }

    /// <summary>
    /// Maps the Items table and implements ICustomFields, which is why the row-based constructors
    /// also take an array of custom Dict rows.
    /// </summary>
    [ClassAttributes(TableName = "Items", IsApiProviderReady = true)]
    public class Item : ORMObject, ICustomFields
    {
        private int _code;
        [ModelAttributes(Field = "item_code", ApiProvider=APIProviderEnum.No, PreviewOrder=-1)]
        public override int Code { get { return _code; } set { _code = value; } }

        private bool _visible;
        [ModelAttributes(Field = "item_visible", ApiProvider = APIProviderEnum.No, PreviewOrder = -1)]
        public override bool Visible { get { return _visible; } set { _visible = value; } }

        private string _codename;
        [ModelAttributes(Field = "item_codename", ApiProvider = APIProviderEnum.Yes)]
        public string CodeName { get { return _codename; } set { _codename = value; } }

        private string _description;
        [ModelAttributes(Field = "item_desc", ApiProvider = APIProviderEnum.Yes)]
        public string Description { get { return _description; } set { _description = value; } }

        private int _priority;
        [ModelAttributes(Field = "item_priority", ApiProvider = APIProviderEnum.No)]
        public int Priority { get { return _priority; } set { _priority = value; } }

        /// <summary>
        /// Carries no ModelAttributes tag, so it is not bound to a column; it is a view over
        /// Priority. Any nonzero value reads as true: Priority 5 gives true, and assigning true
        /// back stores 1, so the 5 is lost.
        /// </summary>
        public bool PriorityBool
        {
            get { return (Priority==0)?false:true; }
            set
            {
                if (value) Priority = 1;
                else Priority = 0;
            }
        }

        private int _category0;
        [ModelAttributes(Field = "item_category_0")]
        public int Category_0 { get { return _category0; } set { _category0 = value; } }

        private decimal _value;
        [ModelAttributes(Field = "item_unitvalue")]
        public decimal Unitvalue { get { return _value; } set { _value = value; } }

        private int _fpa;
        [ModelAttributes(Field = "item_fpa")]
        public int FPA { get { return _fpa; } set { _fpa = value; } }

        private bool _usedefaultfpa;
        [ModelAttributes(Field = "item_usedefaultfpa")]
        public bool UseDefaultFPA { get { return _usedefaultfpa; } set { _usedefaultfpa = value; } }

        /// <summary>
        /// The field numbers sit one step off from the column names: _category1 backs
        /// item_category_books, _category2 backs item_category_1 and _category3 backs
        /// item_category_2. Check the Field value, not the field name, when editing these.
        /// </summary>
        private int _category1;
        [ModelAttributes(Field = "item_category_books", ApiProvider = APIProviderEnum.Yes)]
        public int CategoryBooks { get { return _category1; } set { _category1 = value; } }

        private int _category2;
        [ModelAttributes(Field = "item_category_1", ApiProvider = APIProviderEnum.No)]
        public int Category_1 { get { return _category2; } set { _category2 = value; } }

        private int _category3;
        [ModelAttributes(Field = "item_category_2", ApiProvider = APIProviderEnum.No)]
        public int Category_2 { get { return _category3; } set { _category3 = value; } }

        private string _includedinvoices;
        /// <summary>
        /// Marked NonUpdatable and bound to InvoiceTypeItems, a name that does not follow the item_
        /// prefix used by the other columns.
        /// </summary>
        [ModelAttributes(Field = "InvoiceTypeItems", NonUpdatable=true)]
        public string IncludeinInvoices { get { return _includedinvoices; } set { _includedinvoices = value; } }

        private bool _issales;
        [ModelAttributes(Field = "item_issales", ApiProvider = APIProviderEnum.Yes)]
        public bool IsSales { get { return _issales; } set { _issales = value; } }

        private bool _internal;
        [ModelAttributes(Field = "item_internal", ApiProvider = APIProviderEnum.No)]
        public bool Internal { get { return _internal; } set { _internal = value; } }

        private bool _deductible;
        [ModelAttributes(Field = "item_deductible", ApiProvider = APIProviderEnum.No)]
        public bool Deductible { get { return _deductible; } set { _deductible = value; } }

        private int _categoryorder;
        /// <summary>
        /// Also NonUpdatable, and it uses the icat_ prefix instead of item_.
        /// </summary>
        [ModelAttributes(Field = "icat_order", NonUpdatable = true, ApiProvider = APIProviderEnum.No)]
        public int CategoryOrder { get { return _categoryorder; } set { _categoryorder = value; } }

        public Item()
        {
            Code = -1;
        }

        /// <summary>
        /// Both the row and the custom array go unchanged to the ORMObject base constructor.
        /// </summary>
        public Item(Dict row, Dict[] custom)
            : base(row, custom)
        {
        }

        public Item(System.Data.DataRow row, Dict[] custom)
            : base(row, custom)
        { }

        /// <summary>
        /// Empty like the others, so custom fields are the only extra data Item receives, and it
        /// gets them only through its constructors.
        /// </summary>
        public override void LoadChildren(bool ondemand)
        {
        }
    }
}
