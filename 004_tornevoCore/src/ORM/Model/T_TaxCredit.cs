/*
 * Represents one VAT entry stored in T_TaxCredit: the VAT code, whether the reduced rate applies,
 * the amounts, the date and the invoice it belongs to. The VAT rate is not a mapped column. It is
 * either passed to a constructor or looked up once from the configured data by code and reduced
 * flag, then kept in a private cache. VATPercentage and IsZeroRate both read that rate.
 */
using System;
using System.Data;
using alneria.Connectivity;
using System.Dynamic;
using tornevo.Core.API;
using tornevo.Core.ORM.Model.External.AADE;
using static tornevo.Core.Configuration;
using tornevo.Core.API.ReportFiles;
using tornevo.Core.API.Utils;
using System.Security.Claims;

namespace tornevo.Core.ORM.Model
{
    [ClassAttributes(TableName = "T_TaxCredit")]
    public class T_TaxCredit : ORMObject
    {

        /// <summary>
        /// Null until the rate is passed in or first looked up; FPAValue fills it on demand.
        /// </summary>
        private decimal? fpavalue = null;

        public T_TaxCredit()
        {
            Code = -1;
        }

        public T_TaxCredit(Dict row)
            : base(row)
        {
        }

        public T_TaxCredit(DataRow row) : base(row)
        {
        }

        /// <summary>
        /// Chains to the parameterless constructor, so Code starts at -1. Setting FPAValue here
        /// means no lookup happens later.
        /// </summary>
        public T_TaxCredit(VatAmountKind kind, int fpa_code, bool isReduced, decimal fpavalue)
            : this()
        {
            VatAmountKind = kind;
            FPACode      = fpa_code;
            IsReduced    = isReduced;
            FPAValue     = fpavalue;
            Visible      = true;
        }

        /// <summary>
        /// Generates a FPA-credit entry for non-connected items.
        /// </summary>
        public T_TaxCredit(decimal fpavalue, bool iszerorate)
        {
            // Code is not set here, so it keeps the int default of 0 instead of -1. With
            // iszerorate false, FPACode also stays 0.
            Visible = true;
            FPAValue = fpavalue;
            if (iszerorate == true)
                FPACode = tornevo.Core.PersistentData.ObjectLists.GetZeroVATRate().Code;
        }

        [ModelAttributes(Field = "ttac_code")]
        public override int Code 
        { 
            get; 
            set; 
        }        

        [ModelAttributes(Field = "fpa_code")]
        public int FPACode
        {
            get;
            set;
        }

        [ModelAttributes(Field = "ttac_rvalue")]
        public bool IsReduced
        {
            get;
            set;
        }

        [AmountWithCurrency(Field = "ttac_amount")]
        public decimal FPAAmount
        {
            get;
            set;
        }

        [ModelAttributes(Field = "ttac_vatamountkind")]
        public VatAmountKind VatAmountKind
        {
            get;
            set;
        }


        [ModelAttributes(Field = "ttac_date")]
        public DateTime Date
        {
            get;
            set;
        }

        [ModelAttributes(Field = "invi_code")]
        public int InvoiceCode
        { 
            get;
            set; 
        } 

        /// <summary>
        /// Shown with the .NET percent format, which multiplies by 100: a stored 0.24 displays as
        /// 24%.
        /// </summary>
        [ModelAttributes(DisplayFormat = "0.##%")]
        public decimal FPAValue
        {
            get
            {
                // The lookup runs only on the first read. A later change to FPACode or IsReduced
                // does not refresh a cached rate.
                if (!fpavalue.HasValue)
                {
                    fpavalue = Configuration2.data.GetFpaValue(FPACode, IsReduced);
                }
                return fpavalue.Value;
            }
            set
            {
                fpavalue = value;
            }
        }

        [AmountWithCurrency(Field = "ttac_net")]
        public decimal NetAmount
        {
            get;
            set;
        } 

        [ModelAttributes(Field = "ttac_visible", ApiProvider = APIProviderEnum.Edit)]
        public override bool Visible         
        { 
            get; 
            set;                   
        } 

        /// <summary>
        /// Same scaling as the display format: a rate of 0.24 gives 24.
        /// </summary>
        public decimal VATPercentage => FPAValue * 100;

        public bool IsZeroRate()
        { 
            // Reading FPAValue may trigger the rate lookup. The result is an exact decimal
            // comparison with the RateValue of the zero-rate entry.
            return tornevo.Core.PersistentData.ObjectLists.GetZeroVATRate().RateValue == this.FPAValue;
        }
    }
}
