/*
 * Holds sample JSON bodies for each request and reply of an external service: login and token
 * refresh, document send, payment request, submission and cancellation, payment listing, file
 * upload and finalize, file listing and publish logs. Nothing here parses or sends them. They are
 * plain text kept in pairs so a request can be read next to its reply. Several pairs share
 * identifiers, signatures and amounts, so together they trace one exchange from request to
 * response.
 */
namespace tornevo.Core.External;

/// <summary>
/// Every field is static readonly, so no reference can be reassigned after type initialization. The
/// verbatim @ strings keep their leading newline and indentation and double each JSON quote. The
/// text is still valid JSON, but it will not equal a compactly serialized object in a string
/// comparison.
/// </summary>
public static class ExampleJson
{
    /// <summary>
    /// Credentials and a subscription key go in, and LoginResponse shows what comes back.
    /// </summary>
    public static readonly string LoginRequest = @"
        {
            ""subscriptionKey"": ""YOUR_SUBSCRIPTION_KEY"",
            ""email"": ""user@test.gr"",
            ""password"": ""123456""
        }";

    /// <summary>
    /// One expiration has whole seconds and the other has fractional seconds, so a date reader must
    /// accept both forms.
    /// </summary>
    public static readonly string LoginResponse = @"
        {
            ""jwt"": ""eyJz93a...k4laUWw"",
            ""jwtExpiration"": ""2022-09-12T00:51:07Z"",
            ""jwtRefreshToken"": ""GEbRxBN...edjnXbL"",
            ""jwtRefreshTokenExpiration"": ""2022-10-21T21:51:07.9270559Z"",
            ""url1"": ""api url""
        }";

    /// <summary>
    /// The token and refreshToken values match jwt and jwtRefreshToken in LoginResponse, which
    /// pairs this refresh with that login.
    /// </summary>
    public static readonly string RefreshTokenRequest = @"
        {
            ""token"": ""eyJz93a...k4laUWw"",
            ""refreshToken"": ""GEbRxBN...edjnXbL""
        }";

    /// <summary>
    /// Returns a jwt different from the one in LoginResponse, a new refresh token and later
    /// expirations. Unlike LoginResponse, it has no url1 field.
    /// </summary>
    public static readonly string RefreshTokenResponse = @"
        {
            ""jwt"": ""eyJz93a...kjd12az"",
            ""jwtExpiration"": ""2022-09-15T10:12:19Z"",
            ""jwtRefreshToken"": ""AroAv…WGtHpawGN"",
            ""jwtRefreshTokenExpiration"": ""2022-10-22T01:12:19.1768954Z""
        }";

    /// <summary>
    /// transmissionType is a JSON number, while externalSystemId is a string even though it holds
    /// only digits. source is an empty object.
    /// </summary>
    public static readonly string SendRequest = @"
        {
                 ""externalSystemId"": ""185"",
                 ""identifier"": ""eInvoicing"",
                 ""transmissionType"": 0,
                 ""source"": {}
            }";

    /// <summary>
    /// netValue 2628.38 plus vatAmount 630.81 gives totalValue 3259.19, and paymentAmount equals
    /// that total. Identifiers such as terminalId are strings, which keeps leading zeros.
    /// </summary>
    public static readonly string RequestPaymentRequest = @"
        {
            ""externalSystemId"": ""bcadd6ae-e8a6-5r84-g3da-23cbb7vs764k"",
            ""issuerVatNumber"": ""099788256"",
            ""invoiceIssueDate"": ""2024-03-13T14:22:22"",
            ""companyBranch"": ""0"",
            ""invoiceType"": ""1.1"",
            ""invoiceSeries"": ""ΤΔΑ"",
            ""invoiceAA"": ""32476"",
            ""netValue"": 2628.38,
            ""vatAmount"": 630.81,
            ""totalValue"": 3259.19,
            ""paymentAmount"": 3259.19,
            ""terminalId"": ""01234567""
        }";

