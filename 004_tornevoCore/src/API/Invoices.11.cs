/*
 * Turns one invoice line into myDATA `InvoiceRowType` rows for XML submission. `CreateInvoiceRow`
 * filters out record types that do not apply to the line, then fills quantity, unit, net value,
 * VAT, fees, taxes and deductions from the ORM item under the per-invoice-type rules of
 * `ObjectLists_MyData`. It attaches income or expense classifications for three providers and,
 * when VAT belongs to a foreign country, calls itself to add a separate foreign-VAT row after the
 * main one. `SetNotVat195` and the two income-classification builders are helpers it calls along
 * that path.
 */
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using tornevo.Core.PersistentData;
using System;
using System.Collections.Generic;
using System.Linq;
using tornevo.Core.ORM.Model.myDATA;
using DevExpress.LookAndFeel;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using tornevo.Core.ORM.Model.AADE;
using System.Xml.Serialization;
using tornevo.Core.ProviderService;
using InvoiceItem = tornevo.Core.ORM.Model.InvoiceItem;
using Invoice = tornevo.Core.ORM.Model.Invoice;
using InvoicePayment = tornevo.Core.ORM.Model.InvoicePayment;

namespace tornevo.Core.API
{
	public partial class Invoices : APIClass
	{
		/// <summary>
		/// Returns null, not a failed Result, when the requested record type does not apply to this
		/// item, so callers must test for null before reading Finished or Object. `rectype` must be
		/// non-null, because its Value is read unconditionally below.
		/// </summary>
		private static Result<InvoiceRowType[]> CreateInvoiceRow(RecordTypeEnum? rectype, InvoiceItem ormitem, InvoicePayment ormpay, Invoice orminv, InvoiceRowConfig config, MyDATAProviders useMydataProvider)
		{
			// Still null when passed to `GetVoucherType`; it is reassigned later only as scratch
			// for the measurement unit.
			int? vtyp = null;

			var voucher = orminv.GetVoucherType(vtyp);
			var common = voucher.Code.ToEnum<VoucherTypeCommon>();

			// On vouchers that allow negative lines, a negative-values row is built only when the
			// item's own record type matches the requested one, in either direction.
			if (voucher.AllowsNegativeValuesInLines == true &&
				(ormitem.RecordType == RecordTypeEnum.NegativeValues || rectype == RecordTypeEnum.NegativeValues) &&
				ormitem.RecordType != rectype) return null;

			// Third-party sales clearance and commission vouchers never get a Normal row.
			if (new[] { VoucherTypeCommon.ClearanceOfThirdPartySales, VoucherTypeCommon.CommissionOfThirdPartSales }.Contains(common) &&
				rectype == RecordTypeEnum.Normal) return null;

			// A separate fees-VAT or other-taxes-VAT row exists only when the item's amount
			// carries VAT and `UseRecordForOtherAmountVat` is on; otherwise that VAT is folded
			// into the main row further down.
			var use = UseRecordForOtherAmountVat;
			if ((rectype == RecordTypeEnum.FeesVat && (ormitem.FeesAmountHasVat == false || use == false)) ||
			    (rectype == RecordTypeEnum.OtherTaxesVat && (ormitem.OtherTaxesAmountHasVat == false || use == false))) return null;

			var res = new Result<InvoiceRowType[]>();

			var ors = new InvoiceRowType();
			{
				ors.recType = (int) rectype.Value;
				// With XmlSerializer the recType element is written only when this flag is true,
				// so Normal, foreign-VAT and detail-type rows carry recType in memory but omit it
				// from the XML.
				ors.recTypeSpecified = rectype != null && (rectype == RecordTypeEnum.FeesVat || rectype == RecordTypeEnum.OtherTaxesVat || rectype == RecordTypeEnum.NegativeValues);
			}

			// When the invoice type's rule leaves quantity empty, it is zeroed and omitted.
			if (ObjectLists_MyData.GetRule(orminv.InvoiceTypeMyData.Value, EntityEnum.Quantity) == RuleEnum.Empty)
			{
				ors.quantity = 0;
				ors.quantitySpecified = false;
			}
			else
			{
				var quant = ormitem.Quantity;
				// Only provider-service items can exclude themselves from the total quantity;
				// plain ORM items keep their quantity and specified flag untouched.
				var pitem = ormitem as tornevo.Core.ProviderService.InvoiceItem;
				if (pitem != null)
				{
					ors.quantity = quant;
					if (pitem.IncludeInTotalQuantity() == false)
					{
						ors.quantity = 0;
						ors.measurementUnitSpecified = false;
					}
					else
					{
						vtyp = pitem.MeasurementUnit;
						if (vtyp != null)
						{
							ors.measurementUnit = pitem.MeasurementUnit.Value;
							ors.measurementUnitSpecified = true;
						}
					}

					// A zero quantity, whether original or forced above, is omitted rather than
					// sent as 0.
					if (ors.quantity == 0) ors.quantitySpecified = false;
				}
				else
				{
					ors.quantity = ormitem.Quantity;
				}
			}

			var invtype = orminv.GetInvTypeMyDataOfFirstInitial();
			// `isGen` is true when `IsDeliveryNote(true)` returns null; that case adds description
			// and other-unit fields and forces the unit block even where the rule leaves the unit
			// empty.
			bool isGen = orminv.IsDeliveryNote(true) == null;
			bool isDA = orminv.GetVoucherType().IsCommon(VoucherTypeCommon.DA);

			if ((ObjectLists_MyData.GetRule(orminv.InvoiceTypeMyData.Value, EntityEnum.MeasurementUnit) != RuleEnum.Empty || isGen) &&
				ormitem.UnitMeasMyData != null && !string.IsNullOrWhiteSpace(ormitem.UnitMeasMyData.MyDataCode))
			{
				if (isGen)
				{
					if (ormitem.Description.IsNullOrEmpty() == false)
					{
						ors.itemDescr = ormitem.Description.Take(300).ToText();
					}

					// For a user-defined unit, values stored on the item win and the unit's own
					// quantity and caption fill the gaps through `??`.
					if (ormitem.UnitMeasMyData is UserLOVValues_UnitMeasurement uum && ormitem.UnitMeasMyData.MyDataCode == LOVValueUnitMeasurement.CodeForUserValues)
					{
						ors.otherMeasurementUnitQuantity = ormitem.OtherMeasurementUnitQuantity ?? uum.Quantity;
						ors.otherMeasurementUnitQuantitySpecified = true;

						ors.otherMeasurementUnitTitle = ormitem.OtherMeasurementUnitTitle ?? uum.Caption;
					}
					else if (string.IsNullOrEmpty(ormitem.OtherMeasurementUnitTitle) == false)
					{
						ors.otherMeasurementUnitQuantity = ormitem.OtherMeasurementUnitQuantity ?? 0;
						ors.otherMeasurementUnitQuantitySpecified = ormitem.OtherMeasurementUnitQuantity != null;
						ors.otherMeasurementUnitTitle = ormitem.OtherMeasurementUnitTitle;
					}
				}

				// Codes of 8 and above are not copied, leaving any unit set earlier (or the
				// default), yet the unit is still flagged as specified. For example, code 3 is
				// written as 3, while code 10 leaves the field unchanged.
				var mu = ormitem.UnitMeasMyData.MyDataCodeInt;
				if (mu < 8) ors.measurementUnit = mu;
				ors.measurementUnitSpecified = true;
			}

			if (rectype == RecordTypeEnum.InvoiceDetailType_1) ors.invoiceDetailType = 1;
			else if (rectype == RecordTypeEnum.InvoiceDetailType_2) ors.invoiceDetailType = 2;

			var isVat = rectype == RecordTypeEnum.OtherTaxesVat || rectype == RecordTypeEnum.FeesVat;

			// Net value is chosen in order: the payment amount on payment documents when gross
			// value is required, zero when the rule is Empty, then the rounded VAT, fees or
			// other-taxes amount for the matching record type, and otherwise the item's net.
			var ruleAmount = ObjectLists_MyData.GetRule(orminv.InvoiceTypeMyData.Value, EntityEnum.TotalGrossValue);
			if (orminv.DocumentType == DocumentTypeEnum.Payments && ormpay != null && ruleAmount == RuleEnum.Required)
			{
				ors.netValue = ormpay.Amount;
			}
			else if (ruleAmount == RuleEnum.Empty)
			{
				ors.netValue = 0;
			}
			else if (rectype == RecordTypeEnum.OtherCountryVat)
			{
				ors.netValue = InvDocRounding(ormitem.VatAmount);

				SetNotVat195(invtype, ormitem, ors);
			}
			else if (rectype == RecordTypeEnum.FeesVat)
			{
				ors.netValue = InvDocRounding(ormitem.FeesAmountFinal.Value);
			}
			else if (rectype == RecordTypeEnum.OtherTaxesVat)
			{
				ors.netValue = InvDocRounding(ormitem.OtherTaxesAmountFinal.Value);
			}
			else
			{
				// A zero-net line is dropped (null) when the invoice type requires a row net
				// value.
				if (ormitem.Net == 0)
				{
					var ruleForNetZeroValue = ObjectLists_MyData.GetRule(orminv.InvoiceTypeMyData.Value, EntityEnum.InvoiceRowNetValue);
					if (ruleForNetZeroValue == RuleEnum.Required)
					{
						return null;
					}
				}

				ors.netValue = ormitem.Net;
			}

			// Category 8 is forced regardless of the item's own VAT category when the invoice type
			// requires no VAT category or the voucher is DA.
			if (ObjectLists_MyData.GetRule(invtype.Value, EntityEnum.NoVatCategory) == RuleEnum.Required || isDA)
			{
				ors.vatCategory = 8;
			}
			else
			{
				var vcat = ormitem.VatCategoryMyData(orminv.VATCountryCode, orminv.GetTaxType(), orminv.GetVoucherType())?.Object;
				if (vcat != null)
				{
					ors.vatCategory = vcat.Value;

					// A foreign-VAT row carries its VAT as net value, so its own vatAmount is
					// zero; fees and other-taxes VAT rows take that extra VAT instead of the
					// line's.
					if (rectype == RecordTypeEnum.OtherCountryVat) ors.vatAmount = 0;
					else if (rectype == RecordTypeEnum.FeesVat) ors.vatAmount = InvDocRounding(ormitem.FeesVatAmount.Value);
					else if (rectype == RecordTypeEnum.OtherTaxesVat) ors.vatAmount = InvDocRounding(ormitem.OtherTaxesVatAmount.Value);
					else ors.vatAmount = InvDocRounding(ormitem.VatAmount);
				}

				if (ormitem.VatExemptionCategoryMyData != null) ors.vatExemptionCategory = ormitem.VatExemptionCategoryMyData.MyDataCodeInt;
			}

			var ruleForNotVat195 = ObjectLists_MyData.GetRule(invtype.Value, EntityEnum.NotVAT195);
			if (ruleForNotVat195 != RuleEnum.Empty)
			{
				// A foreign-VAT row is always marked; the flag is emitted only when true, never as
				// false.
				if (rectype == RecordTypeEnum.OtherCountryVat || ormitem.NOT_VAT_195) ors.notVAT195 = true;
				else ors.notVAT195 = null;
				ors.notVAT195Specified = ors.notVAT195 == true;
			}

			if (orminv.DocumentType == DocumentTypeEnum.Invoices)
			{
				// Fees appear on the main row and on the fees-VAT row. The amount stays on the
				// main row only when it has no separate VAT row; if it carries VAT in that case,
				// the VAT is added to the line's. Example: use false, fee VAT 2.40, line VAT 24
				// gives vatAmount 26.40.
				if (!isVat || rectype == RecordTypeEnum.FeesVat)
				{
					decimal? feesAmount = null;
					int? feesCategory = null;
					if (ormitem.FeesAmountFinal != null) feesAmount = InvDocRounding(ormitem.FeesAmountFinal.Value);
					if (ormitem.FeesPercentCategoryMyData != null && ormitem.FeesPercentCategoryMyData.MyDataCode != null) feesCategory = ormitem.FeesPercentCategoryMyData.MyDataCodeInt;
					if (feesCategory != null && feesAmount != null)
					{
						if (ormitem.FeesAmountHasVat == false || use == false)
						{
							ors.feesAmount = feesAmount.Value;

							if (ormitem.FeesAmountHasVat)
							{
								ors.vatAmount += ormitem.FeesVatAmount ?? 0;
							}
						}

						// The fees-VAT row repeats the fee category even though its amount sits in
						// netValue.
						if (ormitem.FeesAmountHasVat == false || use == false || rectype == RecordTypeEnum.FeesVat) ors.feesPercentCategory = feesCategory.Value;
					}
				}

				decimal? otherTaxesAmount = null;
				int? otherTaxesPercentCategory = null;
				if (ormitem.OtherTaxesAmountFinal != null) otherTaxesAmount = InvDocRounding(ormitem.OtherTaxesAmountFinal.Value);
				if (ormitem.OtherTaxesPercentCategoryMyData != null && ormitem.OtherTaxesPercentCategoryMyData.MyDataCode != null) otherTaxesPercentCategory = ormitem.OtherTaxesPercentCategoryMyData.MyDataCodeInt;

				// Same pattern as fees, applied to other taxes and their VAT row.
				if (!isVat || rectype == RecordTypeEnum.OtherTaxesVat)
				{
					if (otherTaxesPercentCategory != null && otherTaxesAmount != null)
					{
						if (ormitem.OtherTaxesAmountHasVat == false || use == false)
						{
							ors.otherTaxesAmount = otherTaxesAmount.Value;
							if (ormitem.OtherTaxesAmountHasVat)
							{
								ors.vatAmount += ormitem.OtherTaxesVatAmount ?? 0;
							}
						}

						if (ormitem.OtherTaxesAmountHasVat == false || use == false || rectype == RecordTypeEnum.OtherTaxesVat) ors.otherTaxesPercentCategory = otherTaxesPercentCategory.Value;
					}
				}

				// Withholding, stamp duty and deductions belong only to non-VAT rows, so a
				// separate VAT row never duplicates them.
				if (!isVat)
				{
					if (ormitem.WithheldAmountFinal != null) ors.withheldAmount = InvDocRounding(ormitem.WithheldAmountFinal.Value);
					if (ormitem.WithheldPercentCategoryMyData != null && ormitem.WithheldPercentCategoryMyData.MyDataCode != null) ors.withheldPercentCategory = ormitem.WithheldPercentCategoryMyData.MyDataCodeInt;
				}

				if (!isVat)
				{
					if (ormitem.StampDutyAmountFinal != null) ors.stampDutyAmount = InvDocRounding(ormitem.StampDutyAmountFinal.Value);
					if (ormitem.StampDutyPercentCategoryMyData != null && ormitem.StampDutyPercentCategoryMyData.MyDataCode != null) ors.stampDutyPercentCategory = ormitem.StampDutyPercentCategoryMyData.MyDataCodeInt;
				}

				if (!isVat)
				{
					if (ormitem.DeductionsAmountFinal != null) ors.deductionsAmount = InvDocRounding(ormitem.DeductionsAmountFinal.Value);
				}

				ors.dienergia = null;

				// Discount option is emitted only when true; false and null both omit it.
				if (ormitem.DiscountOption == true)
				{
					ors.discountOption = ormitem.DiscountOption.Value;
					ors.discountOptionSpecified = true;
				}
				else ors.discountOptionSpecified = false;

				// When enabled, this overwrites the 300-character delivery-note description with
				// one cut to the configured length.
				if (config.ItemDescription && ormitem.Description.IsNullOrEmpty() == false) ors.itemDescr = ormitem.Description.Take(config.ItemDescriptionMaxLenghth).ToText();
			}

			// Other providers get rows with no classification at all.
			switch (useMydataProvider)
			{
				case MyDATAProviders.Provider_IAPR:
				case MyDATAProviders.Provider_ParochosGR:
				case MyDATAProviders.Provider_Service:
				{
					if (orminv.IsIncome)
					{
						Result<IncomeClassificationType[]> incclasRes = null;
						if (orminv.DocumentType == DocumentTypeEnum.Invoices)
							incclasRes = CreateIncomeClassification(rectype, ormitem, orminv, useMydataProvider);
						else if (orminv.DocumentType == DocumentTypeEnum.Payments)
							incclasRes = CreateIncomeClassifications(orminv, ors, useMydataProvider);
						// A failed classification aborts the row; the returned Result carries its
						// messages and no Object.
						if (incclasRes.Finished == false)
						{
							res.MergeItems(incclasRes);
							return res;
						}

						ors.incomeClassification = incclasRes.Object;
					}
					else
					{
						Result<ExpensesClassificationType[]> exclasRes = CreateExpensesClassification(rectype, ormitem, orminv, useMydataProvider);
						if (exclasRes.Finished == false)
						{
							res.MergeItems(exclasRes);
							return res;
						}

						ors.expensesClassification = exclasRes.Object;
					}
					break;
				}
			}


			var list = new List<InvoiceRowType>();

			// The recursive call passes `OtherCountryVat`, which fails this guard on re-entry, so
			// recursion stops after one level. The main row then drops its notVAT195 mark and VAT,
			// which move to the foreign-VAT row.
			if (orminv.VATCountry_OtherThanOwners && rectype != RecordTypeEnum.OtherCountryVat)
			{
				var forVAT = CreateInvoiceRow(RecordTypeEnum.OtherCountryVat, ormitem, null, orminv, config, useMydataProvider);
				ors.notVAT195 = null;
				ors.notVAT195Specified = false;
				if (forVAT.Finished == false)
				{
					res.MergeItems(forVAT);
					return res;
				}

				ors.vatAmount = 0;
				list.AddRange(forVAT.Object);
			}
			else if (ormitem?.NOT_VAT_195 ?? false) SetNotVat195(invtype, ormitem, ors);

			// The main row goes first, followed by any foreign-VAT rows.
			list.Insert(0, ors);
			res.Object = list.ToArray();

			return res;
		}

