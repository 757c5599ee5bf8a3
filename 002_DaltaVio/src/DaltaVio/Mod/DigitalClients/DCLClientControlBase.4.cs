/*
 * Builds, once per type, three static lookup tables that map a service kind to the names of the
 * data properties tied to it. The first two tables are keyed by ServiceInvoicingType and the third
 * by ClientServiceType. The names come from the create and update data types, so the instance
 * members of this partial class can look up which fields go with a chosen kind.
 */
namespace DaltaVio.Mod.DigitalClients;

using System;
using System.Collections.Generic;
using System.Linq;

using DaltaVio.ORM;

using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;

using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model.External.AADE.DCL;
using tornevo.Core.Services.AADE.DigitalClient;
using tornevo.Core.Services.AADE.DigitalClient.Integration;
using tornevo.Core.Services.AADE.DigitalClient.ServiceTypes;
using tornevo.Core.Services.AADE.DigitalClient.Validation;

public partial class DCLClientControlBase : MyUserControl, IUIControlChanges
{
    static DCLClientControlBase()
    {
        // These two instances serve only as targets of nameof below. nameof is resolved at compile
        // time to the bare member name, so nameof(_nameOfData.Periodicity) becomes "Periodicity",
        // and the tables hold plain strings that the compiler checks against the real properties.
        _nameOfData = new DigitalClientCreateData();
        _nameOfUpdateData = new DigitalClientUpdateData();

        // OneTime, Common and IndividualImmediateClientService map to empty arrays, so a lookup
        // for them finds no related property.
        _relatedPropsPhase1 = new Dictionary<ServiceInvoicingType, string[]>
        {
            { ServiceInvoicingType.OneTime, new string[] { } },
            { ServiceInvoicingType.Common, new string[] { } },
            // Recurring service: the agreed period and how often it recurs.
            { ServiceInvoicingType.Recurring, [ nameof(_nameOfData.FromAgreedPeriodDate), nameof(_nameOfData.ToAgreedPeriodDate), nameof(_nameOfData.Periodicity), nameof(_nameOfData.PeriodicityOther) ] },
            // Continuous acquisition of rights: the agreed period.
            { ServiceInvoicingType.ContinuousRightsAcquisition, [ nameof(_nameOfData.FromAgreedPeriodDate), nameof(_nameOfData.ToAgreedPeriodDate) ] },
            // Continuous lease: the agreed period and the lessee.
            { ServiceInvoicingType.ContinuousLeaseService, [ nameof(_nameOfData.FromAgreedPeriodDate), nameof(_nameOfData.ToAgreedPeriodDate), nameof(_nameOfData.CustomerVatNumber), nameof(_nameOfData.CustomerCountry) ] },
            // The older names of these kinds, kept for records made with them.
            { ServiceInvoicingType.MandateOfOthers, [ nameof(_nameOfData.CustomerVatNumber), nameof(_nameOfData.CustomerCountry) ] },
            { ServiceInvoicingType.ScheduleOfOccasionalServices, [ nameof(_nameOfData.FromAgreedPeriodDate), nameof(_nameOfData.ToAgreedPeriodDate) ] },
            { ServiceInvoicingType.OngoingProvisionOfContracts, [ nameof(_nameOfData.FromAgreedPeriodDate), nameof(_nameOfData.ToAgreedPeriodDate), nameof(_nameOfData.Periodicity), nameof(_nameOfData.PeriodicityOther) ] },
            { ServiceInvoicingType.IndividualImmediateClientService, new string[] { } },
        };

        // The seed gives every ServiceInvoicingType value an empty array before the merge adds the
        // property names from ServiceTypeHandlerBase.InvoiceAmount_ServInvoicingType. Each of
        // those name sequences is turned into an array by the i => i.ToArray() selector.
        _relatedPropsPhase2 = Enum.GetValues(typeof(ServiceInvoicingType)).Cast<ServiceInvoicingType>()
            .ToDictionary(x => x, x => new string[] { })
            .Merge<ServiceInvoicingType, string, string[]>(ServiceTypeHandlerBase.InvoiceAmount_ServInvoicingType, i => i.ToArray());

        // The names here come from the update data type. IndividualCar and Garage share the same
        // three properties. In ParkingCarWash and Other, [] is a collection expression that gives
        // an empty string array.
        _relatedPropsPhase3 = new Dictionary<ClientServiceType, string[]>
        {
            { ClientServiceType.IndividualCar, new string[]{ nameof(_nameOfUpdateData.OffSiteProvidedService), nameof(_nameOfUpdateData.CooperatingVatNumber), nameof(_nameOfUpdateData.OtherBranch) } },
            { ClientServiceType.Rental, new string[]{ nameof(_nameOfUpdateData.VehicleReturnLocation), nameof(_nameOfUpdateData.IsDiffVehReturnLocation) } },
            { ClientServiceType.Garage, new string[]{ nameof(_nameOfUpdateData.OffSiteProvidedService), nameof(_nameOfUpdateData.CooperatingVatNumber), nameof(_nameOfUpdateData.OtherBranch) } },
            { ClientServiceType.ParkingCarWash, [] },
            { ClientServiceType.Other, [] },
        };
    }
}
