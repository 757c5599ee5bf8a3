namespace Microsoft.SqlServerCe.Management.Scripting.Common
{
    /// <summary>
    /// List of supported data types
    /// </summary>
    public enum DataType
    {
        /// <summary>
        /// A 16-bit integer 
        /// </summary>
        SmallInt,
        /// <summary>
        /// A 32-bit integer 
        /// </summary>
        Int,
        /// <summary>
        /// No explicit values, so each member's number is its position in the list; inserting or
        /// reordering members renumbers every later one.
        /// </summary>
        Real,
        Float,

        /// <summary>
        /// Money and Bit carry no summary; their sizes and ranges are not stated here.
        /// </summary>
        Money,
        Bit,
        /// <summary>
        /// A 8-bit integer 
        /// </summary>
        TinyInt,
        ///<summary>
        ///A signed 64-bit integer
        ///</summary>
        BigInt,
        ///<summary>
        ///A guid
        ///</summary>
        UniqueIdentifier,
        /// <summary>
        /// A variable length binary data no more than 4000 bytes in length
        /// </summary>
        VarBinary,
        /// <summary>
        /// A fixed length binary data no more than 4000 bytes in length
        /// </summary>
        Binary,
        /// <summary>
        /// Holds binary data of any length no more than 2 GB
        /// </summary>
        Image,
        /// <summary>
        /// A variable length string data no more than 4000 characters in length
        /// </summary>
        NVarChar,
        /// <summary>
        /// A fixed length string data no more than 4000 characters in length
        /// </summary>
        NChar,
        /// <summary>
        /// Holds string data no more than 2 GB
        /// </summary>
        NText,
        /// <summary>
        /// Numeric has no summary, so precision and scale are not described here.
        /// </summary>
        Numeric,
        /// <summary>
        /// .NET DateTime type containing both date and time
        /// </summary>
        DateTime,
        ///<summary>
        ///Automatically changes each time a row is changed
        ///</summary>
        Timestamp,
        ///<summary>
        ///Automatically changes each time a row is changed
        ///</summary>
        RowVersion
    };

}
