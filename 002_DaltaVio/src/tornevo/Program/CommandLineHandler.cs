/*
 * Parses the process arguments. For a caller not yet logged in, HandleArguments first takes an
 * optional owner override. It then runs one-shot commands (customer or item import, a SQL
 * statement, offline activation, deactivation, debug-mode toggles) that return 0, and start-up
 * switches (safe mode, debug mode, login owner, sign box) that let start-up continue. The data
 * migration command runs its flow only for a logged-in caller and yields 0 or -1.
 * PreHandleArguments separately resolves an admin API method from the arguments and opens a
 * console that announces it.
 */
using DaltaVio;
using ConsoleUI.Utils;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Admin;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.AnsiConsoleExt;
using tornevo.Core.DataTypes;
using tornevo.Core.DataTypes.Entities;
using tornevo.Core.DataTypes.Infrastructure.Database;
using tornevo.Core.ORM.Model;
using Spectre.Console;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Cryptography.X509Certificates;
using alneria.API.Admin;
using static tornevo.Core.API.Utils.TextUtils;
using static System.Collections.Specialized.BitVector32;

namespace tornevo.Program
{
	internal static class CommandLineHandler
	{
		/// <summary>
		/// Returns 0 or -1 when a command was handled here, and null when start-up should go on.
		/// </summary>
		internal static int? HandleArguments(bool isLoggedIn, string[] clargs, out string login_owner)
		{
			login_owner = null;
			if (!isLoggedIn)
			{
				if (clargs.Length > 0 && (clargs[0].StartsWith("owner:") || clargs[0].StartsWith("owner_readonly:")))
				{
					// Only the text between the first and second colon is used, so
					// owner_readonly:abc gives owner abc in read-only mode.
					var parts = clargs[0].Split(':');

					var apiresult = Core.Program.InitApi();
					if (!apiresult.Finished) return 0;

					var result = Support.SetAlternativeOwner(parts[1], parts[0] == "owner_readonly");
					if (!result.Finished) return 0;

					// The owner argument is dropped so the checks below read the remaining
					// arguments from index 0; owner:abc safemode is then handled as safemode.
					clargs = clargs.Skip(1).ToArray();
				}

				if (clargs.Length > 0)
				{
					if (clargs.Length > 1 && string.Equals(clargs[0], "import_customers", StringComparison.OrdinalIgnoreCase))
					{
						ConsoleOut.AttachParentConsole();
						Configuration.LogQueriesForScript = true;
						Configuration.SetLogQueries(true);
						if (!_Program.StartForCommandLine().CheckAndShow()) return 0;
						var xlsx_filename = clargs[1].Trim();
						// The optional third and fourth arguments are a password, null when
						// absent, and an original file name, empty when absent.
						var userpassword = clargs.Length > 2 ? clargs[2].Trim() : null;
						var origfile = clargs.Length > 3 ? clargs[3].Trim() : "";
						var info = SupportImport_Customers.ImportXlsXFileInfoForCustomers;
						// The import is awaited through BlockUntilCompletion, so it ends before the process.
						var data = AsyncHelper.BlockUntilCompletion(() => SupportImport_Customers.CustomersImportFileFormConsole(info, xlsx_filename, userpassword, origfile, true));
						// 0 is returned whatever the outcome of the import.
						return 0;
					}

					if (clargs.Length > 1 && string.Equals(clargs[0], "import_items", StringComparison.OrdinalIgnoreCase))
					{
						ConsoleOut.AttachParentConsole();
						Configuration.LogQueriesForScript = true;
						Configuration.SetLogQueries(true);
						if (!_Program.StartForCommandLine().CheckAndShow()) return 0;
						var xlsx_filename = clargs[1].Trim();
						var userpassword = clargs.Length > 2 ? clargs[2].Trim() : null;
						var origfile = clargs.Length > 3 ? clargs[3].Trim() : "";
						var info = SupportImport_Items.ImportXlsXFileInfoForItems;
						var data = AsyncHelper.BlockUntilCompletion(() => SupportImport_Items.ItemsImportFileFormConsole(info, xlsx_filename, userpassword, origfile, true));
						return 0;
					}

					// The suffix of the command picks where the SQL comes from, and the prefix
					// decides whether rows are expected.
					if (clargs.Length > 1 && clargs[0]?.ToLower() is "exec_file" or "exec_text" or "query_file" or "query_text") {
						ConsoleOut.AttachParentConsole();
						Configuration.Out = new AnsiConsoleOut();
						// The SQL comes from the file or is the argument itself.
						var content = (string)null;
						if(clargs[0].ToLower().EndsWith("_file")) {
							var filename = clargs[1].Trim();
							// A missing file stops the command here, before the program is started
							// for the command line.
							if (string.IsNullOrWhiteSpace(filename) || !File.Exists(filename))
							{
								Configuration.Out.ShowError($"Filename {filename} doesn't exist");
								return 0;
							}
							content = File.ReadAllText(filename);
						}
						else if(clargs[0].ToLower().EndsWith("_text")){
							content = clargs[1].Trim();
						}

						// One statement on the program's database: a query prints its rows, any other its count of rows changed.
						if (!_Program.StartForCommandLine().CheckAndShow()) return 0;
						var query = clargs[0].ToLower().StartsWith("query");
						var res = AsyncHelper.BlockUntilCompletion(() => tornevo.Core.API.DBTasks.SQLTerminal.CallDbStatement(query, content, null, Configuration.conn.GetCS(false, null)));
						if (!res.Finished) Configuration.Out.ShowError(res.GetFirstError.Message);
						else if (query && AnsiConsoleTableExtensions.AnsiSQLTable(res.Object, null, content, 15) is { } table) AnsiConsole.Write(table);
						else Configuration.Out.ShowInfo($"{res.Number} rows affected");
						return 0;
					}
				}

				
				// While this file exists, query logging is on at every start; debugmode-start
				// creates it and debugmode-stop deletes it.
				var debugmode_file = Path.Combine(Configuration.app_dir, "debugmode");
				if (clargs.Length > 0)
				{

					if (clargs.Length > 0 && clargs[0].ToLower() == "offline_request")
					{
						var IO = Configuration.Out;
						string key = null;
						if (clargs.Length > 1 && clargs[1] != null) key = clargs[1].Trim();

						if (IO.ShowQuestion(RegistrationKey.MESSAGE_CONFIRM_OFFLINE_REQUEST) == OutResult.Yes)
						{
							Log.WriteLine("Starting offline request procedure...");

							var result = Core.Program.InitApi();
							var client = Alneria.WebRequests.HttpClientWrapperFactory.Get();

							if (key != null)
							{
								Log.WriteLine("Trying CheckAndSavePKey for the given key");
								try
								{
									var check = Configuration.AuthKeys.CheckAndSavePKey(key);
									Log.WriteLine("CheckAndSavePKey result: " + check);
								}
								catch (Exception ex)
								{
									IO.ShowDialog(ex.Message, "CheckAndSavePKey error", OutChoices.OK, exc: ex);
								}
							}

							// Offline activation is tried whether or not a key was given, and even
							// if the key check threw.
							var data = RegistrationKey.TryOfflineActivation();
							if (data.HasErrors && data.GetFirstError is { } error)
							{
								IO.ShowDialog(error, "Η προσπάθεια εναλλακτικής ενεργοποίησης απέτυχε.", OutChoices.OK, true, TimeSpan.FromSeconds(0));
								Log.WriteResult(error);
							}
							else
							{
								IO.ShowSuccess("Η εναλλακτική ενεργοποίηση ολοκληρώθηκε με επιτυχία.");
								Log.WriteLine("Product key activation has been completed.");
							}
						}
						else Log.WriteLine("Offline request procedure cancelled by user.");

						return 0;
					}

					// Unlike the other command names, deactivate is matched with exact case.
					if (clargs[0] == "deactivate")
					{
						if (Configuration.Out.ShowWarning(tornevo.Core.API.Resource1.Support_FLOW_SELF_DEACTIVATEMOVE_DEACTIVATE_Confirm, OutChoices.OKCancel) == OutResult.OK)
							Core.Program.Deactivate();

						return 0;
					}

					// safemode and debugmode only set flags and fall through, so start-up
					// continues with the checks below.
					if (clargs[0].ToLower() == "safemode")
					{
						Configuration.InSafeMode = true;
						Configuration.SetLogQueries(true);
						Log.WriteLine("Starting in SAFE MODE.");
					}
					else if (clargs[0].ToLower() == "debugmode")
					{
						Configuration.SetLogQueries(true);
						Log.WriteLine("Starting in DEBUG MODE (" + clargs[0].ToLower() + ") argument found).");
					}
					else if (clargs[0].ToLower() == "debugmode-start")
					{
						// Failures while asking or while touching the file are logged, and 0 is
						// still returned.
						try
						{
							var msg = "Enable DEBUG MODE (" + clargs[0].ToLower() + ") argument found).";
							if (Configuration.Out.ShowWarning(msg, OutChoices.OKCancel) == OutResult.OK)
							{
								// The file is created empty and its handle is closed at once,
								// because only its existence is checked.
								using (File.Create(debugmode_file)) { }
								Log.WriteLine(msg, true);
							}
						}
						catch (Exception ex) { Log.Exc(ex); }
						

						return 0;
					}
					else if (clargs[0].ToLower() == "debugmode-stop")
					{
						try
						{
							var msg = "Disable DEBUG MODE (" + clargs[0].ToLower() + ") argument found).";
							if (Configuration.Out.ShowWarning(msg, OutChoices.OKCancel) == OutResult.OK)
							{
								if(File.Exists(debugmode_file)) File.Delete(debugmode_file);
								Log.WriteLine(msg, true);
							}
						}
						catch (Exception ex) { Log.Exc(ex); }
						

						return 0;
					}
				}

				// This check comes after the switches, so a file left by debugmode-start enables
				// logging even when there are no arguments.
				if(File.Exists(debugmode_file))
				{
					Configuration.SetLogQueries(true);
					Log.WriteLine("Starting in DEBUG MODE (debugmode file found).");
				}

				if (clargs.Length > 0)
				{
					if (clargs[0].StartsWith("login:"))
					{
						var parts = clargs[0].Split(':');
						// Only the first argument is checked; login: with nothing after it sets an
						// empty owner.
						if (parts.Length > 0) login_owner = parts[1];
					}
				}

				if (clargs.Length > 0)
				{
					// box: may appear at any position, but a value that itself contains a colon is
					// ignored.
					var boxparam = clargs.FirstOrDefault(x => x.StartsWith("box:"));
					if (boxparam != null)
					{
						var parts = boxparam.Split(':');
						if (parts.Length == 2) Configuration.SIGNBOX = tornevo.Core.SignBox.SignBox.EnsureBoxname(parts[1]);
					}
				}
			}

			if (clargs.Length > 0)
			{
				// This check is reached whether or not the caller is logged in.
				if (TextUtils.EqNoCase(clargs[0], AdminAPIEnum.DataMigrationFlow.ToString()))
				{
					if (!isLoggedIn)
					{
						ConsoleOut.AttachParentConsole();
						// Before login, only the console is attached, and null lets start-up
						// continue.
						return null;
					}
					Configuration.ConsoleOut = new AnsiConsoleOut();

					var result = new Result();
					TLK_DataMigration migration = null;

					// PrepareFlow fills migration through ref. An error in the returned task is
					// copied into result and ends the command with -1.
					var _task = SupportDataMigrationFlow.PrepareFlow(ref migration, null);
					if (result.Check(_task).HasErrors) { Configuration.ConsoleOut.ShowDialog(result.GetFirstError, "Error"); return -1; }
					var flow = _task.Object;
					
					var view = FlowProgressConsole<TLK_DataMigration>.CreateSimpleConsole(false);
					view.SetFlow(flow, migration);
					view.InitFlow();
					// This table of EntityId, FinalUserId, StepType and the target environment is
					// shown as text before the flow starts.
					var grid2 = migration.CreateTableRow<TLK_DataMigration>(true,
						x => x.EntityId,
						x => x.FinalUserId,
						x => x.StepType)
							.Insert("Environment (demo/prod)", migration.TargetDatasource)
						.Table();
					view.PreFlowText += () =>
					{
						return grid2.ExportText(true);
					};

					// some early validation
					if (migration.FinalUserId <= 0) { Configuration.ConsoleOut.ShowError("Ο χρήστης δεν έχει συμπληρωμένο το πεδίο Remote Id"); return -1; }
					else
					{
						// The method blocks here until the flow view's task completes.
						view.Show().GetAwaiter().GetResult();
					}
					return 0;
				}
			}

			return null;
		}

