/*
 * Imports a tab-separated file row by row into the database through a caller-supplied editmap
 * function, then asks the user whether to commit the staged changes. FromFileForCustomer and
 * FromFile share one flow: check that the file exists, optionally take a database backup through
 * CreateBackup, open a ConnContext, read the header rows, turn each data row into named arguments,
 * stage it through editmap, and collect staged changes and issues into one ResultFileImport.
 * UpdateIssueDetails ties each issue to its column, while CompileChangeDetails and AppendLogLink
 * build the log and dialog text. FromFileForCustomer adds named corrections and a console progress
 * display; FromFile can run without a transaction and prints progress for each row.
 */
using Amazon.Runtime.Internal;
using tornevo.Core.API.Import;
using tornevo.Core.API.Utils;
using tornevo.Core.PersistentData;
using tornevo.Core.Sql;
using Newtonsoft.Json.Linq;
using Spectre.Console;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Dynamic;
using tornevo.Core.ORM;
using System.Linq.Expressions;
using System.Resources;
using System.Security.AccessControl;
using System.Text;




namespace tornevo.Core.API
{
  /// <summary>
  /// Holds only static members; the two flags below are process-wide and affect both import
  /// methods.
  /// </summary>
  public class _APIClass
  {
        /// <summary>
        /// While false, the OnError callback passed to either import method is never invoked;
        /// issues are only collected in the result and the log file.
        /// </summary>
        private static bool askonerror = false;
        /// <summary>
        /// While true, Delete changes are left out of both the per-row log details and the
        /// confirmation summary; inserts and updates are always reported.
        /// </summary>
        private static bool ignorelogdeletes = true;

