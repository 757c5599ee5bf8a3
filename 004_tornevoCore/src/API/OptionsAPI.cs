/*
 * ValidateEdit runs the settings-edit role check into the provider's Result, or into a new Result
 * when the provider is null. Edit saves the options object and returns a fresh Result that carries
 * nothing from the save.
 */
using System;
using tornevo.Core.API.Authentication;
using tornevo.Core.API.Utils.Extensions;
using tornevo.Core.ORM.Model;
using TimeZoneConverter;


namespace tornevo.Core.API
{
    public class OptionsAPI : APIClass
    {
        [CapabilityAttribute("CAP_SETTINGS_E")]
        public static Result ValidateEdit(Provider<Options> provider)
        {
            var r = provider?.Result ?? new Result();

            if (!r.Check(CheckMethodUserRole<OptionsAPI>("ValidateEdit")))
                return r;
            
            return r;
        }

        internal static Result Edit(Provider<Options> args)
        {
            Result r = new();
            
            DataChange dataChange = args.Object.SaveChanges();
            
            return r;
        }
    }
}