		/// <summary>
		/// Returns a Result that holds the matching admin method, holds null when none matches, or
		/// carries the exception when resolving or setting up the console throws.
		/// </summary>
		internal static Result<AdminAPIAttribute> PreHandleArguments(string[] clargs)
		{
			AdminAPIAttribute adminfunc = default;
			var interactive = false;

			try
			{
				List<string> messages = new List<string> { $"Found cmd arguments: '{string.Join(" ", clargs)}'" };
				adminfunc = SupportCore.GetAdminAPIMethod(clargs);
				if (adminfunc == null) return new(adminfunc);

				// The method's InteractiveConsole flag is what is passed on as forcenewconsole.
				interactive = adminfunc?.InteractiveConsole ?? interactive;
				AttachNewConsole(interactive);
				messages.Add(adminfunc.Describe(" "));

				if (adminfunc.RequiresLogin) messages.Add(ColorUtils.Green("Waiting for user to login..."));
				var message = messages.ToTextLines();

				Log.WriteLine(message); // ensure log appears even if only logging info is requested
				// Output is pointed at the default console before the same message is shown there.
				Configuration.ConsoleOut.Set(OutWriterEnum.DefaultConsole);
				Configuration.ConsoleOut.ShowInfo(message);
			}
			catch (Exception ex) { 
				var result = new Result<AdminAPIAttribute>();
				result.AddException(ex, "PreHandleArguments");
				return result;
			}
			

			return new(adminfunc);
		}

		/// <summary>
		/// Passes forcenewconsole to AttachParentConsole, then writes a centered FIGlet title and a
		/// grey rule.
		/// </summary>
		static void AttachNewConsole(bool forcenewconsole)
		{
			ConsoleOut.AttachParentConsole(forcenewconsole);
			var title = new FigletText("i-spirit cli").Centered().Color(Spectre.Console.Color.LightSkyBlue1);
			AnsiConsole.Write(title);
			new Spectre.Console.Rule().RuleStyle("grey").Write();
		}
	}
}
