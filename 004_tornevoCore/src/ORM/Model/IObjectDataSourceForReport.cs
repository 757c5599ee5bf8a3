/*
 * Lets a report data source be switched to a given culture.
 */
namespace tornevo.Core.ORM.Model;

public interface IObjectDataSourceForReport
{
  public void SetLanguage(CultureNamesEnum lang);
}
