using System;
using System.Globalization;

namespace tornevo.Core.ORM.Model
{
	/// <summary>
	/// BaseDataObject is intended to work as a replacement for the ContainerObject, utilizing the new ORM logic.
	/// 
	/// - Breaking change on many elements, mostly removing <c>Dict</c> usage, related to database operations that are part of the old DataObject class
	///      - Add invoice required properties that were derived from the ContainerObject
	/// </summary>
	public partial class BaseDataObject : ORMObjectCustomFields, ITimeValue
	{
		public BaseDataObject() : base() { }
		public BaseDataObject(System.Data.DataRow row, tornevo.Core.Dict[] custom):base(row, custom) { }
		public BaseDataObject(Core.Dict row, Core.Dict[] custom):base(row, custom) { }

		#region ITimeValue

		/// <summary>
		/// Time-series position comes from FullDatetime, so overriding FullDatetime also moves this
		/// value.
		/// </summary>
		public virtual DateTime TimeStamp { get { return this.FullDatetime; } }

		/// <summary>
		/// Always zero here; types that carry an amount must override it to report one.
		/// </summary>
		public virtual decimal Value { get; } = 0m;
		#endregion
	}

	public partial class BaseDataObject :ORMObjectCustomFields, ITimeValue
	{
		#region Date Properties

		[ModelAttributes(Field = "fulldatetime")]
		public virtual DateTime FullDatetime { get; set; }

		// fulldatetimepivot: Date and time without seconds
		[ModelAttributes(Field = "fulldatetimepivot")]
		public DateTime FullDatetimePivot { get; internal set; }

		[ModelAttributes(Field = "month")]
		public int MonthInt { get; protected set; }

		[ModelAttributes(Field = "weekday")]
		public int WeekdayInt { get; protected set; }

		[ModelAttributes(Field = "year")]
		public int Year { get; protected set; }

		[ModelAttributes(Field = "quarter")]
		public int QuarterInt { get; protected set; }

		/// <summary>
		/// Built from QuarterInt and Year with no check, so an unfilled row reads "Q0 0".
		/// </summary>
		public String Quarter
		{
			get
			{
				return "Q"+this.QuarterInt.ToString()+" "+this.Year.ToString();
			}
		}

		public string Month
		{
			get
			{
				// A month of zero or less means the row has no month breakdown, so no name is
				// returned.
				if (this.MonthInt > 0)
					return CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(MonthInt);
				else
					return null;
			}
		}

		public string MonthBook
		{
			get
			{
				if (this.MonthInt > 0)
					return this.Year.ToString()+this.MonthInt.ToString().PadLeft(2,'0')+":"+CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(MonthInt)+" "+this.Year.ToString();
				else
					return "00:PREVIOUS";
			}
		}

		public string Weekday
		{
			get
			{
				// WeekdayInt is one-based while DayOfWeek starts at Sunday = 0, so 1 maps to
				// Sunday and 7 to Saturday.
				if (this.WeekdayInt > 0)
					return CultureInfo.CurrentCulture.DateTimeFormat.GetDayName((DayOfWeek)(this.WeekdayInt - 1));
				else
					return null;
				
				
			}
		}

		public string PeriodBook
		{
			get
			{
				// Splits rows into those with a month (PERIOD_1) and those without (PERIOD_0),
				// matching MonthBook's "00:PREVIOUS".
				if (this.MonthInt > 0)
					return "PERIOD_1";
				else
					return "PERIOD_0";
			}
		}

		#endregion

		#region Invoice Properties
		
		/// <summary>
		/// Invoice details
		/// </summary>

		// invoice type
		[ModelAttributes(Field= "invi_type")]
		public int invi_type { get; set; } = 0;

		[ModelAttributes(Field = "seriesname")]
		public string SeriesName { get; internal set; } = null;

		[ModelAttributes(Field = "invoicecode")]
		public string InvoiceCode { get; internal set; } = null;

		VoucherType vouchertype = null;
		protected VoucherType VoucherType
		{
			get
			{
				// Looked up once and cached; a type of zero or less is never looked up and yields
				// null.
				if (invi_type > 0 && vouchertype == null)
					vouchertype = tornevo.Core.PersistentData.ObjectLists.GetVoucherType(invi_type);

				// The cache is not cleared if invi_type changes after the first read.
				return vouchertype;

			}
		}

		public virtual string InvoiceShortName // Invoice short name, ex: ΑΛ-100
		{
			get
			{
				// Null when no voucher type resolves, so callers must accept a missing short name.
				return VoucherType?.GetInvoiceShortPreview(null, this.SeriesName, this.InvoiceCode);
			}

		}

		// Related Voucher Type fields
		/// <summary>
		/// Invoice type relative to current invoice
		/// </summary>
		[ModelAttributes(Field = "invi_type_rel")]
		public int? invi_type_rel { get; set; }

		[ModelAttributes(Field = "seriesname_rel")]
		public string SeriesNameRelative { get; internal set; } = null;

		[ModelAttributes(Field = "invoicecode_rel")]
		public string InvoiceCodeRelative { get; internal set; } = null;

		VoucherType vouchertyperelative = null;
		protected VoucherType VoucherTypeRelative
		{
			get
			{
				// Null is the only value treated as no related invoice; zero is still looked up.
				if (!invi_type_rel.HasValue)
					return null;

				// Cached after the first lookup, as with VoucherType.
				if (vouchertyperelative == null)
					vouchertyperelative = tornevo.Core.PersistentData.ObjectLists.GetVoucherType((int)invi_type_rel);

				return vouchertyperelative;

			}
		}

		/// <summary>
		/// If  current invoice in book has key "iscancel", this property returns true
		/// </summary>
		public bool IsCancel => VoucherType?.IsCancel ?? false;

		[ModelAttributes(Field = "customer")]
		public string Customer { get; internal set; } = null;

		[ModelAttributes(Field = "customerafm")]
		public string CustomerAFM { get; set; } = null;

		[ModelAttributes(Field = "customerarea")]
		public string CustomerArea { get; protected set; } = null;
		
		#endregion
	}
}
