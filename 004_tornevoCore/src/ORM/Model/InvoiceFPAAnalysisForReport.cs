/*
 * Wraps one T_TaxCredit record for reports and exposes its net amount, tax rate and tax amount as
 * absolute values, so credit entries stored as negatives still print as positive figures. The rate
 * carries a percentage display format, and the two amounts are marked as currency amounts.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Dynamic.Core;
using System.Linq.Expressions;
using static tornevo.Core.ORM.Model.ModelAttributes;

namespace tornevo.Core.ORM.Model
{
    [ClassAttributes()]
    public class InvoiceFPAAnalysisForReport
    {
        /// <summary>
        /// Every getter dereferences this field, so a null passed to the constructor only throws
        /// when a property is first read.
        /// </summary>
        private T_TaxCredit fpa = null;
        public InvoiceFPAAnalysisForReport(T_TaxCredit fpa)
        {
            this.fpa = fpa;
        }
        [AmountWithCurrency()]
        public decimal NetAmount
        {
            get
            {
                return Math.Abs(fpa.NetAmount);
            }
        }
        [ModelAttributes(DisplayFormat = "0.##%")]
        public decimal FPAValue
        {
            get
            {
                return Math.Abs(fpa.FPAValue);
            }
        }
        [AmountWithCurrency()]
        public decimal FPAAmount
        {
            get
            {
                return Math.Abs(fpa.FPAAmount);
            }
        }
    }
}
