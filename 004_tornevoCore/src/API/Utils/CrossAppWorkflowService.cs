using System.Drawing ;
using System.Runtime.CompilerServices ;
using Amazon.DynamoDBv2.Model ;
using tornevo.Core.API.Reports ;
using tornevo.Core.Aws ;
using tornevo.Core.DataTypes.Utilities ;
using Newtonsoft.Json ;
using QueryRequest = Amazon.DynamoDBv2.Model.QueryRequest ;


namespace tornevo.Core.API.Utils ;

public class CrossAppWorkflowItem {
    public string? UserSession { get ; set ; }
    public long Timestamp { get ; set ; }
    public string? RequestType { get ; set ; }
    public string? Result { get ; set ; }
    public string? ResultValue { get ; set ; }
    public WorkflowMetadata Metadata { get ; set ; }

    public T? GetResult<T>() {
        return string.IsNullOrEmpty(Result) ? default(T) : JsonConvert.DeserializeObject<T>(Result) ;
    }

    public string? GetUserId() {
        // UserSession has the form userId#sessionId, as built in the queries below.
        return UserSession?.Split('#')[0] ;
    }

    public string? GetSessionId() {
        // Throws IndexOutOfRangeException when UserSession has no '#'.
        return UserSession?.Split('#')[1] ;
    }

    public DateTime GetDateTime() {
        // Uses offset zero, so the value is UTC time with an unspecified Kind.
        return DateTimeOffset.FromUnixTimeMilliseconds(Timestamp).DateTime ;
    }
}

public class WorkflowMetadata {
    public string? SubmittedAt { get ; set ; }
    public string? UserAgent { get ; set ; }

    public DateTime GetSubmittedDateTime() {
        // A missing or unparsable value gives DateTime.MinValue.
        return DateTime.TryParse(SubmittedAt, out var dt) ? dt : DateTime.MinValue ;
    }
}

public class TextExtractionResult {
    public string? Status { get ; set ; }
    public string? ExtractedText { get ; set ; }
    public string[]? Lines { get ; set ; }
    public double Confidence { get ; set ; }
    public string? Language { get ; set ; }
    public string? Notes { get ; set ; }
    public string? Reason { get ; set ; }
}

public static class DynamoDbItemConverter {
    /// <summary>
    /// Convert the DynamoDB response object to a serializable item.
    /// </summary>
    public static CrossAppWorkflowItem? FromDynamoDbItem(Dictionary<string, AttributeValue>? item) {
        if (item == null)
            return null ;

        // Missing attributes become null, and a missing or non-numeric timestamp becomes 0.
        var cawItem = new CrossAppWorkflowItem {
            UserSession = item.ContainsKey("userSession") ? item["userSession"].S : null,
            Timestamp = item.ContainsKey("timestamp") &&
            long.TryParse(item["timestamp"].N, out var ts) ?
                ts : 0L,
            RequestType = item.ContainsKey("requestType") ? item["requestType"].S : null,
            Result = item.ContainsKey("result") ? item["result"].S : null,
            ResultValue = item.ContainsKey("resultValue") ? item["resultValue"].S : null
        } ;

        if (item.ContainsKey("metadata") && item["metadata"].IsMSet) {
            var metadataMap = item["metadata"].M ;
            cawItem.Metadata = new WorkflowMetadata {
                SubmittedAt = metadataMap.ContainsKey("submittedAt") ? metadataMap["submittedAt"].S : null,
                UserAgent = metadataMap.ContainsKey("userAgent") ? metadataMap["userAgent"].S : null
            } ;
        }

        return cawItem ;
    }

    /// <summary>
    /// Convert multiple DynamoDB response objects to serializable items.
    /// </summary>
    public static List<CrossAppWorkflowItem> FromDynamoDbItems(
        List<Dictionary<string, AttributeValue>>? items) {
        if (items == null)
            return new List<CrossAppWorkflowItem>() ;

        // Items that fail to convert are dropped, so the list can be shorter than the response.
        return items.Select(FromDynamoDbItem).Where(item => item != null).ToList() ;
    }
}

/// <summary>
/// Service class for managing CrossApp workflow operations including polling for results,
/// retrieving workflow items from DynamoDB, and handling barcode generation.
/// Provides asynchronous methods for workflow state management and result polling with
/// configurable timeout and retry logic.
/// </summary>
public class CrossAppWorkflowService : ITimerService {
    #region Private Fields
    //Services 
    private AwsDynamoDB _client ;

