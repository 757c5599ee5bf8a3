/*
 * Declares the attributes that bind model classes and properties to database tables and columns,
 * plus the Options model that uses them. ClassAttributes names a class's table, and
 * ModelAttributes carries per-property column, display and export metadata. Options derives from
 * ORMObject and hands row data to its base constructors. Each of its constructors stamps
 * CurrentVersion from Conn, and LoadChildren resolves the Owner from cust_code.
 */
using System;
using System.Data;
using DaltaVio.ORM;

namespace DaltaVio.Model
{
    #region Attributes
    /// <summary>
    /// Class-level metadata; Options sets only its table name through it.
    /// </summary>
    public class ClassAttributes : Attribute
    {
        /// <summary>
        /// On Options, TableVersions and IsApiProviderReady stay at their defaults, null and false.
        /// </summary>
        public string TableName { get; set; }

        public string TableVersions { get; set; }

        /// <summary>
        /// Flags a Class/Model indicating, that it is to be exported to Tamino the API Provider
        /// </summary>
        public bool IsApiProviderReady { get; set; }
    }
    /// <summary>
    /// Property-level metadata. Every Options property below except Owner sets Field to its column
    /// name and PreviewOrder to -1.
    /// </summary>
    public class ModelAttributes:Attribute
    {
        #region variables
        private string extratable;
        private string field;
        /// <summary>
        /// Explicit defaults: a property is updatable, has preview order 0 and is not a custom
        /// field unless its attribute says otherwise.
        /// </summary>
        private bool nonupdatable=false;
        private string unboundfunction;
        private int previeworder=0;
        private ModelTypes modeltype;
        private ModelWidgets widget;
        private int invokingorder;
      
        private bool iscustomfield = false;
        private APIProviderEnum apiProvider;
      
        private object apiDefaultValue;
        private int roundingdecimals;
        #endregion
        /// <summary>
        /// RoundingDecimals starts at -1 (not applicable) rather than the int default 0, which
        /// would read as rounding to zero decimals.
        /// </summary>
        public ModelAttributes()
        {
            RoundingDecimals = -1;
        }
        #region Properties

        /// <summary>
        /// For 1..Many Properties you must specify two "fields" separated by a "/" eg. "prod_code/updated_at". They must have the same name in both tables.
        /// It idicates a Property that is part of another table eg prod_code that is part of suppliers_data
        /// </summary>
        public string ExtraTable
        {
            get { return extratable; }
            set { extratable = value; }
        }
        public string Field
        {
            get { return field; }
            set { field = value; }
        }
        public bool NonUpdatable
        {
            get { return nonupdatable; }
            set { nonupdatable = value; }
        }
        public string UnboundFunction
        {
            get { return unboundfunction; }
            set { unboundfunction = value; }
        }
        /// <summary>
        /// It is used from default reports/custom lists to know which "column" comes first. Columns have a numberic index of this attribute. 1...
        /// </summary>
        public int PreviewOrder
        {
            get { return previeworder; }
            set { previeworder = value; }
       }
      
        public ModelTypes ModelType
        {
            get { return modeltype; }
            set { modeltype=value;}
        }
      
        public ModelWidgets Widget { get { return widget; } set { widget=value;} }
      
        public int InvokingOrder
        {
          get { return invokingorder; }
          set { invokingorder=value;}
        }
      
        public bool IsCustomField
        {
            get { return iscustomfield;}
            set { iscustomfield = value;}
        }
      
        /// <summary>
        /// Flags a property as a candidate to export to a specic API provider (eg. cds or tamino)
        /// </summary>
        public APIProviderEnum ApiProvider
        {
            get { return apiProvider; }
            set { apiProvider = value; }
        }
      
        /// <summary>
        /// if value is different from null, it will be used during an export to API Provider (eg CDS, Tamino) with unbound columns
        /// </summary>
        public object ApiDefaultValue
        {
            get { return apiDefaultValue; }
            set { apiDefaultValue = value; }
        }
      
        /// <summary>
        /// -1 means not applicable
        /// 2 means 2 decimals
        /// </summary>
        /// <value>The rounding decimals.</value>
        public int RoundingDecimals{ 
          get { return roundingdecimals;}
          set { roundingdecimals = value;}
        }
      
      
        #endregion
    }
      
      #endregion
   
   #region  Model
   /// <summary>
   /// Model for the Options table. It is keyed through Code on opt_code and tied to an owner
   /// through cust_code.
   /// </summary>
   [ClassAttributes(TableName="Options")]
   public class Options:ORMObject
   {
     #region Fields
      /// <summary>
      /// Non-nullable fields read as 0, false or null until set. Only the mail send type, spec_code
      /// and the backup date use nullable types.
      /// </summary>
      private int code;
      private int _cust_code;
      private Customer owner;
      private Byte[] _opt_logo1;
     
