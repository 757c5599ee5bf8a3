using System.Reflection;

namespace tornevo.Core.API.Utils
{
    /// <summary>
    /// Reflection helpers that walk a dotted path such as "Owner.Address.City" one segment at a
    /// time.
    /// </summary>
    public static class ObjectProperties
    {
        /// <summary>
        /// Fetch specified property from specified object
        /// </summary>
        /// <param name="name">property name to fetch</param>
        public static Result<object> GetPropValue(this object obj, string name, BindingFlags? bindingFlags = default)
        {
            Result<object> r = new Result<object>();
            // Each segment is read from the value of the one before it; an empty or trailing
            // segment has no matching property and fails the lookup.
            foreach (string part in name.Split('.'))
            {
                // A null in the middle of the path stops the walk with an error instead of
                // throwing.
                if (obj == null)
                {
                    r.AddError("Object cannot be null.");
                    return r;
                }

                Type type = obj.GetType();
                PropertyInfo info = bindingFlags == null ? type.GetProperty(part) : type.GetProperty(part, bindingFlags.Value);

                if (info == null)
                {
                    r.AddError("Property '" + part + "' cannot be found in the given object.");
                    return r;
                }
                // The result holds the value of the last segment read; a null final value is
                // returned with no error.
                obj = info.GetValue(obj, null);
                r.Object = obj;
            }
            return r;
        }
        /// <summary>
        /// Fetch specified property from specified object
        /// </summary>
        /// <param name="name">property name to fetch</param>
        public static Result<T> GetPropValue<T>(this object obj, string name, BindingFlags? bindingflag = default)
        {
            Result<T> r = new Result<T>();
            // The lookup errors are merged first, so a failed path returns before any cast.
            Result<object> o = GetPropValue(obj, name, bindingflag);
            r.MergeItems(o);
            if (!r.Finished)
                return r;
            object v = o.Object;
            if (v == null)
                r.Object = default(T);
            else
                r.Object = (T)v;
            return r;
        }
        /// <summary>
        /// Executes a methods recursively for subobjects separated by .
        /// </summary>
        /// <typeparam name="T">Type of the final value</typeparam>
        /// <param name="obj">The object where to execute, recursively</param>
        /// <param name="name">The method name</param>
        /// <param name="bindingFlags">Binding Flags... if needed to restrict scope</param>
        /// <param name="args">optional arguments</param>
        public static Result<T> ExecuteMethod<T>(this object obj, string name, BindingFlags? bindingFlags = default, object[] args = null)
        {
            Result<T> r = new Result<T>();
            // With no arguments given, only parameterless methods can be invoked at each segment.
            args = args ?? new object[0];
            try
            {
                foreach (string part in name.Split('.'))
                {
                    if (obj == null)
                    {
                        r.AddError("Object cannot be null.");
                        return r;
                    }
                    Type type = obj.GetType();
                    // GetMethod throws when several overloads share the name; that exception is
                    // caught below and becomes an error message.
                    MethodInfo info = bindingFlags == null ? type.GetMethod(part) : type.GetMethod(part, bindingFlags.Value);
                    if (info == null)
                    {
                        r.AddError("Method '" + part + "' cannot be found in the given object.");
                        return r;
                    }
                    // The same args are passed to every method in the chain, and each return value
                    // becomes the target of the next segment.
                    obj = info.Invoke(obj, args);
                }
                // The cast sits inside the try, so a type mismatch is reported as an error instead
                // of thrown.
                r.Object = (T)obj;
            }
            catch (Exception ex)
            {
                r.AddError(ex.Message);
            }
            return r;
        }
    }
}
