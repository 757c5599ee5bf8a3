/*
 * Shape of one page of results: a total count, next and previous page strings, and the list of
 * items on the page.
 */
namespace tornevo.Core.DataTypes.Interfaces;

public interface IPagination<T>
{
	int Count { get; set; }
	string Next { get; set; }
	string Previous { get; set; }
	List<T> Results { get; set; }
}
