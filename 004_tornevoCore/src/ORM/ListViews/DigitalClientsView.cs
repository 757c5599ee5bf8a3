/*
 * Shows digital client correlation records in a grid with single-row selection and pivot disabled,
 * fetching them through the DigitalClientService passed to the constructor rather than through
 * SQL. GetData builds search criteria from the requested date range and returns the service's
 * results. CreateBindingList wraps the filtered items in a BindingList for the grid, and
 * AllowEnabledRowSelection accepts any row that is a DigitalClientCorrelation. The constructor
 * lists the visible columns and hides the remaining model properties by name.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq;
using tornevo.Core.API;//ObjectBase
using tornevo.Core.API.Utils;
using tornevo.Core.ORM;
using tornevo.Core.Services.AADE.DigitalClient;
using tornevo.Core.ORM.Model.External.AADE.DCL;
using alneria.Connectivity;
using tornevo.Core.ORM.Model;
using Newtonsoft.Json;
using System.ComponentModel;
using tornevo.Core.Services.AADE;
using System.Text.Json;

#endregion

namespace tornevo.Core.ORM.ListViews
{
	public class DigitalClientsView : ListView<DigitalClientCorrelation>
	{
		/// <summary>
		/// Set only by the constructor and used by GetData; a null service makes GetData throw.
		/// </summary>
		DigitalClientService digitalClientService = null;
		public DigitalClientsView(DigitalClientService _service) : base()
		{
			this.digitalClientService = _service;

			// Name comes from the enum member's text so it always matches DataEntity.
			Name = DataEntityEnum.DigitalClientsReport.ToString();
			DataEntity = DataEntityEnum.DigitalClientsReport;
			UseFullNameForColumnCaptions = true;
			HideGroupPanel = true;
			this.EnableRowSelection = RowSelectionKind.SingleRow;
			IsGlobal = true;
			GridEnabled = true;
			PivotEnabled = false;

			Columns = new string[] {
				"FullDatetime",
				"Year",
				"Month",
				"Quarter",
				"ActivePhase",
				"ServicingType",
				"CreationDateTime",
				"AnyVehicleRegistrationNumber",
				"IdDcl",
				"ProvidedServiceCategory",
				"IsSyncedWithAADE",
				nameof(DigitalClientCorrelation.Mark),
				"InvoiceKind"
			};

			// Names go through nameof, so renaming a model property breaks the build here instead
			// of leaving a stale string.
			this.HiddenCollumns = new[] {
				nameof(DigitalClientCorrelation.InvoiceCode),
				nameof(DigitalClientCorrelation.InvoiceCounterparty),
				nameof(DigitalClientCorrelation.InvoiceCounterpartyCountry),
				nameof(DigitalClientCorrelation.VehicleMovementPurpose),
				nameof(DigitalClientCorrelation.IsDiffVehPickupLocation),
				nameof(DigitalClientCorrelation.IsDiffVehReturnLocation),
				nameof(DigitalClientCorrelation.EntryCompletion),
				nameof(DigitalClientCorrelation.MixedService),
				nameof(DigitalClientCorrelation.NonIssueInvoice),
				nameof(DigitalClientCorrelation.OffSiteProvidedService),
				nameof(DigitalClientCorrelation.OtherBranch),
				nameof(DigitalClientCorrelation.Periodicity),
				nameof(DigitalClientCorrelation.PeriodicityOther),
				nameof(DigitalClientCorrelation.VehicleCategory),
				nameof(DigitalClientCorrelation.ToAgreedPeriodDate),
				nameof(DigitalClientCorrelation.TransmissionFailure),
				nameof(DigitalClientCorrelation.UpdateUniqueId),
				nameof(DigitalClientCorrelation.ValidationErrors),
				nameof(DigitalClientCorrelation.VehicleFactory),
				nameof(DigitalClientCorrelation.VehiclePickupLocation),
				nameof(DigitalClientCorrelation.VehicleReturnLocation),
				nameof(DigitalClientCorrelation.ProvidedServiceCategoryOther),
				nameof(DigitalClientCorrelation.ReasonNonIssueType),
				nameof(DigitalClientCorrelation.RecurringService),
				nameof(DigitalClientCorrelation.Amount),
				nameof(DigitalClientCorrelation.ClientServiceType),
				nameof(DigitalClientCorrelation.Comments),
				nameof(DigitalClientCorrelation.CompletionDateTime),
				nameof(DigitalClientCorrelation.ContinuousLeaseService),
				nameof(DigitalClientCorrelation.ContinuousService),
				nameof(DigitalClientCorrelation.CooperatingVatNumber),
				nameof(DigitalClientCorrelation.CorrelatedDCLIdsString),
				nameof(DigitalClientCorrelation.CorrelatedDclId),
				nameof(DigitalClientCorrelation.CurrentPhase),
				nameof(DigitalClientCorrelation.CustomerCountry),
				nameof(DigitalClientCorrelation.CustomerCountryCode),
				nameof(DigitalClientCorrelation.CustomerVatNumber),
				nameof(DigitalClientCorrelation.EntityVatNumber),
				nameof(DigitalClientCorrelation.ExitDateTime),
				nameof(DigitalClientCorrelation.FIMAA),
				nameof(DigitalClientCorrelation.FIMIssueDate),
				nameof(DigitalClientCorrelation.FIMIssueTime),
				nameof(DigitalClientCorrelation.FIMNumber),
				nameof(DigitalClientCorrelation.VehicleRegistrationNumber),
				nameof(DigitalClientCorrelation.ForeignVehicleRegistrationNumber),
				nameof(DigitalClientCorrelation.FromAgreedPeriodDate)

			};
		}
		/// <summary>
		/// Returns an empty Result, carrying no items, for any DigitalClientCorrelation, and null
		/// for anything else, including null; the flag arguments play no part.
		/// </summary>
		public override Result AllowEnabledRowSelection(ORMObject? obj, bool issingeselection, bool askifnotrequired, bool allowifnotrequired, bool forTooltip)
		{
			Result result = new Result();
			if (obj is DigitalClientCorrelation adc)
			{
				return result;
			}

			return null;
		}

		public override object? CreateBindingList(IEnumerable<ITimeValue> data)
		{
			IEnumerable<DigitalClientCorrelation> filtered = FilterData<DigitalClientCorrelation>(data);

			// The filtered sequence is copied into a list before wrapping, so the BindingList
			// holds a fixed snapshot and does not re-run the filter.
			return new BindingList<DigitalClientCorrelation>(filtered.ToList());
		}

		public override object? GetData(DateTime? from, DateTime? to, ActivityEnum? activity)
		{
			Core.Services.AADE.DigitalClient.Validation.UserInfo user = new Core.Services.AADE.DigitalClient.Validation.UserInfo()
			{
				EntityVatNumber = null,
				UserId = "user001"
			};

			// An open start defaults to 1 January 2025 and an open end to Configuration.Now; at
			// most 1000 records are requested, so wider ranges can come back cut short.
			DigitalClientSearchCriteria criteria = new DigitalClientSearchCriteria()
			{
				CreatedFrom = from ?? new DateTime(2025, 1, 1),
				CreatedTo = to ?? Configuration.Now,
				MaxRecords = 1000
			};


			var result = digitalClientService.SearchClients<DigitalClientCorrelation>(criteria);
			// A null result object becomes an empty array so callers always get a sequence.
			return result.Object ?? new DigitalClientCorrelation[0];

		}

	}
}
