/*
 * Builds a migration flow with the migration steps and, when the caller supplies no initial
 * object, creates one and returns it through the ref parameter.
 */
using tornevo.Core.DataTypes.Infrastructure.Database;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.API.Admin;

public class SupportDataMigrationFlow
{
    public static Result<SupportDataMigration.FlowDataMigration> PrepareFlow(
        ref TLK_DataMigration initialObject,
        int? remoteId = null
    )
    {
        var fRes = new Result<SupportDataMigration.FlowDataMigration>();


        var flow = new SupportDataMigration.FlowDataMigration();
        fRes.Object = flow;
        // The step array is cast into a new array of the base step type each time a flow is
        // prepared.
        flow.FlowSteps = SupportDataMigration.FlowSteps.Cast<FlowStepProcess<TLK_DataMigration>>().ToArray();


        Result<TLK_DataMigration> createInitialM = null;
        if (initialObject == null)
        {
            createInitialM =
                flow.CreateInitialObject(remoteId.HasValue ? remoteId.ToString() : null);
        }

        if (createInitialM != null)
        {
            // On a creation error the flow is still set on the result, but initialObject stays
            // null.
            if (fRes.Check(createInitialM).HasErrors)
                return fRes;
            initialObject = createInitialM.Object;
        }


        return fRes;
    }
}
