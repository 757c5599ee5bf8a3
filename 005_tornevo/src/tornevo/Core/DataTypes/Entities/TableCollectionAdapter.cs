/*
 * Wraps one non-null object so it can act as an ITableCollection. The header is built from the
 * static type T by TableCollection.CreateHeader, and the values come from reflecting over the
 * wrapped instance. GetDataRow hands this adapter back to TableCollection.CreateDataRow, which
 * combines the two.
 */
using tornevo.Core.API.Utils.Reflection;
using System.Reflection;

namespace tornevo.Core.DataTypes.Entities;

public class TableCollectionAdapter<T> : ITableCollection where T : class
{
    private readonly T _wrappedObject;
    private bool _useDescription;
    
    public TableCollectionAdapter(T obj, bool useDescription = false)
    {
        _useDescription = useDescription;
        // Rejecting null here means GetCollection never has to reflect over a missing object.
        _wrappedObject = obj ?? throw new ArgumentNullException(nameof(obj));
    }

    public string[] GetHeader(bool inherit = false) =>
        TableCollection.CreateHeader(typeof(T), inherit, null, _useDescription);

    /// <summary>
    /// Both static and public instance properties are read, and the description flag from the
    /// constructor is passed through unchanged.
    /// </summary>
    public Dict GetCollection(bool inherit = false) =>
        new(_wrappedObject.GetAllPropertiesInfo(
            flags: BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public, useDescription: _useDescription,
            inherit: inherit));

    public TableCollectionRow GetDataRow(bool inherit = false) =>
        TableCollection.CreateDataRow(this, inherit);
}
