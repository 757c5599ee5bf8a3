/*
 * Wraps one DynamoDB client in helpers that turn string pairs into SDK requests, send them, and
 * fold the outcome or any caught exception into a Result. Item operations map each value to a
 * string attribute. The PartiQL helpers build statement text from a table path, a where clause and
 * parameters, and add an ORDER BY on the sort key when the table metadata registered by the
 * constructor knows that table. QueryIndex and UpdateItemsInIndex build key condition expressions
 * with ":name" placeholders. UpdateItemsInIndex runs a query and then sends one update per
 * returned item. Several methods block on the SDK's async calls instead of awaiting them.
 */
using Amazon.DynamoDBv2;
using Amazon.DynamoDBv2.Model;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.DataTypes.Entities.Base;
using tornevo.Core.ORM;
using alneria.Connectivity;

namespace tornevo.Core.Aws
{
    public class AwsDynamoDB
    {
        /// <summary>
        /// Assigned once in the constructor, fixed to the EU West 1 region. It is public, so
        /// callers can use it directly alongside the helpers.
        /// </summary>
        public AmazonDynamoDBClient client = null!;

        /// <summary>
        /// AwsDynamoDBMetadata.Init is a static call, so the table list is shared by every
        /// instance. QueryPartiQLInner reads it to find sort keys. If tables is null, whatever
        /// metadata is already registered stays as it is.
        /// </summary>
        public AwsDynamoDB(string accessid, string accesskey, DynamoDBTable[] tables)
        {
            client = new AmazonDynamoDBClient(accessid, accesskey, Amazon.RegionEndpoint.EUWest1);
            if (tables != null) AwsDynamoDBMetadata.Init(tables);
        }

        /// <summary>
        /// Uses the older AttributeUpdates form with a PUT action on each attribute, so every
        /// listed attribute is overwritten with a string value.
        /// </summary>
        public Result<bool> UpdateItem(string tablename,  (string, string)[] itemKeyInfo,  params (string,string)[] updateData)
        {
            Result<bool> result = new Result<bool>();
            try
            {
                // Repeating an attribute name in updateData or itemKeyInfo makes ToDictionary
                // throw. The catch records that as an internal exception, and Object stays false.
                Dictionary<string, AttributeValueUpdate> valueUpdates = updateData.ToDictionary(x => x.Item1, y => new AttributeValueUpdate() { Action = AttributeAction.PUT, Value = new AttributeValue() { S = y.Item2 } });
                Dictionary<string, AttributeValue> itemKeys = itemKeyInfo.ToDictionary(x => x.Item1, y => new AttributeValue() { S = y.Item2 });
                UpdateItemRequest request = new UpdateItemRequest() { 
                    TableName = tablename, 
                    Key = itemKeys, 
                    AttributeUpdates = valueUpdates
                };

                UpdateItemResponse response = client.UpdateItemAsync(request).GetAwaiter().GetResult();
                // A response other than 200 OK gives false without adding any message to the
                // result.
                result.Object = response.HttpStatusCode == System.Net.HttpStatusCode.OK;
            }
            catch (Exception ex)
            {
                result.AddException(ex, "AwsDynamoDB.UpdateItem", MessageVisibility.Internal);
            }
            return result;
        }

        public Result<bool> PutItem(string tablename, params (string,string)[] data)
        {
            Result<bool> result = new Result<bool>();
            try
            {
                // The AttributeValue(string) constructor stores each value as a string (S)
                // attribute.
                Dictionary<string, AttributeValue> item = data.ToDictionary(x => x.Item1, y => new AttributeValue(y.Item2));

                PutItemRequest request = new PutItemRequest
                {
                    TableName = tablename,
                    Item = item
                };

                PutItemResponse response = client.PutItemAsync(request).GetAwaiter().GetResult();
                result.Object = response.HttpStatusCode == System.Net.HttpStatusCode.OK;
            }
            catch (Exception ex)
            {
                result.AddException(ex, "AwsDynamoDB.PutItem", MessageVisibility.Internal);
            }
            return result;
        }
        public Result<Dict<string>> GetItem(string tableName, (string, string)[] keys)
        {
            var result = new Result<Dict<string>>();
            try
            {
                // As in PutItem, a duplicate key name makes ToDictionary throw, and the exception
                // is recorded by the catch.
                Dictionary<string, AttributeValue> itemKeys = keys.ToDictionary(x => x.Item1, x => new AttributeValue(x.Item2));


                var request = new GetItemRequest
                {
                    TableName = tableName,
                    Key = itemKeys
                };

                var response = client.GetItemAsync(request).GetAwaiter().GetResult();
                // Only the S member is read, so any attribute that is not a string appears in the
                // Dict with a null value.
                result.Object = new Dict<string>(response.Item.ToDictionary(x => x.Key, x => x.Value.S));

            }
            catch (Exception ex)
            {
                // Unlike UpdateItem and PutItem, the exception is recorded without a location tag
                // or visibility.
                result.AddException(ex);
            }
            return result;
        }

