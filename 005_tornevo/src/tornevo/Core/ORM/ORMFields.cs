/*
 * Holds ORMFields as a list with lookups by property name, plus two lazily built caches: one from
 * name to field and one from name to value. InitObject reads every field from an object and
 * rebuilds the value cache.
 */
using tornevo.Core.ORM.Model;
using tornevo.Core.Utils;
using tornevo.Core.Utils.Markdown;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;

namespace tornevo.Core.ORM
{
    public class ORMFields : List<ORMField>, TColContent
    {
        /// <summary>
        /// Both caches are built on first use and are not rebuilt when the list changes later.
        /// </summary>
        Dict<ORMField> _dictfields = null;
        Dict _dict = null;
        public ORMFields(IEnumerable<ORMField> collection) : base(collection) { }
        public ORMFields() : base() { }

        /// <summary>
        /// Uses a linear search that returns the first match, or null when no field has that name.
        /// </summary>
        public ORMField this[string propertyname]
        {
            get { return this.FirstOrDefault(x => x.PropertyName == propertyname); }
        }

        public Dict<ORMField> ToDictFields()
        {
            // ToDictionary throws if two fields share a PropertyName.
            if (_dictfields == null) _dictfields = new Dict<ORMField>(this.ToDictionary(x => x.PropertyName, x => x));

            return _dictfields;
        }

        #region TCollContent

        public int Length => Count;

        public TContent Header => throw new NotImplementedException();

        public void AddValue(TContent value)
        {
            Add(value as ORMField);
        }
        #endregion
        /// <summary>
        /// The value cache is cleared before the reads so that ToDict rebuilds it. The results of
        /// GetValue are discarded, and ToDict then reads each field's Value property.
        /// </summary>
        public void InitObject(ORMObject obj)
        {
            _dict = null;

            foreach (var f in ToDictFields())
                f.Value?.GetValue(obj);

            ToDict();
        }
        /// <summary>
        /// Returns each field's current Value without reading from any object, while the overload
        /// below reads fresh values from obj.
        /// </summary>
        public object[] GetValues()
        {
            return this.Select(x => x.Value).ToArray();
        }
        public object[] GetValues(ORMObject obj)
        {
            return this.Select(x => x.GetValue(obj)).ToArray();
        }

        public IEnumerable<string> SelectA(Func<TContent, string> value)
        {
            return this.Select(value);
        }

        /// <summary>
        /// The result stays cached until InitObject clears it.
        /// </summary>
        public Dict ToDict()
        {
            if (_dict == null)
                _dict = new Dict(this.ToDictFields()?.ToDictionary(x => x.Key, y => y.Value?.Value));

            return _dict;
        }
        public List<TContent> ToList()
        {
            return this.Cast<TContent>().ToList();
        }

        List<TContent>.Enumerator TColContent.GetEnumerator()
        {
            throw new NotImplementedException();
        }
    }
}
