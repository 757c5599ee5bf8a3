/*
 * Describes one index by name, uniqueness and column names, together with the TableIndex entries
 * that go with it.
 */
namespace tornevo.Core.API.DBTasks
{
	public class IndexDifference
	{
		public string IndexName { get; set; }
		public tornevo.Core.ORM.Model.TableIndex[] Indices { get; set; }
		public bool IsUnique { get; set; }
		public string[] Columns { get; set; }
	}
}
