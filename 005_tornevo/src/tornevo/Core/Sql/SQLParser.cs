/*
 * Parses a T-SQL string and pulls metadata out of its first statement only. An UPDATE fills all
 * four fields; an INSERT fills only FromTable; any other statement, or none, returns the struct
 * with every field null. Parse errors are collected but never checked.
 */
namespace tornevo.Core.Sql
{
    using System.IO;
    using System.Collections.Generic;
    using System.Linq;

    using Microsoft.SqlServer.TransactSql.ScriptDom;

    public class SQLParser
    {
        public struct SQLMetadata
        {
            public string FromTable { get; set; }

            public string WhereClause { get; set; }

            public List<string> SetColumnNames { get; set; }

            public List<string> WhereColumnNames { get; set; }
        }
        public static SQLMetadata GetSqlMetadata(string strQuery)
        {
            TSql110Parser parser = new TSql110Parser(true);
            IList<ParseError> errors = new List<ParseError>();

            SQLMetadata ret = new SQLMetadata();

            using (TextReader reader = new StringReader(strQuery))
            {
                StatementList statements = parser.ParseStatementList(reader, out errors);

                if (statements.Statements.Count > 0)
                {
                    if (statements.Statements[0] is UpdateStatement updateStatement)
                    {
                        // Takes the first part of each assigned column, so "SET t.a = 1" yields
                        // "t".
                        ret.SetColumnNames = (updateStatement.UpdateSpecification.SetClauses.Select(p => (p as AssignmentSetClause).Column.MultiPartIdentifier[0].Value)).ToList();

                        // Keeps the first identifier of the target name, so "dbo.Orders" yields
                        // "dbo"; the INSERT branch does the same.
                        ret.FromTable = (((updateStatement.UpdateSpecification as UpdateDeleteSpecificationBase).Target as NamedTableReference).SchemaObject).Identifiers[0].Value;

                        // Cuts the text after the WHERE keyword: for "UPDATE t SET a = 1 WHERE id
                        // = 5" this is " id = 5", leading space kept. An UPDATE without WHERE
                        // throws here, since WhereClause is null.
                        ret.WhereClause = strQuery.Substring((updateStatement.UpdateSpecification as UpdateDeleteSpecificationBase).WhereClause.StartOffset + "where".Length, (updateStatement.UpdateSpecification as UpdateDeleteSpecificationBase).WhereClause.FragmentLength - "where".Length);


                        var f_ind = (updateStatement.UpdateSpecification as UpdateDeleteSpecificationBase).WhereClause.FirstTokenIndex;
                        var l_ind = (updateStatement.UpdateSpecification as UpdateDeleteSpecificationBase).WhereClause.LastTokenIndex;
                        // The range runs from FirstTokenIndex up to but excluding LastTokenIndex,
                        // and only plain Identifier tokens remain, so "WHERE id = 5" gives ["id"].
                        ret.WhereColumnNames = updateStatement.ScriptTokenStream.ToList().GetRange(f_ind, l_ind - f_ind)
                        .Where(p => p.TokenType == TSqlTokenType.Identifier)
                        .Select(p => p.Text)
                        .ToList();
                    }
                    else if (statements.Statements[0] is InsertStatement insertStatement)
                    {
                        ret.FromTable = (((insertStatement.InsertSpecification as DataModificationSpecification).Target as NamedTableReference).SchemaObject).Identifiers[0].Value;
                    }
                }
            }

            return ret;
        }
    }
}
