/*
 * In-memory myDATA list entry for reverse delivery note purposes, whose caption is Title when set
 * and whose quantity stays at least 1.
 */
namespace tornevo.Core.ORM.Model.myDATA;

public class LOVValues_ReverseDeliveryNotePurpose : LOVValue_MyData
{
	public int Quantity
	{
		get
		{
			return Items.GetValueOrDefault(1);
		}
		set
		{
			// Zero or negative input is stored as 1, so setting -3 reads back 1.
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

	public LOVValues_ReverseDeliveryNotePurpose()
	{
		ListType = MyDataListTypesEnum.ReverseDeliveryNotePurpose;
	}

	public override string S(string language, bool isshortname = false)
	{
		return Caption;
	}
}
