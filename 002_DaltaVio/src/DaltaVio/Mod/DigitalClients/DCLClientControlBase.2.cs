/*
 * Wires the buttons of the digital client control to the digital client service: creating,
 * updating, synchronizing, correlating with an invoice, and cancelling, plus building use-case
 * layout groups. `Submit` picks one service call from `ActivePhase`, whether `_record` exists and
 * which button was pressed. It then shows field errors, or re-initialises the control from the
 * record once the result is finished. The handlers share the control's state (`_record`,
 * `_invoiceORM`, `_useCaseData`, `_createData`, `_updateData`), so the lookup selection and mapped
 * data must be current before a submit.
 */
using tornevo.Core;
using tornevo.Core.ORM.Model.External.AADE.DCL;
using tornevo.Core.Services.AADE.DigitalClient;
using System;
using System.Windows.Forms;
using DaltaVio.DX.Controls.DXLayout;
using tornevo.Core.API.Utils;
using DevExpress.XtraEditors;
using tornevo.Core.Services.AADE.DigitalClient.Models;
using tornevo.Core.ORM.Model;
using tornevo.Core.Services.AADE.DigitalClient.Integration;
using tornevo.Core.API;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DaltaVio.ORM;
using DevExpress.XtraLayout;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.ORM;
using tornevo.Core.API.Utils.Reflection;
using alneria.Connectivity;
using DevExpress.XtraGrid.Columns;
using System.Linq.Expressions;

namespace DaltaVio.Mod.DigitalClients
{
	/// <summary>
	/// This class is the base class for the Digital Client control
	/// </summary>
	public partial class DCLClientControlBase : MyUserControl, IUIControlChanges
	{
		/// <exception cref="T:System.InvalidOperationException">Type T is not a supported use case type</exception>
		private void SetupServiceTypeGroup<T>(LayoutControlGroup group, T useCaseData, ClientServiceType serviceType) where T : new()
		{
			// Properties already held in `_propertyControlsCommon` are left out, so a field shown
			// in the common section is not repeated in the use-case group.
			var properties = ReflectionUtils.GetPropsWithAttr<T, IGroupAttributeA>(true, true)
				.Where(x => !_propertyControlsCommon.ContainsKey(x.Key.Name))
				.ToDictionary(x => x.Key, x => x.Value);

			// Builds layout items for normal fields only, spread over `NumberOfColumns` columns.
			this.CreateLayoutItemsStatic<T>(group, useCaseData, null, new FieldTypesEnum?(FieldTypesEnum.NormalOnly), ORMObjectUtils.PrepareModelPropertyLists(properties), null, false, null, null, 0, NumberOfColumns, new bool?(true), null, true);
			// The list for a service type is created on first use and appended to afterwards, so
			// setting up the same type twice accumulates its property controls.
			this._propertyControlsUseCases[serviceType] ??= [];
			_propertyControlsUseCases[serviceType].AddRange(this.SetupProperties<T, T>(useCaseData, [group], true, true, true));
		}

		private async void btn_completion_Click(object sender, EventArgs e)
		{
			await Submit(true);
		}

		private async void te_licensePlate_ButtonClick(object sender, EventArgs e)
		{
			await te_licensePlateInner_ButtonClick(sender, e);
		}
		private async void btn_create_Click(object sender, EventArgs e)
		{
			await Submit(false);
		}

