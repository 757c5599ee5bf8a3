/*
 * Binds the generic FlowProgressUIVerticalLabels view to TLK_DataMigration as the non-generic base
 * of FlowProgressUIVerticalLabels.
 */
using tornevo.Core.DataTypes.Infrastructure.Database;

namespace tornevo.Core.API.Admin
{
    public class FlowProgressUIVerticalLabelsDesigner : FlowProgressUIVerticalLabels<TLK_DataMigration>
    {
        public FlowProgressUIVerticalLabelsDesigner() : base()
        {
        }
    }
}
