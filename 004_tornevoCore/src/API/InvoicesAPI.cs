/*
 * Validation checks for invoices, each returning a ResultItem that describes one failure, or null
 * when the invoice passes. The generic checks read the invoice from a Provider<T>'s Object, while
 * the public non-generic ones take an invoice, a voucher detail or record codes directly. Some
 * checks also change state: CheckCancelBeforeInitialDate reloads relatives,
 * CheckForLaterFinalInvoiceDate may move the invoice date to now, and SetRequiredTaxType writes
 * TaxType. The VAT-category helpers form a chain: GetAllowedVatCategories builds the list from
 * myDATA rules, GetRequiredVatCategory and CheckAllowedVatCategory build on that list, and
 * CheckTaxTypeRule and CheckTaxTypeCountry consume CheckAllowedVatCategory.
 */
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.PersistentData;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using myDATA = tornevo.Core.ORM.Model.myDATA;
namespace tornevo.Core.API {
    public partial class Invoices : APIClass {

        /// <summary>
        /// Fails only for non-manual cancel invoices when either their own date or their initial
        /// invoice's date is not today's date from Configuration.Now. Only the date parts are
        /// compared. Example: a cancel dated today against an initial invoice dated yesterday is
        /// rejected.
        /// </summary>
        public static ResultItem CheckCancelSameDate<T>(Provider<T> provider) where T : Invoice, new() {
            
            if (provider.Object.IsCancel && !provider.Object.Manual &&
                (tornevo.Core.Configuration.Now.Date != provider.Object.Date.Date
                || tornevo.Core.Configuration.Now.Date != provider.Object.InitialOfThis.Date.Date)) return new ResultItem() {
                    Message = Resource1.InvoiceEdit_CancelVoucherSameDate,
                    Field = "invi_date"
                };

            return null;
        }

        /// <summary>
        /// Rejects a non-manual cancel invoice dated on an earlier day than the invoice it cancels.
        /// The date parts are compared, so a same-day cancel passes.
        /// </summary>
        public static ResultItem CheckCancelBeforeInitialDate<T>(Provider<T> provider) where T : Invoice, new() {
            // Relatives are reset and loaded again so that InitialOfThis, read below, comes from a
            // fresh GetRelatives call.
            provider.Object.ResetRelatives();
            provider.Object.GetRelatives();

            if (provider.Object.IsCancel && !provider.Object.Manual &&
                (provider.Object.Date.Date < provider.Object.InitialOfThis.Date.Date)) return new ResultItem() {
                    Message = Resource1.InvoiceEdit_CancelVoucherBeforeInitialDate,
                    Field = "invi_date"
                };

            return null;
        }

