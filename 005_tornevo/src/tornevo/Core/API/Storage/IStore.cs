/*
 * Read contract shared by stores: it reports its data source kind and name, and filters items with
 * a predicate, a name and a sort order.
 */
namespace tornevo.Core.API.Storage
{
    using tornevo.Core.Model;
    using tornevo.Core.ORM.Model;
    using System;
    using System.Collections.Generic;

    public interface IStore<T>
    {
        DataSourceKind StoreType { get; }

        string StoreName { get; }

        IEnumerable<T> GetAll(Func<T, bool> value, string name, OrderExpression sort);
    }
}
