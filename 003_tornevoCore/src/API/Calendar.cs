/*
 * Handles calendar appointment edits: ValidateEdit returns a Result with no items, and Edit saves
 * the provider's appointment and returns a new Result.
 */
using System;
using bclass = tornevo.Core.API.APIClass;

namespace tornevo.Core.API
{
	internal class Calendar : bclass
	{
		internal static Result ValidateEdit(Provider<CustomerAppointment> provider)
		{
			Result result =new Result();
			return result;
		}

		internal static Result Edit(Provider<CustomerAppointment> provider, bool checkonly = false)
		{
			Result result = new Result();
			provider.Object.Save(false, false, false, null);
			return result;
        }
	}
}
