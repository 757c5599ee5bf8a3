/*
 * Maps a flow to the S3 upload reason and builds the S3 folder path for that flow's objects,
 * putting the owner into the path for only three flows.
 */
using tornevo.Core.Aws;
using tornevo.Core.ORM;
using Octokit;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.ORM.Model;

public static class AwsFlows
{
    public static uploadS3_reason FlowToAwsReason(FlowsEnum? flow)
    {
        // Null and any flow not listed here fall through to invoices, while three flows share
        // notifications.
        if (flow == FlowsEnum.FLOW_ACCOUNTANT_SENDDATA) return uploadS3_reason.notifications;
        else if (flow == FlowsEnum.FLOW_SELF_DEACTIVATEMOVE) return uploadS3_reason.notifications;
        else if (flow == FlowsEnum.FLOW_SUPPORT_ISSUE) return uploadS3_reason.notifications;
        else if (flow == FlowsEnum.FLOW_SERVICEPROVIDER_INVOICES) return uploadS3_reason.provider_invoices;
        else if (flow == FlowsEnum.FLOW_FLOWMICRO_DATAMIGRATE) return uploadS3_reason.dbmigration;
        else return uploadS3_reason.invoices;
    }

    public static string DecideAmazonUserObjectFolder(FlowsEnum? flow, string owner)
    {
        uploadS3_reason reason = FlowToAwsReason(flow);
        // Support issue and self deactivate pass the owner, and accountant send data passes it
        // with true. Every other flow, null included, gets a path without an owner.
        if (flow == FlowsEnum.FLOW_SUPPORT_ISSUE)
            return AwsS3.GetS3Path(reason, owner);
        else if (flow == FlowsEnum.FLOW_SELF_DEACTIVATEMOVE)
            return AwsS3.GetS3Path(reason, owner);
        else if (flow == FlowsEnum.FLOW_ACCOUNTANT_SENDDATA)
            return AwsS3.GetS3Path(reason, owner, true);
        else return AwsS3.GetS3Path(reason, null);
    }
}
