/*
 * Identifiers of flows. The explicit values from 50 to 153 equal the region numbers in
 * FlowStepsEnum. The last five members have no value and take 154 to 158 in order.
 */
using tornevo.Core.ORM.Model.Attributes;
namespace tornevo.Core.ORM.Model;

public enum FlowsEnum
{
    FLOW_INVOICES              = 1,
    FLOW_SELF_DEACTIVATEMOVE   = 2,
    FLOW_ACCOUNTANT_SENDDATA   = 50,
    FLOW_SUPPORT_ISSUE         = 100,
    FLOW_SERVICEPROVIDER_INVOICES = 120,
    FLOW_FLOWMICRO_RESTORE        = 150,
    FLOW_FLOWMICRO_UPLOADFILES    = 151,
    FLOW_FLOWMICRO_DOWNLOADFILES  = 152,

    [Common("Μετάβαση εγκατάστασης στο cloud", "Μετάβαση στο cloud")]
    FLOW_FLOWMICRO_DATAMIGRATE    = 153,
    BackupOnLineAccountant,
    BackupOnLineNewPC,
    CachedBugReport,
    MyTaxAccountant_Email_Request,
    SignBox,
}
