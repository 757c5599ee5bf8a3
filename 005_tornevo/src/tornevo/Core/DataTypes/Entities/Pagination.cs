/*
 * Holds one page of T results plus a total Count and the Next and Previous strings.
 */
using tornevo.Core.DataTypes.Interfaces;

namespace tornevo.Core.DataTypes.Entities;

public class Pagination<T> : IPagination<T>
{
    public virtual int Count { get; set; }
    public virtual string Next { get; set; }
    public virtual string Previous { get; set; }
    public virtual List<T> Results { get; set; }
}
