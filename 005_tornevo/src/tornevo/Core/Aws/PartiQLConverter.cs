/*
 * Turns a parameterised command into a PartiQL statement by textual substitution of parameter
 * values. It runs statements against DynamoDB and converts the result items into a DataTable.
 * Substitution uses the placeholder templates from the shared conditions config. The client is
 * built with default settings, so credentials and region come from the SDK's default resolution.
 * Only string attribute values reach the table.
 */
using Amazon.DynamoDBv2;
using Amazon.DynamoDBv2.Model;
using tornevo.Core.API.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using tornevo.Core.ORM;

namespace tornevo.Core.Aws;

public class PartiQLConverter
{
    private readonly AmazonDynamoDBClient _dynamoDBClient;
    private readonly PartiQLCond cond;
    private readonly PartiQLConds conds;

    public PartiQLConverter()
    {
        _dynamoDBClient = new AmazonDynamoDBClient();
        cond = new PartiQLCond();
        conds = new();
    }

    public string ConvertCommandToPartiQL(string sqlQuery, List<DbParameter> parameters)
    {
        var cfg = conds.Config;

        foreach (DbParameter parameter in parameters)
        {
            string name = parameter.ParameterName;
            string template = null;

            List<string> values = new();
            // An array with several values uses the multi-value template; a one-element array
            // falls back to the single-value template.
            if (parameter.Value is object[] objValues)
            {
                values = objValues.SelectToList(x=>x.ToDefaultString());
                if (values.Count > 1) template = cfg.ParameterMultiNameTemplate;
                else template = cfg.ParameterNameTemplate;

            } else
            {
                values.Add(parameter.Value.ToDefaultString());
                template = cfg.ParameterNameTemplate;
            }

            // The placeholders derived from the template and name are replaced in order by the
            // values at the same index, as plain text with no quoting added here.
            var replacements = TextUtils.ExtractValues(template, name);
            for (int i = 0; i < replacements.Length; i++)
            {
                sqlQuery = sqlQuery.Replace(replacements[i], values[i]);
            }

        }
        return sqlQuery;
    }

    public DataTable ExecutePartiQLQuery(string partiQLQuery)
    {
        var request = new ExecuteStatementRequest
        {
            Statement = partiQLQuery
        };

        // Result blocks the calling thread, and a failure surfaces wrapped in an
        // AggregateException.
        var response = _dynamoDBClient.ExecuteStatementAsync(request).Result;

        return ConvertResponseToDataTable(response.Items);
    }

    private DataTable ConvertResponseToDataTable(List<Dictionary<string, AttributeValue>> items)
    {
        DataTable table = new DataTable();

        foreach (var item in items)
        {
            // Columns come only from the first item, so later items must not carry attributes the
            // first lacks, since the row indexer throws for unknown columns. No items gives a
            // table with no columns.
            if (table.Columns.Count == 0)
            {
                // Create columns based on the first item's keys
                foreach (var key in item.Keys)
                {
                    table.Columns.Add(key);
                }
            }

            // Add row to the DataTable
            DataRow row = table.NewRow();
            foreach (var kvp in item)
            {
                row[kvp.Key] = GetValueFromAttributeValue(kvp.Value);
            }
            table.Rows.Add(row);
        }

        return table;
    }

    private object GetValueFromAttributeValue(AttributeValue attributeValue)
    {
        // Only the string member is read, so numeric, boolean, list or map attributes become null
        // cells.
        return attributeValue.S;
    }
}
