/*
 * Wraps one voucher-type row held in a Dict and exposes its vtyp_ columns as typed settings,
 * converting the stored value again on every read. Flags are read in two ways: some compare the
 * column's string form with "1", others unbox straight to Int32 or bool, which throws
 * InvalidCastException if the stored type differs. Four VoucherDetail references link a voucher
 * type to its cancel and credit counterparts, and nothing here keeps both sides of a link in step.
 * DBData must be set before any derived property is read.
 */
using System;

namespace DaltaVio
{
    public class VoucherDetail
    {
        /// <summary>
        /// Source row for every derived property below; null until DBData is assigned.
        /// </summary>
        private Dict _DBData;
        private VoucherDetail _IsCancelVoucherOf;
        private VoucherDetail _IsCreditVoucherOf;
        private VoucherDetail _HasCreditVoucher;
        private VoucherDetail _HasCancelVoucher;

        public Dict DBData
        {
            get { return _DBData; }
            set { _DBData = value; }
        }
        public VoucherDetail IsCancelVoucherOf
        {
            get { return _IsCancelVoucherOf; }
            set { _IsCancelVoucherOf = value; }
        }
        public VoucherDetail IsCreditVoucherOf
        {
            get { return _IsCreditVoucherOf; }
            set { _IsCreditVoucherOf = value; }
        }
        public VoucherDetail HasCreditVoucher
        {
            get { return _HasCreditVoucher; }
            set { _HasCreditVoucher = value; }
        }
        public VoucherDetail HasCancelVoucher
        {
            get { return _HasCancelVoucher; }
            set { _HasCancelVoucher = value; }
        }

        /// <summary>
        /// Only OnlyPayments selects the payment grid; every other value, including numbers outside
        /// the enum, falls back to Items.
        /// </summary>
        public VoucherGrids MainGrid
        {
            get
            {
                if (IncludesPayments == IncludesPaymentEnum.OnlyPayments)
                    return VoucherGrids.PaymentMethods;
                else
                    return VoucherGrids.Items;
            }
        }

        public IncludesPaymentEnum IncludesPayments
        {
            get
            {
                // The value is parsed from its string form, so a DBNull (empty string) throws
                // FormatException.
                return (IncludesPaymentEnum)Int32.Parse(_DBData["vtyp_incl_payments"].ToString());
            }
        }

        public bool MakesCustomerTransaction
        {
            // Both conditions are required; a DBNull transaction type reads as None and so yields
            // false.
            get { return ShowCustomer && (TransactionToCustomer != TransactionTypeEnum.None); }
        }

        public bool HasMachine
        {
            // The string comparison accepts an Int32 1 or the text "1", but a bool true formats as
            // "True" and reads as false.
            get { return _DBData["vtyp_has_machine"].ToString() == "1"; }
        }

        public bool HasManual
        {
            get { return _DBData["vtyp_has_manual"].ToString() == "1"; }
        }

        public bool ShowCustomer
        {
            get { return _DBData["vtyp_incl_customer"].ToString() == "1"; }
        }

        public MachineSignOptionEnum MachineSignUser
        {
            get { return (bool)_DBData["vtyp_machine_sign_user"] ? MachineSignOptionEnum.User : MachineSignOptionEnum.Vendor; }
        }

        public bool ShowSalesPerson
        {
            get { return _DBData["vtyp_incl_salesperson"].ToString() == "1"; }
        }
        public bool ShowShipTo
        {
            get { return _DBData["vtyp_incl_shipto"].ToString() == "1"; }
        }


        public bool MakeShowFPAAnalysis
        {
            get { return _DBData["vtyp_incl_fpa"].ToString() == "1"; }
        }
        public bool IncludesDTax
        {
            get { return (Int32)_DBData["vtyp_incl_dtax"] == 1; }
        }

        public bool DebitCustomer
        {
            get { return (Int32)_DBData["vtyp_debitcustomer"] == 1; }
        }

        public double DebitCustomerLimit
        {
          // Unboxing needs a stored double exactly; a decimal or float value throws.
          get { return (double)_DBData["vtyp_debitlimit"]; }
        }

        public bool AllowIndividualPrivate
        {
            get { return (Int32)_DBData["vtyp_individualprivate"] == 1; }
        }


        public bool ManualHasCredit
        {
            get { return (Int32)_DBData["vtyp_manual_credit"] == 1; }
        }
        public bool ManualHasCancel
        {
            get { return (Int32)_DBData["vtyp_manual_cancel"] == 1; }
        }

        public bool IsSales
        {
            get { return (bool) _DBData["vtyp_issales"]; }
        }
        
        public TransactionTypeEnum TransactionToCustomer
        {
            // DBNull is mapped to None by formatting None's number and parsing it back; any other
            // value is parsed from its string form.
            get { return (TransactionTypeEnum)Int32.Parse((_DBData["vtyp_transactiontype"] is DBNull) ?  ((Int32)TransactionTypeEnum.None).ToString() : _DBData["vtyp_transactiontype"].ToString()); }
        }

        public bool AllowEmptyItems
        {
            get { return (Int32)_DBData["vtyp_emptyitems"] == 1; }
        }

        public bool IncludesTime
        {
            // The type test comes first, so null, DBNull or a non-Int32 value reads as false
            // instead of throwing.
            get { return (_DBData["vtyp_includestime"] is Int32 && (Int32)_DBData["vtyp_includestime"] == 1); }
        }

        public bool IncludesQuantities
        {
            get { return (_DBData["vtyp_includesquantities"] is Int32 && (Int32)_DBData["vtyp_includesquantities"] == 1); }
        }

        public int[] GgpsVoucherIds
        {
            get
            {
                // A null or non-string column leaves l_sValue null, and the Split then throws
                // NullReferenceException.
                string l_sValue = _DBData["vtyp_ggpsid"] as string;
                string[] l_sArray = l_sValue.Split('-');
                int[] l_vGgpsIds = new Int32[3];

                // Examples: "2-15-7" gives {2,15,7}, "2-x-7" gives an empty array, and "2-15"
                // skips parsing and returns {0,0,0}.
                if (l_sArray.Length == 3)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        Int32 l_IResult = 0;
                        if (Int32.TryParse(l_sArray[i], out l_IResult) == false)
                            return new int[] { };

                        l_vGgpsIds[i] = l_IResult;
                    }
                }
                return l_vGgpsIds;
            }
        }

        public bool IncludedInBook
        {
            get { return (Int32)_DBData["vtyp_inbook"] == 1; }
        }



        internal object GetNameGen()
        {
            // For a sales type with code INV the lookup key is "1_INVGen"; a non-sales type uses
            // the prefix "0_". Any '#' in the result is removed.
            return MetaData.S((this.IsSales ? "1" : "0") + "_" + _DBData["vtyp_code"] + "Gen", (string)null).Replace("#", "");
        }
    }
}
