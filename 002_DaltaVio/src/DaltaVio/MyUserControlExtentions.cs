/*
 * Extension helpers that read the current item of a BindingSource, or a grid row, as a DataRow,
 * typed object, list or typed field value. Each returns null or default when the item is not of
 * the expected kind.
 */
using DevExpress.XtraGrid.Views.Grid;
using System.Data;
using System.Windows.Forms;

namespace DaltaVio {
  public static class MyUserControlExtentions {
    public static DataRow GetDataRow(this BindingSource bs) {
      DataRowView drv = bs.Current as System.Data.DataRowView;
      if (drv != null)
        return drv.Row;
      return null;
    }
    public static T GetObject<T>(this BindingSource bs) where T : class 
      => bs.Current as T;

    public static System.Collections.Generic.List<T> GetList<T>(this BindingSource bs) 
    {
      DataRowView drv = bs.Current as System.Data.DataRowView;
      if (drv != null && (object)drv is System.Collections.Generic.List<T> gl)
        return gl;
      return null;
    }

    /// <summary>
    /// Null when the row handle does not yield a DataRowView, for example a row bound to a plain
    /// object.
    /// </summary>
    public static DataRow GetDataRow(this DevExpress.XtraGrid.Views.Grid.GridView gv, int rowhandle) {
      System.Data.DataRowView drv = gv.GetRow(rowhandle) as System.Data.DataRowView;
      if (drv != null)
        return drv.Row;
      return null;
    }

    /// <summary>
    /// Gives default(T) when there is no current DataRowView or the value is not a T. A boxed int
    /// of 5 read as int gives 5, but read as long gives 0. An unknown field name makes the DataRow
    /// indexer throw.
    /// </summary>
    public static T GetDataRowValue<T>(this BindingSource bs, string fieldname) {
      T ret = default(T);
      object o = bs.GetDataRow()?[fieldname];
      if (o is T t) {
        ret = t;
        return ret;
      }
      return default(T);
    }
  }
}
