/*
 * Controls which parts of a layout-based digital client editor are shown, enabled and filled in.
 * The deciding state is the active workflow phase, the client service type, the servicing
 * (invoicing) type and the foreign-vehicle flag. The setup methods fill shared dictionaries of
 * property controls through SetupPropertiesInGroup. Later lookups such as
 * SetupProvidedServiceCategoryItems and SetupInvoicekind index _propertyControlsUseCases by
 * service type, and SetupServiceTypeGroups creates those per-service entries. The ...Changed
 * methods respond to state changes by switching LayoutVisibility on groups and items, and wrap
 * bulk changes in BeginUpdate/EndUpdate.
 */
using DaltaVio.DX.Controls;
using DaltaVio.DX.Controls.DXLayout;
using DaltaVio.ORM;
using tornevo.Core;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.External.AADE.DCL;
using tornevo.Core.Services.AADE.DigitalClient;
using tornevo.Core.Services.AADE.DigitalClient.Integration;
using tornevo.Core.Services.AADE.DigitalClient.ServiceTypes;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;

namespace DaltaVio.Mod.DigitalClients;
public partial class DCLClientControlBase
{

    /// <summary>
    /// Sets the completion and submit buttons from ActivePhase. Each caption is the Symbol
    /// attribute of a phase, clamped with Min, so the comparisons depend on the enum's declared
    /// order. A cancelled update overrides every phase-based setting.
    /// </summary>
    private void UpdateButtons()
    {
        // Evaluates to false when _recordUpdate is null or is not a DigitalClientBase, so only a
        // real cancelled update disables the buttons.
        var isCancelled = (_recordUpdate as DigitalClientBase)?.IsCancelled == true;
        if (ActivePhase == WorkflowPhase.Phase3 || ActivePhase == WorkflowPhase.Phase4)
        {
            btn_completion.Enabled = true;
            btn_completion.Visible = true;
            // Min of ActivePhase and Phase4 gives Phase3 in Phase3 and Phase4 in Phase4, so each
            // phase shows its own symbol.
            btn_completion.Text = EnumUtils.GetEnumAttrCommon(new[] { ActivePhase, WorkflowPhase.Phase4 }.Min()).Symbol;
        }
        else
        {
            btn_completion.Enabled = false;
            btn_completion.Visible = false;
        }

        if (ActivePhase <= WorkflowPhase.Phase3)
        {
            btn_submit.Visible = true;
            btn_submit.Enabled = true;
            // For example, in Phase3 Min(Phase3, Phase2) gives Phase2, so submit keeps Phase2's
            // symbol, while in Phase1 it shows Phase1's.
            btn_submit.Text = EnumUtils.GetEnumAttrCommon(new[] { ActivePhase, WorkflowPhase.Phase2 }.Min()).Symbol;
        }
        else
        {
            btn_submit.Enabled = false;
            // After Phase3, submit stays visible but disabled.
            btn_submit.Visible = true;
        }

        // Runs last so that cancellation wins over the phase rules above. It also hides the cancel
        // button.
        if (isCancelled)
        {
            btn_completion.Enabled = false;
            btn_completion.Visible = false;
            btn_submit.Enabled = false;
            btn_submit.Visible = true; //Keep Visible to reflect that it is done during cancelation state, even in grid edit
            btm_cancelclient.Visible = false;
        }
    }

