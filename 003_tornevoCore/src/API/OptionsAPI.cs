/*
 * Saves the given Options object's changes and returns a new Result.
 */
using tornevo.Core.ORM.Model;
using System;

namespace tornevo.Core.API
{
	internal class OptionsAPI : APIClass
	{
		internal static Result Edit(Provider<Options> args)
		{
			var result = new Result();

			args.Object.SaveChanges();

			return result;
		}
	}
}
