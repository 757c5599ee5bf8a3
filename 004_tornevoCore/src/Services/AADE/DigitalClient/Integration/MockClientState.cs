/*
 * Holds one mock digital-client record in memory: its id, service type, workflow phase,
 * timestamps, update counter, and the service details that later updates fill in.
 */
using tornevo.Core.ORM.Model.External.AADE.DCL;

namespace tornevo.Core.Services.AADE.DigitalClient.Integration;

public class MockClientState
{
    public long DclId { get; set; }
    public ClientServiceType? ServiceType { get; set; }
    public WorkflowPhase CurrentPhase { get; set; }
    public DateTime CreatedAt { get; set; }
    public DateTime LastUpdated { get; set; }
    public int UpdateCount { get; set; }
    
    // Service details populated through updates
    public DateTime? CompletionDateTime { get; set; }
    public DateTime? ExitDateTime { get; set; }
    public ProvidedCategoryServiceType? ServiceCategory { get; set; }
    public DCLInvoiceType? InvoiceType { get; set; }
    public decimal ServiceAmount { get; set; }
    public bool HasDifferentReturnLocation { get; set; }
    public string ReturnLocation { get; set; }
    
    public string GetStateSummary()
    {
        // The amount uses the C format, so the currency symbol and separators follow the current
        // culture. A null ServiceType prints as empty text.
        return $"DCL {DclId}: {ServiceType} service, Phase: {CurrentPhase}, " +
               $"Updates: {UpdateCount}, Amount: {ServiceAmount:C}";
    }
}
