/*
 * Extension methods that append order-by clause strings, built by ConnBase.GetOrderByClause with a
 * false or true flag, to an existing sequence of clauses.
 */
using System.Security.Principal;
using Amazon.RDS;
using Amazon.RDS.Util;
using Amazon.Runtime;
using MySqlConnector;

namespace alneria.Connectivity
{
    #region *** Extensions for connectivity ***
    public static class ConnBaseExtensions
    {
        /// <summary>
        /// Union keeps the existing entries first and drops any clause string already present,
        /// including repeats within fieldnames.
        /// </summary>
        public static IEnumerable<string> ThenOrderBy(this IEnumerable<string> list, params string[] fieldnames)
            => list.Union(fieldnames.Select(x => ConnBase.GetOrderByClause((x, false))));

        public static IEnumerable<string> ThenOrderByDesc(this IEnumerable<string> list, params string[] fieldnames)
            => list.Union(fieldnames.Select(x => ConnBase.GetOrderByClause((x, true))));

    }
    #endregion
}