		/// <summary>
		/// Marks the row only when the item is flagged and the invoice type's NotVAT195 rule is not
		/// Empty; otherwise clears it. `invitype` must have a value.
		/// </summary>
		private static void SetNotVat195(InvoiceType? invitype, InvoiceItem ormitem, InvoiceRowType ir)
		{
			if (ormitem.NOT_VAT_195 &&
			    ObjectLists_MyData.GetRule(invitype.Value, EntityEnum.NotVAT195) != RuleEnum.Empty) ir.notVAT195 = true;
			else ir.notVAT195 = null;
			ir.notVAT195Specified = ir.notVAT195 == true;
		}

		/// <summary>
		/// Builds the single classification for payment documents. Its amount is the row's
		/// already-computed netValue, so it must run after netValue is set, as it does in
		/// `CreateInvoiceRow`.
		/// </summary>
		private static Result<IncomeClassificationType[]> CreateIncomeClassifications(Invoice orminv, InvoiceRowType ir, MyDATAProviders useMydataProvider)
		{

			Result<IncomeClassificationType[]> res = new Result<IncomeClassificationType[]>();

			List<IncomeClassificationType> incClasList = new List<IncomeClassificationType>();
			var incclass = new IncomeClassificationType();
			InvoiceType? invt = GetInvoiceTypeForClassification(orminv, useMydataProvider);
			var pairs = ObjectLists_MyData.GetAllowedIncomeClassificationPairs(invt.Value);
			SetDefaultIncomeClassification(orminv, ir, incclass, pairs);
			var ruleAmount = ObjectLists_MyData.GetRule(orminv.InvoiceTypeMyData.Value, EntityEnum.TotalGrossValue);
			if (ruleAmount == RuleEnum.Empty) incclass.amount = 0;
			else
			{
				incclass.amount = ir.netValue;
			}

			incClasList.Add(incclass);
			res.Object = incClasList.ToArray();

			return res;
		}