      private decimal _opt_dtax;
      private bool visible;
      private int _opt_fpa;
      private bool _opt_boxrequired;
      private bool _opt_mail_ccowner;
      private int? _opt_mail_sendtype;
      private string _opt_mail_smtphost;
      private int _opt_mail_smtpport;
      private string _opt_mail_smtpusername;
      private string _opt_mail_smtppassword;
      private int? _spec_code;
     
      private DateTime? _opt_backup_date;
     
      private int _opt_backup_reason;
     
      private string _opt_password;
      private string _opt_username_myf;
      private string _opt_password_myf;
      private string _opt_username_afmgsis;
      private string _opt_password_afmgsis;
      private bool _opt_auto_afmgsis;
      private bool _opt_old_inv_header;
      private string _opt_verifiedemail;
     #endregion
     #region Constructor
     /// <summary>
     /// Without a row, Code is set to -1. All three constructors stamp CurrentVersion from Conn.
     /// </summary>
     public Options()
     {
         this.Code = -1;
         CurrentVersion=Conn.CurrentVersion;
     }
      
     /// <summary>
     /// Row values go to the base constructor first. CurrentVersion is assigned after it, so any
     /// value the base set there is overwritten.
     /// </summary>
     public Options(Dict row):base(row)
     {
        CurrentVersion=Conn.CurrentVersion;
     }
     
     public Options(DataRow row):base(row)
     {
        CurrentVersion=Conn.CurrentVersion;
     }
     #endregion
     #region Functions
     
     /// <summary>
     /// The ondemand argument is ignored. Owner is loaded only when cust_code is positive, so a
     /// zero or negative code leaves the earlier Owner in place, which is null on a fresh instance.
     /// </summary>
     public override void LoadChildren(bool ondemand)
     {
       
       if(this.cust_code>0)
        this.Owner=Program.conn.ORMObject<Individual>("cust_code = "+cust_code);
     }
     
     #endregion
     #region Properties
     /// <summary>
     /// Overrides the base class key and binds it to the opt_code column.
     /// </summary>
     [ModelAttributes(Field="opt_code",PreviewOrder=-1)]
     public override int Code
     {
       get { return code;}
       set { code=value;}
     }
      
      /// <summary>
      /// Links to the owner. LoadChildren builds its filter from this value: for example, 15 yields
      /// "cust_code = 15".
      /// </summary>
      [ModelAttributes(Field="cust_code",PreviewOrder=-1)]
      public int cust_code
     {
       get { return _cust_code;}
       set { _cust_code=value;}
     }
      
      /// <summary>
      /// Carries no column binding. Within this class only LoadChildren sets it, through the
      /// internal setter.
      /// </summary>
      public Customer Owner
      {
        get { return this.owner;}
        internal set { this.owner=value;}
      }
      
      /// <summary>
      /// Holds raw image bytes. The setter is internal, unlike most columns here, whose setters are
      /// protected.
      /// </summary>
      [ModelAttributes(Field="opt_logo1",PreviewOrder=-1)]
      public Byte[] opt_logo1
     {
       get { return _opt_logo1;}
        internal set { _opt_logo1=value;}
     }
      
      /// <summary>
      /// Decimal with a protected setter, so only this class and its subclasses can change it.
      /// </summary>
      [ModelAttributes(Field="opt_dtax",PreviewOrder=-1)]
      public decimal opt_dtax
     {
       get { return _opt_dtax;}
       protected set { _opt_dtax=value;}
     }

      /// <summary>
      /// Overrides the base property and is the only column here that sets ApiProvider, to No.
      /// </summary>
      [ModelAttributes(Field = "opt_visible", ApiProvider = APIProviderEnum.No, PreviewOrder = -1)]
      public override bool Visible
      {
        get { return visible; }
        set { visible = value;}
      }

      [ModelAttributes(Field = "opt_fpa", PreviewOrder = -1)]
      public int opt_fpa
      {
        get { return _opt_fpa; }
        set { _opt_fpa = value; }
      }

    [ModelAttributes(Field = "opt_boxrequired", PreviewOrder = -1)]
      public bool opt_boxrequired
      {
        get { return _opt_boxrequired; }
        set { _opt_boxrequired = value; }
      }

      [ModelAttributes(Field = "opt_mail_ccowner", PreviewOrder = -1)]
      public bool opt_mail_ccowner
      {
        get { return _opt_mail_ccowner; }
        protected set { _opt_mail_ccowner = value; }
      }