        /// <summary>
        /// Runs the import inside a Spectre.Console progress display with two bars, one for rows
        /// processed and one for rows that failed, and lets named corrections rewrite a row before
        /// editmap stages it. Returns early with an error when the file is missing or a requested
        /// backup fails. Otherwise the result carries the merged changes of successful rows, the
        /// issues of failed rows, UserCancelled when no commit was confirmed, and Handled once the
        /// pass ran without an exception.
        /// </summary>
        public static async Task<ResultFileImport> FromFileForCustomer(ImportFormatInfo info, string tsv_filename, bool checkonly, bool createbackup,
									  long currentversion, Func<ArgumentsAsString, bool, long, ResultFileImport> editmap, Func<ArgumentsAsString, Result<ArgumentsAsString>>[] corrections, Action<ResultItem> OnError, Action<ResultItem>? OnSingleStep = null)
	{
		// This method merges all the individual importrows results, into the overall one.

		// Step01: Initialize the result
		var result = new ResultFileImport();
		// Trimmed so that whitespace around the path does not make File.Exists fail.
		tsv_filename = tsv_filename.Trim();
		if (!File.Exists(tsv_filename))
		{
			// Returns before LoadingApp and before any backup, so a missing file touches nothing
			// else.
			result.AddError(String.Format(Resource1.Import_FileNotFound, tsv_filename));
			return result;
		}

		// Puts the output layer into its loading state; RestoreApp is called after the row loop.
		Configuration.Out.LoadingApp();

		// The backup runs before any connection is opened; if its result has errors they are
		// merged into result and no row is read.
		if (createbackup)
			if (result.Check(await CreateBackup()).HasErrors)
				return result;

		try
		{
			using (var cc = new ConnContext()) // This ConnContext it's used to guarantee all the DBFunctions, MCVContext, DataProviders use the same underlying actual database connection. NOT used (yet) to automatically manage the transaction start and end.
			{
				// In check-only mode no transaction is opened; editmap receives checkonly as its
				// second argument.
				if (!checkonly) cc.BeginTransaction();

				// Step1: Read file and iterate over rows
				var lines = File.ReadAllLines(tsv_filename);
				int totalnumlines = lines.Length;
				// The log sits beside the input file with only the extension changed, e.g.
				// items.tsv gives items.log in the same folder.
				string logfile = Path.ChangeExtension(tsv_filename, "log");

				// Collects one line per issue of a failed row; it is written to the log only when
				// errors occur.
				StringBuilder sb_issues = new StringBuilder();
                // Holds the corrections by name and records each time one changed a row, so the
                // log can list them after the loop.
                CorrectionsContext correctionsContext = new CorrectionsContext(corrections);

                // The same timestamp heads both the issue lines and the change details, so both
                // log sections of one run can be matched.
                string timestamp = Configuration.Now.ToString("yyyy-MM-dd HH:mm:ss");
                sb_issues.AppendLine(timestamp);

                {
                    int totalLines = lines.Length;
                    AnsiConsole.Progress()
                    .Start(ctx =>
                    {
                        // MaxValue is the total line count, header rows included, because the bar
                        // is advanced for every line visited.
                        var task = ctx.AddTask("[darkgoldenrod]Processing file...[/]", new ProgressTaskSettings { MaxValue = totalLines });
                        // The error bar uses the same scale but advances once per failed row,
                        // however many issues that row has.
                        var taskerrors = ctx.AddTask("[Red]Errors...[/]", new ProgressTaskSettings { MaxValue = totalLines });

                        bool confirmcommit;

                        for (int rowidx = 0; rowidx < totalLines; rowidx++)
                        {
                            task.Value = rowidx;
                            // Every cell is trimmed; a line with no tab yields a single cell.
                            var values = lines[rowidx].Split('\t').Select(p => p.Trim()).ToArray();

                            // Data rows are tested first, so the captions and field-names rows are
                            // recognised only when their indices are below Idx_FirstDataRow; other
                            // header lines are ignored.
                            if (rowidx >= info.Idx_FirstDataRow)
                            {
                                // A blank line either ends the data or is skipped, depending on
                                // the format's StopAtFirstEmptyRow.
                                if (values.All(p => String.IsNullOrWhiteSpace(p)))
                                {
                                    if (info.StopAtFirstEmptyRow)
                                    {
                                        break;
                                    }
                                    continue;
                                }


                                ArgumentsAsString args = new ArgumentsAsString();
                                // Missing trailing cells become empty strings and cells beyond the
                                // known field names are ignored, e.g. a row with two cells under
                                // three field names maps the third name to an empty string.
                                for (int i = 0; i < info.Fieldnames.Count; i++)
                                    args.Add(info.Fieldnames[i], values.Length > i ? values[i] : string.Empty);

                                // Apply named corrections
                                ArgumentsAsString args_corrected = args;
                                if (corrections != null)
                                {
                                    // Each correction receives the original args; when one returns
                                    // an object, the row is logged and args_corrected is replaced,
                                    // so when several apply, the output of the last one is what
                                    // editmap sees.
                                    foreach (var item in correctionsContext.NamedCorrections)
                                    {
                                        string item_name = item.Key;
                                        var item_correction = item.Value;

                                        var item_result = item_correction(args);

                                        if (item_result?.Object != null)
                                        {
                                            // Row numbers in messages are one-based: rowidx 4 is
                                            // reported as #5.
                                            string item_text_info = $"#{rowidx + 1}: {item_result.WarningToString}";
                                            correctionsContext.LogAttempt(item_name, item_text_info);
                                            item_text_info += " (custom correction `" + item_name + "`)";

                                            AnsiConsole.WriteLine(item_text_info);
                                            Log.WriteLine(item_text_info);

                                            args_corrected = item_result.Object;
                                        }


                                    }
                                }

                                //this returns the result of the `editmap` function, the Data Staging (Check Only && OnCheck()).
                                var rowresult = editmap(args_corrected, checkonly, currentversion);

                                // The unique id is read from the corrected arguments, so a
                                // correction that rewrites it changes the id shown in the logs.
                                var uniqueid = args_corrected[info.FieldnameUniqueId]?.ToString();
                                // Every staged change is stamped with its row and unique id; the
                                // confirmation log later groups changes by this pair.
                                rowresult.List.ForEach(x => x.StagingInfo = new FileStagingInfo(rowidx, uniqueid));

                                // Issues get the same row stamp and are then linked to their
                                // column and given a readable message by UpdateIssueDetails.
                                rowresult.Items.ToList().ForEach(x =>
                                {
                                    x.ImportFileDetails = new FileStagingInfo(rowidx, uniqueid);
                                    UpdateIssueDetails(info, x);  // updates ImportDetails.FieldName and ImportDetails.ColumnIdx
                                });

                                // A failed row contributes only its issues; its staged changes are
                                // not merged, so they are absent from the summary and totals.
                                if (!rowresult.Finished)
                                {
                                    // Write the error beside its row number.
                                    taskerrors.Increment(1);
                                    foreach (var oneresult in rowresult.Items)
                                    {
                                        var issue_desc = $"#{rowidx + 1} - {uniqueid}:";
                                        var tokens = string.Join("\t", issue_desc, oneresult.Message);

                                        sb_issues.AppendLine(tokens);
                                        // The error dialog's count is taken from result.Items, so
                                        // it counts issues, not rows.
                                        result.Items.Add(oneresult);
                                        if (OnError != null && askonerror)
                                        {
                                            OnError(oneresult);
                                        }
                                    }
                                }
                                else
                                {
                                    // Merge adds this row's staged changes and items to the
                                    // overall result.
                                    result.Merge(rowresult);
                                }
                            }
                            else if (rowidx == info.Idx_CaptionsRow)
                            {
                                // The captions become the friendly names that UpdateIssueDetails
                                // puts into issue messages.
                                info.Friendlynames = values;
                            }
                            else if (rowidx == info.Idx_FieldNamesRow)
                            {
                                // We look for the fieldnames, this could be different from the ones specified in the file format if the user added custom columns.
                                var fieldnames = values.TakeWhile(p => !String.IsNullOrWhiteSpace(p)).ToList();
                                // Names are read up to the first blank cell and compared,
                                // concatenated, with the expected names; a mismatch adds an error
                                // and stops reading, which leaves the result unfinished.
                                if (String.Join("", info.Fieldnames) != String.Join("", fieldnames))
                                {
                                    result.AddError(Resource1.Import_WrongFileFormat);
                                    break;
                                }
                            }
                        }

                        Configuration.Out.RestoreApp();

                        confirmcommit = false;


                        // Any issue leaves the result unfinished; the user then sees the error
                        // count and, outside check-only mode, can still choose to commit.
                        if (!result.Finished)
                        {
                            // Identical issue lines appear only once in the log.
                            var errors_desc = sb_issues.ToString().SplitLines().Distinct();
                            Log.WriteLine(errors_desc.ToTextLines(), logfile);
                            Log.WriteLine(TextUtils.RepeatString("-", 80), logfile);

                            // Logs of all corrections


                            foreach (var item in correctionsContext.Logs)
                            {
                                // Each correction that applied is listed with its recorded
                                // attempts, separated by lines of 80 dashes.
                                Log.WriteLine("Automatic correction applied `" + item.Key + "`", logfile);
                                Log.WriteLine(item.Value.ToTextLines(), logfile);
                                Log.WriteLine(TextUtils.RepeatString("-", 80), logfile);
                            }

                            string text_issues = String.Format(Resource1.Import_ErrorsFound, result.Items.Count) + CommonAPI.NEWLINE + CommonAPI.NEWLINE +
                                                (!checkonly ? Resource1.Import_CommitChangesDespiteErrors + CommonAPI.NEWLINE + CommonAPI.NEWLINE : "") +
                                                AppendLogLink(logfile);

                            // Yes confirms despite the errors; No marks the run cancelled.
                            confirmcommit = APIClass.Out.ShowError(text_issues, OutChoices.YesNo) == OutResult.Yes;
                            if (!confirmcommit)
                            {
                                result.UserCancelled = true;
                            }
                        }
                        else
                        {
                            // A clean check-only pass only reports the count and never commits.
                            if (checkonly)
                            {
                                Configuration.ConsoleOut.ShowInfo(String.Format(Resource1.Import_NoErrorsFound, result.Items.Count));
                                confirmcommit = false;
                            }
                            else
                            {
                                StringBuilder sb_summary = new StringBuilder();
                                StringBuilder sb_details = new StringBuilder();

                                // logfile
                                var allbytag = result.AllByTag;
                                int total = result.Total;
                                // With no staged changes no dialog is shown and the run ends
                                // unconfirmed, which marks it cancelled below.
                                if (total == 0)
                                {
                                    confirmcommit = false;
                                }
                                else
                                {
                                    sb_details.AppendLine(timestamp);

                                    // Changes are grouped per source row; each group gives one log
                                    // line with updates, then deletes, then inserts, e.g. starting
                                    // with #5 - A12: followed by tab-prefixed sections.
                                    foreach (var row in result.AllFlat.GroupBy(x => (x.StagingInfo.RowIdx, x.StagingInfo.UniqueId)))
                                    {
                                        var rowtext = $"#{row.Key.RowIdx + 1} - {row.Key.UniqueId}:";
                                        sb_details.Append(rowtext);

                                        var updates = row.Where(x => x.ExecutionType == TypeOfChange.Update);
                                        if (updates.Any()) sb_details.Append(CompileChangeDetails(info, updates));
                                        var deletes = row.Where(x => x.ExecutionType == TypeOfChange.Delete);
                                        if (!ignorelogdeletes && deletes.Any()) sb_details.Append(CompileChangeDetails(info, deletes));
                                        var inserts = row.Where(x => x.ExecutionType == TypeOfChange.Insert);
                                        if (inserts.Any()) sb_details.Append(CompileChangeDetails(info, inserts));
                                        sb_details.AppendLine();

                                    }

                                    Log.WriteLine(sb_details.ToString(), logfile);


                                    sb_summary.AppendLine(Resource1.Import_ConfirmRecondChanges);
                                    sb_summary.AppendLine();

                                    // AllByTag maps each entity to its changes by type; each count
                                    // becomes one summary line with the entity name translated
                                    // through an Import_EntityName_ key.
                                    foreach (var byentity in allbytag)
                                    {
                                        var entity = byentity.Key;
                                        foreach (var bytype in (byentity.Value))
                                        {
                                            string typetext = bytype.Key.ToString();
                                            // Types other than insert and update keep the enum
                                            // name as their format text; deletes are skipped while
                                            // ignorelogdeletes is set.
                                            if (bytype.Key == TypeOfChange.Insert) typetext = Resource1.Import_RecordsForInsert;
                                            else if (bytype.Key == TypeOfChange.Update) typetext = Resource1.Import_RecordsForUpdate;
                                            else if (bytype.Key == TypeOfChange.Delete) if (ignorelogdeletes) continue;
                                            sb_summary.AppendLine("<p align=left>" + string.Format(typetext, bytype.Value.Length, Translations.S("Import_EntityName_" + entity)) + "</p>");

                                        }
                                    }

                                    string text_changes = sb_summary.ToString() + CommonAPI.NEWLINE + CommonAPI.NEWLINE + AppendLogLink(logfile);

                                    confirmcommit = APIClass.Out.ShowWarning(text_changes, OutChoices.YesNo) == OutResult.Yes;
								}
							}
						}

						// The commit happens inside the progress callback while cc is still open;
						// check-only runs never commit, even when confirmed.
						if (!checkonly & confirmcommit)
						{
							cc.Commit();
						}
						// Every path without confirmation, including a clean check-only pass, ends
						// with UserCancelled set.
						if (!confirmcommit)
						{
							result.UserCancelled = true;
						}
                    });
                }

                // Reached only when no exception was thrown; otherwise Handled stays false.
                result.Handled = true;
            }
		}
		catch (Exception exc)
		{
			// Exceptions from reading, staging or committing are logged and turned into an error
			// item instead of propagating to the caller.
			Log.Exc(exc);
			result.AddError(exc.Message);
		}

		if (result.Total > 0 && !result.UserCancelled)
            ObjectLists.ResetItems();   // reload caches after actual data changes


        return result;
	}

