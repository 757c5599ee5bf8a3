/*
 * Handles voucher type series: deletion, saving edits, and checking rules before a save. Series
 * link to each other through RelativeSeriesCode. Delete refuses to delete when an invoice uses the
 * series or one linked to it. Edit checks each series with Validate, saves it, and for owners
 * series creates or updates linked series for the credit, credit-cancel and cancel voucher types
 * through EditSeriesForRelativeVoucherType.
 */
using tornevo.Core.ORM.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using VoucherTypeSeries = tornevo.Core.ORM.Model.VoucherTypeSeries;
namespace tornevo.Core.API
{
    public class VoucherTypeSeriesAPI : APIClass
    {
        public static Result Delete(VoucherTypeSeries vts)
        {
            Result results = new Result();

            //Find relative series for this series
            List<int> series_relatives = (from x in PersistentData.ObjectLists.VoucherTypeSeries.Where(x => x.Code == vts.Code || x.RelativeSeriesCode == vts.Code || x.RelativeSeries?.RelativeSeriesCode == vts.Code) select x.Code).ToList();
            int series_relatives_count = PersistentData.ObjectLists.VoucherTypeSeries.Where(x => x.Code == vts.Code || x.RelativeSeriesCode == vts.Code).Count();
            // Builds a filter such as "vtse_code in (7,9,12)". If any invoice matches, the series
            // is kept and an error is returned. Otherwise only vts itself is deleted by this call.
            ORM.Model.Invoice ext = Configuration.conn.ORMObject<ORM.Model.Invoice>($"vtse_code in ({string.Join(",", series_relatives)})");
            if (ext != null)
                results.AddError(Resource1.VoucherTypes_SeriesCannotBeDeleted);
            else
                vts.Delete();

            return results;
        }
        public static Result<VoucherTypeSeries> Edit(IEnumerable<VoucherTypeSeries> list)
        {
            Result<VoucherTypeSeries> result = new Result<VoucherTypeSeries>();

            // Series with higher codes are checked and saved first.
            foreach (var s in list.OrderByDescending(x => x.Code))
            {
                Provider<VoucherTypeSeries> provider = new Provider<VoucherTypeSeries>(s);

                // Blank start numbers are filled with InitStartNumber on s before Validate, so
                // CheckStartNumber checks that default and not an empty string.
                if (string.IsNullOrWhiteSpace(provider.Object.StartNumber)) s.StartNumber = VoucherTypeSeries.InitStartNumber;
                if (string.IsNullOrWhiteSpace(provider.Object.StartNumberCancel)) s.StartNumberCancel = VoucherTypeSeries.InitStartNumber;
                if (string.IsNullOrWhiteSpace(provider.Object.StartNumberCredit)) s.StartNumberCredit = VoucherTypeSeries.InitStartNumber;

                ResultItem broken_rule = Validate(provider);
                if (broken_rule != null)
                {
                    result.Items.Add(broken_rule);
                    // Stops at the first invalid series. Series handled earlier in the loop are
                    // already saved and stay saved.
                    return result;
                }

                DataChange change = s.SaveChanges();

                // Only owners series create linked series, and they do it after their own save.
                if (s.IsOwners)
                {
                    ORM.Model.VoucherType vt_credit = s.VoucherType._HasCreditVoucher;
                    if (vt_credit != null)
                    {
                        // The credit series and the cancel series under it both start from
                        // StartNumberCredit. The cancel series links to the credit series, not to
                        // s.
                        VoucherTypeSeries vts_credit = EditSeriesForRelativeVoucherType(s, vt_credit, s.StartNumberCredit);
                        ORM.Model.VoucherType vt_credit_cancel = vt_credit._HasCancelVoucher;
                        if (vt_credit_cancel != null)
                            EditSeriesForRelativeVoucherType(vts_credit, vt_credit_cancel, s.StartNumberCredit);
                    }

                    // The cancel series for the base voucher type links directly to s and starts
                    // from StartNumberCancel.
                    ORM.Model.VoucherType vt_cancel = s.VoucherType._HasCancelVoucher;
                    if (vt_cancel != null)
                        EditSeriesForRelativeVoucherType(s, vt_cancel, s.StartNumberCancel);
                }
            }
            return result;
        }
        /// <summary>
        /// Reuses the series already linked to vts_init for that voucher type, or creates one with
        /// Code -1. It copies name and default flag, sets it visible, saves it, and returns it so
        /// the caller can link further series to it.
        /// </summary>
        public static VoucherTypeSeries EditSeriesForRelativeVoucherType(VoucherTypeSeries vts_init, VoucherType vt_relative, string startnumber)
        {
            VoucherTypeSeries vts_select = (from x in PersistentData.ObjectLists.VoucherTypeSeries where x.RelativeSeriesCode == vts_init.Code && x.VoucherTypeCode == vt_relative.Code select x).FirstOrDefault();
            if (vts_select == null)
                vts_select = new VoucherTypeSeries() { Code = -1 };

            vts_select.VoucherTypeCode = vt_relative.Code;
            vts_select.StartNumber = startnumber ?? VoucherTypeSeries.InitStartNumber;
            vts_select.RelativeSeriesCode = vts_init.Code;
            vts_select.Name = vts_init.Name;
            vts_select.Visible = true;
            vts_select.IsDefault = vts_init.IsDefault;
            vts_select.SaveChanges();

            return vts_select;
        }
        /// <summary>
        /// A source type not in the table gets the default tuple (length 0, no character check), so
        /// any non-empty name fails the length check.
        /// </summary>
        private static ResultItem CheckSeriesName(Provider<VoucherTypeSeries> provider)
        {
            (SeriesSourceTypeEnum type, int length, bool validate_chars)[] checkers =
            {
                (SeriesSourceTypeEnum.Owners, 5, true),
                (SeriesSourceTypeEnum.ThirdParty, 10, false)
            };

            VoucherTypeSeries vts = provider.Object;
            (SeriesSourceTypeEnum type, int length, bool validate_chars) checker = checkers.FirstOrDefault(x => x.type == vts.SourceType);

            // Example: the owners name "AB-12" fails on '-', and the third-party name
            // "ABCDEFGHIJK" fails on length 11 > 10. Name is non-empty here because Validate
            // checks that first.
            if ((checker.validate_chars && !vts.Name.All(char.IsLetterOrDigit)) || vts.Name.Length > checker.length)
            {
                ResultItem broken_rule = new ResultItem(string.Format(Resource1.VoucherTypes_SeriesNameLength, checker.length))
                {
                    Field = "Name"
                };
                return broken_rule;
            }

            return null;
        }
        private static ResultItem CheckStartNumber(Provider<VoucherTypeSeries> provider, string startnumber_propname)
        {
            ORM.ORMField startnumber_field = provider.GetField(startnumber_propname);

            // The value must be at most 10 characters and pass CommonAPI.IsUnsignedInteger.
            // "0000012345" has 10 characters, while "12345678901" is too long.
            if (((string)startnumber_field.Value).Length > 10 || !(CommonAPI.IsUnsignedInteger((string)startnumber_field.Value)))
            {
                ResultItem broken_rule = new ResultItem(Resource1.VoucherTypes_SeriesStartNumberFormat)
                {
                    Field = startnumber_field.PropertyName
                };
                return broken_rule;
            }

            return null;
        }
        public static ResultItem VoucherTypeSupportsSeries(SeriesSourceTypeEnum sourcetype, VoucherType vt)
        {
            // Third-party series are allowed only on voucher types with a machine. Any other
            // combination passes.
            if (sourcetype == SeriesSourceTypeEnum.ThirdParty && vt.HasMachine == false)
            {
                ResultItem broken_rule = new ResultItem(Resource1.VoucherTypes_SeriesAvailableOnlyForMachineTypes);
                return broken_rule;
            }
            return null;
        }
        /// <summary>
        /// Runs the checks in a fixed order and returns the first broken rule, or null when all
        /// pass. The order is: voucher type present, source type allowed, name non-empty, name
        /// unchanged for a saved series, name format, the three start numbers, then a unique name.
        /// </summary>
        public static ResultItem Validate(Provider<VoucherTypeSeries> provider)
        {
            VoucherTypeSeries vts = provider.Object;
            ResultItem broken_rule = null;

            VoucherType vt = provider.Object.VoucherType;
            if (vt == null)
            {
                broken_rule = new ResultItem($"Voucher Type is required.");
                return broken_rule;
            }

            broken_rule = VoucherTypeSupportsSeries(vts.SourceType, vt);
            if (broken_rule != null) return broken_rule;

            broken_rule = CommonAPI.CheckNullOrEmptyString(provider, nameof(VoucherTypeSeries.Name));
            if (broken_rule != null)
            {
                broken_rule.Field = nameof(VoucherTypeSeries.Name);
                // The returned message contains a placeholder that is filled with the field name.
                broken_rule.Message = string.Format(broken_rule.Message, broken_rule.Field);

                return broken_rule;
            }

            // Only series with Code > 0 are held to an unchanged name. New series, such as those
            // created with Code -1, may set any name.
            if (provider.Object.Code > 0 && CommonAPI.CheckIfChanged(provider, nameof(VoucherTypeSeries.Name)))
            {
                return new ResultItem
                {
                    Field = nameof(VoucherTypeSeries.Name),
                    Message = Resource1.VoucherTypes_SeriesNameCannotBeChanged
                };
            }

            broken_rule = CheckSeriesName(provider);
            if (broken_rule != null) return broken_rule;

            // Empty start numbers are skipped here. Edit has already replaced blank ones with
            // InitStartNumber.
            if (!string.IsNullOrEmpty(provider.Object.StartNumber))
            {
                broken_rule = CheckStartNumber(provider, nameof(VoucherTypeSeries.StartNumber));
                if (broken_rule != null) return broken_rule;
            }

            if (!string.IsNullOrEmpty(provider.Object.StartNumberCancel))
            {
                broken_rule = CheckStartNumber(provider, nameof(VoucherTypeSeries.StartNumberCancel));
                if (broken_rule != null) return broken_rule;
            }

            if (!string.IsNullOrEmpty(provider.Object.StartNumberCredit))
            {
                broken_rule = CheckStartNumber(provider, nameof(VoucherTypeSeries.StartNumberCredit));
                if (broken_rule != null) return broken_rule;
            }

            // Compares upper-cased names among the series of the same voucher type, skipping the
            // series with the same Code. So "a1" clashes with an existing "A1".
            bool duplicate = PersistentData.ObjectLists.GetVoucherType(vts.VoucherTypeCode).Series.Any(x => x.Code != vts.Code && x.Name.ToUpper() == vts.Name.ToUpper());

            if (duplicate)
            {
                broken_rule = new ResultItem(Resource1.VoucherTypes_SeriesNameExists)
                {
                    Field = nameof(VoucherTypeSeries.Name)
                };
                return broken_rule;
            }

            return null;
        }
    }
}
