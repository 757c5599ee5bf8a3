/*
 * Shared static helpers for API operations, with Out and Connection falling back to Program's
 * values until something assigns them. Get turns a provider's object into API JSON. Delete removes
 * one record by primary key inside a transaction at a resolved version. FromFile imports a
 * tab-separated file row by row through a caller-supplied edit function, collecting and logging
 * errors before deciding whether to commit. HandleDBExceptions converts exceptions into result
 * items and, by default, shows the first one in a dialog.
 */
using System;
using System.Linq;
using DaltaVio.Sql;
using System.IO;

namespace DaltaVio.API
{   
    abstract class APIClass
    {  

        private static IOut _out = null;
        /// <summary>
        /// Setting null brings back the Program.Out fallback, since the getter only returns the
        /// stored value when it is non-null.
        /// </summary>
        public static IOut Out { get { return _out??Program.Out; } set { _out=value; } }

        private static Conn _connection = null;
        public static Conn Connection { get { return _connection??Program.conn; } set { _connection=value; } }

        /// <summary>
        /// Wraps the provider's current object as API JSON in a Result and adds no error items.
        /// </summary>
        protected static Result<String> Get<T>(DaltaVio.Provider<T> provider) where T : DaltaVio.ORM.ORMObject, new()
        {
            String json = null;
            T obj = provider.Object;

            json = obj.ToJsonForApi(true);

            return new Result<String>() { Object = json };

        }

        internal static Result Delete(String tablename, int code, long? version=null, bool checkchildren=true)
        {
            Result result = new Result();

            var pkfield = DaltaVio.ORM.ORMObject.GetDBMetadata(tablename).PrimaryKeyField;

            bool save = false;

            // An explicit version wins; otherwise a positive Conn.CurrentVersion is used;
            // otherwise, when it is 0 or below, the version is requested through
            // AskForCurrentVersion.
            version = version ?? (Conn.CurrentVersion > 0 ? Conn.CurrentVersion : Conn.AskForCurrentVersion());

            try
            { 
                using (var context = new ConnContext(version.Value)) 
                {
                    context.BeginTransaction();
                    result.Merge(Program.conn.DeleteLocalRecord(tablename,pkfield, code, checkchildren: checkchildren));

                    // An unfinished result means the delete reported errors, so the transaction is
                    // rolled back and save stays false, leaving Success unset.
                    if (!result.Finished)
                        context.Transaction.Rollback();
                    else
                    {
                        context.Commit();
                        save = true;
                    }
                }
            }
            catch (Exception exc)
            {
                // Static context state is reset before the exception becomes error items, which
                // HandleDBExceptions also shows in a dialog by default.
                ConnContext.ResetStatic();
                result.Merge( HandleDBExceptions(exc));
            }

            if (save)
            {
                result.Success = "OK"; 
            }

            return result;
        }

