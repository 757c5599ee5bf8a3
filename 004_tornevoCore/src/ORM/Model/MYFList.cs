/*
 * Maps one stored list row with its period, status, upload id and notes, and loads its grouped
 * invoices as children only on demand. As a time value it counts as 1 at its end date.
 */
namespace tornevo.Core.ORM.Model;

using WebRequests;

[ClassAttributes(TableName = "MYFList")]
public class MYFList : ORMObject, ITimeValue
{
    public MYFList() : base()
    {
        // A new list starts with Code -1.
        Code = -1;
    }

    public MYFList(DataRow row) : base(row, null)
    {
    }

    public MYFList(Dict row) : base(row, null)
    {
    }

    public override void LoadChildren(bool ondemand)
    {
        if (ondemand)
        {
            // Children are the grouped invoices whose myfl_code equals this list's Code.
            Children = Conn.ORMListObject<GroupedInvoices>("myfl_code = " + this.Code.ToString());
        }
    }

    [ModelAttributes(Field = "myfl_code")]
    public override int Code { get; set; }

    [ModelAttributes(Field = "myfl_issales")]
    public bool myfl_issales { get; protected set; }

    [ModelAttributes(Field = "myfl_datebegin")]
    public DateTime? myfl_datebegin { get; protected set; }

    [ModelAttributes(Field = "myfl_dateend")]
    public DateTime myfl_dateend { get; protected set; }

    [ModelAttributes(Field = "myfl_status")]
    public WebRequestStatusEnum myfl_status { get; set; }

    [ModelAttributes(Field = "myfl_uploadid")]
    public string? myfl_uploadid { get; set; }

    [ModelAttributes(Field = "myfl_notes")]
    public string? myfl_notes { get; set; }

    [ModelAttributes(Field = "myfl_uploaded")] 
    public DateTime? myfl_uploaded { get; set; }

    [ModelAttributes(Field = "myfl_visible", ApiProvider = APIProviderEnum.tornevo_API)]
    public override bool Visible { get; set; }

    public DateTime TimeStamp => myfl_dateend;

    public decimal Value => 1;

    public override DataChange Delete(bool cascadedelete, bool harddelete = false, bool donttouch = false)
    {
        // Loading the children first means the base delete has them in hand when it cascades.
        if (cascadedelete)
            LoadChildren(true);
        return base.Delete(cascadedelete, harddelete, donttouch);
    }

}
