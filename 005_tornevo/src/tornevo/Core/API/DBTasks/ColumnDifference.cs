/*
 * Pairs one column's type, nullability, size and default as seen on a reference side and on a
 * target side, so the two can be compared.
 */
namespace tornevo.Core.API.DBTasks
{
	public class ColumnDifference
	{
		public string ColumnName { get; set; }
		public string ReferenceType { get; set; }
		public string TargetType { get; set; }
		public bool ReferenceIsNullable { get; set; }
		public bool TargetIsNullable { get; set; }
		public long ReferenceSize { get; set; }
		public long TargetSize { get; set; }
		public string ReferenceDefault { get; set; }
		public string TargetDefault { get; set; }
	}
}
