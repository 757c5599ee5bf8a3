/*
 * Tests two AWS-backed helpers without contacting AWS. S3 presigned links are built and parsed
 * locally. DynamoDB queries go to a LocalHttp server that answers in DynamoDB's JSON attribute
 * format. LocalDynamoDB swaps the wrapper's client for one whose ServiceURL is the local server.
 * The cross-app test then checks the recorded query's target header, its expression values and its
 * options.
 */
using System;
using Amazon.DynamoDBv2;
using tornevo.Core;
using tornevo.Core.API.Utils;
using tornevo.Core.Aws;
using tornevo.Core.DataTypes.Utilities;
using Xunit;

namespace Core.Tests.Network;

public class AwsServicesTests
{
    // The program's DynamoDB wrapper, its client pointed at a local endpoint.
    static AwsDynamoDB LocalDynamoDB(LocalHttp server)
    {
        ProgramSetup.Console();
        var dynamo = new AwsDynamoDB("AKIDEXAMPLE", "secret", null);
        // MaxErrorRetry = 0 stops the SDK from resending a request, so each call appears exactly
        // once in server.Requests.
        dynamo.client = new AmazonDynamoDBClient("AKIDEXAMPLE", "secret", new AmazonDynamoDBConfig { ServiceURL = server.Url, MaxErrorRetry = 0 });
        return dynamo;
    }

    [Fact] // C59: the link of an uploaded attachment: a presigned URL of folder/file in the bucket, wrapped in a token and read back
    public void SignedFileToken_PointsAtTheObjectAndParsesBack()
    {
        var s3 = new AwsS3("AKIDEXAMPLE", "secret", "123456789", "mail-attachments");
        var expires = new DateTime(2030, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        // Building a presigned URL needs no network call. The Greek file name with a space checks
        // that the object key is escaped in the URL and restored when it is read back.
        var token = UploadToS3.CreateSignedFileToken("/tmp/x/Τιμολόγιο 1.pdf", "attachments", "Τιμολόγιο 1.pdf", expires, s3).Object;
        var (file, url) = UploadToS3.ParseFilenameToken(token).Object;

        Assert.Equal("Τιμολόγιο 1.pdf", file);
        Assert.StartsWith("https://mail-attachments.s3.eu-west-1.amazonaws.com/attachments/", url);
        Assert.Equal("Τιμολόγιο 1.pdf", Uri.UnescapeDataString(new Uri(url).AbsolutePath.Substring("/attachments/".Length)));
        // Expires must equal the Unix seconds of the given UTC time, so the link's lifetime
        // follows the expires argument and not the current clock.
        Assert.Contains("Expires=" + new DateTimeOffset(expires).ToUnixTimeSeconds(), url);
        Assert.Contains("Signature=", url);
        // A plain "name|url" string is not accepted by ParseFilenameToken.
        Assert.True(UploadToS3.ParseFilenameToken("Τιμολόγιο 1.pdf|" + url).HasErrors);
    }

    [Fact] // C65: waiting for the result another app posted for the session: the newest item of user#session after the start, its JSON read
    public void CrossAppWorkflow_ReadsTheTextExtractionPostedForTheSession()
    {
        // The one item's result attribute is itself a JSON string, which the service has to
        // deserialise into TextExtractionResult.
        using var server = new LocalHttp((_, _) => (200, "application/json", "{\"Count\":1,\"Items\":[{\"userSession\":{\"S\":\"u1#s1\"},\"timestamp\":{\"N\":\"1700000000123\"}," +
            "\"requestType\":{\"S\":\"TEXT_EXTRACTION\"},\"result\":{\"S\":\"{\\\"Status\\\":\\\"ok\\\",\\\"ExtractedText\\\":\\\"ΑΦΜ 123\\\",\\\"Confidence\\\":0.9}\"}}]}"));
        var service = new CrossAppWorkflowService(LocalDynamoDB(server));

        // The start time 1700000000000 is in milliseconds. The item's timestamp 1700000000123 is
        // 123 ms later, so it counts as posted after the start.
        var res = service.WaitForProcessedResult<TextExtractionResult>("workflow", "u1", "s1", CrossAppRequestType.TEXT_EXTRACTION, 1700000000000, 5).Result;

        Assert.False(res.HasErrors, res.ToString());
        Assert.Equal(("ΑΦΜ 123", 0.9), (res.Object.ExtractedText, res.Object.Confidence));
        // Once a query has returned a result, the service's Timer is null.
        Assert.Null(service.Timer);
        Assert.Equal("DynamoDB_20120810.Query", server.Requests.Single().headers["X-Amz-Target"]);
        // The expression values join user and session as u1#s1 and carry the start time and
        // request type, so only this session's items of that type after the start can match.
        Assert.Contains("\":userSession\":{\"S\":\"u1#s1\"},\":timestamp\":{\"N\":\"1700000000000\"},\":requestType\":{\"S\":\"TEXT_EXTRACTION\"}", server.Requests.Single().body);
        // Limit 1 with ScanIndexForward false asks DynamoDB for the single item with the highest
        // sort key, which is the newest one.
        Assert.Contains("\"Limit\":1,\"ScanIndexForward\":false,\"TableName\":\"workflow\"", server.Requests.Single().body);
    }
}
