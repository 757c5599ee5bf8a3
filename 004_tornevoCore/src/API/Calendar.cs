/*
 * Edits customer appointments: ValidateEdit checks the caller's role for the method marked with
 * CAP_CALENDAR_E, and Edit saves the appointment only when that validation finishes.
 */
using tornevo.Core.API.Authentication;
using tornevo.Core.ORM.Model;
using System;

namespace tornevo.Core.API;

public class Calendar : APIClass
{
    [Capability("CAP_CALENDAR_E")]
	public static API.Result ValidateEdit(Provider<CustomerAppointment> provider)
	{
	    API.Result result = new();
		if (!result.Check(UserPermissions.CheckMethodUserRole<Calendar>(nameof(ValidateEdit))))
            return result;

		return result;
	}

	public static API.Result Edit(Provider<CustomerAppointment> provider, bool checkonly = false)
	{
	    API.Result result = new();

		API.Result result_validate = ValidateEdit(provider);
        if (!result_validate.Finished)
        {
            result.Merge(result_validate);
            return result;
        }

		provider.Object.Save();
		return result;
	}
}