        /// <summary>
        /// Looks for a visible final-step invoice of the same voucher type and series dated on a
        /// later day. If one exists, the user is warned unless ForceConfirmations is set, and
        /// answering No returns an error. Otherwise, outside API use, the invoice is re-dated to
        /// now and DataChanged is reported.
        /// </summary>
        private static ResultItem CheckForLaterFinalInvoiceDate<T>(Provider<T> provider, bool forApi) where T : Invoice, new() {
            // Holds the vtyp_code of this voucher type's cancel voucher, or 0 when there is none.
            // It feeds @invi_type_cancel, which excludes cancel invoices and invoices linked to a
            // cancel invoice.
            int irel_type_org = 0;
            if (provider.Object.VDetail is not null && provider.Object.VDetail.HasCancelVoucher is not null)
                irel_type_org = (int)(provider.Object.VDetail.HasCancelVoucher.DBData["vtyp_code"]);

            // True when this voucher type is itself a cancel voucher. The query's "@iscancel <> 1"
            // condition then yields no rows, so cancel invoices never trigger the warning.
            bool iscancel = false;
            if (provider.Object.VDetail is not null && provider.Object.VDetail.IsCancelVoucherOf is not null)
                iscancel = true;

            // LimitRecordsSQLText(1) wraps the select so it returns at most one row. A @vtse_code
            // of 0 matches only invoices without a series. Comparing against the last second of
            // the invoice's date ignores other invoices on the same day, so only later days count.
            var d = Configuration.conn.QueryScriptList(@"
SELECT      " + Configuration.conn.LimitRecordsSQLText(1).Item1 + @"
            I.*
FROM        [Invoices] as I
LEFT JOIN   [RelativeInvoices] as RIrel
ON          RIrel.invi_code2 = I.invi_code
AND         RIrel.invr_type <= 2 
AND         RIrel.invr_visible = 1
LEFT JOIN   [Invoices] as Irel
ON          Irel.invi_code = RIrel.invi_code
AND         Irel.flst_code = @flst_code
WHERE       (Irel.invi_code IS NULL OR Irel.invi_type <> @invi_type_cancel)
AND         I.invi_type = @invi_type
AND         (@vtse_code = 0 and I.vtse_code is null
            OR @vtse_code <> 0 and I.vtse_code = @vtse_code)
AND         @iscancel <> 1
AND         I.invi_type <> @invi_type_cancel
AND         I.invi_date > @invi_date
AND         I.flst_code = @flst_code 
AND         I.invi_visible = 1
" + Configuration.conn.LimitRecordsSQLText(1).Item2
            , new[] { Configuration.conn.Db.DbParameter("@invi_type", provider.Object.VoucherType),
                      Configuration.conn.Db.DbParameter("@vtse_code", provider.Object.VoucherTypeSeriesCode ?? 0),
                      Configuration.conn.Db.DbParameter("@invi_type_cancel", irel_type_org),
                      Configuration.conn.Db.DbParameter("@iscancel", iscancel),
                      Configuration.conn.Db.DbParameter("@flst_code", Configuration2.data.FinalStep),
                      Configuration.conn.Db.DbParameter("@invi_date", Utils.Time.LastSecOfDate(provider.Object.Date))
        });
           

            // Only the first matching invoice, d[0], is shown in the warning preview.
            if (d != null && d.Count() > 0) {
                if (!provider.ForceConfirmations && 
                        tornevo.Core.Configuration.Out.ShowWarning(
                            Utils.TextUtils.ToTextLines(new[] {
                                Resource1.InvoiceEdit_ThereIsALaterInvoiceDate + ":",
                                VoucherDetail.GetInvoicePreview(d[0]),
                                "",
                                Resource1.InvoiceEdit_ConfirmUseCurrentDate }))
                            == OutResult.No) return new ResultItem() {
                                Message = Resource1.InvoiceEdit_ThereIsALaterInvoiceDate,
                                Field = "invi_date"
                            };

                // With forApi the date is left untouched, and null is returned once the warning is
                // accepted or forced.
                if (!forApi) {
                    provider.Object.Date = Configuration.Now;
                    provider.Object.SignDate = Configuration.Now.Date;
                    return new ResultItem() { 
                        Kind = ResultItemKindEnum.DataChanged,
                        Field = "invi_date"
                    };
                }
            }

            return null;
        }

        /// <summary>
        /// Applies to non-manual sales voucher types that show a customer and do not allow private
        /// individuals (AllowIndividualPrivate cast to 0). Such an invoice fails when the
        /// customer's GSIS status is Deactivated or Former. A missing customer makes both
        /// comparisons false, so the check passes.
        /// </summary>
        private static ResultItem CheckAFMStatus<T>(Provider<T> provider) where T : Invoice, new() {
            var o = provider.Object;
            VoucherType vt = o.GetVoucherType();

            if (vt.IsSales && (int)vt.AllowIndividualPrivate == 0 && !o.Manual && vt.ShowCustomer && (o.CustomerFK?.StatusByGsis == CustomerStatusEnum.Deactivated
                || o.CustomerFK?.StatusByGsis == CustomerStatusEnum.Former)
                ) return new ResultItem() {
                    Message = string.Format(Resource1.InvoiceEdit_AFMIsDeactivatedOrFormer, o.VDetail.GetNameGen()),
                    Field = "cust_code"
                };

            return null;
        }

        /// <summary>
        /// A billing address is required for non-retail customers whose type is not
        /// Individual_Private. A null CustomerType compares as the enum's default value through
        /// GetValueOrDefault.
        /// </summary>
        private static ResultItem CheckBillingAddress<T>(Provider<T> provider) where T : Invoice, new() {
            var o = provider.Object;

            if (RequiresCustomer(o) && !o.IsRetailCustomer &&
                o.CustomerFK.CustomerType.GetValueOrDefault() != CustomerTypeEnum.Individual_Private &&
                string.IsNullOrWhiteSpace(o.Billto)) return new ResultItem {
                    Message = Resource1.Common_FieldCannotBeEmpty,
                    Field = "invi_billto",
                    Tag = "BillTo"
                };

            return null;
        }

