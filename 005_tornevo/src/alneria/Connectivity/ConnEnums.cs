using System;
using tornevo.Core.ORM.Model.Attributes;

namespace alneria.Connectivity
{
    /// <summary>
    /// Date parts for DatePartSQLText; the name (lower case) is the SQL DATEPART argument.
    /// </summary>
    public enum DatePartEnum
    {
        Year,
        Quarter,
        Month,
        Weekday,
    }

    /// <summary>
    /// Which changes a connection lets through (AllowChanges); a read-only connection has None.
    /// </summary>
    [Flags]
    public enum DBChangesEnum
    {
        None = 0,
        Insert = 1,
        Update = 2,
        Delete = 4,
        All = Insert | Update | Delete,
    }

    /// <summary>
    /// The time-stamp columns of a record; the short description is the column suffix after the
    /// table prefix (item_created, item_updated).
    /// </summary>
    public enum RecordDates
    {
        [Common("Created at", "_created")]
        CreatedAt,
        [Common("Updated at", "_updated")]
        UpdatedAt,
    }
}

namespace alneria.Connectivity
{
    /// <summary>
    /// Marks a database server reached from inside an AWS Lambda host (its settings are not
    /// saved locally).
    /// </summary>
    public interface ILambdaHost
    {
    }

    /// <summary>
    /// Whether a table is read through a view of the same name (DbServerDetails.ViewPrefix).
    /// </summary>
    public enum ViewTypeInfo
    {
        CannotBeReplaced,
        AlreadyReplaced,
        ShouldBeReplaced,
    }
}
