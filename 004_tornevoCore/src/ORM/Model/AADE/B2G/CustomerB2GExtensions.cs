/*
 * Provides one factory per B2G reference type and an extension that reads an enum member's
 * Description attribute. Each factory only copies its arguments into the properties of a new
 * object. None of them checks the values, so callers still need to run Validate on the result
 * before they rely on BuildReferenceString.
 */
using System;
using System.Reflection;
using Microsoft.CSharp;

using tornevo.Core;
using tornevo.Core.ORM;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using System.ComponentModel;

using tornevo.Core.ORM.Model.External.AADE;


namespace tornevo.Core.ORM.Model.AADE.B2G
{
    /// <summary>
    /// Factory helpers for B2G invoice reference data and enum description extension
    /// </summary>
    public static class CustomerB2GExtensions
    {
        /// <summary>
        /// Create Pharmacy invoice data
        /// </summary>
        public static PharmacyInvoiceData CreatePharmacyInvoice(string pharmacyCode, string orderNumber = null)
        {
            // orderNumber defaults to null, so a pharmacy record can be created from its code
            // alone.
            return new PharmacyInvoiceData
            {
                PharmacyCode = pharmacyCode,
                OrderNumber = orderNumber
            };
        }

        /// <summary>
        /// Create EDAPY invoice data
        /// </summary>
        public static EDAPayInvoiceData CreateEDAPayInvoice(string submissionNumber, string contractNumber)
        {
            return new EDAPayInvoiceData
            {
                SubmissionNumber = submissionNumber,
                ContractNumber = contractNumber
            };
        }

        /// <summary>
        /// Create TEES monthly invoice data
        /// </summary>
        public static TEESMonthlyInvoiceData CreateTEESMonthlyInvoice(string pharmacyContractNumber, DateTime referenceMonth, DateTime submissionMonth, TEESSubmissionTypeEnum submissionType)
        {
            // Both months must be supplied as plain DateTime values, so this factory cannot create
            // a monthly record with either month missing.
            return new TEESMonthlyInvoiceData
            {
                PharmacyContractNumber = pharmacyContractNumber,
                ReferenceMonth = referenceMonth,
                SubmissionMonth = submissionMonth,
                SubmissionType = submissionType
            };
        }

        /// <summary>
        /// Create TEES annual other invoice data
        /// </summary>
        public static TEESOtherInvoiceData CreateTEESOtherInvoice(TEESOtherInvoiceTypeEnum otherType, string pharmacyContractNumber, int year)
        {
            return new TEESOtherInvoiceData
            {
                OtherInvoiceType = otherType,
                PharmacyContractNumber = pharmacyContractNumber,
                Year = year
            };
        }

        /// <summary>
        /// Create Clawback invoice data
        /// </summary>
        public static ClawbackInvoiceData CreateClawbackInvoice(string protocolNumber, DateTime notificationDate)
        {
            // notificationDate is not nullable here, so the record always passes the date check in
            // Validate, and only ProtocolNumber can still fail it.
            return new ClawbackInvoiceData
            {
                ProtocolNumber = protocolNumber,
                NotificationDate = notificationDate
            };
        }

        /// <summary>
        /// Create Other Expenses B2G invoice data
        /// </summary>
        public static OtherExpensesInvoiceData CreateOtherExpensesInvoice(string pediCode)
        {
            return new OtherExpensesInvoiceData
            {
                PEDICode = pediCode
            };
        }

        /// <summary>
        /// Helper method to get enum description
        /// </summary>
        public static string GetDescription(this System.Enum value)
        {
            // Looks up the public static field whose name matches the member's text, because a
            // DescriptionAttribute on an enum member is stored on that field.
            FieldInfo field = value.GetType().GetField(value.ToString());
            DescriptionAttribute attribute = (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));

            // Falls back to the member name when there is no Description attribute, so an enum
            // member without one still yields readable text.
            return attribute?.Description ?? value.ToString();
        }
    }
}
