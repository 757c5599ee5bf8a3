using System;
using System.Windows.Forms;
using DaltaVio.Mod.Registration;
using tornevo.Core.API;
using tornevo.Core.ORM.Model;

namespace DaltaVio.WebRequests
{
    /// <summary>
    /// Looks up a tax number (AFM) at the public registry of the tax authority (CustomersGsis.CallGsis)
    /// with the user's registry credentials, kept in the company options.
    /// </summary>
    internal static class AFMGSISWebRequest
    {
        const string UsernameField = "opt_username_afmgsis";
        const string PasswordField = "opt_password_afmgsis";

        /// <summary>
        /// The registry credentials: the kept ones (tryauto), or the ones the user enters in the
        /// credentials dialog (kept for next time). Null when there are none or the user cancels.
        /// </summary>
        public static Tuple<string, string> GetCredentials(bool tryauto, Form parent)
        {
            if (tryauto)
            {
                var kept = AuthenticationDialog.ReadHeadlessOptions(UsernameField, PasswordField, null);
                return string.IsNullOrEmpty(kept.Item1) || string.IsNullOrEmpty(kept.Item2) ? null : new Tuple<string, string>(kept.Item1, kept.Item2);
            }
            using (MySimpleForm f = MetaData.CreateModalForm())
            {
                f.FormBorderStyle = FormBorderStyle.FixedSingle;
                f.Owner = parent;
                var dialog = MetaData.OpenUserControlInModal(typeof(AuthenticationDialog), f.MyPanel, null, f, tornevo.Core.API.Resource1.Title_WebServicePublicRegistration, UsernameField, PasswordField, null, true, tornevo.Core.API.Resource1.Title_WebServicePublicRegistration) as AuthenticationDialog;
                if (dialog == null || dialog.Cancelled) return null;
                return new Tuple<string, string>(dialog.Username, dialog.Password);
            }
        }

        /// <summary>The argument form AsyncAction runs: (afm, tryauto, parent form).</summary>
        public static Result<Individual> gsisService(Tuple<string, bool, Form> args) => gsisService(args.Item1, args.Item2, args.Item3);

        public static Result<Individual> gsisService(string afm, bool tryauto, Form parent)
        {
            var credentials = GetCredentials(tryauto, parent);
            if (credentials == null)
            {
                var r = new Result<Individual>();
                r.AddError(tornevo.Core.API.Resource1.Title_WebServicePublicRegistration);
                return r;
            }
            return CustomersGsis.CallGsis(afm, credentials.Item1, credentials.Item2);
        }
    }
}
