/*
 * Binds the generic step-bar view to TLK_DataMigration as a non-generic class, which
 * FlowProgressUIStepBars derives from.
 */
using tornevo.Core.DataTypes.Infrastructure.Database;

namespace tornevo.Core.API.Admin
{
    public class FlowProgressUIStepBarsDesigner : FlowProgressUIStepBar<TLK_DataMigration>
    {
        public FlowProgressUIStepBarsDesigner() : base()
        {
        }
    }
}
