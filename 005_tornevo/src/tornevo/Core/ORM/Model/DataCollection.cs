/*
 * Wraps one row, stored either as a DataRow or as a Dict, so callers can list, read and write
 * columns without knowing which form they have. Each accessor checks dictrow first and otherwise
 * uses datarow.
 */
using tornevo.Core.API.Utils.Reflection;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace tornevo.Core.ORM.Model;



public class DataCollection
{
	public DataCollection(DataRow datarow)
	{
		this.datarow = datarow;
	}

	public DataCollection(Dict dictrow)
	{
		this.dictrow = dictrow;
	}

	DataRow datarow { get; set; }

	Dict dictrow { get; set; }

    public DataRow Datarow => datarow;

    public Dict Dictrow => dictrow;

    IEnumerable<string> columnnames { get; set; }

	public IEnumerable<string> ColumnNames
	{
		get
		{
			// The names are computed once and cached, so columns added later are not seen.
			if (columnnames == null)
			{
				if (dictrow != null)
					columnnames = dictrow.Keys.Cast<string>();
				else
					columnnames = datarow.Table.Columns.Cast<DataColumn>().Select(x => x.ColumnName);
			}
			return columnnames;
		}
	}

	public object GetValue(string columnname)
	{
		if(dictrow != null)
			return dictrow[columnname];
		return datarow[columnname];
	}

	internal void SetValue(string columnname, object newvalue)
	{
		if (dictrow != null)
			dictrow[columnname] = newvalue;
		else
			datarow[columnname] = newvalue;
	}
}