        /// <summary>
        /// For item-grid vouchers (MainGrid cast to 0) with a dispatch country, the country's rule
        /// for the first initial's voucher type is looked up. The check fails only when that rule
        /// exists and its Allow is RuleEnum.Empty.
        /// </summary>
        private static ResultItem CheckCounterPartCountryExtra<T>(Provider<T> provider) where T : Invoice, new() {
            var o = provider.Object;

            if (RequiresCustomer(o) && ((int)o.MainGrid) == 0 && o.DispatchCountry is not null) {
                CountryVoucherTypeDetails cvt = o.DispatchCountry.GetCountryVoucherTypeDetails(o.GetVoucherTypeOfFirstInitial());
                if (cvt is not null && cvt.Allow == RuleEnum.Empty)
                    return new ResultItem(String.Format(Resource1.InvoiceEdit_DispatchCountryVoucherTypeNotAllowed, o.DispatchCountry.Name, o.GetVoucherType().Name));
            }

            return null;
        }

        /// <summary>
        /// True only when the voucher detail shows a customer and one is assigned. Callers rely on
        /// this before dereferencing CustomerFK.
        /// </summary>
        private static bool RequiresCustomer(Invoice inv) => inv.VDetail.ShowCustomer && inv.CustomerFK != null ;

        /// <summary>
        /// Sales item-grid invoices need a dispatch country when the customer's country code is
        /// above CountryBase.Greece. A null country code makes the lifted comparison false, so the
        /// check passes.
        /// </summary>
        private static ResultItem CheckDispatchCountry<T>(Provider<T> provider) where T : Invoice, new() {
            var o = provider.Object;

            if (RequiresCustomer(o) && ((int)o.MainGrid) == 0 && o.IsSales && o.CustomerFK?.CountryCode > CountryBase.Greece && o.DispatchCountry is null) 
                return new ResultItem(
                    Resource1.Invoices_DispatchCountryRequired,
                    MessageVisibility.User,
                    "DispatchCountryCode"
                );

            return null;
        }

        private static ResultItem CheckShipTo<T>(Provider<T> provider) where T : Invoice, new() {
            var o = provider.Object;

            // The dispatch-country check only runs here at the Validations phase or later.
            if (provider.Phase >= ProviderPhase.Validations) {
                // Warning : CheckShipTo(.) gets called also on preValidate
                //  although CheckDispatchChountry(.) failures stop the save at PreValidate
                ResultItem d = CheckDispatchCountry(provider);
                if (d is not null) return d;
            }



            // Ship-to is required for sales item-grid invoices with a dispatch country. It is not
            // required when that country is both in the EU and Greek, or when the voucher type is
            // common TPY. Example: a non-EU dispatch country with a blank Shipto fails.
            if ((int)o.MainGrid == 0 && RequiresCustomer(o) && o.IsSales && o.DispatchCountry is not null &&
                !(
                    (o.DispatchCountry.InEuropeanUnion && o.DispatchCountry.IsGreek) ||
                    o.GetVoucherType()?.IsCommon(VoucherTypeCommon.TPY) == true
                )
            )
                if (string.IsNullOrWhiteSpace(o.Shipto))
                    return new ResultItem {
                        Message = Resource1.Invoices_ShipToRequired,
                        Field = "invi_shipto",
                        Tag = "invi_shipto"
                    };

            return null;
        }

        /// <summary>
        /// When the voucher detail defines a non-blank default shipping purpose, the invoice must
        /// carry one. The error targets the MovePurpose property.
        /// </summary>
        private static ResultItem CheckShippingPurpose<T>(Provider<T> provider) where T : Invoice, new() {
            if (!string.IsNullOrWhiteSpace(provider.Object.VDetail.DefaultShippingPurpose) && !provider.Object.ShippingPurpose.HasValue) 
                return ResultItem.GetForProperty<Invoice>(Resource1.Common_MissingRequiredArgumentWithPlaceholder, p => p.MovePurpose);

            return null;
        }

        /// <summary>
        /// Blocks deleting a shipping-purpose list value while any visible invoice other than
        /// invi_code uses it. Both codes are integers formatted into the filter text.
        /// </summary>
        public static ResultItem CheckShippingPurposeDeletion(int lval_code, int invi_code) {
            bool b = Configuration.conn.SelectLocalRecord("Invoices", "invi_visible = 1 and invi_shippingpurpose = "
                + lval_code.ToString() + " and invi_code <> " + invi_code.ToString(), null).Any();
           

            if (b) return new ResultItem {
                Message = Resource1.Common_This_record_cannot_be_deleted_because_is_already_in_use
            };

            return null;
        }

