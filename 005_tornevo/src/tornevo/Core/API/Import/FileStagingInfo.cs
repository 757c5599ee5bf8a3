namespace tornevo.Core.API.Import
{
	/// <summary>
	/// Connects a file record / row with its staging information.
	/// For example, in case there is a keyed-validation error in row #7, <see cref="RowIdx"/> is set to 7 and
	/// <see cref="FieldName"/> is set to "EAN".<br/>
	/// All other fields are optional.
	/// </summary>
	public class FileStagingInfo(int row_idx, string? uniqueid = null, string? fieldname = null, int col_idx = -1)
	{
		/// <summary>
		/// Gets or sets the UniqueID of the record.
		/// </summary>
		public string? UniqueId { get; set; } = uniqueid;


		/// <summary>
		/// Gets or sets the ROW number of the staging information.
		/// </summary>
		public int RowIdx { get; set; } = row_idx;


		/// <summary>
		/// Gets or sets the COLUMN number of the staging information.
		/// </summary>
		public int ColumnIdx { get; set; } = col_idx;


		/// <summary>
		/// Gets or sets the FIELD name of the staging information.
		/// </summary>
		public string? FieldName { get; set; } = fieldname;
	}
}
