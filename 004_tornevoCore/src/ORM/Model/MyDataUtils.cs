/*
 * Reads the provider, result, request and response types attached as attributes to each request
 * kind, and resolves which notification send method applies, falling back to the configured
 * option.
 */
namespace tornevo.Core.ORM.Model;
using tornevo.Core;
using WebRequests;
using API.Utils;

public static class MyDataUtils
{
    public static MyDATAProviders GetProvider(this InvRequestKind invreqkind)
                => invreqkind.GetEnumAttr<myDATA.ProviderAttribute>()?.Provider ?? MyDATAProviders.Provider_None;

    public static Type? GetResultType(this InvRequestKind invreqkind)
                => invreqkind.GetEnumAttr<myDATA.MyDATAResultAttribute>()?.ResultType;

    public static Type? GetRequestType(this InvRequestKind invreqkind)
                => invreqkind.GetEnumAttr<myDATA.RequestTypeAttribute>().RequestType;

    public static Type? GetResponseType(this InvRequestKind invreqkind)
                => invreqkind.GetEnumAttr<myDATA.ResponseTypeAttribute>().ResponseType;

    public static NotifySendMethod? OptionsSendMethod => tornevo.Core.Configuration.options.GetItemValue<NotifySendMethod>(OptItems.MyDataProvider_tornevo_SendMethod);

    public static NotifySendMethod? GetSendMethod(this NotifySendMethod? value)
    {
        // A null value, or Default while IsOtherMyDATAProvider(null) returns null, is replaced by
        // the configured send method; any other value is kept as given.
        return value == null || (tornevo.Core.API.Invoices.IsOtherMyDATAProvider(null) == null && value == NotifySendMethod.Default) ? OptionsSendMethod : value;
    }

    public static bool RequiresEmail(this NotifySendMethod value)
    {
        // Email_ERP, Email and Hybrid need an email address; the other methods do not.
        return (new NotifySendMethod[] {
                NotifySendMethod.Email_ERP,
                NotifySendMethod.Email,
                NotifySendMethod.Hybrid }).Contains(value);
    }

    public static NotifySendMethod[] GetValidSendMethods(bool useprovider)
    {
        // With a provider, five methods are offered (Default, Email, Snailmail, Hybrid, Archive);
        // without one, only Default and Email_ERP.
        if (useprovider)
            return new NotifySendMethod[]
            {
                NotifySendMethod.Default,
                NotifySendMethod.Email,
                NotifySendMethod.Snailmail,
                NotifySendMethod.Hybrid,
                NotifySendMethod.Archive
            };
        else
            return new NotifySendMethod[]
            {
                NotifySendMethod.Default,
                NotifySendMethod.Email_ERP
            };
    }
}