    /// <summary>
    /// When a servicing type is set, hides all six invoicing groups, both the create-side and the
    /// completion-side ones. It then shows only the pair that matches the type. Common shows no
    /// extra group. The whole change is batched inside lcg_TabPage_1's Begin/EndUpdate.
    /// </summary>
    private void ClientServicingTypeChanged()
    {
        lcg_TabPage_1.BeginUpdate();
        LayoutControlGroup[] visGroups = null;
        if (_currentServicingType is { } servicShipmentType)
        {
            lcg_ContinuousLeaseService.Visibility = LayoutVisibility.Never;
            lcg_ContinuousRightsAcquisition.Visibility = LayoutVisibility.Never;
            lcg_Recurring.Visibility = LayoutVisibility.Never;
            lcg_completeRecurring.Visibility = LayoutVisibility.Never;
            lcg_completeContinuousLeaseService.Visibility = LayoutVisibility.Never;
            lcg_completeContinuousRightsAcquisition.Visibility = LayoutVisibility.Never;
            // Any value without a case leaves visGroups null, so, as with Common, every invoicing
            // group stays hidden.
            switch (servicShipmentType)
            {
                case ServiceInvoicingType.ContinuousLeaseService:
                    visGroups = [lcg_ContinuousLeaseService, lcg_completeContinuousLeaseService];
                    break;
                case ServiceInvoicingType.ContinuousRightsAcquisition:
                    visGroups = [lcg_ContinuousRightsAcquisition, lcg_completeContinuousRightsAcquisition];
                    break;
                case ServiceInvoicingType.Recurring:
                    visGroups = [lcg_Recurring, lcg_completeRecurring];
                    break;
                case ServiceInvoicingType.Common:
                    break;
            }
            if (visGroups != null)
            {
                foreach (var group in visGroups)
                {
                    group.Visibility = LayoutVisibility.Always;
                }
            }
            lcg_TabPage_1.EndUpdate();
        }
    }
    #region Edit Control properties

    /// <summary>
    /// The domestic registration is a single item found by property name. If it was never created,
    /// an empty array comes back and callers simply loop zero times.
    /// </summary>
    private LayoutControlItem[] GetDomesticRegistrationNumberProperties() =>
        _propertyControlsCommon.TryGetValue("VehicleRegistrationNumber", out var ctrl) ? [ctrl] : Array.Empty<LayoutControlItem>();



    /// <summary>
    /// Gets the list of properties related to registration number settings for foreign vehicles.
    /// </summary>
    private LayoutControlItem[] GetForeignRegistrationNumberProperties()
    {
        // Takes every item nested anywhere under lcg_common_foreign, including items inside
        // subgroups.
        var items = lcg_common_foreign.GetAllItemsRecursive();
        return items.ToArray();
    }

    /// <summary>
    /// Switches between the domestic and foreign registration items: when the flag is true,
    /// domestic items are hidden and foreign ones shown, and the reverse when it is false. It
    /// returns at once if the foreign-vehicle editor has not been created yet.
    /// </summary>
    private void ForeignVehicleValueChanged()
    {
        if (_isForeignVehicleEditor == null)
        {
            return;
        }

        // Compose value
        var value = _isForeignVehicleRegistrationNumber;
        var domesticProps = GetDomesticRegistrationNumberProperties();

        foreach (var item in domesticProps)
        {
            // Editors that are about to be hidden are cleared only when _record is null, so values
            // loaded from an existing record survive the switch.
            if (value)
            {
                // Kick external dependent values
                if (item.Control is BaseEdit edit && _record == null) edit.EditValue = null;
                item.Visibility = LayoutVisibility.Never;
            }
            else
            {
                item.Visibility = LayoutVisibility.Always;
            }
        }

        var foreignProps = GetForeignRegistrationNumberProperties();
        foreach (var item in foreignProps)
        {
            if (value)
            {
                item.Visibility = LayoutVisibility.Always;
            }
            else
            {
                // Kick external dependent values
                if (item.Control is BaseEdit edit && _record == null) edit.EditValue = null;
                item.Visibility = LayoutVisibility.Never;
            }
        }
    }
    #endregion


