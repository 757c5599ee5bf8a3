/*
 * Runs PartiQL statements against DynamoDB. A caller sets CommandText and adds parameters, then
 * queries. ExecutePartiQLQueryAsync has PartiQLConverter build the final statement from the text
 * and the stored parameters. It pages through ExecuteStatement responses and collects the rows as
 * string-valued Dict objects. It returns them with the last continuation token in a QueryResult,
 * and turns timeouts and DynamoDB errors into result items instead of throwing. The update and
 * insert methods send a raw statement directly, without the converter, and block on the async SDK
 * call.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.DataTypes.Entities.Base;
using tornevo.Core.ORM.Model.Logging;
using Amazon.DynamoDBv2;
using Amazon.DynamoDBv2.Model;
using System.Data.Common;
using alneria.Connectivity;

namespace tornevo.Core.Aws
{
    public class PartiQLCommand : IDisposable
    {
        private readonly IAmazonDynamoDB _dynamoDBClient;
        private readonly PartiQLConverter _converter;
        /// <summary>
        /// Parameters build up across calls and are never cleared, so every later query on the same
        /// command reuses them.
        /// </summary>
        private readonly List<DbParameter> _parameters;


        public PartiQLCommand(IAmazonDynamoDB client)
        {
            // A null client falls back to an SDK client built from the default configuration and
            // credential chain.
            _dynamoDBClient = client ?? new AmazonDynamoDBClient();
            _converter = new PartiQLConverter();

            _parameters = new List<DbParameter>();
        }

        /// <summary>
        /// This must be set before querying; a null or empty value gives an error result instead of
        /// a request.
        /// </summary>
        public string? CommandText { get; set; }

        public void AddParameter(DbParameter parameter)
        {
            _parameters.Add(parameter);
        }

        /// <summary>
        /// Null options are replaced with defaults. The inner result's Object is copied only when
        /// Check on that result reports Finished.
        /// </summary>
        public async Task<QueryResult<Dict>> ExecutePartiQLQuery(QueryResultOptions resultOptions)
        {
            QueryResult<Dict> r = new();

            if(resultOptions == null) resultOptions = new();

            var result = await ExecutePartiQLQueryAsync(resultOptions, 0);
            if(r.Check(result).Finished)
                r.Object= result.Object;

            return r;
        }

        /// <summary>
        /// Pages through results until a stop condition is met; see the loop below for the exits.
        /// </summary>
        public async Task<QueryResult<Dict>> ExecutePartiQLQueryAsync(QueryResultOptions resultOptions, int pageSize = 1)
        {

            QueryResult<Dict> r = new QueryResult<Dict>();

            if (string.IsNullOrEmpty(CommandText))
            {
                r.AddError("CommandText is not set.", default);
                return r;
            }

            var res = new List<Dict>();
            // Parameters are substituted into CommandText here, and the resulting statement is
            // logged before it is sent.
            string partiQLQuery = _converter.ConvertCommandToPartiQL(CommandText, _parameters);
            Configuration.ConsoleOut.LogInfo(partiQLQuery, "Actual SQL");

            try
            {

                //from resultOptions
                int timeout_sec = resultOptions.TimeoutSec;
                StopQueryStrategy stopStrategy = resultOptions.StopStrategy;
                int limitTotalRecords = resultOptions.LimitTotalRecords;
                int limitMatchingRecords = resultOptions.LimitMatchingRecords;
                string nextToken = resultOptions.NextToken;
                ExecuteStatementResponse response;

                // Create cancellation token source with timeout
                using (var cts = timeout_sec > 0
                    ? new CancellationTokenSource(TimeSpan.FromSeconds(timeout_sec))
                    : null)
                {
                    // With TimeoutSec of 0 or less, no token source is created and the loop has no
                    // time limit. With 30, the token cancels after 30 seconds, and either the
                    // pending call or the check at the end of the page throws
                    // OperationCanceledException.
                    var cancellationToken = cts?.Token ?? CancellationToken.None;





                    // LimitTotalRecords is sent as the per-request Limit, and a NextToken from the
                    // options lets a caller resume an earlier query.
                    var request = new ExecuteStatementRequest
                    {
                        ReturnConsumedCapacity = ReturnConsumedCapacity.TOTAL,
                        Statement = partiQLQuery,
                        Limit = limitTotalRecords,
                        NextToken = nextToken,
                    };


                    // The loop repeats while a response has a NextToken or a null
                    // LastEvaluatedKey. The two breaks and the cancellation check are the other
                    // exits.
                    do
                    {
                        response = await _dynamoDBClient.ExecuteStatementAsync(request, cancellationToken);


                        // Only the string (S) value of each attribute is kept, so number, list or
                        // map attributes end up as null entries.
                        var currentItems = ConvertResponseToDataTable(response.Items);

                        
                        

                        if (response.LastEvaluatedKey != null && response.LastEvaluatedKey.Any())
                        {
                            // More data to fetch
                        }
                        else
                        {
                            // No more additional records to fetch
                        }

                        res.AddRange(currentItems);

                        // With LimitMatchingRecords 10 and pages of 6 rows, the second page brings
                        // the count to 12. Only the first 10 are returned, and the token is the
                        // one after that second page.
                        if (limitMatchingRecords > 0 && res.Count >= limitMatchingRecords)
                        {
                            r.Object = res.Take(limitMatchingRecords).ToArray();
                            r.NextToken = response.NextToken; // api.Marker in AWS
                            break;
                        }

                        // An empty page ends the loop only under GetEmptyResultsAgain and only
                        // once at least one row has been collected.
                        if (!currentItems.Any() && stopStrategy == StopQueryStrategy.GetEmptyResultsAgain && res.Count > 0)
                        {
                            // No more data to fetch
                            break;
                        }

                        // The request object is reused, so advancing its token is what moves the
                        // next call to the following page.
                        nextToken = response.NextToken;
                        request.NextToken = nextToken;
                        cancellationToken.ThrowIfCancellationRequested();

                        // Check if we should continue
                    } while (!string.IsNullOrEmpty(response.NextToken) || response.LastEvaluatedKey == null);
                }

                // The query was not cut short by the matching limit, but the limit is still
                // applied to the full collected set.
                if (limitMatchingRecords > 0)
                {
                    r.Object = res.Take(limitMatchingRecords).ToArray();
                    r.NextToken = response.NextToken; // api.Marker in AWS
                }
                else
                {
                    r.Object = res.ToArray();
                    r.NextToken = response.NextToken; // api.Marker in AWS
                    return r;
                }

            }
            catch (OperationCanceledException)
            {
                // Handle timeout
                r.AddError("Query execution was canceled due to timeout.");
                // On timeout, rows gathered before cancellation are still returned alongside the
                // error.
                r.Object = res.ToArray();
            }
            catch (AmazonDynamoDBException ex)
            {
                // DynamoDB service errors become user-visible messages tagged with the error code,
                // not raw exception text.
                r.Items.Add(HandleDynamoDbError(ex));
            }
            catch (Exception ex)
            {
                r.AddError("An error occurred: " + ex.Message);
            }

            return r;
        }

        /// <summary>
        /// Logs the exception with its error code and request id. A case-insensitive
        /// "ThrottlingReason" code maps to a retry-later message, and every other code maps to a
        /// generic fetch message.
        /// </summary>
        private ResultItem HandleDynamoDbError(AmazonDynamoDBException ex)
        {
            string code = ex.ErrorCode;
            string rid = ex.RequestId;
            Log.Exc(ex, $"ErrorCode: {ex.ErrorCode} RequestId: {rid}");
            if (ex.ErrorCode != null && TextUtils.EqNoCase(ex.ErrorCode, "ThrottlingReason", false))
                return new ResultItem("Please try again later...", MessageVisibility.User, kind: ResultItemKindEnum.Error, tag: code);
            return new ResultItem("There is an issue while fetching data", MessageVisibility.User, kind: ResultItemKindEnum.Error, tag: code);
        }



        /// <summary>
        /// Blocks on the async call. Any exception, which arrives wrapped in AggregateException
        /// because of .Result, becomes an error, and Object is true only when the call completed.
        /// </summary>
        public Result<bool> ExecutePartiQLUpdate(string updateStatement)
        {
            Result<bool> r = new();
            try
            {
                var request = new ExecuteStatementRequest
                {
                    Statement = updateStatement
                };
                var response = _dynamoDBClient.ExecuteStatementAsync(request).Result;

                r.Object = true;
            }
            catch (Exception ex)
            {
                r.AddError("An error occurred: " + ex.Message);
            }
            return r;
        }

        /// <summary>
        /// Has no try/catch, so failures reach the caller as an AggregateException from .Result;
        /// the response is discarded.
        /// </summary>
        public void ExecutePartiQLInsert(string insertStatement)
        {

            var request = new ExecuteStatementRequest
            {
                Statement = insertStatement
            };
            var response = _dynamoDBClient.ExecuteStatementAsync(request).Result;
        }

        private Dict[] ConvertResponseToDataTable(List<Dictionary<string, AttributeValue>> items)
        {
            List<Dict> dictList = new List<Dict>();
            dictList = items.Select(x => new Dict(x.ToDictionary(a => a.Key, a => a.Value.S))).ToList();

            return dictList.ToArray();
        }

        /// <summary>
        /// Nothing is released here; the DynamoDB client is not disposed by this class.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
