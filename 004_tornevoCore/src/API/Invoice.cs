/*
 * Models invoices and their lines for validation and for building the Sign Box record. InvoiceData
 * takes its document type from the voucher's linked ggps ids and flattens the invoice header into
 * the eline field list, which BuildEline then joins into one delimited string. InvoiceItems edits
 * one invoice line: it fills blanks from the item master, derives a unit value from a gross total,
 * recomputes net, VAT and total, and then runs checks on amounts, extra amounts and myDATA rules.
 * The first failing check usually stops the run and leaves its error in the provider's Result.
 * DecimalSettings and InvoiceHeaderConfig are plain settings holders.
 */
using Amazon.Lambda.Core;
using tornevo.Core;
using tornevo.Core.ORM.Model;
using tornevo.Core.PersistentData;
using tornevo.Core.SignBox;
using tornevo.Core.API.Utils;
using myDATA = tornevo.Core.ORM.Model.myDATA;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace tornevo.Core.API
{
	public class InvoiceData : Invoice, ISignBoxInvoiceData
	{
		/// <summary>
		/// Delimiters used only by BuildEline: the joined fields are wrapped in eline_begin and
		/// eline_end, and eline_separator goes between them.
		/// </summary>
		private string eline_begin = "[<]";
		private string eline_end = "[>]";
		private string eline_separator = "/";

		/// <summary>
		/// Sets Code to -1 and does not call Init, so DocumentType stays unset for an instance
		/// built this way.
		/// </summary>
		public InvoiceData()
		{
			Code = -1;
		}

		public InvoiceData(Dict row) : base(row)
		{
			Init();
		}

		public InvoiceData(DataRow row) : base(row, null, true)
		{
			Init();
		}

		public InvoiceData(Invoice inv)
		{
			// Copies the fields of an existing invoice first, because Init reads VoucherType from
			// the copied data.
			Assign(inv, false, false);
			Init();
		}

		/// <summary>
		/// Returns false when no ggps id can be resolved. CheckGGPSIds has already shown an error
		/// by then, so this call has that side effect.
		/// </summary>
		internal static bool MakeChecks(Invoice obj)
		{
			if (CheckGGPSIds(obj.VoucherType) == 0)
				return false;
			return true;
		}

		public TransmissionTypes RequestType { get; set; }

		internal static int CheckGGPSIds(int VoucherType)
		{
			// Resolves the ggps id from a three-slot array: index 0 for a normal voucher, 1 for a
			// credit voucher and 2 for a cancellation. A detail whose array does not have exactly
			// three entries yields 0. Example: the voucher cancels X, and X credits Y with ids [a,
			// b, c]. The result is Y's c. If X credits nothing, X's own index 2 is used.
			VoucherDetail voucherDetailObj = ObjectLists.GetVoucherDetail(VoucherType);
			int ggps_id = 0;
			if (voucherDetailObj.GgpsVoucherIds.Length == 3)
			{
				// είναι ακυρωτικό παραστατικό
				if (voucherDetailObj.IsCancelVoucherOf != null)
				{
					if ((voucherDetailObj.IsCancelVoucherOf.IsCreditVoucherOf != null) && (voucherDetailObj.IsCancelVoucherOf.IsCreditVoucherOf.GgpsVoucherIds.Length == 3))
						ggps_id = voucherDetailObj.IsCancelVoucherOf.IsCreditVoucherOf.GgpsVoucherIds[2];
					// η ακύρωση αναφέρεται στο ακυρωτικό πιστωτικό παραστατικό
					else if (voucherDetailObj.IsCancelVoucherOf.GgpsVoucherIds.Length == 3)
						ggps_id = voucherDetailObj.IsCancelVoucherOf.GgpsVoucherIds[2];	//0=> λάθος συνδεδεμένο παραστατικό
				}
				else if (voucherDetailObj.IsCreditVoucherOf != null)
				{
					if (voucherDetailObj.IsCreditVoucherOf.GgpsVoucherIds.Length == 3)
						ggps_id = voucherDetailObj.IsCreditVoucherOf.GgpsVoucherIds[1];	//πιστωτικά
				}
				else
				{
					ggps_id = voucherDetailObj.GgpsVoucherIds[0]; // κανονικά
				}
			}

			// Any unresolved case ends here with 0, and the error is shown before returning.
			if (ggps_id == 0) Configuration.Out.ShowError(Resource1.Invoices_InvoiceGGPSNotProvided);
			return ggps_id;
		}

		private void Init()
		{
			// Stores the resolved id as text, so an unresolved voucher gives DocumentType the
			// value "0".
			DocumentType = CheckGGPSIds(VoucherType).ToString();
		}

		#region Properties specific for Sign Box / 7N ESB

		// file definition - see SignBoxManager.cs
		public List<string> eline { get; set; }
		public string InputFilename { get; set; }
		public string OwnerAFM { get; set; }
		public string AdditionalInformation{ get; set; }
		public string DocumentType { get; set; }
		public string SeiraTheorisis { get; set; }
		public string NextIntCode { get; set; }
		// /end file definition

		// vat serie totals, different for each invoice type
		public List<double> NetVat { get; set; }
		/// <summary>
		/// PrepareForSignBox reads NetVat indexes 0 to 4 and SumVat indexes 0 to 3, so these lists
		/// need at least five and four entries.
		/// </summary>
		public List<double> SumVat { get; set; }
		public double SumDocument { get; set; }

		#endregion

		#region Intermediate methods

		/// <summary>
		/// Joins eline with "/" and wraps it, so ["A","B"] becomes "[&lt;]A/B[&gt;]".
		/// PrepareForSignBox must fill eline first.
		/// </summary>
		public string BuildEline()
		{
			return string.Format("{1}{0}{2}", string.Join(eline_separator, eline), eline_begin, eline_end);
		}

		#endregion

		#region Virtual methods

		/// <summary>
		/// Rebuilds eline from scratch on each call. The order of the Add calls fixes the field
		/// positions in the string BuildEline produces, so reordering them changes the output. The
		/// returned Result has nothing added to it.
		/// </summary>
		public Result PrepareForSignBox()
		{
			Result res = new Result();

			InvoiceData item = this;

			eFilesHeader header = new eFilesHeader();
			item.eline = new List<string>();

			header.vatNumberIssue = item.OwnerAFM;
			item.eline.Add(item.OwnerAFM);
			header.vatNumberReceive = item.CustomerAFM;
			item.eline.Add(item.CustomerAFM);
			header.nCitizenCard = item.AdditionalInformation;
			item.eline.Add(item.AdditionalInformation);
			// The timestamp is formatted to the minute, with no seconds.
			header.issueDateTime = Configuration.Now.ToString("yyyyMMddHHmm");
			item.eline.Add(Configuration.Now.ToString("yyyyMMddHHmm"));
			header.sDocumentType = item.DocumentType;
			item.eline.Add(item.DocumentType);
			header.sSeiraTheorisis = item.SeiraTheorisis;
			item.eline.Add(item.SeiraTheorisis);
			header.nDocumentNumber = item.NextIntCode;
			item.eline.Add(item.NextIntCode);
			header.netVatA = item.NetVat[0];
			// Amounts always get two decimals under Configuration.english_culture, so the
			// separator does not follow the machine's locale. For example, 12.5 becomes "12.50".
			item.eline.Add(item.NetVat[0].ToString("0.00",Configuration.english_culture));
			header.netVatB = item.NetVat[1];
			item.eline.Add(item.NetVat[1].ToString("0.00", Configuration.english_culture));
			header.netVatC = item.NetVat[2];
			item.eline.Add(item.NetVat[2].ToString("0.00", Configuration.english_culture));
			header.netVatD = item.NetVat[3];
			item.eline.Add(item.NetVat[3].ToString("0.00", Configuration.english_culture));
			header.netVatE = item.NetVat[4];
			item.eline.Add(item.NetVat[4].ToString("0.00", Configuration.english_culture));
			header.sumVatA = item.SumVat[0];
			item.eline.Add(item.SumVat[0].ToString("0.00", Configuration.english_culture));
			header.sumVatB = item.SumVat[1];
			item.eline.Add(item.SumVat[1].ToString("0.00", Configuration.english_culture));
			header.sumVatC = item.SumVat[2];
			item.eline.Add(item.SumVat[2].ToString("0.00", Configuration.english_culture));
			header.sumVatD = item.SumVat[3];
			item.eline.Add(item.SumVat[3].ToString("0.00", Configuration.english_culture));
			header.sumDocument = item.SumDocument;
			item.eline.Add(item.SumDocument.ToString("0.00", Configuration.english_culture));
			header.nCurrencyID = item.Currency.AlphabeticCode;
			item.eline.Add(item.Currency.AlphabeticCode);

			return res;
		}

		#endregion
	}

    /// <summary>
    /// Holds default rounding places per amount kind: 5 for quantity, unit price and discount, 4
    /// for the VAT rate, and 2 for the money amounts.
    /// </summary>
    public class DecimalSettings
    {
        public int QuantityDecimalPlaces { get; set; } = 5;
        public int UnitPriceDecimalPlaces { get; set; } = 5;
        public int DiscountPercentDecimalPlaces { get; set; }  = 5;
        public int VATRateDecimalPlaces { get; set; }  = 4;
        public int NetAmountDecimalPlaces { get; set; } = 2;
        public int VATAmountDecimalPlaces { get; set; }  = 2;
        public int GrossAmountDecimalPlaces { get; set; }  = 2;
        public int TotalDecimalPlaces { get; set; } = 2;

		/// <summary>
		/// Builds a new instance on each read, so a caller that changes the returned settings does
		/// not affect later callers.
		/// </summary>
		public static DecimalSettings Default
		{
			get
			{
				// Create a new instance of DecimalSettings with default values
				return new DecimalSettings();
			}
		}
	}

	public class InvoiceItems : APIClass
	{
		/// <summary>
		/// Loads the line's foreign objects and stops with an ItemCode error when the referenced
		/// item is missing. Otherwise it fills a blank description, a zero unit value or a null CPV
		/// code from the item master before validating.
		/// </summary>
		internal static Result Edit(Provider<InvoiceItem> provider, Invoice inv)
		{
			provider.Result = new Result();
			InvoiceItem invitem = provider.Object;

			invitem.LoadForeignKeyObjects(true);
			if (invitem.ItemFK == null)
			{
				provider.Result.Items.Add(new ResultItem()
				{
					Message = Resource1.InvoiceItemsEdit_ItemDoesntExit,
					Tag = "ItemCode",
					Field = "item_code"
				});

				return provider.Result;
			}

			if (string.IsNullOrWhiteSpace(invitem.Description)) invitem.Description = invitem.ItemFK.Description;
			if (invitem.UnitValue == 0) invitem.UnitValue = invitem.ItemFK.Unitvalue;
			if (invitem.B2G_CpvCode == null) invitem.B2G_CpvCode = invitem.ItemFK.B2G_CpvCode;

			Result r = ValidateEdit(provider, inv);
			if (!r.Finished)
			{
				// On failure the returned Result's items are also merged into provider.Result, so
				// callers that read either one see the errors.
				provider.Result.MergeItems(r);
				return r;
			}
			return r;
		}

		/// <summary>
		/// Returns null when there is nothing to report. Only myDATA invoices are checked, and only
		/// when the rule makes the measurement unit required or the invoice counts as a delivery
		/// note. A null from IsDeliveryNote(true) is treated as a delivery note here, as isDelivery
		/// in ValidateEditMyData shows.
		/// </summary>
		public static ResultItem CheckEmptyUnitMeasurements(Provider<Invoice> provider)
		{
			Invoice inv = provider.Object;
			if (inv != null && inv.IsmyDATA())
			{
				var rule = ObjectLists_MyData.GetRule(inv.InvoiceTypeMyData.Value, myDATA.EntityEnum.MeasurementUnit);
				if (rule == myDATA.RuleEnum.Required
					|| inv.IsDeliveryNote(true) == null)
				{
					// An invoice with no lines fails first. Otherwise one line without a myDATA
					// unit is enough to fail.
					if (inv.Items?.Any() != true) return new ResultItem("Δεν βρέθηκαν γραμμές παραστατικού");
					else if (inv.Items.Where(x => x.UnitMeasMyData == null).Any()) return new ResultItem("Μία ή περισσότερες γραμμές παραστατικού δεν έχουν μονάδα μέτρησης");
				}
			}

			return null;
		}

		/// <summary>
		/// Runs the checks in a fixed order and returns at the first failure. The description is
		/// checked only for item-grid vouchers, then the VAT rate, then the amounts, then the extra
		/// amounts, and finally the myDATA rules.
		/// </summary>
		public static Result ValidateEdit(Provider<InvoiceItem> provider, Invoice inv)
		{
			InvoiceItem invitem = provider.Object;
			var res = provider.Result;
			VoucherType vtype = inv.GetVoucherType();
			if (vtype.MainGrid == VoucherGrids.Items)
			{
				if (!res.Check(CommonAPI.CheckStringNonEmpty(provider, nameof(InvoiceItem.Description)))) return res;
			}

			if (!res.Check(ValidateVATRate(provider.Object, inv))) return res;

			// Runs before the above-zero check so that a line entered only with a gross Total
			// first gets a derived UnitValue and is not rejected as zero.
			UpdateOtherAmounts(provider.Object);
			AllowEmptyValuesEnum allowempty = vtype.AllowEmptyItems;
			if (allowempty == AllowEmptyValuesEnum.NotPermitted && !invitem.AllowEmptyUnitValue)
				if (!res.Check(CommonAPI.CheckAboveZero(provider, nameof(InvoiceItem.UnitValue)))) return res;

			CalculateTotalAmount(provider.Object, null);

			// From here res is the result CheckExtraAmounts returns, which is provider.Result with
			// the extra-amount errors merged in.
			res = CheckExtraAmounts(provider, inv);
			if (!res.Finished)
				return res;

			if (inv.IsmyDATA())
				res = ValidateEditMyData(provider, inv);
			if (!res.Finished)
				return res;
			return res;
		}

		public static ResultItem ValidateVATRate(InvoiceItem invitem, Invoice inv)
        {
            // Classifies the line's VAT for the invoice's VAT country, tax type and voucher type,
            // and returns the classification's first error.
            var vatres = invitem.VatCategoryMyData(inv.VATCountry.Code, inv.GetTaxType(), inv.GetVoucherType());
            return vatres.GetFirstError;
        }

        public static bool CheckIfVatExemptionIsRequired(InvoiceItem invoiceitem, Invoice invoice)
        {
            var vatres = invoiceitem.VatCategoryMyData(invoice.VATCountryCode, (TaxTypeEnum)invoice.TaxType.Value, invoice.GetVoucherType());
            // VAT category 7 is the one case that makes a VAT exemption category mandatory.
            return vatres != null && vatres.Object == 7;
        }

        private static Result CheckExtraAmounts(Provider<InvoiceItem> provider, Invoice inv)
        {
            var res = provider.Result;
            var cin = CheckExtraAmounts(provider.Object, inv);
            
            res.Merge(cin);

            return res;
        }

		/// <summary>
		/// Reports only the first failing rule. A category with no fixed percentage needs an
		/// explicit positive amount, and a withheld amount may not exceed
		/// AmountForWitheldCalculation. Deductions must lie between 0 and Net.
		/// </summary>
		internal static Result CheckExtraAmounts(InvoiceItem invitem, Invoice inv)
		{
			var res = new Result();
			if (invitem.WithheldPercentCategoryMyData != null && !invitem.WithheldPercentCategoryMyData.ValueDecimal.HasValue && (!invitem.WithheldAmount.HasValue || invitem.WithheldAmount.Value <= 0 || invitem.WithheldAmount.Value > invitem.AmountForWitheldCalculation))
			{
				res.AddError(string.Format(Resource1.MyData_ExtraAmountPositiveAndLessThanNet), field: nameof(InvoiceItem.WithheldAmount));
				return res;
			}
			else if (invitem.DeductionsAmount.HasValue && (invitem.DeductionsAmount < 0 || invitem.DeductionsAmount > invitem.Net))
			{
				res.AddError(string.Format(Resource1.MyData_DeductionsAmountNotNegativeAndLessThanNet), field: nameof(InvoiceItem.DeductionsAmount));
				return res;
			}
			else if (invitem.WithheldAmountFinal.GetValueOrDefault() + invitem.DeductionsAmount.GetValueOrDefault() > invitem.Net)
			{
				if (invitem.WithheldAmountFinal.GetValueOrDefault() > 0)
					res.AddError(Resource1.MyData_NetAmountIsLessThanWithheldPlusDeductionsAmount, field: "WithheldCategory");
				if (invitem.DeductionsAmount.GetValueOrDefault() > 0)
					res.AddError(Resource1.MyData_NetAmountIsLessThanWithheldPlusDeductionsAmount, field: nameof(InvoiceItem.DeductionsAmount));
				return res;
			}
			else if (invitem.FeesPercentCategoryMyData != null && !invitem.FeesPercentCategoryMyData.ValueDecimal.HasValue && (!invitem.FeesAmount.HasValue || invitem.FeesAmount.Value <= 0))
			{
				res.AddError(string.Format(Resource1.MyData_FieldMissing, "mydata.InvoiceRowType.FeesAmount"), field: nameof(InvoiceItem.FeesAmount));
				return res;
			}
			else if (invitem.StampDutyPercentCategoryMyData != null && !invitem.StampDutyPercentCategoryMyData.ValueDecimal.HasValue && (!invitem.StampDutyAmount.HasValue || invitem.StampDutyAmount.Value <= 0))
			{
				res.AddError(string.Format(Resource1.MyData_FieldMissing, "mydata.InvoiceRowType.StampDutyAmount"), field: nameof(InvoiceItem.StampDutyAmount));
				return res;
			}
			else if (invitem.OtherTaxesPercentCategoryMyData != null && !invitem.OtherTaxesPercentCategoryMyData.ValueDecimal.HasValue && (!invitem.OtherTaxesAmount.HasValue || invitem.OtherTaxesAmount.Value <= 0))
			{
				res.AddError(string.Format(Resource1.MyData_FieldMissing, "mydata.InvoiceRowType.OtherTaxesAmount"), field: nameof(InvoiceItem.OtherTaxesAmount));
				return res;
			}

			return res;
		}

		public static Result<FPA> GetFPAByCategory(int countryForVAT, int category)
		{
			return GetFPAByCategoryOrRate(countryForVAT, category);
		}

		public static Result<FPA> GetFPAByCategoryAndRate(int countryForVAT, int category, decimal rate, TaxTypeEnum taxtype)
		{
			return GetFPAByCategoryOrRate(countryForVAT, category, rate, taxtype);
        }

        /// <summary>
        /// With a rate given, the row must match the category and, by tax type, either RateValue
        /// (Basic) or ReducedRateValue (Reduced). No other tax type matches, and there is no
        /// fallback. Without a rate, the category is matched and category 1 is the fallback.
        /// </summary>
        private static Result<FPA> GetFPAByCategoryOrRate(int countryForVAT, int category, decimal? rate = null, TaxTypeEnum? taxtype = null)
        {
            Result<FPA> r = new Result<FPA>();
            List<FPA> rows = Configuration2.data.GetFPAForCountry(countryForVAT);
            FPA row = null;
            if (rate != null)
            {
                row = rows.Where(x => x.RateCategory == category && ((taxtype == TaxTypeEnum.Basic && x.RateValue == rate) || (taxtype == TaxTypeEnum.Reduced && x.ReducedRateValue == rate))).FirstOrDefault(); // Find the row with the matched rate category and rate value
            }
            else // If no rate is provided, match with only the rate category
            {
                row = rows.Where(x => x.RateCategory == category).FirstOrDefault(); // Find the first row with the matched rate category
                if (row == null)
                {
                    row = rows.Where(x => x.RateCategory == 1).FirstOrDefault(); //VAT basic
                }
            }
            
            // An error is recorded, yet a category 0 row is still returned as Object when one
            // exists, so callers must check the result and not only the object.
            if (row == null)
            {
				Country c_ = Data.Countries.Where(x => x.Code == countryForVAT).FirstOrDefault();
				r.AddError(string.Format(Resource1.InvoiceItemEdit_VatMissingForCountry, c_.Name));
                row = rows.Where(x => x.RateCategory == 0).FirstOrDefault(); // If no row is found, use the row with rate category 0
            }
            r.Object = row;
            return r;
        }

        internal static Result ValidateEditMyData(Provider<InvoiceItem> provider, Invoice inv)
        {
            var res = provider.Result;
            var invitem = provider.Object;

            if (inv != null && inv.IsmyDATA())
            {
                // The net-value and measurement-unit checks apply only in the Validations phase
                // and only to documents of type Invoices. The extra-amount, exemption, B2G and
                // NOT_VAT_195 checks below apply in every phase.
                if (provider.Phase == ProviderPhase.Validations && inv.DocumentType == DocumentTypeEnum.Invoices)
                {
                    var rule_netval = ObjectLists_MyData.GetEntityRule(inv.InvoiceTypeMyData.Value, myDATA.EntityEnum.InvoiceRowNetValue);
                    if (rule_netval != null && rule_netval.Condition == myDATA.RuleEnum.Required)
                    {
                        if (invitem.Net == 0)
                        {
                            res.AddError(Resource1.InvoiceEdit_InvoiceRowNetValueZero);
                            return res;
                        }
                    }

                    bool isDelivery = inv.IsDeliveryNote(true) == null;
                    var rule_munit = ObjectLists_MyData.GetRule(inv.InvoiceTypeMyData.Value, myDATA.EntityEnum.MeasurementUnit);
                    if (rule_munit == myDATA.RuleEnum.Required || isDelivery)
                    {
                        if (invitem.UnitMeasMyData == null)
                        {
                            res.AddError("Μία ή περισσότερες γραμμές παραστατικού δεν έχουν μονάδα μέτρησης");
                            return res;
                        }
                        // A line can have a myDATA unit and still fail here when no unit
                        // measurement code was resolved for it.
                        if (invitem.UnitMeasurementCode == null)
                        {
                            res.AddError("Μία ή περισσότερες γραμμές παραστατικού δεν έχουν επιτρεπτή μονάδα μέτρησης για το συγκεκριμένο τύπο παραστατικού (κωδικός myDATA 1-7)");
                            return res;
                        }
                    }
                }

                var rule_extraamounts = ObjectLists_MyData.GetEntityRule(inv.InvoiceTypeMyData.Value, myDATA.EntityEnum.ExtraAmounts);
                var rule_othertaxes = ObjectLists_MyData.GetEntityRule(inv.InvoiceTypeMyData.Value, myDATA.EntityEnum.OtherTaxes);
                var rule_stampduty = ObjectLists_MyData.GetEntityRule(inv.InvoiceTypeMyData.Value, myDATA.EntityEnum.StampDuty);
                // When the invoice type forbids extra amounts, any fees, withheld amount or
                // nonzero deduction fails. Other taxes are allowed only if their own rule makes
                // them Required, and stamp duty only if its rule exists and is not Empty.
                if (rule_extraamounts != null && rule_extraamounts.Condition == myDATA.RuleEnum.Empty
                    && (invitem.HasFeesAmount() || (invitem.HasOtherAmount() && rule_othertaxes?.Condition != myDATA.RuleEnum.Required) || (invitem.HasStampDutyAmount() && (rule_stampduty == null || rule_stampduty.Condition == myDATA.RuleEnum.Empty)) || invitem.HasWithheldAmount()
                        || invitem.DeductionsAmount != null && invitem.DeductionsAmount != 0))
                {
                    res.Items.Add(rule_extraamounts.GetResultItem());
                    return res;
                }

                // Derives the exemption category before the check below reads it.
                invitem.CalculateVatExemptionCategory();
                if (provider.Phase >= 0 && CheckIfVatExemptionIsRequired(invitem, inv) && (invitem.VatExemptionCategoryCode == null || invitem.VatExemptionCategoryMyData == null))
                {
                    res.AddError(Resource1.InvoiceEdit_VatExemptionCategoryRequired, field: nameof(InvoiceItem.VatExemptionCategoryCode));
                    return res;
                }

                // The B2G and NOT_VAT_195 checks go through res.Check without returning, so both
                // can add errors to the same result.
                if (inv.IsValidForB2G().Finished)
                    res.Check(ValidateEditB2G(provider.Object, inv));

				var rule_NOT_VAT_195 = ObjectLists_MyData.GetEntityRule(inv.InvoiceTypeMyData.Value, myDATA.EntityEnum.NotVAT195);
				if (invitem.NOT_VAT_195 && rule_NOT_VAT_195 != null && rule_NOT_VAT_195.Condition == myDATA.RuleEnum.Empty)
					res.Check(rule_NOT_VAT_195.GetResultItem());

			}

            return res;
        }

        /// <summary>
        /// A description longer than 300 characters fails, and exactly 300 passes.
        /// </summary>
        private static Result ValidateEditB2G(InvoiceItem invitem, Invoice inv)
        {
            var res = new Result();
            var maxlen = 300;
            if (invitem.Description != null && invitem.Description.Length > maxlen)
            {
                res.AddError($"Line's description must be less than {maxlen} characters", null, nameof(InvoiceItem.Description), nameof(InvoiceItem.Description));
            }
            return res;
        }

		internal static void UpdateOtherAmounts(InvoiceItem obj)
		{
			//μετατροπή τιμής με ΦΠΑ σε τιμή χωρίς τον υπολογισμό του ποσοστού
			if (obj.Total > 0 && obj.UnitValue == 0)
			{
				var unit = decimal.Zero;
				// Tax is a fraction, as CalculateTotalAmount's Net * Tax shows. Example: Total
				// 124, Quantity 2, Discount 0, Tax 0.24 gives erg1 = 248 and a UnitValue of 12400
				// / 248 = 50.
				var erg1 = obj.Quantity * (100 - obj.Discount) * (1 + obj.Tax);
				// A quantity of 0 or a discount of 100 makes erg1 zero, and UnitValue then stays
				// 0.
				if (erg1 != 0)
				{
					unit = Math.Round(obj.Total * 100 / erg1, 3, MidpointRounding.AwayFromZero);
					obj.UnitValue = unit;
				}
			}
		}

		/// <summary>
		/// Extra amounts are computed first. A line that uses a tax category has all of its amounts
		/// zeroed and is not priced. Example: UnitValue 10, Quantity 3, Discount 10 give RealNet
		/// 27. With Tax 0.24, VatAmount is 6.48 before rounding, and a zero Total becomes 33.48.
		/// </summary>
		public static void CalculateTotalAmount(InvoiceItem invitem, string invi_appversion = null)
		{
			invitem.CalculateExtraAmounts(invi_appversion);

			if (invitem.UseTaxCategory)
			{
				invitem.RealNet = 0;
				invitem.Net = 0;
				invitem.VatAmount = 0;
				invitem.FeesVatAmount = 0;
				invitem.OtherTaxesVatAmount = 0;
				invitem.ExtraAmountTotalVat = 0;
				invitem.Total = 0;
				return;
			}

			invitem.RealNet = invitem.UnitValue * invitem.Quantity * (100 - invitem.Discount) / 100;
			invitem.Net = ((ORMObject)invitem).AmountRounding(invitem.RealNet, invi_appversion);
			invitem.VatAmount = ((ORMObject)invitem).AmountRounding(invitem.Net * invitem.Tax, invi_appversion);
			// NetCorrection is added to both the VAT and the Total, so the pair stays consistent
			// for the comparison below.
			if (invitem.NetCorrection != 0)
			{
				decimal vat = ((ORMObject)invitem).AmountRounding(invitem.VatAmount + invitem.NetCorrection, invi_appversion);
				invitem.VatAmount = vat;
				invitem.Total += invitem.NetCorrection;
			}

			if (invitem.Total != 0 && invitem.Total != MathUtils.AmountRounding(invitem.Total, invi_appversion))
				invitem.Total = MathUtils.AmountRounding(invitem.Total, invi_appversion);

			// A VAT-only line carries no net, so its total equals the VAT.
			if (invitem.VATAmountOnly)
			{
				invitem.RealNet = 0;
				invitem.Net = 0;
				invitem.Total = invitem.VatAmount;
			}

			decimal totalcalc = invitem.Net + invitem.VatAmount;
			// A preset Total wins over the computed sum when Tax is nonzero, and the VAT absorbs
			// the difference. In the example above, a Total of 33.50 makes VatAmount 6.50. With
			// zero Tax the mismatch is left as it is.
			if (invitem.Total != 0 && invitem.Total != totalcalc)
			{
				if (invitem.Tax != 0)
					invitem.VatAmount = invitem.Total - invitem.Net;
			}
			else
			{
				invitem.Total = invitem.Net + invitem.VatAmount;
			}
		}
    }

	/// <summary>
	/// Carries the IgnoreAA flag, which is set through the constructor or the public setter.
	/// </summary>
	public class InvoiceHeaderConfig
	{
		public bool IgnoreAA { get; set; }

		public InvoiceHeaderConfig(bool ignoreAA)
		{
			IgnoreAA = ignoreAA;
		}
	}
}
