/*
 * Represents one numbering series of a voucher type as an ORM row. Its voucher type and relative
 * series are resolved lazily from PersistentData.ObjectLists and cached. On-demand loading finds
 * the credit and cancel series that point back at this one through RelativeSeriesCode and copies
 * their start numbers. It also serves as a time value, giving the current time and its code, and
 * as a caption source giving its name.
 */
using tornevo.Core.ORM.Enums;
using tornevo.Core.ORM.Model.Attributes;
using System;
using System.Data;
using System.Linq;
using VoucherType = tornevo.Core.ORM.Model.VoucherType;

namespace tornevo.Core.ORM.Model
{
    [ClassAttributes(TableName="VoucherTypeSeries")]
    public class VoucherTypeSeries : ORMObjectSave, ITimeValue, ICaption, ICaption<int>
    {
        #region construction zone

        private VoucherType vouchertype = null;

        public VoucherTypeSeries()
        {
            this.Code = -1;
        }

        public VoucherTypeSeries(Dict row)
            : base(row, null, true)
        {
        }

        public VoucherTypeSeries(DataRow row)
            : base(row, null, true)
        {
        }

        public override void LoadForeignKeyObjects(bool ondemand)
        {
            // Base loading runs first; the linked series are searched only when ondemand is true.
            base.LoadForeignKeyObjects(ondemand);
            if (ondemand)
            {
                if (VoucherType._HasCreditVoucher != null)
                {
                    // Example: for series 5 whose type has credit voucher type 9, the series with
                    // VoucherTypeCode 9 and RelativeSeriesCode 5 becomes SeriesCredit. With no
                    // match, both SeriesCredit and StartNumberCredit end up null.
                    SeriesCredit = PersistentData.ObjectLists.VoucherTypeSeries.FirstOrDefault(x => x.VoucherTypeCode == VoucherType._HasCreditVoucher.Code
                                                                                                 && x.RelativeSeriesCode == Code);
                    StartNumberCredit = SeriesCredit?.StartNumber;
                }
                if (VoucherType._HasCancelVoucher != null)
                {
                    SeriesCancel = PersistentData.ObjectLists.VoucherTypeSeries.FirstOrDefault(x => x.VoucherTypeCode == VoucherType._HasCancelVoucher.Code
                                                                                                 && x.RelativeSeriesCode == Code);
                    StartNumberCancel = SeriesCancel?.StartNumber;
                }
            }
        }

        public DataChange SaveChanges(bool customfieldsonly, bool donttouch, bool forceInsert = false, string? sdf = null)
        {
            return (base.SaveChanges(customfieldsonly, donttouch, forceInsert, sdf));
        }

        #endregion

        [ModelAttributesAPI(Field = "vtse_code")]
        public override int Code { get; set; }

        [ModelAttributes(Field = "vtse_visible")]
        public override bool Visible { get; set; }

        [ModelAttributes(Field = "vtse_createdat")]
        public override DateTime? CreatedAt { get; set; }

        [ModelAttributes(Field = "vtse_updatedat")]
        public override DateTime? UpdatedAt { get; protected set; }

        [ModelAttributesAPI(Field = "vtyp_code")]
        public int VoucherTypeCode { get; set; }

        [ModelAttributesAPI(Field = "vtse_sourcetype")]
        public SeriesSourceTypeEnum SourceType { get; set; }

        public bool IsThirdParty => SourceType == SeriesSourceTypeEnum.ThirdParty;

        public bool IsOwners => SourceType == SeriesSourceTypeEnum.Owners;

        public VoucherType VoucherType
        {
            get
            {
                // Unlike VoucherTypeExtra, there is no positive-code check here, so the lookup
                // runs for any code, and a null result is retried on the next access.
                if (vouchertype == null)
                    vouchertype = PersistentData.ObjectLists.GetVoucherType(VoucherTypeCode);
                return vouchertype;
            }
        }

        [ModelAttributesAPI(Field = "vtse_code_relative")]
        public int? RelativeSeriesCode { get; set; }

        private VoucherTypeSeries relativeseries { get; set; }

        public VoucherTypeSeries RelativeSeries
        {
            get
            {
                if (RelativeSeriesCode == null)
                    return null;

                // Once found, the cached series is kept even if RelativeSeriesCode later changes;
                // a failed search is repeated on each read.
                if (relativeseries == null)
                    relativeseries = PersistentData.ObjectLists.VoucherTypeSeries.FirstOrDefault(x => x.Code == RelativeSeriesCode);
                return relativeseries;
            }
        }

        public VoucherType IsCancelVoucherOf
        {
            get
            {
                // Reads through the VoucherType property, so it shares that lookup and its cache.
                return VoucherType._IsCancelVoucherOf;
            }
        }

        public VoucherType IsCreditVoucherOf
        {
            get
            {
                return VoucherType._IsCreditVoucherOf;
            }
        }

        public string? VoucherTypeName => VoucherType?.Name;

        [ModelAttributesAPI(Field = "vtse_name")]
        public string Name { get; set; }

        [ModelAttributesAPI(Field = "vtse_startnumber")]
        public string StartNumber { get; set; }

        public VoucherTypeSeries SeriesCancel { get; set; }

        public VoucherTypeSeries SeriesCredit { get; set; }

        [ModelAttributesAPI(Field = "")]
        public string StartNumberCancel { get; set; }

        [ModelAttributesAPI(Field = "")]
        public string StartNumberCredit { get; set; }

        [ModelAttributesAPI(Field = "vtse_isdefault")]
        public bool IsDefault { get; set; }

        /// <summary>
        /// Default first number: ten digits, zero-padded.
        /// </summary>
        public static string InitStartNumber = "0000000001";

        #region ITimeValue Members

        public DateTime TimeStamp
        {
            // Reports the current time on every read rather than a stored time.
            get { return Configuration.Now; }
        }

        public decimal Value
        {
            // The series code widened to decimal, so code 42 gives 42m.
            get { return Code; }
        }

        #endregion

        public string Caption => Name;
        /// <summary>
        /// Ignores the context and returns the series name.
        /// </summary>
        public string GetCaption<T>(T context) => Caption;
    }
}