    //Timer and Status Service Fields
    private (DateTime, int)? timer ;

    /// <summary>
    /// Timer to handle the waiting timeout for the request
    /// The first item represents when the request started, the second represents the timeout in seconds.
    /// The user can only make one request at a time, so we need to ensure that we are not waiting for a previous
    /// request that expires or is not valid.
    /// </summary>
    public (DateTime, int)? Timer {
        get => timer ;
        set {
            timer = value ;
            TimerChanged?.Invoke(this, EventArgs.Empty) ;
        }
    }

    /// <summary>
    /// Throws when Timer is null, so callers test Timer before reading this.
    /// </summary>
    public bool IsExpired => Configuration.Now - Timer.Value.Item1 > TimeSpan.FromSeconds(Timer.Value.Item2) ;

    private bool requestToCancel ;

    //Default 
    private const int DEFAULT_TIMEOUT_SECONDS = 150 ;

    /// <summary>
    /// Event that is triggered when the timer changes, in order to notify the UI.
    /// </summary>
    public event EventHandler? TimerChanged ;
    #endregion

    public CrossAppWorkflowService(AwsDynamoDB? client = null) {
        _client = client ?? AwsHelper.CreateDynamoDbForOwner() ;
    }

    /// <summary>
    /// Wait for DynamoDB processing completion and process results
    /// </summary>
    public async Task<Result<T>?> WaitForProcessedResult<T>(CrossAppBarCodeInfo info
      , long? minTimestamp = null, int? timeoutSeconds = null) {
        // By default only items written after this call are accepted, so earlier results for the
        // session are ignored.
        minTimestamp ??= Configuration.UtcNowInfo.DateTimeOffset
                                       .ToUnixTimeMilliseconds() ;

        return await WaitForProcessedResult<T>(info.Table, info.UserId, info.SessionId, info.RequestType,
            minTimestamp.Value, timeoutSeconds) ;
    }
    
    /// <summary>
    /// Wait for DynamoDB processing completion and process results
    /// </summary>
    public async Task<Result<T>?> WaitForProcessedResult<T>(string table, string userId, string sessionId
      , CrossAppRequestType requestType, long minTimestamp, int? timeoutSeconds = null) {
        var finalResult = new Result<T>() ;
        var latestResult = await WaitForLatestWorkflowItem(_client, table, userId, sessionId, requestType
          , minTimestamp, timeoutSeconds ?? 150) ;
        finalResult.Check(latestResult) ;

        if ( latestResult?.Object == null ) {
            finalResult.AddError(
                $"Unexpected Error. Unable to retrieve Result. User {sessionId}"
              , visibility: MessageVisibility.Internal) ;
            return finalResult ;
        }

        var resultType      = latestResult.Object.RequestType ;
        // Only TEXT_EXTRACTION fills Object. Any other type returns a result without errors and
        // with a null Object.
        var action          = EnumUtils.ParseByEnumAttribute<CrossAppRequestType>(resultType) ;
        switch (action) {
            case CrossAppRequestType.TEXT_EXTRACTION:
                var x = latestResult.Object.GetResult<T>() ;
                finalResult.Object = x ;
                break ;
        }

        return finalResult ;
    }

