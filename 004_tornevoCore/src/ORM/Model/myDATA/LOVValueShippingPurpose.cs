/*
 * List-of-values row for shipping purposes, stored in ListOfValues; user-defined entries share
 * myDATA code "19", which UserLOVValuesBase compares against.
 */
using System.Data;
using tornevo.Core.API;
using tornevo.Core.PersistentData;

namespace tornevo.Core.ORM.Model.myDATA;

[ClassAttributes(TableName = "ListOfValues")]
public class LOVValueShippingPurpose : UserLOVValuesBase
{
	public static string CodeForUserValues = "19";

	public LOVValueShippingPurpose()
	{
		Code = -1;
	}

	public LOVValueShippingPurpose(Dict row)
		: base(row)
	{
	}

	public LOVValueShippingPurpose(DataRow row)
		: base(row)
	{
	}

	public override string GetCodeForUserValues()
	{
		return CodeForUserValues;
	}

	public override string GetCaption(CultureNamesEnum language)
	{
		string caption = base.GetCaption(language);
		return caption;
	}

	/// <summary>
	/// Rows without a myDATA code are never selectable, and a built-in row holding the user code is
	/// hidden. For kind 1, only built-in ordinary rows and user rows holding the user code pass;
	/// any other kind accepts the rest.
	/// </summary>
	public override bool IsValidForSelection(int kind)
	{
		if (base.HasMyDataCode)
		{
			if (base.IsMyDATAOtherItems && !this.IsUserRecord())
			{
				return false;
			}
			if (kind == 1)
			{
				if (!this.IsUserRecord() && !base.IsMyDATAOtherItems)
				{
					return true;
				}
				return IsOtherUserRecord;
			}
			return true;
		}
		return false;
	}
}
