/*
 * Builds parameterized SQL WHERE fragments. A Condition pairs one ORM field with a match operator
 * and a value, and renders "column op @param" together with a dictionary holding the value.
 * Conditions joins any mix of conditions and nested groups with AND or OR inside parentheses,
 * merging their parameters into one dictionary. The generic Condition looks the field up by name
 * in the metadata of its model type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace tornevo.Core.ORM
{
    public class Condition<T> : Condition where T : ORM.Model.ORMObject
    {
        public Condition(string fieldname, MatchOperatorsEnum matchoperator, object value) : base(ORM.Model.ORMObject.GetDBMetadata(typeof(T)).GetField(fieldname), matchoperator, value) { }
    }
    public class Condition : ICondition
    {
        public MatchOperatorsEnum Operator { get; set; }
        internal ORMField Field { get; set; }
        public object Value { get; set; }
        internal Condition(ORMField field, MatchOperatorsEnum matchoperator, object value) { 
            this.Field = field;
            Operator = matchoperator;
            Value = value;
        }
        internal Condition(DBMetadata dbmetadata, string fieldname, MatchOperatorsEnum matchoperator, object value) : this(dbmetadata.GetField(fieldname), matchoperator, value) { }
        public Tuple<string,Dict> ToSql()
        {
            string fieldname = Field.FieldAttributes.Field;
            List<string> sql_where = new List<string>();
            sql_where.Add(fieldname);
            switch (Operator)
            {
                case MatchOperatorsEnum.Equals: sql_where.Add("="); break;
                case MatchOperatorsEnum.DoesNotEqual: sql_where.Add("<>"); break;
                // Contains and StartsWith wrap the value in LIKE wildcards and store the wrapped
                // value back in Value.
                case MatchOperatorsEnum.Contains: sql_where.Add("like"); Value = "%" + Value.ToString() + "%"; break;
                case MatchOperatorsEnum.StartsWith: sql_where.Add("like") ; Value = Value.ToString() + "%"; break;
                case MatchOperatorsEnum.GreaterThan: sql_where.Add(">"); break;
                case MatchOperatorsEnum.GreaterThanOrEqualTo: sql_where.Add(">="); break;
                case MatchOperatorsEnum.LessThan: sql_where.Add("<"); break;
                case MatchOperatorsEnum.LessThanOrEqualTo: sql_where.Add("<="); break;
            }
            int paramindex = API.Utils.Crypto.random.Next(0,100);
            sql_where.Add("@" + fieldname + "_" + paramindex.ToString());
            Dict parameters = new Dict();
            parameters.Add("@" + fieldname + "_" + paramindex.ToString(), Value);
            return new Tuple<string, Dict>(string.Join(" ", sql_where), parameters);
        }
    }
    public class Conditions : List<ICondition>, ICondition
    {
        /// <summary>
        /// The array ToSql renders, set once by the constructor from the same arguments that fill
        /// the list base.
        /// </summary>
        internal ICondition[] List { get; set; }
        public ConditionOperatorsEnum Operator { get; set; }
        public Conditions(ConditionOperatorsEnum conditionsoperator, params ICondition[] conditionslist) : base(conditionslist) {
            List = conditionslist;
            Operator = conditionsoperator;
        }
        public Tuple<string,Dict> ToSql()
        {
            List<string> strings = new List<string>();
            Dict parameters = new Dict();
            string sql_operator = "";
            switch (Operator)
            {
                case ConditionOperatorsEnum.And: sql_operator = " AND "; break;
                case ConditionOperatorsEnum.Or: sql_operator = " OR "; break;
            }
            var c = this.List.Select(x=>x.ToSql()).ToList();
            for(int i = 0; i < c.Count; i++)
            {
                var q = c[i];
                var sql = q.Item1;
                var dictitems = q.Item2.ToArray();
                strings.Add(sql);                
                for (int k = 0; k < dictitems.Length; k++)
                    parameters.Add(dictitems[k].Key, dictitems[k].Value);
            }
            var s = "( " + string.Join(sql_operator, strings) + " )";
            return new Tuple<string, Dict>(s, parameters);
        }
    }
}