        /// <summary>
        /// Runs only when AllowEmptyValues is 0. For the item grid (MainGrid 0), any visible item
        /// with a zero UnitValue fails; for the PaymentMethods grid, any visible payment with a
        /// zero Amount fails. Hidden lines are ignored.
        /// </summary>
        private static ResultItem CheckAllowedEmptyValues<T>(Provider<T> provider) where T : Invoice, new() {
            if ((int)provider.Object.MainGrid == 0 && (int)provider.Object.VDetail.AllowEmptyValues == 0
                && provider.Object.Items.Any(x => x.Visible && x.UnitValue == 0m)) return new ResultItem {
                    Kind = ResultItemKindEnum.Error,
                    Message = Resource1.InvoiceEdit_ItemsWithEmptyUnitValues
                };
            else
                if (provider.Object.MainGrid == VoucherGrids.PaymentMethods
                && (int)provider.Object.VDetail.AllowEmptyValues == 0 && provider.Object.Payments.Any(x => x.Visible && x.Amount == 0m)) return new ResultItem {
                    Kind = ResultItemKindEnum.Error,
                    Message = Resource1.InvoiceEdit_PaymentItemsWithEmptyValues
                };

            return null;
        }

        


        /// <summary>
        /// Applies to myDATA item-grid invoices whose dispatch country is not the owner's country
        /// and whose first initial has a myDATA type. Only the "not allowed" half of
        /// CheckAllowedVatCategory is used, and TaxType is expected to have a value.
        /// </summary>
        private static ResultItem CheckTaxTypeCountry<T>(Provider<T> provider) where T : Invoice, new() {
            var o = provider.Object;

            if ((int)o.MainGrid == 0 && o.DispatchCountry is not null &&
                !o.DispatchCountry.SameOwnerCountry && o.IsmyDATA() && o.InvoiceTypeMyData is not null
                && o.GetInvTypeMyDataOfFirstInitial() is not null) {
                var x = CheckAllowedVatCategory(o.GetInvTypeMyDataOfFirstInitial().Value, (TaxTypeEnum)o.TaxType!);
                if (x.Item1 is not null)
                    return new ResultItem {
                        Message = Resource1.InvoiceEdit_NonGreekCustomerTaxTypeNone,
                        Field = "invi_taxtype",
                        Tag = "invi_taxtype"
                    };
            }

            return null;
        }

        /// <summary>
        /// Non-retail invoices with a required customer fail when that customer's AFM is blank.
        /// </summary>
        private static ResultItem CheckEmptyAFMCustomer<T>(Provider<T> provider) where T : Invoice, new() {
            var o = provider.Object;

            if (!o.IsRetailCustomer && RequiresCustomer(o) && string.IsNullOrWhiteSpace(o.CustomerFK.AFM)) 
                return new ResultItem { Message = Resource1.InvoiceEdit_EmptyAFM };

            return null;
        }

        /// <summary>
        /// A delivery time is not used on non-sales voucher types or on payment-grid vouchers, so
        /// setting one there fails.
        /// </summary>
        private static ResultItem CheckTimes<T>(Provider<T> provider) where T : Invoice, new() {
            if ((!provider.Object.VDetail.IsSales || provider.Object.VDetail.MainGrid == VoucherGrids.PaymentMethods) && 
                provider.Object.DeliveryTime != null) return new ResultItem {
                    Message = Resource1.InvoiceEdit_DeliveryTimeNotUsed,
                    Tag = "DeliveryTime"
                };

            return null;
        }

        /// <summary>
        /// All GGPS items must share a single GGPS_Id. Two or more distinct ids fail, and an
        /// invoice with no GGPS items passes.
        /// </summary>
        private static ResultItem CheckGGPS<T>(Provider<T> provider) where T : Invoice, new() {
            List<InvoiceItem> aInvSelItems = provider.Object.GetGGPSItems();
            if (aInvSelItems.Count > 0) {
                var gids = aInvSelItems.Select(x => x.ItemFK.GGPS_Id).Distinct().ToList();
                if (gids.Count > 1) {
                    return new ResultItem {
                        Message = Resource1.InvoiceEdit_GGPS_MultipleItemTypesNotAllowed
                    };
                }
            }
            return null;
        }

