/*
 * Validates and saves Associate records and checks whether one may be deleted. ValidateEdit checks
 * that Name and IntCode are unique among records with the same customer code and stops at the
 * first clash. Edit runs that validation and, unless only checking, saves the object; database
 * exceptions become result items. EditMap builds an Associate from string arguments and the
 * configured customer code and sends it through Edit. ValidateDelete looks for other associates,
 * appointments or invoices that point at the code, and Delete hands the Associate table to the
 * shared delete.
 */
using System;
using System.Data.Common;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.API;

public class Associates : APIClass
{
    public static Result ValidateEdit(Provider<ORM.Model.Associate> provider, bool checkonly = false)
    {
        if (!provider.Result.Finished) return provider.Result;

        Result result = new();
        // Condition on cust_code given to IsUnique, e.g. CustomerCode 5 gives "cust_code  = 5" and
        // a null code gives "cust_code  is null".
        string except_currentcode = "cust_code " + (provider.Object.CustomerCode.HasValue ? " = " + provider.Object.CustomerCode : " is null");

        //Check Name
        var name_field = provider.GetField("Name");
        var name_result = provider.Object.IsUnique("Name", except_currentcode);
        if (!name_result.Is)
        {
            string message = CommonAPI.MessageUniqueFieldWithValue(name_result.Value as string);
            result.Items.Add(new ResultItem
                             { Tag = "Name", Message = message, Field = name_field.FieldAttributes.Field, Message2 = name_result.Value?.ToString() });
            // Returning here means at most one uniqueness item is reported, and IntCode is not
            // checked when Name clashes.
            return result;
        }

        //Check IntCode
        var intcode_field = provider.GetField("IntCode");
        var intcode_result = provider.Object.IsUnique("IntCode", except_currentcode);
        if (!intcode_result.Is)
        {
            string message = CommonAPI.MessageUniqueFieldWithValue(intcode_result.Value as string);
            result.Items.Add(new ResultItem { Tag = "IntCode", Message = message, Field = intcode_field.FieldAttributes.Field });
            return result;
        }

        return result;
    }

    public static DataChange Edit(Provider<ORM.Model.Associate> provider, bool checkonly = false)
    {
        DataChange result = new();

        var edit_result = ValidateEdit(provider);
        // With checkonly the validation items are returned and nothing is saved.
        if (!edit_result.Finished || checkonly)
        {
            result.MergeItems(edit_result);
            return result;
        }

        try
        {
            // On success the result is whatever SaveChanges returns; if it throws, the empty
            // DataChange collects the exception items instead.
            result = provider.Object.SaveChanges(); //Update
        }
        catch (Exception ex)
        {
            result.MergeItems(APIClass.HandleDBExceptions(ex));
        }

        return result;
    }

    public static ResultFileImport EditMap(ArgumentsAsString args, bool checkonly, long checkversion)
    {
        ResultFileImport result = new();

        // The customer code comes from Configuration rather than the arguments, and checkversion
        // travels with the object in the Provider.
        DataChange edit_result = Edit(
            new Provider<Associate>(
                new Associate 
                { 
                    CustomerCode = Configuration.opt_cust_code,
                    IntCode = args["IntCode"]!.ToString()!,
                    Email = args["Email"]!.ToString()!,
                    Phone = args["Phone"]!.ToString()!
                }, 
            checkversion), checkonly);

        if (!edit_result.Finished)
        {
            result.MergeItems(edit_result);
            return result;
        }

        return result;
    }

    public static Result<ORMObject?> ValidateDelete(Provider<ORM.Model.Associate> provider)
    {
        Result<ORMObject?> result = new();
        int code = provider.Object.Code;

        if (result.Check(CommonAPI.CheckInternalRecord<ORM.Model.Associate>(provider)))
            return result;

        ORMObject? value = null;
        Dict[] children = Configuration.conn.GetChildrenRelations("sale_code");

        // Lookups run in order and stop at the first hit: a child associate with this
        // sale_code_parent, then an appointment using it as resource, then an invoice.
        if (value == null)
        {
            value = Configuration.conn.ORMObject<Associate>("sale_code_parent = " + code);
        }

        if (value == null)
        {
            value = Configuration.conn.ORMObject<CustomerAppointment>("appo_resourceid = " + code);
        }

        if (value == null)
        {
            value = Configuration.conn.ORMObject<Invoice>("sale_code = " + code);
        }

        // The blocking record is attached so the caller can show what still uses this associate.
        if (value != null)
        {
            result.AddError(Resource1.Common_This_record_cannot_be_deleted_because_is_already_in_use);
            result.Object = value;
        }

        return result;
    }

    internal static Result Delete(int code, long? version, bool checkchildren)
    {
        return APIClass.Delete(ORMObject.GetDBMetadata(typeof(ORM.Model.Associate)).Table!, code, version, checkchildren);
    }
}
