/*
 * Maps one row of the MYFList table, which owns the GroupedInvoices rows that share its myfl_code.
 * Children load only on demand and before a cascading delete. As an ITimeValue it reports the end
 * date and a constant value of 1.
 */
using DaltaVio.ORM;
using System;
using System.Data;

namespace DaltaVio.Model
{ 
	[ClassAttributes(TableName = "MYFList")]
	public class MYFList : ORMObject, ITimeValue
	{

		#region Constructors

		public MYFList() : base()
		{
			this.Code = -1;
		}

		public MYFList(DataRow row)
			: base(row, null)
		{
		}

		public MYFList(Dict row) : base(row, null)
		{
		}

		#endregion

		public override void LoadChildren(bool ondemand)
		{
			// A false ondemand leaves Children untouched. The filter is built from the integer
			// Code, so code 7 queries "myfl_code = 7".
			if (ondemand)
				this.Children = Program.conn.ORMListObject<GroupedInvoices>("myfl_code = " +  this.Code.ToString(), null, null);
		}

		#region Properties

		[ModelAttributes(Field = "myfl_code", PreviewOrder = -1)]
		public override int Code { get; set; }

		[ModelAttributes(Field = "myfl_issales", PreviewOrder = -1)]
		public bool myfl_issales { get; protected set; }

		[ModelAttributes(Field = "myfl_datebegin", PreviewOrder = -1)]
		public DateTime? myfl_datebegin { get; protected set; }

		[ModelAttributes(Field = "myfl_dateend", PreviewOrder = -1)]
		public DateTime myfl_dateend { get; protected set; }

		[ModelAttributes(Field = "myfl_status", PreviewOrder = -1)]
		public WebRequests.WebRequestStatusEnum myfl_status { get; set; }

		[ModelAttributes(Field = "myfl_uploadid", PreviewOrder = -1)]
		public string myfl_uploadid { get; set; }

		[ModelAttributes(Field = "myfl_notes", PreviewOrder = -1)]
		public string myfl_notes { get; set; }

		[ModelAttributes(Field = "myfl_uploaded", PreviewOrder = -1)]
		public DateTime? myfl_uploaded { get; set; }

		[ModelAttributes(Field = "myfl_visible", ApiProvider = APIProviderEnum.No, PreviewOrder = -1)]
		public override bool Visible { get; set; }

		#endregion

		public override DataChange Save(bool updateonlychanged = false, bool customfieldsonly = false)
		{
			DataChange ret = base.Save(customfieldsonly);

			return ret;
		}

		public DateTime TimeStamp
		{
			get { return myfl_dateend; }
		}

		public decimal Value
		{
			// A constant 1 makes each list count once when values are summed over time.
			get { return 1; }
		}

		public override DataChange Delete(bool cascadedelete, bool harddelete = false, bool donttouch = false)
		{
			// The children are loaded first so the base delete has them available to cascade to.
			if (cascadedelete)
				this.LoadChildren(true);
			return base.Delete(cascadedelete, harddelete, donttouch);
		}

	}
}
