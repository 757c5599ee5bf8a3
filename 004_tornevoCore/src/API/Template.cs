/*
 * Saves an Invoice-derived object in one transaction after a validation step that adds no checks
 * of its own. ValidateEdit returns provider.Result unchanged, and Edit stops there when that
 * result is not Finished or when checkonly is set.
 */
using System;
using tornevo.Core.API.Authentication;
using tornevo.Core.API.Utils.Extensions;
using alneria.Connectivity;
using tornevo.Core.DataTypes;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.Sql;
using System.Transactions;
using tornevo.Core.ORM.Model.myDATA;
using IsolationLevel = System.Transactions.IsolationLevel;

namespace tornevo.Core.API
{
    internal class Template : APIClass
    {

        internal static Result Edit<T>(Provider<T> provider, bool checkonly = false) where T : Invoice, new()
        {
            // No new Result is made, so errors are merged into the provider's own Result and any
            // items already on it remain.
            Result result = ValidateEdit(provider);

            if (!result.Finished || checkonly)
                return result;

            var ok = false;
            try
            {
                long version = ConnBase.CurrentVersion > 0 ? ConnBase.CurrentVersion : conn.AskForCurrentVersion();
                using (ConnContext ctx = new(version, null))
                {
                    ctx.BeginTransaction();

                    var code = provider.Object.Code;
                    DataChange dataChange = default;

                    dataChange = provider.Object.SaveChanges();

                    if (code <= 0)
                    {
                        code = dataChange.AffectedCode;
                    }

                    // The second SaveChanges, with true, runs in the same transaction before
                    // Commit, so a failure in either save skips the commit.
                    provider.Object.SaveChanges(true);

                    ctx.Commit();
                    ok = true;
                }
            }
            catch (Exception ex)
            {
                ConnContext.ResetStatic();
                result.MergeItems(HandleDBExceptions(ex, true));
            }

            if (ok)
            {
                result.Success = "OK";
            }

            return result;
        }

        internal static Result ValidateEdit<T>(Provider<T> provider) where T : Invoice, new()
        {
            Result r = provider.Result;

            return r;
        }

    }
}
