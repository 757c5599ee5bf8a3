/*
 * Extension helpers that read and write the current item of a BindingSource as a DataRowView, a
 * DataRow or a typed object, plus a DataRow lookup for a GridView row handle. The setters return
 * null on success and a user-visible ResultItem describing the failure otherwise. The getters
 * return null or default(T) when the current item has a different shape. The expression overload
 * resolves an ORM field name and passes it to the string overload.
 */
using tornevo.Core.API;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;

namespace DaltaVio
{
    public static class BindingSourceExtensions
    {
        /// <summary>
        /// A selector such as x =&gt; x.Name is turned into a column name by ORMField; a null field
        /// or field name yields an error ResultItem, not an exception.
        /// </summary>
        public static ResultItem SetDataRowValue<TORMObject>(this BindingSource bs, Expression<Func<TORMObject, object>> selector, object value) where TORMObject: ORMObject
        {
            var f = ORMField<TORMObject>.Get(selector);

            if (f?.FieldName != null)
                return bs.SetDataRowValue(f.FieldName, value);
            else
                return new ResultItem($"Field {selector} not found in {typeof(TORMObject).Name}", MessageVisibility.User);
        }

        /// <summary>
        /// Checks are made in order: the current item must be a DataRowView, the column must exist,
        /// then the row is written.
        /// </summary>
        public static ResultItem SetDataRowValue(this BindingSource bs, string fieldName, object value)
        {
            System.Data.DataRowView drw = bs.GetDataRowView();

            if (drw != null)
            {
                // When Table is null, the expression evaluates to null, null == false is false,
                // and the column check is skipped.
                if (drw.DataView.Table?.Columns.Contains(fieldName) == false)
                    return new ResultItem("Column " + fieldName + " not found in DataTable", MessageVisibility.User);
                else
                {
                    System.Data.DataRow dr = drw.Row;
                    if (dr != null)
                    {
                        // Writes straight into the underlying DataRow; the DataRow setter itself
                        // rejects values that cannot be converted to the column type.
                        dr[fieldName] = value;
                        return null;
                    }
                    else
                        return new ResultItem("DataRowView.Row is not a DataRow, but " + drw.Row.GetType().Name, MessageVisibility.User);
                }
            }
            else
                return new ResultItem("BindingSource is not a DataRowView", MessageVisibility.User);
        }

        public static System.Data.DataRowView GetDataRowView(this BindingSource bs)
        {
            // Yields null both when Current is null and when it is some other type.
            System.Data.DataRowView drw = bs.Current as System.Data.DataRowView;

            if (drw != null)
                return drw;
            else
                return null;
        }

        public static System.Data.DataRow GetDataRow(this BindingSource bs)
        {
            System.Data.DataRowView drw = bs.Current as System.Data.DataRowView;

            if (drw != null)
                return drw.Row;
            else
                return null;
        }

        public static T GetObject<T>(this BindingSource bs) where T: class
        {
            T obj = bs.Current as T;

            if (obj != null)
                return obj;
            else
                return null;
        }

        public static List<T> GetList<T>(this BindingSource bs)
        {
            System.Data.DataRowView drw = bs.Current as System.Data.DataRowView;

            if (drw != null)
            {
                List<T> obj = (object)drw as List<T>;

                if (obj != null)
                    return obj;
                else
                    return null;
            }
            else
                return null;
        }

        /// <summary>
        /// Returns null when the object at rowhandle is not a DataRowView, such as for a grid bound
        /// to plain objects.
        /// </summary>
        public static System.Data.DataRow GetDataRow(this DevExpress.XtraGrid.Views.Grid.GridView gv, int rowhandle)
        {
            System.Data.DataRowView drw = gv.GetRow(rowhandle) as System.Data.DataRowView;

            if (drw != null)
                return drw.Row;
            else
                return null;
        }

        /// <summary>
        /// Only an exact type match is returned. For example, reading an int column with T = long
        /// gives 0, and so does a DBNull value with T = int. A missing column still throws from the
        /// DataRow indexer.
        /// </summary>
        public static T GetDataRowValue<T>(this BindingSource bs, string fieldname)
        {
            System.Data.DataRow dr = bs.GetDataRow();
            object value = dr?[fieldname];

            if (value is T tvalue)
                return tvalue;
            else
                return default(T);
        }
    }
}
