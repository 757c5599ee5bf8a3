/*
 * Upgrade step for a voucher type with a new code that stores copyfrom in the base step's
 * Copyfrom.
 */
using DevExpress.Utils;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using tornevo.Core.PersistentData;
using alneria.API.DBTasks.Upgrade;

namespace tornevo.Core.API.DBTasks;

public class UpgNewVoucherType : UpgradeStep<VoucherType>
{
    // new upgradestep for inserting new voucher type 
    public UpgNewVoucherType(string vtyp_name, int vtyp_newcode, int copyfrom) : base(vtyp_name, "Create voucher type '" + vtyp_name, vtyp_newcode)
    {
        base.Copyfrom = copyfrom;
    }

    public override Result<bool> Check(string cs, bool? stopiftrue = null)
    {
        return base.Check(cs, stopiftrue);
    }

    /// <summary>
    /// Ignores any where_clause passed in and limits the update to rows whose vtyp_code or
    /// vtyp_relative equals NewCode, for example " (vtyp_code = 57 OR vtyp_relative = 57) " for
    /// code 57.
    /// </summary>
    public override void UpdateMasterData(string cs, bool copy_user_editable_columns, string where_clause = null)
    {
        base.UpdateMasterData(cs, copy_user_editable_columns, $" (vtyp_code = {NewCode} OR vtyp_relative = {NewCode}) ");
    }

    /// <summary>
    /// Null when NewCode has no value.
    /// </summary>
    public VoucherType? GetNewVoucherType() =>
            NewCode is { } nc ? ObjectLists.GetVoucherType(nc) : null;
    
}