	/// <summary>
	/// Writes a user backup of the database into the application temp folder, creating the folder
	/// first when needed. A failed backup's items are merged into the returned result so callers
	/// can test HasErrors; a successful one returns an empty Result.
	/// </summary>
	private static async Task<Result> CreateBackup()
	{
		Result result = new Result();

		// The trailing separator marks the path as a folder.
		string backup_path = Configuration.app_temp_dir + Path.DirectorySeparatorChar;

		if (!Directory.Exists(backup_path))
		{
			Directory.CreateDirectory(backup_path);
		}

		Log.WriteLine(string.Format("Creating db backup in temp folder ({0}).", backup_path));
		var backup_result = await DBTasks.Backup.CreateUserBackup(backup_path, alneria.API.DBTasks.BackupReason.ImportScript);
		if (!backup_result.Finished)
		{
			result.MergeItems(backup_result);

			return result;
		}
        Log.WriteLine("DB backup created.");


		return result;
	}

	/// <summary>
	/// Runs the same import flow as FromFileForCustomer, without named corrections or progress
	/// bars. Each data row prints its index against the total line count, failing rows print their
	/// message and raw cells, and successful rows log an ok line. usetransaction decides whether a
	/// transaction is opened and committed; while it is false, Commit is never called on cc.
	/// </summary>
	public static async Task<ResultFileImport> FromFile(ImportFormatInfo info, string tsv_filename, bool checkonly, bool createbackup, bool usetransaction,
													  long currentversion, Func<ArgumentsAsString, bool, long, ResultFileImport> editmap, Func<ArgumentsAsString, Result<ArgumentsAsString>>[] corrections, Action<ResultItem> OnError, Action<ResultItem>? OnSingleStep = null)
    {
		// This method merges all the individual importrows results, into the overall one.

		// Step01: Initialize the result
		var result = new ResultFileImport();
		tsv_filename = tsv_filename.Trim();
		if (!File.Exists(tsv_filename))
		{
			result.AddError(String.Format(Resource1.Import_FileNotFound, tsv_filename));
			return result;
		}
        Configuration.Out.LoadingApp();

        if (createbackup)
        if (result.Check(await CreateBackup()).HasErrors)
			return result;

		try
		{
			using (var cc = new ConnContext()) // This ConnContext it's used to guarantee all the DBFunctions, MCVContext, DataProviders use the same underlying actual database connection. NOT used (yet) to automatically manage the transaction start and end.
			{
				// & evaluates both sides; a transaction starts only outside check-only mode and
				// only when usetransaction is true.
				if (!checkonly & usetransaction) cc.BeginTransaction();

				// Step1: Read file and iterate over rows
				var lines = File.ReadAllLines(tsv_filename);
				int totalnumlines = lines.Length;
				string logfile = Path.ChangeExtension(tsv_filename, "log");

				StringBuilder sb_issues = new StringBuilder();
				string timestamp = Configuration.Now.ToString("yyyy-MM-dd HH:mm:ss");
				sb_issues.AppendLine(timestamp);

				{
					for (int rowidx = 0; rowidx < lines.Length; rowidx++)
					{
						var values = lines[rowidx].Split('\t').Select(p => p.Trim()).ToArray();

						if (rowidx >= info.Idx_FirstDataRow)
						{
							if (values.All(p => String.IsNullOrWhiteSpace(p)))
							{
								if (info.StopAtFirstEmptyRow)
								{
									break;
								}
								continue;
							}


							ArgumentsAsString args = new ArgumentsAsString();
							for (int i = 0; i < info.Fieldnames.Count; i++)
								args.Add(info.Fieldnames[i], values.Length > i ? values[i] : string.Empty);

							// Prints the zero-based line index against the total line count, e.g.
							// 7 / 120.
							AnsiConsole.WriteLine(rowidx.ToString() +" / " +totalnumlines.ToString());
							//this returns the result of the `editmap` function, the Data Staging (Check Only && OnCheck()).
							var rowresult = editmap(args, checkonly, currentversion);

							var uniqueid = args[info.FieldnameUniqueId]?.ToString();
							rowresult.List.ForEach(x => x.StagingInfo = new FileStagingInfo(rowidx, uniqueid));

							rowresult.Items.ToList().ForEach(x =>
							{
								x.ImportFileDetails = new FileStagingInfo(rowidx, uniqueid);
								UpdateIssueDetails(info, x);  // updates ImportDetails.FieldName and ImportDetails.ColumnIdx
							});

							if (!rowresult.Finished)
							{
								// Write the error beside its row number.
								 foreach (var oneresult in rowresult.Items)
								{
									var issue_desc = $"#{rowidx + 1} - {uniqueid}:";
									var tokens = string.Join("\t", issue_desc, oneresult.Message);
                                    AnsiConsole.WriteLine(tokens);
                                    // The raw cells are echoed, joined by a vertical bar, so the
                                    // console shows the row that produced the issue.
                                    AnsiConsole.WriteLine(values.ToText(" | "));
                                    sb_issues.AppendLine(tokens);
									
									result.Items.Add(oneresult);
									if (OnError!=null && askonerror)
									{
										OnError(oneresult);
									}
									Configuration.Out.LoadingApp();
								}
							}
							else
							{
								result.Merge(rowresult);
                                var sn = Resource1.Import_Row;
                                var ta = " ";
                                var o = rowidx + 1;
                                // Logs the one-based row number: rowidx 4 gives the Import_Row
                                // resource text followed by 5: ok.
                                Log.WriteLine(sn + ta + o + ":  ok");
							}
						}
						else if (rowidx == info.Idx_CaptionsRow)
						{
							info.Friendlynames = values;
						}
						else if (rowidx == info.Idx_FieldNamesRow)
						{
							// We look for the fieldnames, this could be different from the ones specified in the file format if the user added custom columns.
							var fieldnames = values.TakeWhile(p => !String.IsNullOrWhiteSpace(p)).ToList();
							if (String.Join("", info.Fieldnames) != String.Join("", fieldnames))
							{
								result.AddError(Resource1.Import_WrongFileFormat);
								break;
							}
						}
					}
				}
                Configuration.Out.RestoreApp();
                bool confirmcommit = false;
				if (!result.Finished)
				{
					// Unlike FromFileForCustomer, issue lines are written as collected, without
					// removing duplicates and without correction logs.
					Log.WriteLine(sb_issues.ToString(), logfile);

					string text = String.Format(Resource1.Import_ErrorsFound, result.Items.Count) + CommonAPI.NEWLINE + CommonAPI.NEWLINE +
										(!checkonly ? Resource1.Import_CommitChangesDespiteErrors + CommonAPI.NEWLINE + CommonAPI.NEWLINE : "") +
										AppendLogLink(logfile);

                    confirmcommit = APIClass.Out.ShowError(text, OutChoices.YesNo) == OutResult.Yes;
                    if (!confirmcommit)
                    {
                        result.UserCancelled = true;
                    }
				}
				else
				{
					if (checkonly)
					{
						Configuration.Out.ShowInfo(String.Format(Resource1.Import_NoErrorsFound, result.Items.Count));
					}
					else
					{
                        StringBuilder sb = new StringBuilder();
						StringBuilder sbdetails = new StringBuilder();

						// logfile
						var allbytag = result.AllByTag;
                        int total = result.Total;
                        // An empty staged set leaves confirmcommit false, so the run ends marked
                        // cancelled.
                        if (total == 0)
                        {

                        }
                        else
                        {
                            sbdetails.AppendLine(timestamp);

                            foreach (var row in result.AllFlat.GroupBy(x => (x.StagingInfo.RowIdx, x.StagingInfo.UniqueId)))
                            {
                                var rowtext = $"#{row.Key.RowIdx + 1} - {row.Key.UniqueId}:";
                                sbdetails.Append(rowtext);

                                var updates = row.Where(x => x.ExecutionType == TypeOfChange.Update);
                                if (updates.Any()) sbdetails.Append(CompileChangeDetails(info, updates));
                                var deletes = row.Where(x => x.ExecutionType == TypeOfChange.Delete);
                                if (!ignorelogdeletes && deletes.Any()) sbdetails.Append(CompileChangeDetails(info, deletes));
                                var inserts = row.Where(x => x.ExecutionType == TypeOfChange.Insert);
                                if (inserts.Any()) sbdetails.Append(CompileChangeDetails(info, inserts));
                                sbdetails.AppendLine();

                            }

                            Log.WriteLine(sbdetails.ToString(), logfile);


                            sb.AppendLine(Resource1.Import_ConfirmRecondChanges);
                            sb.AppendLine();

                            foreach (var byentity in allbytag)
                            {
                                var entity = byentity.Key;
                                foreach (var bytype in (byentity.Value))
                                {
                                    string typetext = bytype.Key.ToString();
                                    if (bytype.Key == TypeOfChange.Insert) typetext = Resource1.Import_RecordsForInsert;
                                    else if (bytype.Key == TypeOfChange.Update) typetext = Resource1.Import_RecordsForUpdate;
                                    else if (bytype.Key == TypeOfChange.Delete) if (ignorelogdeletes) continue;
                                    sb.AppendLine("<p align=left>" + string.Format(typetext, bytype.Value.Length, Translations.S("Import_EntityName_" + entity)) + "</p>");

                                }
                            }

                            string text = sb.ToString() + CommonAPI.NEWLINE + CommonAPI.NEWLINE + AppendLogLink(logfile);

                            confirmcommit = APIClass.Out.ShowWarning(text, OutChoices.YesNo) == OutResult.Yes;
                        }
					}
				}

					// Committing needs all three conditions: not check-only, confirmed, and a
					// transaction opened at the start.
					if (!checkonly & confirmcommit & usetransaction)
					{
						cc.Commit();
					}
					if (!confirmcommit)
					{
						result.UserCancelled = true;
					}


              
                result.Handled = true;
			}
		}
		catch (Exception exc)
		{
			Log.Exc(exc);
			result.AddError(exc.Message);
		}

		if (result.Total > 0 && !result.UserCancelled)
            ObjectLists.ResetItems();   // reload caches after actual data changes

        return result;
	}


