/*
 * Represents a MySQL stored routine read from INFORMATION_SCHEMA.ROUTINES. Its parameters are
 * queried on first use, filtered by schema and routine name and ordered by position, then cached.
 * Callers pass arguments by position: GetParamDict pairs them with the input parameters in order
 * and pads any that are missing. CallForOne and CallForList then call the procedure through Conn
 * and wrap the outcome, or any argument error, in an API.Result.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;

using tornevo.Core.API;
using tornevo.Core.API.Utils;
using alneria.Connectivity;

namespace tornevo.Core.ORM.Model
{
    [ClassAttributes(TableName = "", TableType = TableTypeEnum.View, TableNameMySql ="INFORMATION_SCHEMA.ROUTINES")]
    public class RoutineSchema : ORMObject, IDescription
    {

        public RoutineSchema() : base()
        {
            Code = -1;
        }
        public RoutineSchema(Dict row) : base(row)
        {

        }
        [ModelAttributes(Field = "ROUTINE_SCHEMA")]
        public string SchemaName { get; set; }
        [ModelAttributes(Field = "ROUTINE_NAME")]
        public string RoutineName { get; set; }
        [ModelAttributes(Field = "ROUTINE_TYPE")]
        public string RoutineType { get; set; }
        [ModelAttributes(Field = "DATA_TYPE")]
        public string DataType { get; set; }
        [ModelAttributes(Field = "DTD_IDENTIFIER")]
        public string DTDIdentifier { get; set; }

        // in Runtime Generated
        private List<RoutineParameter> _parameters = null;
        [JsonIgnore]
        public List<RoutineParameter> Parameters { get { if (_parameters == null) LoadParameters(); return _parameters; } }
        public string[] GetParameterList(string prefix = "@") => Parameters.Where(x => x.ParameterMode != ParameterModeEnum.OUT)
            .SelectToArray(x => prefix + x.ParameterName);
        public string Description { get => RoutineName + "(" + GetParameterList().ToText(", ") + ")"; }

        protected virtual void LoadParameters()
        {
            Log.WriteLine($"Loading parameters for {RoutineName}...");
            // Ordering by ORDINAL_POSITION keeps the list in declared order, which the positional
            // matching in GetParamDict depends on.
            _parameters = Conn
                .ORMListObject<RoutineParameter>(
                    param: new[] {
                        Db.DbParameter("SPECIFIC_SCHEMA", SchemaName),
                        Db.DbParameter("SPECIFIC_NAME", RoutineName)
                    },
                where: "SPECIFIC_SCHEMA = @SPECIFIC_SCHEMA and SPECIFIC_NAME = @SPECIFIC_NAME ", orderby: new[] { "ORDINAL_POSITION" }
            ).ToList();
        }
        public override void LoadChildren(bool ondemand)
        {
            if (ondemand)
                LoadParameters();
        }
       
        public API.Result<TResult> CallForOne<TResult>(params object[] parameters)
        {
            var res = new API.Result<TResult> ();
            var pdict = GetParamDict(parameters);
            // An argument-count error is returned before any database call.
            if (res.Check(pdict).HasErrors)
                return res;
            // The dictionary keys are the bare parameter names, without the "@" prefix.
            var reader = Conn.CallProcedure<TResult>(RoutineName,pdict.Object, Conn.GetCS(false, null));
            // The result object is copied only when the call reports Finished.
            if (res.Check(reader).Finished)
            {
                res.Object = reader.Object;
            }
            return res;

        }
        public API.Result<List<TResult>> CallForList<TResult>(params object[] parameters)
        {
            var res = new API.Result<List<TResult>>();
            var pdict = GetParamDict( parameters);
            if (res.Check(pdict).HasErrors)
                return res;
            var reader = Conn.CallProcedureList<TResult>(RoutineName,pdict.Object, Conn.GetCS(false, null));
            if (res.Check(reader).Finished)
            {
                res.Object = reader.Object;
            }
            return res;

        }
        private API.Result<Dictionary<string, object>> GetParamDict(params object[]  parameters)
        {
            var res = new API.Result< Dictionary<string, object>>();
            Dictionary<string, object> pdict = null;

            var ins_params = Parameters.WhereToArray(x => x.IsInput);
            // Fewer arguments than inputs are allowed and padded, but more is an error. With 3
            // inputs, 2 arguments are padded to 3, while 4 arguments give "expects 3 input
            // parameters, but 4 were provided".
            if (ins_params.Length >= parameters.Length)
            {
                // padd the rest of the array
                parameters = parameters.PadArray(ins_params.Length);
                // The i-th input parameter's name maps to the i-th argument.
                pdict = ins_params.SelectWithIndex().ToDictionary((x => x.Item2.ParameterName), x => parameters[x.Item1]);

                res.Object = pdict;
            }
            else
            {
                res.AddError($"Invalid number of parameters. {RoutineName} expects {ins_params.Count()} input parameters, " +
                        $"but {parameters.Length} were provided.");
            }
            return res;

        }
    }
}
