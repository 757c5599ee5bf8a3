/*
 * Fixes the ORM type once, so ORMData returns the row object as T, or null.
 */
using tornevo.Core.ORM.Model;

namespace tornevo.Core;
public class RenderContext_T<T> : RenderContext where T : ORMObject
{
    public RenderContext_T(object data, int rowhandle, RenderRowType rowtype) : base(data, rowhandle, rowtype)
    {
        
    }

    public T ORMData => GetData<T>();
}