    /// <summary>
    /// Throws if no servicing type is set. It then enables the tab pages by phase: page 1 from
    /// Phase1 and page 3 from Phase3. It selects page 3 once Phase3 is reached and page 1 before
    /// that. Finally it shows only the group for the current client service type.
    /// </summary>
    private void ClientServiceTypeChanged()
    {
        _ = _currentServicingType ?? throw new ArgumentNullException(nameof(_currentServicingType));

        tabcontrol1.BeginUpdate();

        var phase = ActivePhase;

        lcg_TabPage_1.PageEnabled = phase >= WorkflowPhase.Phase1;
        lcg_TabPage_3.PageEnabled = phase >= WorkflowPhase.Phase3;

        if (phase >= WorkflowPhase.Phase3)
        {
            tabcontrol1.SelectedTabPage = lcg_TabPage_3;
        }
        else
        {
            tabcontrol1.SelectedTabPage = lcg_TabPage_1;
        }

        // Servicing Type
        LayoutControlGroup visGroup = null;
        // If no client service type is set, the three service groups keep whatever visibility they
        // already had, because they are only hidden inside this block.
        if (_currentClientServiceType is { } servicShipmentType)
        {
            lcg_rental.Visibility = LayoutVisibility.Never;
            lcg_garage.Visibility = LayoutVisibility.Never;
            lcg_parkingcarwash.Visibility = LayoutVisibility.Never;
            switch (servicShipmentType)
            {
                case ClientServiceType.Rental:
                    visGroup = lcg_rental;
                    // Rental is editable from Phase1. Garage and parking/car wash need a phase
                    // later than Phase1, so in Phase1 they are visible but disabled.
                    visGroup.Enabled = ActivePhase >= WorkflowPhase.Phase1;
                    break;
                case ClientServiceType.Garage:
                    visGroup = lcg_garage;
                    visGroup.Enabled = ActivePhase > WorkflowPhase.Phase1;
                    break;
                case ClientServiceType.ParkingCarWash:
                    visGroup = lcg_parkingcarwash;
                    visGroup.Enabled = ActivePhase > WorkflowPhase.Phase1;
                    break;
            }
        }


        if (visGroup != null)
        {
            visGroup.Visibility = LayoutVisibility.Always;
        }

        tabcontrol1.EndUpdate();

    }

    #region Main creation / Setup dynamic properties


    /// <summary>
    /// Rebuilds the per-service-type property controls from the record and the update. Updated data
    /// is bound only when _recordUpdate exists, and in that case _updateData is assumed to be set.
    /// </summary>
    private void SetupServiceTypeGroups()
    {
        // These Clear calls are required: Dictionary.Add throws on an existing key, so repeated
        // setup would fail without them.
        _propertyControlsUpdate.Clear();
        _propertyControlsUseCases.Clear();
        _propertyControlsUseCases.Add(ClientServiceType.Rental, []);
        _propertyControlsUseCases.Add(ClientServiceType.Garage, []);
        _propertyControlsUseCases.Add(ClientServiceType.ParkingCarWash, []);

        _useCaseData = _digitalClientService.MapToAADEUseCase(_record, _recordUpdate);
        // Missing use-case parts are replaced with empty objects, so each of the three groups
        // always has an instance to bind to.
        _useCaseData.Rental ??= new AADERentalData();
        _useCaseData.Garage ??= new AADEGarageData();
        _useCaseData.ParkingCarWash ??= new AADEParkingCarWashData();

        SetupServiceTypeGroup(lcg_rental, _useCaseData.Rental, ClientServiceType.Rental);
        SetupServiceTypeGroup(lcg_garage, _useCaseData.Garage, ClientServiceType.Garage);
        SetupServiceTypeGroup(lcg_parkingcarwash, _useCaseData.ParkingCarWash, ClientServiceType.ParkingCarWash);


        // Special - Provided Cat type is a multiple select combo for the 2 useCases
        SetupProvidedServiceCategoryItemsForAll();

        if (_recordUpdate != null)
        {
            SetUpdateData(lcg_complete, _updateData!);
        }
    }




    private void SetupCreateServiceInvoicing(LayoutControlGroup group, DigitalClientCreateData instance)
    {
        var invoicingProps = new Dictionary<ServiceInvoicingType, string[]>();
        invoicingProps.Merge<ServiceInvoicingType, string, string[]>(new Dictionary<ServiceInvoicingType, string[]>(), x => x.ToArray());

        // Indexing throws KeyNotFoundException here, before any controls are built, if any of the
        // three invoicing types lacks a phase-1 property list.
        _ = _relatedPropsPhase1[ServiceInvoicingType.Recurring];
        _ = _relatedPropsPhase1[ServiceInvoicingType.ContinuousLeaseService];
        _ = _relatedPropsPhase1[ServiceInvoicingType.ContinuousRightsAcquisition];


        // Resets the per-type control lists. Common gets an entry but is not filled in this
        // method.
        _propertyControlsServInv.Clear();
        _propertyControlsServInv.Add(ServiceInvoicingType.Common, []);
        _propertyControlsServInv.Add(ServiceInvoicingType.Recurring, []);
        _propertyControlsServInv.Add(ServiceInvoicingType.ContinuousLeaseService, []);
        _propertyControlsServInv.Add(ServiceInvoicingType.ContinuousRightsAcquisition, []);

        // The same array of shared use-case property names is passed as copyToGroup to each of the
        // three invoicing groups.
        var invoicingCommons = _propsUseCasesAll.ToArray();

        _propertyControlsServInv[ServiceInvoicingType.Recurring].AddRange(
            SetupPropertiesInGroup(lcg_Recurring, instance, _relatedPropsPhase1[ServiceInvoicingType.Recurring],
                copyToGroup: invoicingCommons));

        _propertyControlsServInv[ServiceInvoicingType.ContinuousLeaseService].AddRange(
            SetupPropertiesInGroup(lcg_ContinuousLeaseService, instance, _relatedPropsPhase1[ServiceInvoicingType.ContinuousLeaseService],
                copyToGroup: invoicingCommons));

        _propertyControlsServInv[ServiceInvoicingType.ContinuousRightsAcquisition].AddRange(
            SetupPropertiesInGroup(lcg_ContinuousRightsAcquisition, instance, _relatedPropsPhase1[ServiceInvoicingType.ContinuousRightsAcquisition],
                copyToGroup: invoicingCommons));
    }

