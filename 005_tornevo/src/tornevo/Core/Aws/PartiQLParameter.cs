/*
 * Minimal DbParameter whose abstract members are all plain settable properties, so
 * PartiQLConverter can read ParameterName and Value. An object[] Value is expanded by the
 * converter into several values.
 */
using System.Data;
using System.Data.Common;

namespace tornevo.Core.Aws;

public class PartiQLParameter : DbParameter
{
    public override DbType DbType { get; set; }
    public override ParameterDirection Direction { get; set; }
    public override bool IsNullable { get; set; }
    public override string ParameterName { get; set; }
    public override int Size { get; set; }
    public override string SourceColumn { get; set; }
    public override bool SourceColumnNullMapping { get; set; }
    public override object Value { get; set; }

    /// <summary>
    /// Intentionally empty, as DbType is just a stored property here.
    /// </summary>
    public override void ResetDbType()
    {
    }
}