        /// <summary>
        /// Copying is allowed only for primary invoices that are manual or final, whose voucher
        /// detail is enabled, and whose myDATA type does not require correlated invoices.
        /// </summary>
        public static ResultItem CheckAllowCopy_General(Invoice inv) {
            bool allowCopy = true;

            if ((!inv.Manual && !inv.IsFinal) || !inv.IsPrimary)
                allowCopy = false;
            else if (!inv.VDetail.Enabled)
                allowCopy = false;
            else if (
                inv.InvoiceTypeMyData.HasValue && PersistentData.ObjectLists_MyData.GetRule(inv.InvoiceTypeMyData.Value,
                    myDATA.EntityEnum.CorrelatedInvoices)
                        == myDATA.RuleEnum.Required
            )
                allowCopy = false;

            if (!allowCopy)
                return new ResultItem {
                    Message = Resource1.InvoiceEdit_CopyNotAllowed
                };

            return null;
        }

        /// <summary>
        /// Since &amp;&amp; binds tighter than ||, two cases are allowed. The first is an item-grid
        /// voucher that shows a customer and VAT analysis and has a listed myDATA type. The second
        /// is a credit or cancel voucher whose initial voucher has a listed type.
        /// </summary>
        public static ResultItem OtherCountryVAT_InvoiceType(VoucherDetail vt) {
            var allow = (int)vt.MainGrid == 0
                        && vt.ShowCustomer && vt.MakeShowFPAAnalysis
                        && vt.MyDataInvoiceType != null && ForeignCountryVat_InvoiceTypes.Contains(vt.MyDataInvoiceType.Value)
                        || (vt.IsCreditVoucherOf != null || vt.IsCancelVoucherOf != null) && vt.InitVoucher != null && vt.InitVoucher.MyDataInvoiceType != null && ForeignCountryVat_InvoiceTypes.Contains(vt.InitVoucher.MyDataInvoiceType.Value);
            if ( !allow )
                return new ResultItem("Invoice type supports owner's country FPA only");

            return null;
        }

        /// <summary>
        /// The owner must have an ISO 3166 country code, and the counterpart's code is needed when
        /// the myDATA CounterPart rule is Required. InvoiceTypeMyData is expected to have a value.
        /// Message2 carries the related myDATA field path.
        /// </summary>
        private static ResultItem CheckCountryCode<T>(Provider<T> provider) where T : Invoice, new() {

            if(!provider.Object.Owner.GetCountryISO3166_2.HasValue) {
                return new ResultItem {
                    Message = Resource1.InvoiceEdit_OwnerCountryISO3166NA,
                    Message2 = "mydata.AadeBookInvoiceType.issuer.country"
                };
            }

            myDATA.RuleEnum c = PersistentData.ObjectLists_MyData.GetRule(provider.Object.InvoiceTypeMyData.Value, myDATA.EntityEnum.CounterPart);

            if(c == myDATA.RuleEnum.Required && provider.Object.CountryISO3166_2 == null) {
                return new ResultItem {
                    Message = Resource1.InvoiceEdit_CustomerCountryISO3166NA,
                    Message2 = "mydata.AadeBookInvoiceType.counterpart.country"
                };
            }
            return null;
        }

        /// <summary>
        /// Skipped for non-myDATA invoices or when there is no first-initial voucher type.
        /// Otherwise it fails when a deviation type is set that this voucher type does not allow
        /// for the invoice's date. The message names the deviation, the voucher type and the year.
        /// </summary>
        private static ResultItem CheckDeviationType<T>(Provider<T> provider) where T : Invoice, new() {
            var o = provider.Object;

            if (!o.IsmyDATA()) return null;

            var vt = o.GetVoucherTypeOfFirstInitial();
            if (vt == null) return null;

            if (o.DeviationType != TransmittedByRecipient.None && !vt.AllowedToBeTransmittedOnBehalfOfTheOtherPart(o.DeviationType, o.Date)) {
                var desc = Utils.TranslateUtils.TranslateEnum(MyDataListTypesEnum.DocumentDeviationType.ToString(), o.DeviationType);
                var vn = o.GetVoucherTypeOfFirstInitial()?.NameWithoutBrackets ?? "";
                var msg = string.Format(Resource1.InvoiceEdit_DeviationTypeVoucherYear_NotAllowed, desc, vn, o.Date.Year);

                return new ResultItem(msg);
            }

            return null;
        }

