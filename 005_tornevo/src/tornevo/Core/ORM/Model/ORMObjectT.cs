using System.Collections.Generic;

namespace tornevo.Core.ORM.Model
{
    /// <summary>
    /// An ORM object read through a mapper (a JSON web API such as GitHub or LimeLM) instead of a
    /// database table. The mapper that built the object is kept for the calls it makes later.
    /// </summary>
    public abstract class ORMObject<T> : ORMObject where T : ORMapper
    {
        protected T ormmapper = null;

        /// <summary>
        /// The mappers of the objects under construction on this thread, innermost last: the base
        /// constructor runs LoadChildren before this class's constructor body can keep the mapper,
        /// and the children are made through the mapper (ORMapper.CreateInstance).
        /// </summary>
        [System.ThreadStatic] private static Stack<ORMapper> constructing;

        public ORMObject() : base()
        {
        }

        public ORMObject(Dict row, Dict[] customfields = null, T ormmapper = null) : base(PushMapper(row, ormmapper), customfields)
        {
            constructing.Pop();
            this.ormmapper = ormmapper;
        }

        public ORMObject(Dict row, T ormmapper) : this(row, null, ormmapper)
        {
        }

        /// <summary>
        /// The mapper that read this object (during construction, the one given to the
        /// constructor); null for an object made without one.
        /// </summary>
        public T ORMapper => ormmapper ?? (constructing != null && constructing.Count > 0 ? constructing.Peek() as T : null);

        private static Dict PushMapper(Dict row, T ormmapper)
        {
            (constructing ??= new Stack<ORMapper>()).Push(ormmapper);
            return row;
        }
    }
}
