/*
 * In-memory shipping-purpose entry made by users; it takes the shared user code "19" from
 * LOVValueShippingPurpose, shows Title when set, and keeps quantity at least 1.
 */
namespace tornevo.Core.ORM.Model.myDATA;

public class UserLOVValues_ShippingPurpose : LOVValue_MyData
{
	public int Quantity
	{
		get
		{
			return Items.GetValueOrDefault(1);
		}
		set
		{
			Items = ((value <= 0) ? 1 : value);
		}
	}

	public string Title { get; set; }

	public override string Caption
	{
		get
		{
			return Title ?? base.Caption;
		}
		set
		{
			base.Caption = value;
		}
	}

	public UserLOVValues_ShippingPurpose()
	{
		ListType = MyDataListTypesEnum.ShippingPurpose;
		MyDataCode = LOVValueShippingPurpose.CodeForUserValues;
	}

	public override string S(string language, bool isshortname = false)
	{
		return Caption;
	}
}
