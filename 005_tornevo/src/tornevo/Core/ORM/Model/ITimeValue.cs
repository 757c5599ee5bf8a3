/*
 * A decimal value stamped with a time, both read-only.
 */
namespace tornevo.Core.ORM.Model;

public interface ITimeValue
{
    public DateTime TimeStamp { get; }
    public Decimal Value { get; }
}