        /// <summary>
        /// Builds text such as "UPDATE T SET a = :a, b = :b WHERE cond". The condition string is
        /// inserted as given. Any exception becomes a plain error message carrying only ex.Message.
        /// </summary>
        public async Task<Result<int>> UpdatePartiQL(string tableName, Dictionary<string, object> valuesToUpdate, string condition)
        {
            var result = new Result<int>();
            try
            {
                string updateExpression = $"UPDATE {tableName} SET ";

                foreach (var kvp in valuesToUpdate)
                {
                    updateExpression += $"{kvp.Key} = :{kvp.Key}, ";
                }

                // Removes the separator left after the last assignment. For example, "SET a = :a,
                // b = :b, " becomes "SET a = :a, b = :b".
                updateExpression = updateExpression.TrimEnd(',', ' ');
                updateExpression += $" WHERE {condition}";

                using (var updateCommand = new PartiQLCommand(client))
                {
                    updateCommand.CommandText = updateExpression;

                    foreach (var kvp in valuesToUpdate)
                    {
                        updateCommand.AddParameter(new PartiQLParameter { ParameterName = kvp.Key, Value = kvp.Value });
                    }

                    var updateResultOptions = new QueryResultOptions
                    {
                        StopStrategy = StopQueryStrategy.None
                    };

                    var updateQueryResult = await updateCommand.ExecutePartiQLQuery(updateResultOptions);
                }
            }
            catch (Exception ex)
            {
                result.AddError($"An error occurred: {ex.Message}");
            }
            return result;
        }

        public async Task<QueryResult<Dict>> QueryPartiQL(string[] tablepath_parts, QueryRepresentation cond_info, QueryResultOptions resultOptions)
        {
            // Each part goes through Enclose(In.DoubleQ), and the parts are joined with ".". This
            // dotted string is also the name the inner method looks up in the metadata.
            string tablepath = tablepath_parts.Select(x => x.Enclose(In.DoubleQ)).ToText(".");
            return await QueryPartiQL(tablepath, cond_info, resultOptions);
        }

