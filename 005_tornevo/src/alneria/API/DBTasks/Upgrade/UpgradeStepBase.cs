/*
 * Defines upgrade steps: an abstract base with shared checking, validation and update helpers, a
 * delegate-backed step, and a generic step tied to one ORM type. Each step belongs to an
 * UpgradeTask, which sets Task before any step runs. The generic Execute logs through the task,
 * runs Check, then ExecuteMethod (or the passed method), then Validate, and hands each outcome to
 * Task.ValidateResult. In the checks, NewCode must not exist yet, while Copyfrom and ParentCode
 * must exist.
 */
using ConsoleUI.Utils;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Import;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Logging;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using alneria.Connectivity;

namespace alneria.API.DBTasks.Upgrade
{
    public abstract class UpgradeStepBase : ISummaryStatus<LogTaskStatus>
    {
        protected UpgradeStepBase(string name, string description, int? newCode, int? parentCode)
        {
            Description = description;
            Name = name;
            NewCode = newCode;
            ParentCode = parentCode;
        }

        /// <summary>
        /// Every step reads the connection from global configuration at call time, so that must be
        /// set before a step runs.
        /// </summary>
        protected ConnBase conn => Configuration.conn;

        public int? NewCode { get; set; }
        public int? ParentCode { get; set; }
        public int? Copyfrom { get; set; }

        public UpgradeTask Task { get; set; }
        public string Description { get; set; }
        public string Name { get; private set; }

        public abstract void UpdateMasterData(string cs, bool copy_user_editable_columns = false, string where_clause = null);

        /// <summary>
        /// Always reports NotStarted; it does not follow the step's progress.
        /// </summary>
        public LogTaskStatus Status => LogTaskStatus.NotStarted;
        public string Summary => $"{Description} ({Name})";

        public virtual ResultItem Validate(ORMObject obj)
        {
            return ValidateCommon(obj) ?? null;
        }

        /// <summary>
        /// Only the code is compared, and only when NewCode is set. A step without NewCode yields
        /// no validation item.
        /// </summary>
        public virtual ResultItem? ValidateCommon(ORMObject obj)
        {
            if (NewCode is int code)
                return CompareValues("Code", code, obj.Code);
            return null;
        }

        /// <summary>
        /// For example, expected 5 and found 7 gives "Values mismatch for Code. expected: 5 found:
        /// 7" as an error item; equal values give null.
        /// </summary>
        public ResultItem? CompareValues<T>(string desc, T expected, T other)
        {
            return !(expected.Equals(other)) ?
                 new ResultItem($"Values mismatch for {desc}. " +
                            $"expected: {expected.ToDefaultString()} " +
                            $"found: {other.ToDefaultString()}", kind: ResultItemKindEnum.Error) : null;
        }

        public virtual Result<bool> Check(string cs, bool? stopiftrue = null)
        {
            return null;
        }

        /// <summary>
        /// Flags a problem when the comparison outcome matches cond_IfEquals. With true, an equal
        /// found value is the error (record exists); with false, an unequal one is (record
        /// missing). On a problem, Object is true and, if expect_False is set, the task validates
        /// the result at once. A null expected value adds an error and leaves Object unset.
        /// </summary>
        public Result<bool> CheckValuesBase<T>(string cs, string description, object expectedValue, object foundValue, bool cond_IfEquals, bool expect_False = true)
        {
            Result<bool> r = new Result<bool>();
            var ft = typeof(T);

            var desc = description + " on '" + ft.Name + "': ";
            if (expectedValue != null)
            {
                var guardValue = expectedValue.Equals(foundValue);
                // Example: expected 12, found 12, cond_IfEquals true gives guardValue true, so the
                // error says value '12' exists.
                if (guardValue && cond_IfEquals || !guardValue && !cond_IfEquals)
                {
                    r.AddError(desc + $": value '{expectedValue}' {(guardValue ? "exists" : "missing")}.");
                    r.Object = true;
                    if (expect_False) Task.ValidateResult(r);
                    return r;
                }
                else
                    r.Object = false;
            }
            else
                r.AddError(desc + "failed because expected value is missing");
            return r;
        }
        /// <summary>
        /// Loads the K record by code and takes its Code as the found value. A code of zero or
        /// less, or no record, gives null, so an exists check passes and a missing check fails. A
        /// null code fails both. stopiftrue is passed on as expect_False.
        /// </summary>
        protected Result<bool> CheckCode<K>(string cs, string fieldname, int? code, bool checkifexists, bool stopiftrue = true) where K : ORMObject, new()
        {
            Result<bool> r = new Result<bool>();

            r.MergeItemsOrObject(CheckValuesBase<K>(cs, "Check if record exists for " + fieldname,
                code,
                code > 0 ? ((ORMObject)conn.ORMObject<K>(code.Value, cs)) is ORMObject omm ? omm.Code : null : null, checkifexists, stopiftrue));
            return r;
        }

        public virtual Result ExecuteBase(string cs, bool? stopifexists = true)
        {
            return null;
        }

        public virtual void UpdateMasterData<T>(string cs, bool copy_user_editable_columns = false, string? where_clause = null) where T : ORMObject, new()
        {
            var m = ORMObject.GetDBMetadata(typeof(T));
            var pkName = m.PrimaryKeyField;

            // Without a where clause, the update is limited to the row whose primary key equals
            // NewCode. With neither, null is passed as the clause.
            conn.UpdateMasterTable<T>(cs, where_clause ?? (NewCode is not null ? $" ({pkName} = {NewCode}) " : null)!, copy_user_editable_columns);
        }

