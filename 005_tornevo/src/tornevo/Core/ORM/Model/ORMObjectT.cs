namespace tornevo.Core.ORM.Model
{
    /// <summary>
    /// An ORM object read through a mapper (a JSON web API such as GitHub or LimeLM) instead of a
    /// database table. The mapper that built the object is kept for the calls it makes later.
    /// </summary>
    public abstract class ORMObject<T> : ORMObject where T : ORMapper
    {
        protected T ormmapper = null;

        public ORMObject() : base()
        {
        }

        public ORMObject(Dict row, Dict[] customfields = null, T ormmapper = null) : base(row, customfields)
        {
            this.ormmapper = ormmapper;
        }

        public ORMObject(Dict row, T ormmapper) : this(row, null, ormmapper)
        {
        }
    }
}