	/// <summary>
	/// Links an issue to its column and rewrites its message. The column is looked up by the
	/// issue's Field and then by its Tag; e.g. with field names Code, Name and Field Name, the
	/// index is 1 and the friendly name is Friendlynames[1]. When neither is found, the index stays
	/// -1 and the name last tried serves as the friendly name.
	/// </summary>
	private static void UpdateIssueDetails(ImportFormatInfo info, ResultItem oneresult)
	{
		var all_fieldnames = info.Fieldnames.ToList();
		string fieldname = oneresult.Field;
		int idx = -1;
		if (fieldname != null) idx = all_fieldnames.IndexOf(fieldname);
		if (idx == -1 && oneresult.Tag!=null)
		{
			fieldname = oneresult.Tag;
			idx = all_fieldnames.IndexOf(fieldname);
		}
		// Friendlynames holds the cells of the captions row, indexed like the file's columns.
		string friendlyname = idx >= 0 ? info.Friendlynames[idx] : fieldname;

		oneresult.ImportFileDetails.FieldName = fieldname;
		oneresult.ImportFileDetails.ColumnIdx = idx;


		var text = oneresult.Message;
		// A message with placeholders gets the friendly name inserted; every message then gets the
		// name in brackets and the tag appended, e.g. Value missing [Item code]: Code.
		if (text.HasPlaceholders() > 0)
			text = string.Format(text, friendlyname);
		oneresult.Message=$"{text} [{friendlyname}]: {oneresult.Tag ?? ""}";


	}


