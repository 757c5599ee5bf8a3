using tornevo.Core.ORM.Model.External.AADE.DCL;
using tornevo.Core.Services.AADE.DigitalClient;
using tornevo.Core.Services.AADE.DigitalClient.Validation;
using Xunit;

namespace Core.Tests.AADE;

[Collection("AnsiConsole")]
public class DigitalClientTests
{
    static UserInfo User => new UserInfo { EntityVatNumber = "094014201", UserId = "user001", Role = "ServiceManager" };

    static DigitalClientCreateData Garage(string plate) => new DigitalClientCreateData
    {
        ClientServiceType = ClientServiceType.Garage, Branch = 0, VehicleRegistrationNumber = plate,
        VehicleCategory = VehicleCategoryEnum.Car, CustomerVatNumber = "094014201",
    };

    [Fact] // C28: a valid garage client reaches the local store, which refuses it in trial mode (the licence stand-in refuses)
    public void CreateClient_IsValidated_ThenRefusedByTheTrialCheck()
    {
        TestDb.Start();
        var r = new DigitalClientService().CreateClient(Garage("ΙΚΑ1234"), User).GetAwaiter().GetResult();   // as the DCL screens make it

        Assert.True(r.HasErrors);
        Assert.Contains(tornevo.Core.API.Resource1.Common_NotSupportedInTrialMode, r.ErrorsToString);
        Assert.Null(r.Object);
    }

    [Fact] // the garage rules: a garage client needs the vehicle's plate
    public void GarageClient_WithoutPlate_IsRejectedBeforeStoring()
    {
        TestDb.Start();
        var r = new DigitalClientService().CreateClient(Garage(null), User).GetAwaiter().GetResult();

        Assert.True(r.HasErrors);
        Assert.DoesNotContain(tornevo.Core.API.Resource1.Common_NotSupportedInTrialMode, r.ErrorsToString);
    }
}