    /// <summary>
    /// Echoes the externalSystemId of RequestPaymentRequest, and paymentToken.amount 3259.19
    /// matches its paymentAmount. status 1 comes with every error field null, and processId is also
    /// null.
    /// </summary>
    public static readonly string RequestPaymentResponse = @"
        {
           ""processId"": null,
           ""externalSystemId"": ""bcadd6ae-e8a6-5r84-g3da-23cbb7vs764k"",
           ""uid"": ""string"",
           ""paymentToken"": { 
              ""timestamp"": ""2024-03-13T12:20:20.700Z"",
              ""signature"": ""6B42CBC7C1CC02724095E6169F17819D…75E49FBB90E9FFA4D22944B2BBC02F1E27CFE57C8"",
              ""amount"": 3259.19
            },
            ""status"": 1,  
            ""errorCategory"": null, 
            ""errorCode"": null, 
            ""errorMessage"": null 
        }";

    /// <summary>
    /// mark 400000018449479 is larger than the 32-bit int maximum of 2147483647, so a model needs a
    /// 64-bit type to read it. paymentInfo is an array, so one submission can carry several payment
    /// lines.
    /// </summary>
    public static readonly string SubmitPaymentRequest = @"
        {
            ""mark"": 400000018449479,
            ""externalSystemId"": ""bcadd6ae-e8a6-5r84-g3da-23cbb7vs764l"",
            ""paymentInfo"": [ 
                { 
                    ""type"": 7,
                    ""amount"": 100,
                    ""paymentMethodInfo"": """",
                    ""tipAmount"": 0,
                    ""transactionId"": ""1234567890987654326"",
                    ""signature"": ""6B42CBC7C1CC02724095E6169F178…006D75E49FBB90E9FFA4D22944B2BBC02F1E27CFE57C8""
                }
            ]
        }";

    /// <summary>
    /// paymentMark is also beyond 32-bit range, and the reply returns the same externalSystemId as
    /// the submit request.
    /// </summary>
    public static readonly string SubmitPaymentResponse = @"
        {
           ""processId"": ""3fa85f64-5717-4562-b3fc-2c963f66afa6"",
           ""externalSystemId"": ""bcadd6ae-e8a6-5r84-g3da-23cbb7vs764l"",
           ""paymentMark"": 400001923846602,
           ""status"": 1,  
           ""errorCategory"": null, 
           ""errorCode"": null, 
           ""errorMessage"": null 
        }";

    /// <summary>
    /// Reuses the externalSystemId and signature of SubmitPaymentRequest, so a cancellation names a
    /// payment by these two values.
    /// </summary>
    public static readonly string CancelPaymentRequest = @"
        {
            ""externalSystemId"": ""bcadd6ae-e8a6-5r84-g3da-23cbb7vs764l"",
            ""signature"": ""6B42CBC7C1CC02724095E6169F178…006D75E49FBB90E9FFA4D22944B2BBC02F1E27CFE57C8""
        }";

    /// <summary>
    /// Echoes the id and signature of the cancel request alongside a processId and the shared
    /// status and error fields.
    /// </summary>
    public static readonly string CancelPaymentResponse = @"
        {
           ""processId"": ""3fa85f64-5717-4562-b3fc-2c963f66afa6"",
           ""externalSystemId"": ""bcadd6ae-e8a6-5r84-g3da-23cbb7vs764l"",
           ""signature"": ""6B42CBC7C1CC02724095E6169F178…006D75E49FBB90E9FFA4D22944B2BBC02F1E27CFE57C8"",
           ""status"": 1,  
           ""errorCategory"": null, 
           ""errorCode"": null, 
           ""errorMessage"": null 
        }";

    /// <summary>
    /// Here the error fields hold strings rather than null, next to status 1. Each payment entry
    /// carries its own status and paymentMark apart from the outer status.
    /// </summary>
    public static readonly string GetPaymentsResponse = @"
        {
          ""errorCategory"": ""string"",
          ""errorCode"": ""string"",
          ""errorMessage"": ""string"",
          ""status"": 1,
          ""externalSystemId"": ""bcadd6ae-e8a6-5r84-g3da-23cbb7vs764l"",
          ""payments"": [ 
            { 
              ""timestamp"": ""2024-04-02T18:23:29.261Z"",
              ""signature"": ""6B42CBC7C1CC02724095E6169F178…006D75E49FBB90E9FFA4D22944B2BBC02F1E27CFE57C8"",
              ""amount"": 100,
              ""status"": 1,
              ""transactionId"": ""string"",
              ""tipAmount"": 0,
              ""paymentMark"": 0,
              ""terminalId"": ""1234567890"",
              ""uid"": ""14BFA565194F552B3A3462DE07A48B2E24484BC1""
            }
          ]
        }";

    /// <summary>
    /// Declares a file by name and size before upload, and UploadFileResponse answers with the
    /// upload address.
    /// </summary>
    public static readonly string UploadFileRequest = @"
        {
          ""externalSystemId"": ""185"",
          ""fileName"": ""Invoice.pdf"",
          ""fileSize"": 33564
        }";

    /// <summary>
    /// The key uploadurl is all lowercase, unlike the camelCase keys elsewhere, so a case-sensitive
    /// reader needs that exact name.
    /// </summary>
    public static readonly string UploadFileResponse = @"
        {
          ""uploadurl"": ""url"",
          ""status"": 1,
          ""errorCode"": null,
          ""errorCategory"": null,
          ""errorMessage"": null
        }";

    /// <summary>
    /// Carries only externalSystemId, and FinalizeResponse holds just the shared status and error
    /// fields.
    /// </summary>
    public static readonly string FinalizeRequest = @"
        {
          ""externalSystemId"": ""185""
        }";

    public static readonly string FinalizeResponse = @"
        {
          ""status"": 1,
          ""errorCode"": null,
          ""errorCategory"": null,
          ""errorMessage"": null
        }";

    /// <summary>
    /// Same single-field shape as FinalizeRequest and GetPublishLogsRequest.
    /// </summary>
    public static readonly string GetFilesRequest = @"
        {
          ""externalSystemId"": ""185""
        }";

    /// <summary>
    /// The first file entry has no fileIdentifier, so any model built from this sample must treat
    /// that property as optional.
    /// </summary>
    public static readonly string GetFilesResponse = @"
        {
          ""files"": [ 
            { 
              ""downloadUrl"": ""url"",
              ""fileName"": ""myDataXML.xml""
            }, 
            { 
              ""downloadUrl"": ""url"",
              ""fileName"": ""eInvoiceXML.xml"",
              ""fileIdentifier"": ""eInvoiceXML""
            }, 
            { 
              ""downloadUrl"": ""url"",
              ""fileName"": ""invoice"",
              ""fileIdentifier"": ""PDF""
            } 
          ],
          ""status"": 1,
          ""errorCode"": null,
          ""errorMessage"": null,
          ""errorCategory"": null
        }";

    public static readonly string GetPublishLogsRequest = @"
        {
          ""externalSystemId"": ""185""
        }";

    /// <summary>
    /// Timestamps here have no Z suffix, unlike the payment samples. The outer status 1 is separate
    /// from the per-entry statuses 0 and 1.
    /// </summary>
    public static readonly string GetPublishLogsResponse = @"
        {
          ""publishLogs"": [ 
             { 
               ""message"": ""Το Ηλεκτρονικό Τιμολόγιο έχει δρομολογηθεί προς αποστολή στην Αναθέτουσα αρχή"",
               ""status"": 0,
               ""timestamp"": ""2023-09-11T11:15:34.5998309""
             }, 
             { 
               ""message"": ""Παραλαβή από ΚΕΔ"",
               ""status"": 1,
               ""timestamp"": ""2023-09-11T11:15:39.2524312""
             }    
          ],
          ""status"": 1,
          ""errorCode"": null,
          ""errorMessage"": null,
          ""errorCategory"": null
        }";
}
