using System;
using tornevo.Core.API.Utils;

namespace tornevo.Core.Model;

/// <summary>
/// A decimal value of a given kind, with the number of decimal places it is rounded and shown with,
/// its rounded value once rounding has been applied, and how it is used (amount, quantity, rate...).
/// </summary>
public class DecimalValue<TEnum> where TEnum : struct, Enum
{
    private decimal? _value;

    public DecimalValue(decimal value, TEnum valueKind, int decimalPlaces, int? MinimumDecimalPlaces = null, string description = "", string unit = "")
    {
        _value = value;
        ValueKind = valueKind;
        DecimalPlaces = decimalPlaces;
        this.MinimumDecimalPlaces = MinimumDecimalPlaces;
        Description = description;
        Unit = unit;
    }

    public decimal Value
    {
        get => _value ?? 0m;
        set => _value = value;
    }

    public TEnum ValueKind { get; set; }
    public int DecimalPlaces { get; set; }
    public int? MinimumDecimalPlaces { get; set; }
    public string Description { get; set; }
    public string Unit { get; set; }
    public CommonNumericUsage Usage { get; set; }

    /// <summary>
    /// Null until <see cref="SetRoundValue"/> has been called.
    /// </summary>
    public decimal? ValueRounded { get; private set; }

    public decimal ValueOrDefault => _value ?? 0m;

    public bool ValueIsNull() => !_value.HasValue;

    public bool ValueIsNullOrDefault() => (_value ?? 0m) == 0m;

    /// <summary>
    /// Rounds the given exact value (or the own value when null) to <see cref="DecimalPlaces"/> and
    /// makes it the value.
    /// </summary>
    public void SetRoundValue(decimal? exactValue)
    {
        ValueRounded = MathUtils.RoundAmount(exactValue ?? Value, DecimalPlaces);
        Value = ValueRounded.Value;
    }

    public override string ToString()
    {
        return NumericFormatter.FormatAmount(ValueRounded ?? Value, MinimumDecimalPlaces ?? DecimalPlaces, DecimalPlaces, ".", true, true) + Unit;
    }
}