        /// <summary>
        /// Gates both the OnError callback and the continue-or-cancel dialog for each row error in
        /// FromFile.
        /// </summary>
        static bool askonerror = false;
        internal static Result FromFile(String filename, bool checkonly, long currentversion, Func<ArgumentsAsString, bool, long,Result> editmap, Action<ResultItem> OnError, Action<ResultItem> OnSingleStep=null)
        {
            // Assigns the static Out, so this XtraOut also serves every later caller of Out.
            Out = new XtraOut();
            var result = new Result();

            MetaData.LoadingApp(null);

            try
            {
                using (var context = new ConnContext(0))
                {
                    // In check-only mode no transaction is opened and nothing is committed.
                    if (!checkonly)
                        context.BeginTransaction();

                    String[] headers1 = null;
                    String[] headers2 = null;
                    var lines = System.IO.File.ReadAllLines(filename);
                    bool hasresults = false;
                    int skipped = 0;

                    for (var l = 0; l < lines.Length; l++)
                    {
                        var currentlinearray = (lines[l].Split('\t')).Select(p => p.Trim()).ToArray();
                        // Rows 0 to 3 form the header block: row 0 holds display names, row 1
                        // field names cut at the first blank cell, rows 2 and 3 are ignored, and
                        // data starts at row 4.
                        if (l < 4)
                        {
                            if (l == 0)
                                headers1 = currentlinearray.ToArray();
                            else if (l == 1)
                                headers2 = currentlinearray.TakeWhile(p => !string.IsNullOrWhiteSpace(p)).ToArray();
                        }
                        else
                        {
                            // The first completely blank data row ends the import.
                            if (currentlinearray.All(p => String.IsNullOrWhiteSpace(p)))
                            {
                                //end of section
                                break;
                            }

                            //creo structures combinant headers i valors de la linea
                            var args = new ArgumentsAsString();
                            // Pairs field names with cells by index; with headers2 {"code","name"}
                            // and the row "7\tBox", args gets code=7 and name=Box.
                            for( int i = 0; i< headers2.Length; i++ )
                                args.Add(headers2[i], currentlinearray[i]);

                            var result2 = editmap(args, checkonly, currentversion);

                            if (!result2.Finished)
                            {
                                foreach (var oneresult in result2.Items)
                                {
                                    hasresults = true;
                                    // Row is the zero-based line index; Cell is the position of
                                    // the error's tag among the field names.
                                    oneresult.ImportFileDetails = new Import.ImportFileDetails() { Row = l, Cell = headers2.FindIndex(p=>p==oneresult.Tag) };
                                    var celename = "";
                                    if (headers2.Contains(oneresult.Tag))
                                        celename = headers1[headers2.FindIndex(p => oneresult.Tag == p)];
                                    // Any {0} in the message is filled with the row-0 display name
                                    // of the column whose field name matches the tag, or with an
                                    // empty string when none does.
                                    oneresult.Message = String.Format(oneresult.Message, celename);

                                    result.Items.Add(oneresult);
                                    if (OnError != null && askonerror )
                                    {
                                        OnError(oneresult);
                                    }

                                    // Appends the original cells plus "#message" to filename.log.
                                    Utils.WriteLine(String.Join("\t", currentlinearray) + "\t#" + oneresult.Message, filename + ".log");

                                    // The dialog shows the row as l+1; choosing Cancel returns at
                                    // once without reaching the commit below.
                                    if (askonerror && Out.ShowDialog(DaltaVio.Resource1.Import_Row + " " + (l + 1) + ": " + oneresult.Message + "\n" + Resource1.Import_ContinueAfterError, "Error", OutChoices.OKCancel, true) == OutResult.Cancel)
                                    {
                                        return result;
                                    }

                                    MetaData.LoadingApp(null);
                                }

                            }
                            else
                            {
                                // Counts rows whose edit finished without errors.
                                skipped++;
                            }
                        }

                    }

                    MetaData.RestoreApp();


                    // Commits only outside check mode, and then only when no row failed or the
                    // user confirms committing despite the error count.
                    if (!checkonly && (result.Finished || Out.ShowDialog(String.Format(Resource1.Import_ErrorsFound, result.Items.Count) + DaltaVio.Resource1.Import_CommitChangesDespiteErrors, DaltaVio.Resource1.Common_Warning, OutChoices.OKCancel, true) == OutResult.OK))
                    {
                        context.Commit();
                    }

                    // Number holds the count of clean rows only when no row produced errors.
                    if (!hasresults)
                        result.Number = skipped;

                }


            }
            catch (Exception exc)
            {
                // Exceptions are passed to Utils.Exc and the items gathered so far are still
                // returned.
                Utils.Exc(exc);
            }

            return result;

        }

        internal static Result HandleDBExceptions(Exception exc , bool outputerror = true)
        {
            Result result = new Result();
            // A message starting with RECORD_ALREADY_CHANGED gets the changed-by-another-user
            // text; every other exception gets the generic not-saved text.
            if (exc.Message != null && exc.Message.StartsWith("RECORD_ALREADY_CHANGED"))
            {
                result.Items.Add(new ResultItem() { Tag = exc.Message, Message = DaltaVio.Resource1.RecordAlreadyChangedByOtherUser, Message2 = Resource1.Common_DataWillBeReloaded });
            }
            else
            {
                result.Items.Add(new ResultItem() { Tag = exc.Message, Message = "Data was not saved. Problem has been written in log file" });
            }

            if (outputerror)
            {
                // Only the first item is shown, and Handled marks that the user has already seen
                // the error.
                Program.Out.ShowDialog(result.Items.First(), OutChoices.OK,true);
                result.Handled = true;
            }



            return result;

        }

    }
}