    /// <summary>
    /// Wait for DynamoDB results after processing a request from CrossApp
    /// </summary>
    public async Task<Result<CrossAppWorkflowItem>> WaitForLatestWorkflowItem(AwsDynamoDB client
      , string table, string userId, string sessionId, CrossAppRequestType requestType
      , long timestamp, int timeoutSeconds = 150) {
        var finalResult = new Result<CrossAppWorkflowItem>() { Object = null } ;

        // Refuses to start a new wait while an unexpired one is running; UserCancelled is set and
        // nothing is polled.
        if ( ! finalResult.Check(CheckToGet(true)).Finished ) {
            // The request should be cancelled if any error is found
            return finalResult ;
        }

        // Drops a timer left over from an expired wait, so it cannot end this loop at once.
        if ( Timer is not null && IsExpired ) {
            Timer = null ;
        }

        // Keeps the start of a still-running timer, so the timeout counts from the first request.
        var startTime = Timer?.Item1 ?? Configuration.Now ;

        var attempt = 0 ;
        try {
            // Both limits apply. With delays of 1, 2, 4 and 8 s and then 10 s each, the 150 s
            // timeout ends after about 18 polls, well before 60.
            while ( ( Timer == null || ! IsExpired ) && attempt < 60 ) {
                // Checked on every pass, so CancelWaiting takes effect only after the current
                // delay.
                if ( ! finalResult.Check(CheckToGet()).Finished ) {
                    // The request should be cancelled if any error is found
                    return finalResult ;
                }

                if ( Timer == null )
                    ResetTimer(startTime, timeoutSeconds) ;

                var latestResult = await GetLatestWorkflowItem(client, table, userId, sessionId
                  , requestType, timestamp) ;

                // Errors end the wait and clear the timer, so a later request can start.
                if ( finalResult.Check(latestResult).HasErrors ) {
                    ResetWaiting() ;
                    return finalResult ;
                }

                if ( latestResult.Object is not null ) {
                    Log.WriteLine($"Result received after {DateTime.UtcNow - startTime:mm\\:ss}") ;
                    finalResult.Object = latestResult.Object ;
                    ResetWaiting() ;
                    return finalResult ;
                }

                // Exponential backoff: wait longer between attempts
                var delay = Math.Min(1000 * Math.Pow(2, attempt), 10000) ; // 1s, 2s, 4s, 8s, 10s max
                await Task.Delay((int)delay) ;
                attempt++ ;

                Log.WriteLine($"Polling attempt {attempt}, " + $"waiting {delay / 1000}s...") ;
            }

            finalResult.AddError($"No result received within {timeoutSeconds} " +
                $"seconds for session {sessionId}") ;
        } catch (Exception e) {
            finalResult.AddException(e, $"{nameof(CrossAppWorkflowService)}.{nameof(WaitForLatestWorkflowItem)}") ;
        }

        ResetWaiting() ;
        return finalResult ;
    }

    /// <summary>
    /// Set the current status of the request being processed
    /// </summary>
    public void ResetTimer(DateTime? startTime = null, int? timeoutSeconds = null) {
        Timer = (startTime ?? Configuration.Now, timeoutSeconds ?? DEFAULT_TIMEOUT_SECONDS) ;
    }

    /// <summary>
    /// Check conditions before running an asynchronous operation.
    /// </summary>
    /// <param name="isNew">Set true for new requests</param>
    /// <returns>
    /// Result.UserCancelled = true if conditions were exceeded or the operation was manually cancelled
    /// Result.HasWarnings = true if a new request is made while still waiting for a previous operation
    /// </returns>
    private Result CheckToGet(bool isNew = false) {
        var result = new Result() ;
        if ( requestToCancel ) {
            result.UserCancelled = true ;
            ResetWaiting() ;
            result.AddWarning("Request to cancel has been made.") ;
        }

        // Reads IsExpired only when Timer has a value and this is a new request.
        if ( Timer.HasValue & isNew && ! IsExpired ) {
            result.UserCancelled = true ;
            result.AddWarning("Request will be ignored because already waiting.") ;
        }

        if ( result.HasWarnings )
            Log.WriteLine(result.GetFirstWarning.Message) ;
        if ( result.HasErrors && result.GetFirstError != null )
            Log.WriteLine(result.GetFirstError.Message) ;

        return result ;
    }

    /// <summary>
    /// Reset the current status to none.
    /// </summary>
    private void ResetWaiting() {
        // Also clears a pending cancel, so it cannot abort the next request.
        requestToCancel = false ;
        Timer           = null ;
    }

    public void CancelWaiting() {
        // Only sets a flag. The wait stops at its next CheckToGet.
        requestToCancel = true ;
    }

