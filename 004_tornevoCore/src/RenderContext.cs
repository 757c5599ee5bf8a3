/*
 * Carries the object behind one rendered row with its row handle and row type, giving typed access
 * to that object and checks on whether the row is a data row or a new row.
 */
using tornevo.Core.API;
using tornevo.Core.ORM.Model;

namespace tornevo.Core;
public class RenderContext
{
    public RenderContext(object data, int rowhandle, RenderRowType rowtype)
    {
        Data = data;
        RowType = rowtype;
        RowHandle = rowhandle;
    }

    public object Data { get; set; }
    public long RowHandle { get; set; }
    public RenderRowType RowType { get; set; }

    /// <summary>
    /// The as-cast returns null instead of throwing when Data is null or not a T.
    /// </summary>
    public T GetData<T>() where T : ORMObject
    {
        return Data as T;
    }
    public bool IsDataOrNewRow => IsDataRow || IsNewRow;

    public bool IsDataRow
    {
        get { return RowType == RenderRowType.DataRow; }
    }
    public bool IsNewRow
    {
        get { return RowType == RenderRowType.NewRow; }
    }
    /// <summary>
    /// Data that is not an ORMObject is passed on as null.
    /// </summary>
    public bool IsInternalRecord() => CommonAPI.IsInternalRecord(Data as ORMObject);
}