        public async Task<QueryResult<Dict>> QueryPartiQL(string tablepath, QueryRepresentation co, QueryResultOptions resultOptions, OrderBySortKey orderbysortkey = OrderBySortKey.DESC)
        {
            // Only QueryClause and Parameters are taken from the representation. Ordering defaults
            // to DESC.
            return await QueryPartiQLInner(tablepath, co.QueryClause, resultOptions, co.Parameters, orderbysortkey);
        }
        public async Task<QueryResult<Dict>> QueryPartiQLInner(string tablename, string whereClause, QueryResultOptions resultOptions, Dict? args = null, OrderBySortKey orderbysortkey = OrderBySortKey.DESC)
        {
            var result = new QueryResult<Dict>();
            // A sort key is found only when metadata has been initialised and a table matches
            // tablename exactly. Otherwise no ORDER BY is written.
            string? sortkey = AwsDynamoDBMetadata.Tables != null ? AwsDynamoDBMetadata.GetTableByName(tablename)?.SortKey_Quoted : null;
            using (var partiQLCommand = new PartiQLCommand(client))
            {
                // With sort key S and DESC, the statement ends with a newline and "ORDER BY    S
                // DESC". With NONE, only the newline is added. Without a sort key, nothing follows
                // the where clause.
                partiQLCommand.CommandText = @$"
SELECT  	  *
FROM 		    {tablename}
WHERE  		  {whereClause} {(sortkey != null ? $"\n{(orderbysortkey != OrderBySortKey.NONE ? $"ORDER BY    {sortkey} {orderbysortkey.ToString()}" : "")}" : "")}";

                IEnumerable<PartiQLParameter>? parameters = null;
                if (args != null)
                {
                    // Select is lazy. The loop below enumerates it again and builds fresh
                    // PartiQLParameter objects that carry the same names and values.
                    parameters = args.Select(x => new PartiQLParameter() { ParameterName = x.Key, Value = x.Value });
                    foreach (var param in parameters) partiQLCommand.AddParameter(param);
                }
                try
                {
                    // This copy, with each parameter name textually replaced by its value, is used
                    // only for logging. The command itself still sends the parameters separately.
                    string commandText = partiQLCommand.CommandText;
                    foreach (var param in parameters ?? Enumerable.Empty<PartiQLParameter>())
                    {
                        commandText = commandText.Replace(param.ParameterName ?? "", param.Value.ToDefaultString());
                    }
                    Configuration.ConsoleOut.LogInfo(commandText, "Actual SQL");
                    Log.WriteLine("Actual SQL:" + commandText);
                }
                catch (Exception ex)
                {
                    // A logging failure adds an error to the result but does not stop the query
                    // from running.
                    result.AddError("Actual SQL: ", ex.Message);
                }
                var filterqueryresult = await partiQLCommand.ExecutePartiQLQuery(resultOptions);
                // The rows are copied only when result.Check on the inner result reports Finished.
                if (result.Check(filterqueryresult).Finished) result.Object = filterqueryresult.Object;
            }
            return result;
        }
        /// <summary>
        /// All key conditions are joined with AND, and so are all filter conditions. Placeholders
        /// are ":" plus the attribute name, so an attribute that appears twice across keyExpr and
        /// filterExpr makes values.Add throw, and the catch records it.
        /// </summary>
        public Result<Dict<string>[]> QueryIndex(string tableName, string indexName, (string, string, ComparisonOperator)[] keyExpr, (string, string, ComparisonOperator)[]? filterExpr = null)
        {
            var result = new Result<Dict<string>[]>();
            var comparison = ConditionalOperator.AND;
            try
            {
                var listKeyExpr = new List<string>();
                var listFilterExpr = new List<string>();

                var values = new Dictionary<string, AttributeValue>();
                foreach (var item in keyExpr)
                {
                    var valRef = ":" + item.Item1;
                    values.Add(valRef, new AttributeValue { S = item.Item2 });
                    // BuildCondition writes either the equality form or the function form for each
                    // condition.
                    listKeyExpr.Add(BuildCondition(item.Item1, valRef, item.Item3));
                }
                if (filterExpr != null)
                {
                    foreach (var item in filterExpr)
                    {
                        var valRef = ":" + item.Item1;
                        values.Add(valRef, new AttributeValue { S = item.Item2 });
                        listFilterExpr.Add(BuildCondition(item.Item1, valRef, item.Item3));
                    }
                }
                var request = new QueryRequest
                {
                    TableName = tableName,
                    IndexName = indexName, 
                    KeyConditionExpression = listKeyExpr.ToText($" {comparison} ", false),
                    ExpressionAttributeValues = values,
                    FilterExpression = listFilterExpr.Count > 0 ? listFilterExpr.ToText($" {comparison} ", false) : null, // Optional: Filter expression
                    ScanIndexForward = true // Optional: Sort results in ascending order (true) or descending order (false)
                };
                // Lists the request's table, index, expressions and placeholder values for the
                // info log and Log.WriteLine.
                string rqinfo = new string[] { "DynamoDB Query Index Request:", "TableName: " + request.TableName, "IndexName: " + request.IndexName, "KeyConditionExpression: " + request.KeyConditionExpression, "FilterExpression: " + request.FilterExpression, "ExpressionAttributeValues: ",
                    request.ExpressionAttributeValues.Select(kvp=>kvp.Key+"="+kvp.Value.S).ToTextLines()}.ToTextLines();
                Configuration.ConsoleOut.LogInfo(rqinfo, "QueryRequest");
                Log.WriteLine("QueryRequest:" + rqinfo);
                QueryResponse response = client.QueryAsync(request).GetAwaiter().GetResult();
                // One QueryAsync call is made, so the array holds only the items of that single
                // response. If Items is null, Object becomes null.
                result.Object = response.Items?.Select(i => new Dict<string>(i.ToDictionary(x => x.Key, x => x.Value.S))).ToArray();
            }
            catch (Exception ex)
            {
                result.AddException(ex);
            }
            return result;
        }
        /// <summary>
        /// EQ yields "a = :a". Any other operator yields its Value used as a function, for example
        /// "X(a, :a)" for an operator whose Value is X.
        /// </summary>
        private string BuildCondition(string attr_name, string attr_var, ComparisonOperator comparison)
        {
            if (comparison == ComparisonOperator.EQ) return $"{attr_name} = {attr_var}";
            return $"{comparison.Value}({attr_name}, {attr_var})";
        }

