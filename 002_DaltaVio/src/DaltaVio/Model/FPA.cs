/*
 * Maps one row of the FPA table to an ORM object: each attributed property is bound to the column
 * named in its ModelAttributes, and the plain properties build display text from those values.
 * Names and the obsolete label come from MetaData lookups, so the text follows whatever MetaData.S
 * returns for each key.
 */
using System;
using System.Data;

using DaltaVio.ORM;

namespace DaltaVio.Model
{
	[ClassAttributes(TableName = "FPA")]
	public class FPA : ORMObject
	{
		#region Constructors

		public FPA() : base()
		{
			// A new, unloaded instance starts with Code -1 instead of the int default of 0. The
			// row constructors leave Code to the base class.
			this.Code = -1;
		}

		public FPA(Dict row)
			: base(row, null)
		{
		}

		public FPA(DataRow row)
			: base(row, null)
		{
		}

		#endregion

		public override void LoadChildren(bool ondemand)
		{
		}

		#region Properties

		[ModelAttributes(Field = "fpa_code", PreviewOrder = -1)]
		public override int Code { get; set; }

		public int fpa_code
		{
			get { return this.Code; }
		}
		
		[ModelAttributes(Field = "fpa_type", PreviewOrder = -1)]
		public int fpa_type { get; set; }

		[ModelAttributes(Field = "fpa_value", PreviewOrder = -1)]
		public decimal fpa_value { get; set; }

		/// <summary>
		/// Computed read only
		/// </summary>
		[ModelAttributes(Field = "fla_rvalue", PreviewOrder = -1)]
		public decimal fla_rvalue { get; protected set; }

		[ModelAttributes(Field = "fpa_visible", ApiProvider = APIProviderEnum.No, PreviewOrder = -1)]
		public override bool Visible { get; set; }

		[ModelAttributes(Field = "fpa_enabled", PreviewOrder = -1)]
		public bool fpa_enabled { get; protected set; }

		#endregion

		public string Name
		{
			// The lookup key is built from the type number, so fpa_type 1 looks up "FPAName_1".
			get { return MetaData.S("FPAName_" + this.fpa_type); }
		}

		public string Obsolete
		{
			// Enabled rates show a check mark; disabled ones show the localized obsolete label.
			get { return this.fpa_enabled ? "✓" : MetaData.S("ObsoleteFPA"); }
		}
		
		public string DescrUpper
		{
			// The stored value is a fraction: 0.24 becomes "24%" and 0.135 becomes "13.5%". The
			// "0.##" format drops trailing zeros and rounds past two decimals, and it uses the
			// current culture's decimal separator.
			get { return (this.fpa_value * 100).ToString("0.##") + "%"; }
		}

		public string DescrLower
		{
			get { return (this.fla_rvalue * 100).ToString("0.##") + "%"; }
		}

		public string Descr
		{
			// This gives, for example, "24% - <name>", with " [<obsolete label>]" added only when
			// fpa_enabled is false.
			get { return this.DescrUpper + " - " + Name + (this.fpa_enabled ? "" : " [" + MetaData.S("ObsoleteFPA") + "]"); }
		}
	}



	public class FPARow
	{
		public decimal Value { get; set; }
		public int NetAmount { get; set; }
		public int MyProperty { get; set; }
	}
}
