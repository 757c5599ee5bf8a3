/*
 * Report source contract giving language, paper kind and a readiness check.
 */
namespace tornevo.Core.ORM.Model;

public interface IORMObjectForReport
{
  CultureNamesEnum Language { get; }

  ReportPaperKindEnum PaperKind { get; }

  bool IsReady();
}
