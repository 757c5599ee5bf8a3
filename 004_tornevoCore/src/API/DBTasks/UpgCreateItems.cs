/*
 * Describes an upgrade step over Item rows that checks its two item category codes and its voucher
 * type code against their master tables, then limits master-data updates to items in the books
 * category.
 */
using alneria.API.DBTasks.Upgrade;
using tornevo.Core.ORM.Model;
using alneria.API.DBTasks;
using tornevo.Core.API.Utils.Extensions;
using alneria.API;
using tornevo.Core.ORM;
using tornevo.Core.API.Utils;
using System.Resources;

namespace tornevo.Core.API.DBTasks;

public class UpgCreateItems : UpgradeStep<Item>
{
    /// <summary>
    /// The base receives the voucher type code as text. With args ("V2", 5, 3, 7), the description
    /// reads "V2 Create items Item category : 3 / 5 Voucher type: 7".
    /// </summary>
    public UpgCreateItems(string desc, int item_category_books, int item_category0, int vtyp_code) : base(vtyp_code.ToString() ?? "",
        $"{desc} Create items " +
        $"Item category : {item_category0} / {item_category_books} " +
        $"Voucher type: {vtyp_code}")
    {
        Item_Category_Books = item_category_books;
        Item_Category0 = item_category0;
        VoucherTypeCode = vtyp_code;
    }

    public override Result<bool> Check(string cs, bool? stopiftrue = default)
    {
        var r = base.Check(cs, stopiftrue);
        // The checks run in order, and the first one that does not finish returns early with the
        // merged result.
        if (!r.CheckAndMerge(CheckCode<ItemCategory>(cs, nameof(Item_Category_Books), Item_Category_Books, false, true)).Finished) return r;
        if (!r.CheckAndMerge(CheckCode<ItemCategory>(cs, nameof(Item_Category0), Item_Category0,false, true)).Finished) return r;
        if (!r.CheckAndMerge(CheckCode<VoucherType>(cs, nameof(VoucherType), VoucherTypeCode, false,true)).Finished) return r;
        return r;
    }

    public override void UpdateMasterData(string cs, bool copy_user_editable_columns, string? where_clause = default)
    {
        // Any where_clause from the caller is replaced by a filter on Item_Category_Books.
        base.UpdateMasterData(cs, copy_user_editable_columns, $" (item_category_books = {Item_Category_Books}) ");
    }

    public int Item_Category_Books { get; }
    public int Item_Category0 { get; }
    public int VoucherTypeCode { get; }
}