		private async Task Submit(bool isCompletion)
		{
			List<ResultItem> remainingErrors = null;
			// A selected invoice replaces `_invoiceORM` only when its Code differs; with no
			// selection the previous invoice is kept.
			var selectedRow = searchLookUpEdit1.GetSelectedDataRow();
			Invoice invORM = selectedRow as Invoice;
			if (invORM != null && _invoiceORM?.Code != invORM.Code)
				_invoiceORM = invORM;

			Result result;
			// The update path needs a record with Code >= 0 and a phase whose enum value is above
			// 1. A null `_record` makes the comparison false and goes to create. A record with
			// Code 0 in Phase2 is updated.
			if (_record?.Code >= 0 && (int)ActivePhase > 1)
			{
				//update
				if (ActivePhase == WorkflowPhase.Phase4)
				{
					// In Phase4 the record is correlated with the invoice instead of updated.
					result = await CorrelateWithInvoiceCode(_invoiceORM?.Code);
				}
				else
				{
					// `EntryCompletion` is only set from the completion button in Phase3.
					if (ActivePhase == WorkflowPhase.Phase3 && isCompletion)
						_updateData.EntryCompletion = true;

					_digitalClientService.MapFromUseCasePhase2(_useCaseData, _updateData, _currentClientServiceType.Value);

					result = await _digitalClientService.UpdateClient(_updateData, _userInfo, _invoiceORM?.Code);
				}
				if (result.HasErrors)
				{
					remainingErrors = ShowControlsErrors(result);
				}
			}
			else
			{
				//synchronize/insert
				if (ActivePhase == WorkflowPhase.Phase1 && _record != null && !_record.IsSyncedWithAADE)
				{
					// An existing record in Phase1 that is not yet synced is synchronized rather
					// than created again.
					result = await _digitalClientService.SynchronizeWithAADE(_userInfo);
				}
				else
				{
					_digitalClientService.MapFromUseCasePhase1(_useCaseData, _createData);
					result = await _digitalClientService.CreateClient(_createData, _userInfo, _invoiceORM?.Code);
				}
				// Previous control errors are cleared only on this path, before new ones are
				// shown.
				dxErrorProvider1.ClearErrors();
				if (result.HasErrors)
				{
					remainingErrors = ShowControlsErrors(result);
				}
			}

			// The concrete Result type decides the follow-up. A create result re-initialises with
			// the new record only when `LocalRecordId` is above zero; update and correlation
			// results re-initialise with `_record`.
			if(result.Finished)
			{
				var resultCreate = result as Result<DigitalClientCreateResult>;
				if (resultCreate?.Object is DigitalClientCreateResult createResult) {
					HandleResult(resultCreate);
					var recordCreated = createResult.LocalRecordId;
					if(recordCreated > 0 && createResult.Record is DigitalClientCreate localRecord)
				    Init(localRecord);
				}
				else
				{
					var resultUpdate = result as Result<DigitalClientUpdateResult>;
					if (resultUpdate != null)
					{
						HandleResult(resultUpdate);
						Init(_record);
					}
					else
					{
						var resultCorrelation = result as Result<DigitalClientCorrelationResult>;
						if (resultCorrelation != null)
						{
							HandleResult(resultCorrelation);
							Init(_record);
						}
					}
				}
			}
			else
			{
				if (remainingErrors?.Any() == true)
				{
					// Each remaining error shows `Message2` when set, otherwise `Message`, joined
					// as lines of one dialog.
					var errorsText = remainingErrors.Select(x => x.Message2 ?? x.Message).ToTextLines();
					_out.ShowError(errorsText);
				}
			}

		}

		private async Task<Result<DigitalClientCorrelationResult>> CorrelateWithInvoiceCode(int? invoiceCode = null)
		{
			Result<DigitalClientCorrelationResult> r = new();
			try
			{
				Invoice? invORM = null;
				// A null or non-positive code leaves `invORM` null, so the result gets an error,
				// is marked handled and the lookup is flagged without calling the service.
				if (invoiceCode > 0)
					invORM = _conn.ORMObject<Invoice>(invoiceCode.Value);
				if (invORM == null)
				{
					var msg = "Η συμπλήρωση του συσχετισμένου παραστατικού είναι υποχρεωτική.";
					r.AddError(msg);
					r.Handled = true;
					var item = searchLookUpEdit1.GetLayoutItem();
					if (item != null)
						SetControlError(item, msg);
					return r;
				}

				DigitalClientCorrelationData correlationData = new()
				{
					Mark = invORM.MarkmyDataLong,
					CorrelatedDCLIds = _record.IdDcl.Value
				};

				var res_correlation = await _digitalClientService.CorrelateWithInvoice(correlationData, invORM, _userInfo);

				r.CheckValue(res_correlation, true);
				return r;
			}
			catch (Exception exc)
			{
				// Exceptions are stored in the result rather than thrown into the async void
				// handler that awaits it.
				r.AddException(exc);
			}
			return r;
		}
		private void HandleResult<T>(Result<T> result)
		{
			// Only create results are logged; other result types pass through without effect.
			if (result.Finished && result.Object is DigitalClientCreateResult resultCreate)
			{
				Log.WriteLine(resultCreate.Message);
			}
		}
		private async void btn_cancelClick(object sender, EventArgs e)
		{
			// The id comes from `_record`, or from `_recordUpdate` when `_record` or its id is
			// null.
			long? dcid = _record?.IdDcl ?? _recordUpdate.IdDcl ;
			if (dcid > 0)
			{
				// Confirming cancels at AADE and returns without closing. Declining falls through
				// and closes the form.
				if (Configuration.Out.ShowQuestion("Είστε σίγουροι ότι θέλετε να ακυρώσετε την εγγραφή στην ΑΑΔΕ;") == OutResult.Yes)
				{
					var res_cancel = await _digitalClientService.CancelClient(new AADECancelClientRequest(){DclId = dcid.Value}, _userInfo);
					var res_cancelResponse = res_cancel.Object;
					if (res_cancelResponse != null)
					{
						HandleResult(res_cancel);
						Init(_record);
					}
					return;
				}
			}
			// Reached when there is no positive id or the user declined; the record is dropped
			// before the parent form closes.
			_record = null;
			ParentForm?.Close();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