    /// <summary>
    /// Call CrossApp backend to get the latest WorkflowItem for the given session and request type.
    /// Helps to ensure the user gets the most recent result.
    /// </summary>
    public static async Task<Result<CrossAppWorkflowItem>> GetLatestWorkflowItem(AwsDynamoDB client
      , string table, string userId, string sessionId, CrossAppRequestType requestType, long timestamp) {
        var result = new Result<CrossAppWorkflowItem>() ;
        try {
            var userSession = $"{userId}#{sessionId}" ;

            var queryRequest = new QueryRequest {
                TableName = table
              , KeyConditionExpression =
                    "userSession = :userSession AND #ts > :timestamp"
              , FilterExpression = "#rt = :requestType"
              , ExpressionAttributeNames = new Dictionary<string, string> {
                    { "#ts", "timestamp" }
                  , { "#rt", "requestType" }
                }
              , ExpressionAttributeValues = new Dictionary<string, AttributeValue> {
                    {
                        ":userSession", new AttributeValue {
                            S = userSession
                        }
                    }
                  , {
                        ":timestamp", new AttributeValue {
                            N = timestamp.ToString()
                        }
                    }
                  , {
                        ":requestType", new AttributeValue {
                            S = EnumUtils.CommonShortDescr(requestType)
                        }
                    }
                }
              , ScanIndexForward = false // false for newest first, true for the oldest
              , Limit            = 1
            } ; //Returns only the newest result 

            var response = await client.client.QueryAsync(queryRequest) ;

            if ( response.Items is { Count: > 0 } ) {
                var dynamoItem   = response.Items[0] ;
                var workflowItem = DynamoDbItemConverter.FromDynamoDbItem(dynamoItem) ;

                result.Object = workflowItem ;

                Log.WriteLine("Latest workflow item found for session: " + sessionId) ;
                Log.WriteLine($"Result type: {workflowItem?.RequestType}, " + $"Value: {workflowItem?.ResultValue}") ;
            } else {
                // No item is not an error. The caller keeps polling.
                result.Object = null ;
            }
        } catch (Exception e) {
            result.AddException(e, $"{nameof(CrossAppWorkflowService)}.{nameof(GetLatestWorkflowItem)}") ;
        }

        return result ;
    }

    /// <summary>
    /// Retrieve all workflow items for a session
    /// </summary>
    public async Task<Result<List<CrossAppWorkflowItem>>> GetAllWorkflowItems(string table, string userId
      , string sessionId) {
        var result = new Result<List<CrossAppWorkflowItem>>() ;
        try {
            var userSession = $"{userId}#{sessionId}" ;

            var queryRequest = new QueryRequest {
                TableName              = table
              , KeyConditionExpression = "userSession = :userSession"
              , ExpressionAttributeValues = new Dictionary<string, AttributeValue> {
                    {
                        ":userSession", new AttributeValue {
                            S = userSession
                        }
                    }
                }
              , ScanIndexForward = false // false for newest first, true for the oldest
            } ;

            var response = await _client.client.QueryAsync(queryRequest) ;

            var workflowItems = DynamoDbItemConverter.FromDynamoDbItems(response.Items) ;

            result.Object = workflowItems ;
        } catch (Exception e) {
            result.AddException(e, $"{nameof(CrossAppWorkflowService)}.{nameof(GetAllWorkflowItems)}") ;
        }

        return result ;
    }

    /// <summary>
    /// Specialized wrapper for text extraction results
    /// </summary>
    public async Task<Result<TextExtractionResult>> WaitForTextExtractionResult(string table, string userId
      , string sessionId, CrossAppRequestType requestType, long minTimestamp, int timeoutSeconds = 150) {
        return await WaitForProcessedResult<TextExtractionResult>(table, userId, sessionId, requestType,
            minTimestamp, timeoutSeconds) ;
    }

    /// <summary>
    /// Static cache shared by all instances, keyed by barcode value. Entries are never removed
    /// here.
    /// </summary>
    public static Dict<Image> UserSessionBarcodes = new Dict<Image>() ;

    /// <summary>
    /// Check the user session image for the given CrossAppBarCodeInfo 
    /// Generates a new Barcode if not found and save the result into the UserSessionBarcodes Dictionary.
    /// </summary>
    public static Result<Image> GetUserSessionBarcode(CrossAppBarCodeInfo userSessionBarcodeInfo) {
        var result = new Result<Image>() ;
        try {
            Image?   barcodeImage = null ;
            var key = userSessionBarcodeInfo.GetBarcodeValue() ;
            // Returns the cached image, so the same session reuses one Image instance.
            if (UserSessionBarcodes.TryGetValue(key, out var barcode)) {
                barcodeImage = barcode ;
            } else {
                // Create a new barcode
                var barCodeResult =
                    BarcodeConfigurationHelper.CreateBarCode(userSessionBarcodeInfo) ;
                if (result.Check(barCodeResult).HasErrors)
                    return result ;
                var barCodePath = barCodeResult.Object ;

                //Save barcode
                if (barCodePath != null && barCodePath.Exists) {
                    // Image.FromFile keeps the file open while the image is alive.
                    barcodeImage = Image.FromFile(barCodePath.FullName) ;
                    UserSessionBarcodes.Add(key, barcodeImage) ;
                }
                else {
                    // Object stays null in this case.
                    result.AddError("Barcode image file was not created") ;    
                }
            }

            result.Object = barcodeImage ;
        } catch (Exception e) {
            result.AddException(e, nameof(GetUserSessionBarcode)) ;
        }

        return result ;
    }
}
