/*
 * Audit fields on a record: a version id, an optional version time and the original code.
 */
namespace tornevo.Core.ORM.Model;

public interface IAuditable
{
    public int Audit_VersionId { get; set; }
    public DateTime? Audit_VersionDateTime { get; set; }
    public int Audit_CodeOrig { get; set; }
}