	// This method compiles the SingleDataChange[] so that field changes appear as Fieldname[:New value (Current value)] in the logfile.
	private static string CompileChangeDetails(ImportFormatInfo info, IEnumerable<SingleDataChange> ar)
	{
		string result = "";
		// Each change type present forms one tab-prefixed section: updates list every ORM field as
		// [friendly name] = new value (original value), e.g. Update: [Name] = B (A) / [Qty] = 3
		// (2); other types list only each change's tag followed by [-].
		foreach (var item in ar.GroupBy(x=>x.ExecutionType))
		{
			string subresult = "";
			if (item.Key == TypeOfChange.Update)
			{
				var orm = item.SelectMany(x=>x.ORMFields);
				subresult = string.Join(" / ", orm.Select(x => $"[{info.GetFriendlyName(x.PropertyName)}] = {x.Value} ({x.OrigValue})"));
			}
			else
			{
				subresult = string.Join(" / ", item.Select(x => x.Tag + " [-] "));
			}
			result += "\t"+item.Key.ToString() + ": " + subresult;
		}
		return result;
	}

	/// <summary>
	/// Builds the markup placed under the dialog text: a right-aligned, smaller link whose target
	/// is the log file path and whose label comes from the resources.
	/// </summary>
	private static string AppendLogLink(string logfile)
	{   // append log link...

		return $"<p align=right><size=-1>" + $"<a href={logfile}>{Resource1.Import_OpenLogFile}</a></size></p>" ;

	}
}
}
