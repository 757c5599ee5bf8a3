/*
 * Shared base for the Digital Client example classes. It holds the static service and console
 * writer that the derived examples call, plus a default caller identity, console helpers that
 * print result items, and random pickers for plates, brands, service categories and invoice kinds,
 * all built on Random.Shared.
 */
using tornevo.Core.Services.AADE.DigitalClient.Validation;
using tornevo.Core.API;
using tornevo.Core.ORM.Model.External.AADE.DCL;

namespace tornevo.Core.Services.AADE.DigitalClient.Examples;

public class CommonExamples
{
    /// <summary>
    /// Must be assigned before any example runs, because every example dereferences it without a
    /// null check.
    /// </summary>
    public static DigitalClientService digitalClientService { get; set; }
    /// <summary>
    /// Expression-bodied, so each access reads Configuration.ConsoleOut again instead of keeping
    /// the first value.
    /// </summary>
    protected static AnsiConsoleOut _out => Configuration.ConsoleOut;
    /// <summary>
    /// One instance shared by every derived example that doesn't declare its own local userInfo;
    /// its EntityVatNumber stays null.
    /// </summary>
    protected static UserInfo userInfo = new()
    {
        EntityVatNumber = null,
        UserId = "user001",
        Role = "ServiceManager"
    };

    public static void LogInfo(IEnumerable<ResultItem> errors)
    {
        foreach (var error in errors)
            _out.ShowInfo($"   - {error.ToString()}");
    }

    public static void LogErrors(IEnumerable<ResultItem> errors)
    {
        foreach (var error in errors)
            _out.ShowError($"    - {error.ToString()}");
    }

    // Helper methods to generate random test data

    protected static string GenerateRandomPlateNumber(bool domestic)
    {
        string[] prefixes = domestic
        ? ["YZM", "KBT", "XAA", "MNK"]  // Domestic plates
        : ["ABC", "WW"];  // Foreign plates
        // The prefix is chosen uniformly from four domestic or two foreign options. Next(1000,
        // 9999) excludes its upper bound, so the number is 1000–9998 and always four digits,
        // giving values like "KBT-4821".
        var prefix = prefixes[Random.Shared.Next(prefixes.Length)];
        var number = Random.Shared.Next(1000, 9999);
        return $"{prefix}-{number}";
    }

    protected static string GetRandomVehicleBrand()
    {
        string[] brands = ["BMW", "Mercedes-Benz", "Audi", "Volkswagen", "Toyota", "Honda"];
        return brands[Random.Shared.Next(brands.Length)];
    }

    protected static ProvidedCategoryServiceType GetRandomServiceCategory()
    {
        var categories = new[]
        {
            ProvidedCategoryServiceType.ServiceByAgreement,
            ProvidedCategoryServiceType.FreeService
        };
        return categories[Random.Shared.Next(categories.Length)];
    }

    protected static DCLInvoiceType GetRandomInvoiceKind()
    {
        var kinds = new[]
        {
            DCLInvoiceType.RetailReceipt,
            DCLInvoiceType.Invoice,
            DCLInvoiceType.ReceiptFromFiscalDevice
        };
        return kinds[Random.Shared.Next(kinds.Length)];
    }
}