        public virtual int UpdateRecords(string table, string where, DBParameters set_params, string cstring, DBParameters where_params = null, bool useupdated = false)
        {
            int updCount = conn.UpdateRecords(cstring, table, where, set_params?.ToArray(), out var sqlUpdate, simulate: false, where_param: where_params?.ToArray(), useupdated: useupdated);
            // Logs the affected row count as an SQL comment.
            Log.WriteAsSqlComment($"({updCount} records updated)");
            return updCount;
        }

        /// <summary>
        /// Runs the action under a handler that records failures into r, labelled with the
        /// description, the name or a placeholder. When ifErrorThrow is set, IfErrorThrowExc is
        /// then called on r.
        /// </summary>
        public void RunAction(Result r, Action value, bool ifErrorThrow = true)
        {
            ResultExceptionHandler.Run(Description ?? Name ?? "(Upgrade step name missing)", r, () =>
            {
                value.Invoke();
            });
            if (ifErrorThrow)
                r.IfErrorThrowExc();
        }

    }
    /// <summary>
    /// Step that runs a delegate, passing the connection and itself. It has no code checks and its
    /// master-data update does nothing. An exception becomes an error holding the message and stack
    /// trace.
    /// </summary>
    public class UpgradeStepCommon : UpgradeStepBase
    {
        public Func<ConnBase, UpgradeStepBase, object> Func { get; }

        public UpgradeStepCommon(string name, string description, Func<ConnBase, UpgradeStepBase, object> func) : base(name, description, null, null)
        {
            Func = func;
        }

        public override void UpdateMasterData(string cs, bool copy_user_editable_columns, string? where_clause = null)
        {

        }

        public override Result ExecuteBase(string cs, bool? stopifexists = true)
        {
            var r = new Result<object>();
            try
            {
                r.Object = Func(conn, this);
            }
            catch (Exception ex)
            {
                r.AddError("Exception thrown while executing " + Name, IEnumerableExtensions.ToTextLines(new[] { ex.Message, ex.StackTrace }));
            }
            return r;
        }
    }

    /// <summary>
    /// Step for one ORM type T. InputObj carries the record that a subclass writes.
    /// </summary>
    public class UpgradeStep<T> : UpgradeStepBase where T : ORMObject, new()
    {
        public T InputObj { get; set; }

        public UpgradeStep(string name, string description, int? newCode = null, int? parentCode = null)
            : base(name, description, newCode, parentCode)
        {
        }

        public override Result ExecuteBase(string cs, bool? stopifexists = true)
        {
            return Execute(cs, null, stopifexists);
        }

        public virtual Result<T> Execute(string cs, Func<Result<T>> method, bool? stopifexists = true)
        {
            var r = new Result<T>();
            Task._out.LogInfo(" - " + ColorUtils.Green(Summary));

            // A check that did not finish, or that reports true because the guarded condition was
            // found, ends the step before anything is written.
            var check = r.Check<bool>(Task._out.RunOne(() => Check(cs, stopifexists), Description + ": CheckExists", true, ResultItemKindEnum.Error));
            if (!check.Finished || check.Object)
                return Task.ValidateResult(r, Summary);

            var exec = r.Check<T>(Task._out.RunOneLong(() =>
            {
                // A subclass's ExecuteMethod result is used when present; the passed method runs
                // only when ExecuteMethod returns null.
                var r2 = ExecuteMethod(cs) ?? method();
                return r2;
            }, "Execute"));
            if (!exec.Finished)
                return Task.ValidateResult(r);

            r.Object = exec.Object;
            // Validation runs on the written object after Object is set, so a mismatch adds an
            // error to an otherwise successful step.
            r.Check(Task._out.RunOne(() => Validate(exec.Object), "Validate result", true, ResultItemKindEnum.Error));
            return Task.ValidateResult(r);
        }
        public virtual Result<T> ExecuteMethod(string cs)
        {
            return null;
        }

        public override Result<bool> Check(string cs, bool? stopiftrue = null)
        {
            // An explicit argument overrides the task-wide StopOnCheckError.
            bool guardStop = stopiftrue ?? Task.StopOnCheckError;
            var r = new Result<bool>();
            // Checks run in the order NewCode, Copyfrom, ParentCode and return at the first one
            // that reports true.
            if (NewCode is int code)
                if (r.Check(CheckIfCodeExists(cs, "NewCode", code, guardStop)).Object)
                    return r;
            if (Copyfrom is int codeCopy)
                if (r.Check(CheckIfCodeMissing(cs, "CopyFrom", Copyfrom, guardStop)).Object)
                    return r;
            if (ParentCode is int codeParent)
                if (r.Check(CheckIfCodeMissing(cs, "ParentCode", ParentCode, guardStop)).Object)
                    return r;
            return r;
        }

        public virtual Result<bool> CheckIfCodeExists(string cs, string fieldname, int? code, bool stopiftrue = true) => CheckCode<T>(cs, fieldname, code, true, stopiftrue);

        public virtual Result<bool> CheckIfCodeMissing(string cs, string fieldname, int? code, bool stopiftrue = true) => CheckCode<T>(cs, fieldname, code, false, stopiftrue);

        public override void UpdateMasterData(string cs, bool copy_user_editable_columns, string? where_clause = null)
        {
            UpdateMasterData<T>(cs, copy_user_editable_columns, where_clause);
        }
    }
}