    /// <summary>
    /// Builds the three completion groups, each from its phase-2 related properties. The property
    /// list is all use-case names followed by the names currently keyed in _propertyControlsUpdate,
    /// so the result depends on what was registered there before this call. The returned controls
    /// are not stored.
    /// </summary>
    private void SetupUpdateOtherDataPhase3(LayoutControlGroup group, DigitalClientUpdateData instance)
    {
        var relatedPartner = _relatedPropsPhase2[ServiceInvoicingType.Recurring];
        var relatedLease = _relatedPropsPhase2[ServiceInvoicingType.ContinuousLeaseService];
        var relatedRightsAcquisition = _relatedPropsPhase2[ServiceInvoicingType.ContinuousRightsAcquisition];

        // Full
        var phase3Props = _propsUseCasesAll.ToArray();
        var phase2Props = _propertyControlsUpdate.Keys.ToArray();
        var finalProps = phase3Props.Concat(phase2Props).ToArray();

        SetupPropertiesInGroup(lcg_completeRecurring, instance, relatedPartner, finalProps);
        SetupPropertiesInGroup(lcg_completeContinuousLeaseService, instance, relatedLease, finalProps);
        SetupPropertiesInGroup(lcg_completeContinuousRightsAcquisition, instance, relatedRightsAcquisition, finalProps);
    }


    private void SetupUpdateInvoiceKind(LayoutControlGroup group, DigitalClientUpdateData instance)
    {

        // Binds the invoice kind, counterparty and counterparty country into the given group.
        string[] onlyPhase3props = [
            nameof(DigitalClientUpdate.InvoiceKind),
            nameof(DigitalClientUpdate.InvoiceCounterparty),
            nameof(DigitalClientUpdate.InvoiceCounterpartyCountry),
        ];
        string[] phase2FullProps = [nameof(DigitalClientUpdate.Amount)];

        // Appends Amount, so four property names are bound, with Amount last.
        onlyPhase3props = [.. onlyPhase3props, .. phase2FullProps];

        SetupPropertiesInGroup<DigitalClientUpdate, DigitalClientUpdateData>(group, instance, onlyPhase3props);
    }

    /// <summary>
    /// The same ProvidedServiceCategory property is set up separately for garage and for
    /// parking/car wash, each with its handler's valid values.
    /// </summary>
    private void SetupProvidedServiceCategoryItemsForAll()
    {
        SetupProvidedServiceCategoryItems(nameof(DigitalClientUpdate.ProvidedServiceCategory), ClientServiceType.Garage, GarageServiceHandler.GarageValidValues);
        SetupProvidedServiceCategoryItems(nameof(DigitalClientUpdate.ProvidedServiceCategory), ClientServiceType.ParkingCarWash, ParkingCarWashServiceHandler.ParkingCarWashValidValues);
    }

