/*
 * Audit setting with two members; None is zero and so the default.
 */
namespace alneria.Connectivity
{
    using System.Data.SqlClient;
    using System.Windows.Forms;

    public enum AuditLevel
    {
        None,
        Always
    }
}
