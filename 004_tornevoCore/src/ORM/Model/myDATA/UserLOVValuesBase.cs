/*
 * Base for list-of-values rows that users can extend. Each subclass names the myDATA code its user
 * entries share, and the base flags rows holding that code and user rows among them. It also
 * caches the list-type info attribute and checks whether a stored value may be deleted.
 */
using System.Data;
using System.Linq;
using tornevo.Core.API;
using tornevo.Core.PersistentData;

namespace tornevo.Core.ORM.Model.myDATA;

public abstract class UserLOVValuesBase : LOVValue, IUserLOVValuesBase
{
	private MyDataListTypeAttribute infoAttribute = null;

	public UserLOVValuesBase()
	{
		Code = -1;
	}

	public UserLOVValuesBase(Dict row)
		: base(row)
	{
	}

	public UserLOVValuesBase(DataRow row)
		: base(row)
	{
	}

	public virtual string GetDisplayCaption(CultureNamesEnum cultureName)
	{
		return GetCaption(cultureName);
	}

	/// <summary>
	/// Looked up from the row's Type on first use; a null result is looked up again on the next
	/// call.
	/// </summary>
	public MyDataListTypeAttribute GetInfoAttribute()
	{
		if (infoAttribute == null)
		{
			infoAttribute = MyDataListTypeAttribute.GetInfoAttribute(base.Type);
		}
		return infoAttribute;
	}

	public abstract string GetCodeForUserValues();

	public abstract bool IsValidForSelection(int kind);

	public bool IsMyDATAOtherItems => MyDataCode == GetCodeForUserValues();

	public bool IsOtherUserRecord => IsMyDATAOtherItems && this.IsUserRecord();

	/// <summary>
	/// Finds the myDATA value by ORM code. A user record returns null, meaning deletion may
	/// proceed; a built-in value yields a message naming the list's description, and a missing one
	/// yields "not found".
	/// </summary>
	public ResultItem CheckForDeletion(int lval_code)
	{
		LOVValue lOVValue = ObjectLists_MyData.LOVs_MyData.FirstOrDefault((LOVValue_MyData x) => x.ORMCode == lval_code)?.LOVValue;
		if (lOVValue != null)
		{
			if (!lOVValue.IsUserRecord())
			{
				string description = GetInfoAttribute()?.Description;
				return new ResultItem("Η εγγραφή δεν μπορεί να διαγραφεί (τιμή myDATA `" + description + "`).");
			}
			return null;
		}
		return new ResultItem("Η εγγραφή δεν βρέθηκε.");
	}
}
