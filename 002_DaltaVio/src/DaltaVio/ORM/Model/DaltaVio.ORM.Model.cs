/*
 * Model contracts for audit fields (version id, version time, original code), payment type codes
 * and report types.
 */
using System;
using DevExpress.XtraReports;
using DevExpress.XtraPrinting;
using System.Xml.Serialization;
using DevExpress.XtraReports.Serialization;
using System.ComponentModel.Design.Serialization;
using DevExpress.XtraReports.Design;
using DevExpress.XtraReports.UI;
using DevExpress.Data.Filtering;
using DevExpress.XtraReports.Native;
using DevExpress.XtraPrinting.Native;
using DevExpress.XtraReports.Parameters;
using System.Data.SqlTypes;

namespace DaltaVio.ORM.Model
{
    public interface IAuditable
    {
        int Audit_VersionId { get; set; }
        DateTime? Audit_VersionDateTime { get; set; }
        int Audit_CodeOrig { get; set; }
    }

    /// <summary>
    /// Numbering starts at 1, so default(PaymentTypesEnum), which is 0, matches no named payment
    /// type.
    /// </summary>
    public enum PaymentTypesEnum
    {
        PAYMENT_TYPE_CASH=1,
        PAYMENT_TYPE_CHECK=2,
        PAYMENT_TYPE_CREDITCARD=3,
        PAYMENT_TYPE_MONEYORDER=4
    }

    public enum ReportTypeEnum
    {
        Invoice
    }
}
