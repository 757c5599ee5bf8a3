/*
 * Covers GenericWebRequest.Execute against LocalHttp in three cases: a JSON POST built by Post, an
 * error reply with and without alwaysgetcontent, and a request signed with AWS Signature Version
 * 4. For the signed request, the test rebuilds the canonical request, the string to sign and the
 * signing key from the headers the server recorded. It then compares the expected Authorization
 * header with the one that was sent, so the signature is checked without reaching AWS.
 */
using System;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.WebRequests;
using Xunit;

namespace Core.Tests.Network;

[Collection("AnsiConsole")]
public class GenericWebRequestTests
{
    /// <summary>
    /// Appends api/items to a URL that already ends in a slash, as LocalHttp's Url does. The
    /// parameters hold a number and a Greek string.
    /// </summary>
    static RequestDetails Post(string url) =>
        new(url + "api/items", HttpMethods.POST, new Dict { ["code"] = 7, ["name"] = "Καφές" });

    [Fact] // C64: a JSON POST goes out with its parameters as the body; the reply text comes back with its status
    public void Execute_PostsJsonAndReadsTheReply()
    {
        using var server = new LocalHttp((_, _) => (200, "application/json", "{\"ok\":true}"));
        var res = GenericWebRequest.Execute(Post(server.Url)).Result;

        Assert.True(res.IsSuccessStatusCode);
        Assert.Equal(HttpStatusCode.OK, res.StatusCode);
        Assert.Equal("{\"ok\":true}", res.Object);
        Assert.Equal("POST", server.Requests.Single().method);
        Assert.Equal("/api/items", server.Requests.Single().path);
        // Spaces and line breaks are removed before comparing, so the check holds for indented or
        // compact JSON; the values contain no spaces, so nothing in the data is lost.
        Assert.Equal("{\"code\":7,\"name\":\"Καφές\"}", server.Requests.Single().body.Replace(" ", "").Replace("\r", "").Replace("\n", ""));
    }

    [Fact] // an error reply is no success and carries its text only when asked for
    public void Execute_ErrorReply_ContentOnlyWhenAsked()
    {
        // The same 500 reply is run twice, and only with alwaysgetcontent true is its body
        // expected in Object.
        foreach (var always in new[] { false, true })
        {
            // A new server for each pass is disposed at the end of that pass, so each pass sees
            // only its own request.
            using var server = new LocalHttp((_, _) => (500, "application/json", "{\"error\":\"boom\"}"));
            var res = GenericWebRequest.Execute(Post(server.Url), alwaysgetcontent: always).Result;
            Assert.False(res.IsSuccessStatusCode);
            Assert.Equal(HttpStatusCode.InternalServerError, res.StatusCode);
            Assert.Equal(always ? "{\"error\":\"boom\"}" : null, res.Object);
        }
    }

    /// <summary>
    /// Gives lower-case hex with no separators, the form SigV4 uses for hashes and the signature.
    /// </summary>
    static string Hex(byte[] b) => BitConverter.ToString(b).Replace("-", "").ToLowerInvariant();
    /// <summary>
    /// Takes the previous key and returns the next derived key, the shape Aggregate needs for the
    /// key chain below.
    /// </summary>
    static byte[] Hmac(byte[] key, string data) { using var h = new HMACSHA256(key); return h.ComputeHash(Encoding.UTF8.GetBytes(data)); }

    [Fact] // C63: a request signed with AWS IAM carries a SigV4 signature the receiver can recompute from what it got
    public void UseAwsIamAuth_SignsTheRequest()
    {
        using var server = new LocalHttp((_, _) => (200, "application/json", "{}"));
        var req = Post(server.Url).UseAwsIamAuth("AKIDEXAMPLE", "wJalrXUtnFEMI/K7MDENG+bPxRfiCYEXAMPLEKEY", "eu-west-1");
        Assert.True(GenericWebRequest.Execute(req).Result.IsSuccessStatusCode);

        var r = server.Requests.Single();
        var date = r.headers["X-Amz-Date"];
        var auth = r.headers["Authorization"];
        // The canonical request is built from: the method, the path, an empty query string, the
        // two signed headers in lower case with the host given without its port, an empty line,
        // the signed header list, and the SHA-256 of the body as received.
        var canonical = $"POST\n/api/items\n\nhost:127.0.0.1\nx-amz-date:{date}\n\nhost;x-amz-date\n" +
            Hex(SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(server.Requests.Single().body)));
        // The credential scope is the date part of X-Amz-Date (its first 8 characters), the
        // region, the service name lambda and aws4_request.
        var scope = $"{date.Substring(0, 8)}/eu-west-1/lambda/aws4_request";
        // The signing key is HMAC chained over date, region, service and aws4_request, starting
        // from "AWS4" followed by the secret key.
        var key = new[] { date.Substring(0, 8), "eu-west-1", "lambda", "aws4_request" }
            .Aggregate(Encoding.UTF8.GetBytes("AWS4wJalrXUtnFEMI/K7MDENG+bPxRfiCYEXAMPLEKEY"), Hmac);
        var signature = Hex(Hmac(key, $"AWS4-HMAC-SHA256\n{date}\n{scope}\n" + Hex(SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(canonical)))));
        Assert.Equal($"AWS4-HMAC-SHA256 Credential=AKIDEXAMPLE/{scope}, SignedHeaders=host;x-amz-date, Signature={signature}", auth);
    }
}