        /// <summary>
        /// First queries the index for items whose indexKey equals indexValue. Each optional key
        /// adds an AND equality. Then every match gets the same SET update.
        /// </summary>
        public Result<bool> UpdateItemsInIndex(string tableName, string indexName, string indexKey, string indexValue, Dictionary<string, string> valuesToUpdate, (string, string)? primaryKey = null, (string, string)? sortKey = null)
        {
            Result<bool> result = new Result<bool>();
            try
            {
                // Build the query request to search for items based on the index
                QueryRequest queryRequest = new QueryRequest
                {
                    TableName = tableName,
                    IndexName = indexName,
                    KeyConditionExpression = $"{indexKey} = :{indexKey}",
                    ExpressionAttributeValues = new Dictionary<string, AttributeValue>
                    {
                        { $":{indexKey}", new AttributeValue { S = indexValue } }
                    }
                };

                if (primaryKey != null)
                {
                    // The placeholder for each key is ":" plus its name. If primaryKey or sortKey
                    // has the same name as indexKey, Add throws on the duplicate placeholder.
                    queryRequest.KeyConditionExpression += $" AND {primaryKey.Value.Item1} = " + $":{primaryKey.Value.Item1}";
                    queryRequest.ExpressionAttributeValues.Add(":" + primaryKey.Value.Item1, new AttributeValue { S = primaryKey.Value.Item2 });
                }

                if (sortKey != null)
                {
                    queryRequest.KeyConditionExpression += $" AND {sortKey.Value.Item1} = " + $":{sortKey.Value.Item1}";
                    queryRequest.ExpressionAttributeValues.Add(":" + sortKey.Value.Item1, new AttributeValue { S = sortKey.Value.Item2 });
                }

                // Execute the query to get the items based on the index
                QueryResponse queryResponse = client.QueryAsync(queryRequest).GetAwaiter().GetResult();

                // When nothing matches, a user-visible exception naming the searched values is
                // added, and Object keeps its default.
                if (queryResponse.Items.Count > 0)
                {
                    // Iterate over the items and update the specified values
                    foreach (var item in queryResponse.Items)
                    {
                        // Every attribute returned by the query is copied into the update's Key,
                        // not just the table's key attributes.
                        Dictionary<string, AttributeValue> itemKeys = new Dictionary<string, AttributeValue>();
                        foreach (var attributeKey in item)
                        {
                            itemKeys.Add(attributeKey.Key, attributeKey.Value);
                        }

                        UpdateItemRequest updateRequest = new UpdateItemRequest
                        {
                            TableName = tableName,
                            Key = itemKeys,
                            UpdateExpression = BuildUpdateExpression(valuesToUpdate),
                            ExpressionAttributeValues = BuildExpressionAttributeValues(valuesToUpdate)
                        };

                        // Updates run one after another, each blocking. If one throws, the catch
                        // records it, and updates already sent stay applied.
                        client.UpdateItemAsync(updateRequest).Wait();
                    }
                    result.Object = true;
                }
                else
                {
                    result.AddException(new Exception($"No items found with the given {indexKey}: {indexValue}" + (primaryKey != null ? $" and {primaryKey.Value.Item1}: {primaryKey.Value.Item2}" : "") + (sortKey != null ? $" and {sortKey.Value.Item1}: {sortKey.Value.Item2}" : "")), MessageVisibility.User);
                }
            }
            catch (Exception ex)
            {
                result.AddException(ex);
            }
            return result;
        }

        /// <summary>
        /// For example, {a: "1", b: "2"} gives "SET a = :a, b = :b". The placeholder names must
        /// match those from BuildExpressionAttributeValues.
        /// </summary>
        private string BuildUpdateExpression(Dictionary<string, string> valuesToUpdate)
        {
            List<string> expressions = new List<string>();

            foreach (var kvp in valuesToUpdate)
            {
                expressions.Add($"{kvp.Key} = :{kvp.Key}");
            }

            return $"SET {string.Join(", ", expressions)}";
        }

        /// <summary>
        /// Makes the ":key" placeholders for BuildUpdateExpression, with every value stored as a
        /// string attribute.
        /// </summary>
        private Dictionary<string, AttributeValue> BuildExpressionAttributeValues(Dictionary<string, string> valuesToUpdate)
        {
            Dictionary<string, AttributeValue> attributeValues = new Dictionary<string, AttributeValue>();

            foreach (var kvp in valuesToUpdate)
            {
                attributeValues.Add($":{kvp.Key}", new AttributeValue { S = kvp.Value });
            }

            return attributeValues;
        }

    }
}
