/*
 * Groups the inherited List of SingleDataChange records first by Tag and then by ExecutionType,
 * leaving out records whose DBNoChangeZeroAffected is true. AllByTag exposes that nested grouping,
 * and AllFlat and Total are built from it. So they count only the kept records, and each access
 * recomputes everything from List.
 */
using tornevo.Core.ORM.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace tornevo.Core.API
{
    public class ResultFileImport : DataChanges
    {
        public Dictionary<string, Dictionary<TypeOfChange, SingleDataChange[]>> AllByTag
        {
            get
            {
                return GetAllByTag(List);
            }
        }
        public List<SingleDataChange> AllFlat
        {
            get
            {
                return GetAllFlat(List);
            }
        }
        public int Total
        {
            get
            {
                // Rebuilds the grouping and the flattened list on every read, so its value tracks
                // List but repeated reads pay the full cost.
                return AllFlat.Count();
            }
        }
        public static List<SingleDataChange> GetAllFlat(List<SingleDataChange> list)
        {
            // Order follows the grouping: records with the first tag seen come first, split by
            // execution type, so it can differ from List's order.
            return GetAllByTag(list).SelectMany(x => x.Value.SelectMany(t => t.Value)).ToList();
        }
        public static Dictionary<string, Dictionary<TypeOfChange, SingleDataChange[]>> GetAllByTag(List<SingleDataChange> list)
        {
            // Records with a null Tag end up under the "" key.
            return (from d1 in (from x in list where x.DBNoChangeZeroAffected == false select x)
                    group d1 by d1.Tag into g1
                    select new { g1.Key, Value = (from d2 in g1 group d2 by d2.ExecutionType into g2
                                                  select new { g2.Key, Value = g2.ToArray() }).ToDictionary(l => l.Key, l=>l.Value) }).ToDictionary(l => l.Key ?? "", l => l.Value);
        }
    }
}