    /// <summary>
    /// Looks up the category combo among the service's controls. Indexing throws if
    /// SetupServiceTypeGroups has not created the service entry. If the editor is an
    /// ImageComboBoxEdit, its items are replaced with one item per valid value, using the short
    /// description as the caption and the enum value as the value.
    /// </summary>
    private void SetupProvidedServiceCategoryItems(string propName, ClientServiceType service, HashSet<ProvidedCategoryServiceType> validValues)
    {
        var fields = _propertyControlsUseCases[service];
        var editor = GetComboBoxEditor<ProvidedCategoryServiceType>(propName, fields)?.Item1 as ImageComboBoxEdit;

        if (editor is not null)
        {
            editor.Properties.Items.Clear();
            editor.Properties.Items.AddRange(validValues
                .SelectToArray(x => new ImageComboBoxItem(x.CommonShortDescr(), x)));

            // Removing the handler before adding it keeps exactly one subscription even when setup
            // runs more than once.
            editor.SelectedIndexChanged -= ProvidedCategoryServiceType_SelectedIndexChanged;
            editor.SelectedIndexChanged += ProvidedCategoryServiceType_SelectedIndexChanged;
        }
    }

    private void ProvidedCategoryServiceType_SelectedIndexChanged(object o, EventArgs e) => ProvidedCategoryServiceTypeChanged();

    /// <summary>
    /// Looks up the movement-purpose combo for the current service and passes SetupInvoicekind as
    /// the populateAfter callback. This lets the invoice-kind visibility be recalculated from it.
    /// </summary>
    private void SetupVehicleMovementPurpose()
    {
        if (_currentClientServiceType is { } service)
        {
            var propName = nameof(DigitalClientUpdate.VehicleMovementPurpose);
            var fields = _propertyControlsUseCases[service];
            GetComboBoxEditor<VehicleMovementPurposeType>(
                propName, fields,
                populateAfter: () =>
                {
                    SetupInvoicekind();
                });
        }
    }

    /// <summary>
    /// Shows lcg_invoiceKind when the provided category is in InvoiceKind_ProvidedServiceType.
    /// Failing that, from Phase2 onward, it shows the group when the movement purpose is in
    /// InvoiceKind_VehMovPurposeType. The movement purpose is only checked if the category does not
    /// qualify. With no client service type, visibility is left unchanged.
    /// </summary>
    private void SetupInvoicekind()
    {
        var showMovement = false;

        if (_currentClientServiceType is { } service)
        {
            var fields = _propertyControlsUseCases[service];

            //ProvidedServiceCategory
            if (GetComboBoxEditor<ProvidedCategoryServiceType>(nameof(DigitalClientUpdate.ProvidedServiceCategory), fields)?.Item2 is ProvidedCategoryServiceType reason
                && ServiceTypeHandlerBase.InvoiceKind_ProvidedServiceType.Contains(reason))
            {
                showMovement = true;
            }
            else if (ActivePhase >= WorkflowPhase.Phase2 && 
                GetComboBoxEditor<VehicleMovementPurposeType>(nameof(DigitalClientUpdate.VehicleMovementPurpose), fields)?.Item2 is VehicleMovementPurposeType movementtype
                && ServiceTypeHandlerBase.InvoiceKind_VehMovPurposeType.Contains(movementtype))
            {
                showMovement = true;
            }

            if (showMovement)
            {
                lcg_invoiceKind.Visibility = LayoutVisibility.Always;
            }
            else
            {
                lcg_invoiceKind.Visibility = LayoutVisibility.Never;
            }
        }
    }
    /// <summary>
    /// Fired by the category combo's SelectedIndexChanged, so a new category immediately
    /// re-evaluates the invoice-kind group.
    /// </summary>
    private void ProvidedCategoryServiceTypeChanged()
    {
        SetupInvoicekind();
    }
    /// <summary>
    /// The related properties come from _relatedPropsPhase3 for the current client service type,
    /// and .Value throws if no type is set. The list passed on is all use-case names followed by
    /// the names currently keyed in _propertyControlsUpdate.
    /// </summary>
    private void SetUpdateData(LayoutControlGroup group, DigitalClientUpdateData instance)
    {
        var relatedProps = _relatedPropsPhase3[_currentClientServiceType!.Value];

        var phase3Props = _propsUseCasesAll.ToArray();
        var phase2Props = _propertyControlsUpdate.Keys.ToArray();
        var finalProps = phase3Props.Concat(phase2Props).ToArray();

        SetupPropertiesInGroup(group, instance, relatedProps, finalProps);
    }
    #endregion
}
