using System;

namespace tornevo.Core.ORM.Model
{
	[ClassAttributes(TableName = "BoxDetails")]
	public partial class BoxDetails : ORMObject
	{
		public BoxDetails() : base()
		{
			// -1 marks a record that has no stored code yet.
			Code = -1;
			// Empty strings, not null, so a new box has no port; port_ip then yields "" from
			// box_hostip and never reaches box_comport.
			box_dllpath = box_inipath = box_filespath = box_comport = box_serialno = string.Empty;
			
		}
		public BoxDetails(Core.Dict row) : base(row) { }
		public BoxDetails(System.Data.DataRow row) : base(row) { }

		public static ConnectionTypeEnum? DecideConnectionType(string port_ip)
		{
			// Exactly three dots count as an IPv4-style address; this is checked before the "com"
			// prefix.
			if (!string.IsNullOrWhiteSpace(port_ip) && port_ip.Split('.').Length - 1 == 3)
				return ConnectionTypeEnum.Ethernet;
			else if (!string.IsNullOrWhiteSpace(port_ip) && port_ip.ToLower().StartsWith("com"))
				return ConnectionTypeEnum.Serial;

			// Null for blank input or any other shape, such as a network serial number.
			return null;
		}

		public ConnectionTypeEnum? DecideConnectionType()
		{
			// Judges the combined port value, so a filled box_hostip hides box_comport.
			return BoxDetails.DecideConnectionType(this.port_ip);
		}
	}

	public partial class BoxDetails : ORMObject
	{
		[ModelAttributes(Field = "box_code", ApiProvider = APIProviderEnum.Integration_Business)]
		public override int Code { get; set; }

		[ModelAttributes(Field = "box_visible", ApiProvider = APIProviderEnum.Pocket)]
		public override bool Visible { get; set; }

		/// <summary>
		/// Box type - As integer enum within the database
		/// </summary>
		[ModelAttributes(Field = "box_type")]
		public BoxDetailsTypeEnum box_type { get; set; }

		/// <summary>
		/// Model of connected fiscal box or other device (ex. 'iscount_net')
		/// </summary>
		[ModelAttributes(Field= "box_model")]
		public string box_model { get; set; } = null;

		/// <summary>
		/// Date of last X1 or Z1 transaction (not used for cashdrawers)
		/// </summary>
		[ModelAttributes(Field = "box_lastz")]
		public DateTime? box_lastz { get; protected set; } = null;

		/// <summary>
		/// Dynamic Link library file path for box-driver dlls
		/// </summary>
		[ModelAttributes(Field = "box_dllpath")]
		public string box_dllpath { get; set; } = null;

		/// <summary>
		/// ini file path for box connection info
		/// </summary>
		[ModelAttributes(Field = "box_inipath")]
		public string box_inipath  { get; set; } = null;


		/// <summary>
		/// Is this box active (false if last transaction was fail)
		/// </summary>
		[ModelAttributes(Field= "box_active")]
		public bool box_active { get; set; } = false;

		/// <summary>
		/// Printer files path
		/// </summary>
		[ModelAttributes(Field = "box_filespath")]
		public string box_filespath { get; set; } = null;

		/// <summary>
		/// Device log files path (for pulse API)
		/// </summary>
		[ModelAttributes(Field = "box_logpath")]
		public string box_logpath { get; set; }

		/// <summary>
		/// PORT value for Serial connection to device the abbreviation indicates the serial port to which the box is connected
		/// </summary>
		[ModelAttributes(Field = "box_comport")]
		public string box_comport { get; set; } = null;

		/// <summary>
		/// PORT value for Ethernet connection to device: it may be the network IP of the scaleboard or network SERIAL NUMBER of the printer
		/// </summary>
		[ModelAttributes(Field = "box_hostip")]
		public string box_hostip	{ get; set; } = null;

		/// <summary>
		/// No field mapping, so this is not loaded from or saved to the table and is never derived
		/// from port_ip here.
		/// </summary>
		public ConnectionTypeEnum box_connectiontype { get; set; } = ConnectionTypeEnum.Serial;
		
		public bool IsEthernetIP
		{
			get
			{
				// Answered from the text of port_ip alone, not from box_connectiontype.
				return DecideConnectionType(this.port_ip) == ConnectionTypeEnum.Ethernet;
			}
		}

		/// <summary>
		/// PORT value: This value is determined by both the box_comport field and the box_hostip field
		/// May be the network IP of the scaleboard or network SERIAL NUMBER of the printer
		/// </summary>
		public string port_ip
		{
			get
			{
				// Host IP wins whenever it is not null, even when it is empty.
				return this.box_hostip ?? this.box_comport;
			}
		}

		/// <summary>
		/// No field mapping, so this flag is not persisted with the record.
		/// </summary>
		public bool useserialconnection { get; set; } = false;

		// only for ethernet cashdrawers
		[ModelAttributes(Field = "box_hostport")]
		public int? box_hostport { get; set; } 

		/// <summary>
		/// Device serial number (ex. the serial number of Iscount fiscal printer). When exists (value is not null), this is the preferred value to identify and use the specific device
		/// </summary>
		[ModelAttributes(Field = "box_serialno")]
		public string box_serialno { get; set; } = null;

		[ModelAttributes(Field = "box_backupfilespath")]
		public string box_backupfilespath { get; set; } = null;

		/// <summary>
		/// Details of registration if this box is encapsulated from online component. Value should be a JSON string
		/// </summary>
		public string registered_details { get; set; } = null;
	}
}
