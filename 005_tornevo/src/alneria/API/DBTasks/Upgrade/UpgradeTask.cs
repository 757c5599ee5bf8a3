/*
 * Groups ordered upgrade steps under a script name and runs them. The constructor gives each step
 * a back-reference to the task, which steps use for console output and for ValidateResult.
 * ValidateResult records the latest result on the task and, through UpgradeDataUtils, throws on
 * failure unless told to continue. ExecuteAll runs the steps in order and stops early only when
 * StopOnCheckError is set.
 */
using ConsoleUI.Utils;
using tornevo.Core;
using tornevo.Core.ORM.Model;
using tornevo.Core.API;
using tornevo.Core.API.Import;
using tornevo.Core.ORM.Model.Logging;
using alneria.Connectivity;
using tornevo.Core.ORM;
using System.Collections.Generic;
using System.Linq;
using System;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Schemas;

using UpgradeContext = alneria.API.DBTasks.Upgrade.UpgradeKind;

namespace alneria.API.DBTasks.Upgrade
{
    public abstract class UpgradeTask : IDescription
    {
        public AnsiConsoleOut? _out => Configuration.ConsoleOut;
        public UpgradeContext Context { get; }
        public string ScriptName { get; }
        public bool StopOnCheckError { get; set; }

        public UpgradeTask(UpgradeContext context, string scriptName, params UpgradeStepBase[] steps)
        {
            Context = context;
            ScriptName = scriptName;

            // This must happen before any step executes, since steps log and validate through
            // Task.
            foreach (var item in steps)
                item.Task = this;

            Steps = steps;
        }

        UpgradeStepBase[] Steps { get; set; }

        public Result Result { get; set; }

        public string Description => "Execution Task: " + ScriptName;

        public IEnumerable<T> GetSteps<T>() where T : UpgradeStepBase => Steps.OfType<T>();

        /// <summary>
        /// A null name returns the first step of type T; otherwise it returns the first one with
        /// that exact name, or null.
        /// </summary>
        public T GetStep<T>(string? name = null) where T : UpgradeStepBase => GetSteps<T>().FirstOrDefault(x => name == null || x.Name == name);

        public Result Validate<T>(ORMObject obj) where T : UpgradeStepBase
        {
            var r = new Result();
            foreach (var item in Steps)
            {
                // Matches the exact runtime type, so subclasses of T are skipped.
                if (typeof(T) == item.GetType() && item.Validate(obj) is ResultItem item2)
                    r.Items.Add(item2);
            }
            return r;
        }

        public Result Start()
        {
            _out.LogInfo(ColorUtils.Yellow(Description) + " " + ColorUtils.Blue("started"));
            return null;
        }

        public Result<T> ValidateResult<T>(Result<T> r, string? desc = null, bool? stopOnCheckError = null)
        {
            // Status is taken before validation, which may throw on an unfinished result.
            var status = (r.Finished ? LogTaskStatus.Finished : LogTaskStatus.Failed);

            ValidateResultBase(r, desc, stopOnCheckError);

            if (r is CheckFuncResult c)
                c.SetStatus(status);

            _out.LogInfo(Description + " " + ColorUtils.Yellow(status.ToString()));

            return r;
        }

        public Result ValidateResultBase(Result r, string? desc = null, bool? throwExcOnError = null)
        {
            // Check results fall back to the task's StopOnCheckError when no choice is passed.
            if (r is CheckFuncResult)
                throwExcOnError ??= StopOnCheckError;

            Result = r;

            UpgradeDataUtils.Validate(r, desc, throwExcOnError);

            return r;
        }

        public Result ExecuteAll(string cs)
        {
            var r = new Result();
            foreach (var item in Steps)
            {
                r.Merge(item.ExecuteBase(cs, stopifexists: StopOnCheckError));
                // Results accumulate in r, so after one step fails r stays unfinished for every
                // later iteration.
                if (!r.Finished && StopOnCheckError)
                    break;
            }
            return r;
        }

        public virtual void UpgradeMasterData(string cs, bool copy_user_editable_columns = true)
        {
            foreach (var item in Steps)
            {
                item.UpdateMasterData(cs, copy_user_editable_columns);
            }
        }
    }

    public class UpgradeDataUtils
    {
        public static Result Failure(Result r, string? desc = null, bool continueGracefully = false)
        {
            if (r is CheckFuncResult c)
                c.SetStatus(LogTaskStatus.Failed);

            // When continuing, r is returned with its failure status. Otherwise the exception
            // message joins a fixed label, desc and the first error.
            if (!continueGracefully)
                throw new Exception(TextUtils.ToTextLines(new[] { "Execution failure: ",
                    desc,
                    r.GetFirstError.Message }));
            else return r;
        }

        public static Result Validate(Result r, string? desc = null, bool? throwExcOnError = null)
        {
            if (!r.Finished)
            {
                // Only an explicit false continues; null or true throws.
                return Failure(r, desc, throwExcOnError == false);
            }
            return r;
        }
    }
}
