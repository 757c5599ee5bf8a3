namespace DaltaVio.Mod.DigitalClients;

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
    /// <summary>
    /// Property names are taken with nameof, so renaming a property on the data classes updates
    /// these lists at compile time.
    /// </summary>
    static DCLClientControlBase()
    {
        _nameOfData = new DigitalClientCreateData();
        _nameOfUpdateData = new DigitalClientUpdateData();

        // Phase-1 fields per invoicing type; IndividualImmediateClientService has no entry here,
        // so a lookup by indexer for it would throw.
        _relatedPropsPhase1 = new Dictionary<ServiceInvoicingType, string[]>
        {
            { ServiceInvoicingType.MandateOfOthers, [ nameof(_nameOfData.CustomerVatNumber), nameof(_nameOfData.CustomerCountry) ] },
            { ServiceInvoicingType.ScheduleOfOccasionalServices, [ nameof(_nameOfData.FromAgreedPeriodDate), nameof(_nameOfData.ToAgreedPeriodDate) ] },
            { ServiceInvoicingType.OngoingProvisionOfContracts, [ nameof(_nameOfData.FromAgreedPeriodDate), nameof(_nameOfData.ToAgreedPeriodDate), nameof(_nameOfData.Periodicity), nameof(_nameOfData.PeriodicityOther) ] }
        };

        // Every invoicing type starts with an empty array so each has a key before the amount
        // fields from ServiceTypeHandlerBase are merged in.
        _relatedPropsPhase2 = new Dictionary<ServiceInvoicingType, string[]>
        {
            { ServiceInvoicingType.IndividualImmediateClientService, new string[]{ } },
            { ServiceInvoicingType.MandateOfOthers, new string[]{ } },
            { ServiceInvoicingType.OngoingProvisionOfContracts, new string[]{ } },
            { ServiceInvoicingType.ScheduleOfOccasionalServices, new string[]{ } }
        }.Merge(ServiceTypeHandlerBase.InvoiceAmount_ServInvoicingType, i => i.ToArray());

        // ClientServiceType.Other maps to an empty array and so has no extra fields.
        _relatedPropsPhase3 = new Dictionary<ClientServiceType, string[]>
        {
            { ClientServiceType.IndividualCar, new string[]{ nameof(_nameOfData.OffSiteProvidedService), nameof(_nameOfData.CooperatingVatNumber), nameof(_nameOfData.OtherBranch) } },
            { ClientServiceType.Rental, new string[]{ nameof(_nameOfData.VehicleReturnLocation), nameof(_nameOfData.IsDiffVehReturnLocation) } },
            { ClientServiceType.Other, [] },
        };
    }
}
