/*
 * Upgrade step that creates an item category from a name, a new code and a parent code; Check
 * defers entirely to the base step.
 */
using DevExpress.Export.Xl;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using tornevo.Core.PersistentData;
using alneria.API.DBTasks.Upgrade;

namespace tornevo.Core.API.DBTasks;

public class UpgNewItemCategory : UpgradeStep<ItemCategory>
{
    public UpgNewItemCategory(string icat_name, int icat_newcode, int icat_parent_code) : base( icat_name, "Create item category '" + icat_name, icat_newcode, icat_parent_code)
    {
    }

    public override Result<bool> Check(string cs, bool? stopiftrue = null)
    {
        return base.Check(cs, stopiftrue);
    }
}
