/*
 * Identifies data entities and reports used by list views; the members before Non_Report are
 * numbered 0 to 15 implicitly.
 */
namespace tornevo.Core.ORM.ListViews;

/// <summary>
/// Data entity
/// </summary>
public enum DataEntityEnum
{
  Item = 0,
  Invoice,
  InventoryItemsConsolidation,
  InventoryItems,
  InvoiceVAT,
  Book,
  GeneralAccounts,
  Cashier,
  CustomerBalances,
  UserTasks,
  ProductKeysReport,
  VoucherTypesResport,
  AppointmentsReport,
  InvoiceDocReport,
  InvoiceDocFromOtherReport,
  DigitalClientsReport,

  /// <summary>
  /// Non_Report is pinned to 16, exactly one past DigitalClientsReport (15), and later members
  /// continue from 17; inserting a member above it would give two names the value 16.
  /// </summary>
  Non_Report = 16,
  BackupInstance,
  FPA,
  FilesInfo,
  FlatReport,
  InventoryItemLifetimeReport,
  Notification,
  ProjectActualsMonthlyGroup,
  ProjectActualsWeeklyGroup,
  ProjectForecastsMonthlyGroup,
  ProjectForecastsWeeklyGroup,
  ProjectPlannedMonthlyGroup,
  ProjectPlannedWeeklyGroup,
  Purchases,
  PurchasesByDay,
  Reports,
  Sales,
  SalesByAnalysis,
  SalesByAnalysis2,
  SalesByDay,
  SalesByMonth,
  Template,
  TimesheetlineDailyGroup,
  TimesheetlineMonthlyGroup,
  TimesheetlineWeeklyGroup,
  invoicerowtype,
}
