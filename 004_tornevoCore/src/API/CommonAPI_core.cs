/*
 * Shared helpers for reading stored credentials and for blocking new records when the registration
 * is read-only. ReadCredentials reads three named string entries from a JSON settings file and
 * builds AppCredentials only when both username and password are non-blank; otherwise it reports
 * one error naming the fields and the file. CheckForReadonlyMode returns an informational item for
 * a new record under a restricted registration mode, or null otherwise.
 */
using System.Text.Json;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.SimplifiedHTML;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using alneria.Connectivity;
using Tlk.API.Licensing;

namespace tornevo.Core.API;

public class CommonAPI_core
{
    public static Result<AppCredentials> ReadCredentials(string username_field, string password_field, string url_field, string filename)
    {
    	Result<AppCredentials> result = new();
    	var credentialsResult = CommonAPI.ReadJsonSettings(filename);
        if (credentialsResult.Finished)
        {
    	    string username = "";
    	    string password = "";
    	    string url = null;

            if (credentialsResult.Object is not null && credentialsResult.Object.ContainsKey(username_field) && credentialsResult.Object[username_field] is string)
                username = credentialsResult.Object[username_field] as string;
    	    if (credentialsResult.Object is not null && credentialsResult.Object.ContainsKey(password_field) && credentialsResult.Object[password_field] is string)
                password = credentialsResult.Object[password_field] as string;
            // The URL is optional: a blank url_field skips the lookup and url stays null.
            if (!string.IsNullOrWhiteSpace(url_field) && credentialsResult.Object is not null && credentialsResult.Object.ContainsKey(url_field) && credentialsResult.Object[url_field] is string)
                url = credentialsResult.Object[url_field] as string;

    	    // Any miss, such as an unreadable file, an absent or non-string entry or a blank
    	    // value, falls through to the single error below.
    	    if (!string.IsNullOrWhiteSpace(username) && !string.IsNullOrWhiteSpace(password))
            {
                result.Object = new AppCredentials(username, password, url);
                return result;
            }
        }

        result.AddError(string.Format(Resource1.Common_CannotReadCredentialsFile, username_field, password_field, filename));
        return result;
    }

    public static ResultItem? CheckForReadonlyMode<T>(T ormobject,
                                                      int? code = default) where T : ORM.Model.ORMObject
    {
        // Since default for int? is null, any passed code counts, so code 0 or -1 marks a new
        // record, as does an object whose Code is zero or below.
        if (Registration.UserRegInfo.IsReadOnlyMode != Registration.ReadOnlyModeEnum.NoRestriction
              && (  //If creating a new record, display appropriate message
                   (code != default && code <= 0) 
                || (ormobject != null && ormobject.Code <= 0)))
        {
            // The message stays null for any restricted mode other than the two named below.
            string? message = null;
            if (Registration.UserRegInfo.IsReadOnlyMode == Registration.ReadOnlyModeEnum.ReadOnlyDueToAlternativeOwner)
                message = Resource1.Common_CannotCreateNewRecord_AlternativeOwner;
            else if (Registration.UserRegInfo.IsReadOnlyMode == Registration.ReadOnlyModeEnum.ReadOnlyDueToStatus)
                message = Resource1.Common_CannotCreateNewRecord_StatusExpired;

            //We don't want the error causing a rollback
            return new ResultItem
            {
                Message = message,
                Kind = ResultItemKindEnum.Information
            };
        }

        return null;
    }
}
