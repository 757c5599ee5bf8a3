namespace alneria.ORM.Model;

/// <summary>
/// The length of a reporting period (SnapshotDate); the inventory period option
/// (InventoryPeriodResolution) is mapped to it.
/// </summary>
public enum Resolution
{
    Annually,
    Semiannually,
    Quarterly,
}