      /// <summary>
      /// Nullable, so an absent send type stays null rather than 0; spec_code below works the same
      /// way.
      /// </summary>
      [ModelAttributes(Field = "opt_mail_sendtype", PreviewOrder = -1)]
      public int? opt_mail_sendtype
      {
        get { return _opt_mail_sendtype; }
        protected set { _opt_mail_sendtype = value; }
      }

      /// <summary>
      /// The host setter is internal while the port, user name and password setters are protected.
      /// Code in the same assembly outside the class hierarchy can therefore change only the host
      /// among the mail settings.
      /// </summary>
      [ModelAttributes(Field = "opt_mail_smtphost", PreviewOrder = -1)]
      public string opt_mail_smtphost
      {
        get { return _opt_mail_smtphost; }
        internal set { _opt_mail_smtphost = value; }
      }


      [ModelAttributes(Field = "opt_mail_smtpport", PreviewOrder = -1)]
      public int opt_mail_smtpport
      {
        get { return _opt_mail_smtpport; }
        protected set { _opt_mail_smtpport = value; }
      }

      [ModelAttributes(Field = "opt_mail_smtpusername", PreviewOrder = -1)]
      public string opt_mail_smtpusername
      {
        get { return _opt_mail_smtpusername; }
        protected set { _opt_mail_smtpusername = value; }
      }

      [ModelAttributes(Field = "opt_mail_smtppassword", PreviewOrder = -1)]
      public string opt_mail_smtppassword
      {
        get { return _opt_mail_smtppassword; }
        protected set { _opt_mail_smtppassword = value; }
      }


      [ModelAttributes(Field = "spec_code", PreviewOrder = -1)]
      public int? spec_code
      {
        get { return _spec_code; }
        protected set { _spec_code = value; }
      }

      /// <summary>
      /// Null means no backup date is recorded. The backup reason is a plain int and reads 0 until
      /// set.
      /// </summary>
      [ModelAttributes(Field = "opt_backup_date", PreviewOrder = -1)]
      public DateTime? opt_backup_date
      {
        get { return _opt_backup_date; }
        protected set { _opt_backup_date = value; }
      }


      [ModelAttributes(Field = "opt_backup_reason", PreviewOrder = -1)]
      public int opt_backup_reason
      {
        get { return _opt_backup_reason; }
        protected set { _opt_backup_reason = value; }
      }

      [ModelAttributes(Field = "opt_password", PreviewOrder = -1)]
      public string opt_password
      {
        get { return _opt_password; }
        protected set { _opt_password = value; }
      }

      [ModelAttributes(Field="opt_username_myf", PreviewOrder = -1)]
      public string opt_username_myf
      {
        get { return _opt_username_myf; }
        protected set { _opt_username_myf = value; }
      }


      [ModelAttributes(Field = "opt_password_myf", PreviewOrder = -1)]
      public string opt_password_myf
      {
        get { return _opt_password_myf; }
        protected set { _opt_password_myf = value; }
      }


      [ModelAttributes(Field = "opt_username_afmgsis", PreviewOrder = -1)]
      public string opt_username_afmgsis
      {
        get { return _opt_username_afmgsis; }
        protected set { _opt_username_afmgsis = value; }
      }


      [ModelAttributes(Field = "opt_password_afmgsis", PreviewOrder = -1)]
      public string opt_password_afmgsis
      {
        get { return _opt_password_afmgsis; }
        protected set { _opt_password_afmgsis = value; }
      }


      /// <summary>
      /// One of seven columns with a public setter, alongside Code, cust_code, Visible, opt_fpa,
      /// opt_boxrequired and opt_verifiedemail. The others are protected or internal, so callers
      /// outside the class hierarchy or assembly can only read them.
      /// </summary>
      [ModelAttributes(Field = "opt_auto_afmgsis", PreviewOrder = -1)]
      public bool opt_auto_afmgsis
      {
        get { return _opt_auto_afmgsis; }
        set { _opt_auto_afmgsis = value; }
      }

      [ModelAttributes(Field = "opt_old_inv_header", PreviewOrder = -1)]
      public bool opt_old_inv_header
      {
        get { return _opt_old_inv_header; }
        protected set { _opt_old_inv_header = value; }
      }

      /// <summary>
      /// The public setter lets callers record the verified address directly.
      /// </summary>
      [ModelAttributes(Field = "opt_verifiedemail", PreviewOrder = -1)]
      public string opt_verifiedemail
      {
        get { return _opt_verifiedemail; }
        set { _opt_verifiedemail = value; }
      }

     #endregion
   }
   #endregion
}
