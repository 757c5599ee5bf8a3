/*
 * Holds a set of expected upgrade values and checks ORM objects against them: UpgradeData filters
 * its Items by type and gathers each mismatch an item's Validate reports into one Result, while
 * UpgradeDataBase compares the expected code with the object's Code.
 */
using tornevo.Core.API;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.PersistentData;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace alneria.API.DBTasks.Upgrade
{
    public class UpgradeData
    {
        public UpgradeData(string source = null, string master = null)
        {
            Source = source;
            Master = master;
        }
        public UpgradeDataBase[] Items { get; set; }
        public string Source { get; }
        public string Master { get; }

        /// <summary>
        /// OfType also returns items of subclasses of T; Items must be set first, since a null
        /// array throws here.
        /// </summary>
        public IEnumerable<T> GetItems<T>() where T : UpgradeDataBase => Items.OfType<T>();
        public T GetItem<T>() where T : UpgradeDataBase => GetItems<T>().FirstOrDefault();
        /// <summary>
        /// Unlike GetItems, only items whose runtime type is exactly T are validated; each non-null
        /// ResultItem is added, so an empty Result means no mismatch was found.
        /// </summary>
        public Result Validate<T>(ORMObject obj) where T : UpgradeDataBase
        {
            var res=new Result();
            ResultItem resItem = default;
            foreach (var item in Items)
            {
                if (typeof(T) == item.GetType() && (resItem=item.Validate(obj))!=null)
                {
                    res.Items.Add(resItem);
                }
            }
            return res;
        }
        public void UpgradeMasterData(string cs)
        {

        }

    }
    public class UpgradeDataBase<T> : UpgradeDataBase where T : ORMObject
    {
        public UpgradeDataBase()
        {
        }

    }

    public abstract class UpgradeDataBase
    {
        public int? NewCode { get; set; }
        public int? ParentCode { get; set; }
        public virtual ResultItem Validate(ORMObject obj)
        {
            var res= ValidateCommon(obj);
            if (res != null)
                return res;
            return null;
        }
        public virtual ResultItem ValidateCommon(ORMObject obj)
        {
            // Checked only when NewCode is set; the pattern is true when CompareValues returns an
            // item, e.g. NewCode 5 and obj.Code 7 give an error naming Code.
            if (NewCode != null && (CompareValues(nameof(obj.Code), NewCode.Value, obj.Code) is ResultItem res) != false)
                return res;
            return null;
        }

        public ResultItem CompareValues<T>(string desc,T expected, T other)
        {
            if (!expected.Equals(other))
                return new ResultItem($"Values mismatch for {desc}. " +
                    $"expected: {expected.ToDefaultString()} found: {other.ToDefaultString()}",
                    visibility: MessageVisibility.User, kind: ResultItemKindEnum.Error);
            return null;
        }
    }
}