		/// <summary>
		/// Returns one classification for an invoice line. For fees-VAT and other-taxes-VAT rows it
		/// returns a Result with no Object, which leaves the row's incomeClassification null.
		/// </summary>
		public static Result<IncomeClassificationType[]> CreateIncomeClassification(RecordTypeEnum? recordType, InvoiceItem ormitem, Invoice orminv, MyDATAProviders useMydataProvider)
		{

			Result<IncomeClassificationType[]> res = new Result<IncomeClassificationType[]>();

			List<IncomeClassificationType> incClasList = new List<IncomeClassificationType>();
			var incclass = new IncomeClassificationType();
			InvoiceType? invt = GetInvoiceTypeForClassification(orminv, useMydataProvider);
			var pairs = ObjectLists_MyData.GetAllowedIncomeClassificationPairs(invt.Value);
			if (recordType == RecordTypeEnum.OtherCountryVat)
			{
				// The foreign-VAT classification has category 1_95, no type, and the unrounded VAT
				// amount, whereas the row's netValue holds the rounded one.
				incclass.classificationCategory = IncomeClassificationCategoryType.category1_95;
				incclass.classificationType = null;
				incclass.classificationTypeSpecified = false;
				incclass.amount = ormitem.VatAmount;
			}
			else if (recordType == RecordTypeEnum.FeesVat) // no incomeclassification on fees
			{
				return res;
			}
			else if (recordType == RecordTypeEnum.OtherTaxesVat) // no incomeclassification on other taxes
			{
				return res;
			}
			else
			{
				var accept = true;
				if (useMydataProvider == MyDATAProviders.Provider_Service)
				{
						// For the service provider, line preparation may veto the default
						// classification; errors stop here and are returned in res.
						Result<bool> prepareOutput = ProviderInvoiceUtils.PrepareLinesForClassification(incclass, null, ormitem, orminv);
						if (res.Check(prepareOutput).HasErrors) return res;
						accept = prepareOutput.Object;
				}
				
				if (accept)
					SetDefaultIncomeClassification(ormitem, orminv, incclass, pairs);
				
				var ruleAmount = ObjectLists_MyData.GetRule(orminv.InvoiceTypeMyData.Value, EntityEnum.TotalGrossValue);
				if (ruleAmount == RuleEnum.Empty) incclass.amount = 0;
				else incclass.amount = ormitem.Net;
			}

			// A classification without a type omits the type element.
			if (incclass != null && incclass.classificationType == null) incclass.classificationTypeSpecified = false;
			incClasList.Add(incclass);
			res.Object = incClasList.ToArray();

			return res;

		}




	}
}
