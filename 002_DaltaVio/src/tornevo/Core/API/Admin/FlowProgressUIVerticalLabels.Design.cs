/*
 * Non-generic vertical-labels view with only a pass-through constructor. All of its behavior comes
 * from FlowProgressUIVerticalLabelsDesigner.
 */
using tornevo.Core.DataTypes.Infrastructure.Database;

namespace tornevo.Core.API.Admin
{
    public class FlowProgressUIVerticalLabels : FlowProgressUIVerticalLabelsDesigner
    {
        public FlowProgressUIVerticalLabels() : base()
        {
        }

    }
}
