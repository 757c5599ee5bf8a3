/*
 * List-of-values row for units of measurement, stored in ListOfValues; user entries share myDATA
 * code "7" and show their item count in the caption.
 */
using System.Data;
using tornevo.Core.API;
using tornevo.Core.PersistentData;

namespace tornevo.Core.ORM.Model.myDATA;

[ClassAttributes(TableName = "ListOfValues")]
public class LOVValueUnitMeasurement : UserLOVValuesBase
{
	public static string CodeForUserValues = "7";

	public LOVValueUnitMeasurement()
	{
		Code = -1;
	}

	public LOVValueUnitMeasurement(Dict row)
		: base(row)
	{
	}

	public LOVValueUnitMeasurement(DataRow row)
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
		// Only user rows holding the user code with more than one item get a suffix, e.g. Items 6
		// turns "Box" into "Box (6 τεμ)".
		if (IsOtherUserRecord && Items > 1)
		{
			caption += $" ({Items} τεμ)";
		}
		return caption;
	}

	/// <summary>
	/// Uncoded rows and built-in rows holding the user code are rejected, and kind 1 also rejects
	/// user rows lacking that code.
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
