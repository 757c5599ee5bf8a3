/*
 * List-of-values row for reverse delivery note purposes, stored in the shared ListOfValues table
 * and built from a Dict, a DataRow or nothing.
 */
using System.Data;
using tornevo.Core.API;
using tornevo.Core.PersistentData;

namespace tornevo.Core.ORM.Model.myDATA;

[ClassAttributes(TableName = "ListOfValues")]
public class LOVValueReverseDeliveryNotePurpose : LOVValue
{
	public LOVValueReverseDeliveryNotePurpose()
	{
		// A new instance without a row starts with Code -1 rather than a row's code.
		Code = -1;
	}

	public LOVValueReverseDeliveryNotePurpose(Dict row)
		: base(row)
	{
	}

	public LOVValueReverseDeliveryNotePurpose(DataRow row)
		: base(row)
	{
	}

	public override string GetCaption(CultureNamesEnum language)
	{
		string caption = base.GetCaption(language);
		return caption;
	}
}
