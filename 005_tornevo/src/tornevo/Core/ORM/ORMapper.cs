/*
 * Serves as the base for mappers. It builds ORMObjects from dictionaries through their constructor
 * that takes a Dict and a mapper, and it adds them to a list while skipping codes already present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using tornevo.Core.API;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.ORM
{
    [DontClone]
    public abstract class ORMapper
    {
        #region persistance internal

        /// <summary>
        /// Each element is cast to a dictionary, so an element that is not a dictionary reaches
        /// PersistObject as null.
        /// </summary>
        internal List<T> PersistObjects<T>(List<T> list, object[] obj_ar) where T: ORMObject
        {
            var res = new List<T>();

            foreach (var f in obj_ar)
            {
                var rec = PersistObject(list, f as Dictionary<string, object>);

                res.Add(rec);
            }

            return res;
        }

        internal T PersistObject<T>(List<T> list, Dictionary<string, object> obj) where T : ORMObject
        {
            var dd = new Dict(obj);

            var rec = CreateInstance<T>(obj);

            // A record whose Code is already in the list is not added, but the new instance is
            // still returned.
            if (list.FirstOrDefault(x => (x.Code == rec.Code)) == null)
                list.Add(rec);

            return rec;
        }

        #endregion
        public T CreateInstance<T>(Dictionary<string, object> obj) where T : ORMObject
        {
            var dd = new Dict(obj);

            // T must have a public constructor that takes a Dict and this mapper, or Activator
            // throws.
            var rec = Activator.CreateInstance(typeof(T), new object[] { dd, this }) as T;

            return rec;


        }


    }
}
