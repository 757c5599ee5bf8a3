
namespace tornevo.Core.ORM.Model;

public interface IReportStorage
{
  Report[] Items { get; }

  /// <summary>
  /// Get the selected report from this type of storage
  /// </summary>
  Report GetSelectedReport(ReportTypeEnum reporttype);

  /// <summary>
  /// Report type requested by the caller
  /// </summary>
  ReportTypeEnum CurrentReportType { get; set; }

  /// <summary>
  /// Reload the whole collection of reports. Used when a report is updated in the DB
  /// </summary>
  /// <param name="forcereload">If true, it will reload the collection. No matter if the last read was less than 24 hours ago</param>
  void Reload(bool forcereload);

  /// <summary>
  /// Unlike GetSelectedReport, every criterion here is nullable, including the report type.
  /// </summary>
  Report GetReport(ReportTypeEnum? reporttype, ReportPaperKindEnum? paperkind, bool? selected);
}
