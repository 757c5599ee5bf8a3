/*
 * A user-defined measurement unit whose Quantity lives in the inherited Items value. It is read as
 * 1 when unset and clamped to 1 when set to zero or less.
 */
using Amazon.DynamoDBv2.DataModel;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Enums;
using M = tornevo.Core.ORM.Model.myDATA;

namespace tornevo.Core.ORM.Model.myDATA;

/// <summary>
///     Values from the <see cref="MyDataListTypesEnum.MeasurementUnit" /> list that are specifically defined by the user.
/// </summary>
public class UserLOVValues_UnitMeasurement : LOVValue_MyData
{
    public int Quantity
    {
        get => Items ?? 1;
        set => Items = value > 0 ? value : 1;
    }

    public string? Title { get; set; }

    public UserLOVValues_UnitMeasurement()
    {
        ListType = MyDataListTypesEnum.MeasurementUnit;
        MyDataCode = LOVValueUnitMeasurement.CodeForUserValues;
    }

    public override string Caption
    {
        // Caption puts the count after the title and S puts it before: Title "Box" with Items 6
        // gives "Box 6" here and "6 Box" from S.
        get => Quantity > 0 && !string.IsNullOrEmpty(Title) ? $"{Title} {Items}" : Title ?? base.Caption;
        set => base.Caption = value;
    }

    public override string S(string language, bool isshortname = false)
    {
        return Quantity > 0 && !string.IsNullOrEmpty(Title) ? $"{Quantity} {Title}" : base.S(language, isshortname);
    }
}