        /// <summary>
        /// Uses the first initial's myDATA type when present, falling back to the invoice's own
        /// type. Only the "not allowed" error is returned, and only when SupportsmyDATA_1 is set.
        /// </summary>
        private static ResultItem CheckTaxTypeRule<T>(Provider<T> provider) where T : Invoice, new() {
            var o = provider.Object;
            if (!o.IsmyDATA()) return null;

            InvoiceType? involdinvType = o.GetInvTypeMyDataOfFirstInitial();
            InvoiceType invType = involdinvType ?? o.InvoiceTypeMyData!.Value;

            (ResultItem resNone, ResultItem resRequired) = CheckAllowedVatCategory(invType, (TaxTypeEnum)o.TaxType!);

            if (o.SupportsmyDATA_1 && resNone is not null) {
                resNone.Field = "invi_taxtype";
                resNone.Tag = "invi_taxtype";
                return resNone;
            }

            return null;
        }
        /// <summary>
        /// A null invoice fails the same way as a non-myDATA one.
        /// </summary>
        public static ResultItem CheckInvoiceTypeAllowed(Invoice inv) {
            if (inv is null || !inv.IsmyDATA()) {
                return new ResultItem() {
                    Message = Resource1.myDATA_InvoiceTypeNotSupported
                };
            }
            
            return null;
        }

        /// <summary>
        /// Item1 is set when taxType is not allowed for the invoice type. Item2 is set only when,
        /// in addition, exactly one category is allowed, and it names that category. Example:
        /// NoVatCategory Required gives [Without], so Basic produces both messages, the second
        /// naming Without.
        /// </summary>
        public static (ResultItem?,ResultItem?) CheckAllowedVatCategory(InvoiceType invoicetype, TaxTypeEnum taxType) {
            ResultItem? ri = null;
            ResultItem? ri2 = null;

            var allowed = GetAllowedVatCategories(invoicetype);

            if (!allowed.Contains(taxType)) {
                ri = new ResultItem {
                    Message = string.Format(Resource1.MyData_SpecificVatCategoryNotAllowed, Translations.S("TaxTypeEnum_" + taxType.ToString()))
                };
                if (allowed.Count() == 1) {
                    var req = allowed.First();

                    ri2 = new ResultItem {
                        Message = string.Format(Resource1.MyData_SpecificVatCategoryRequired, Translations.S("TaxTypeEnum_" + req.ToString()))
                    };
                }
            }
            return (ri, ri2);
        }

        /// <summary>
        /// This is a no-op when the invoice has no myDATA type or more than one category is
        /// allowed.
        /// </summary>
        public static void SetRequiredTaxType(Invoice invoice) {
            if (!invoice.InvoiceTypeMyData.HasValue) return;

            var allowed = GetRequiredVatCategory(invoice.InvoiceTypeMyData.Value);
            if (allowed.HasValue) {
                invoice.TaxType = (int)allowed;
            }
        }

        /// <summary>
        /// A single allowed category occurs only when the NoVatCategory or ZeroVatCategory rule is
        /// Required, because the other branch always yields at least two.
        /// </summary>
        public static TaxTypeEnum? GetRequiredVatCategory(myDATA.InvoiceType inv) {
            var allowed = GetAllowedVatCategories(inv);
            if (allowed.Count() == 1) return allowed.First();
            return null;
        }

        /// <summary>
        /// A Required NoVatCategory rule takes precedence over a Required ZeroVatCategory rule.
        /// Otherwise Basic and Reduced are always allowed, plus Without and None unless their rule
        /// is Empty. Example: NoVatCategory neither Required nor Empty and ZeroVatCategory Empty
        /// gives [Basic, Reduced, Without].
        /// </summary>
        public static TaxTypeEnum[] GetAllowedVatCategories(myDATA.InvoiceType inv) {

            List<TaxTypeEnum> ret = new();

            var c1 = PersistentData.ObjectLists_MyData.GetRule(inv, myDATA.EntityEnum.NoVatCategory);
            var c2 = PersistentData.ObjectLists_MyData.GetRule(inv, myDATA.EntityEnum.ZeroVatCategory);

            if (c1 == myDATA.RuleEnum.Required)
                ret.Add(TaxTypeEnum.Without);
            else
            if (c2 == myDATA.RuleEnum.Required)
                ret.Add(TaxTypeEnum.None);
            else {
                ret.Add(TaxTypeEnum.Basic);
                ret.Add(TaxTypeEnum.Reduced);
                if (c1 != myDATA.RuleEnum.Empty)
                    ret.Add(TaxTypeEnum.Without);
                if (c2 != myDATA.RuleEnum.Empty)
                    ret.Add(TaxTypeEnum.None);
            }

            return ret.ToArray();
        }
    }
}
