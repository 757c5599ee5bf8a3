/*
 * Runs the LimeLM client against a local HTTP server whose handler ignores its arguments, so every
 * request gets the same JSON body wrapped in jsonLimeLMApi(...). The first test checks the form
 * posted for an advanced key search and how the returned key and its features map onto the result.
 * The second checks that a "fail" stat becomes an error carrying the service's message and code,
 * and that a client with a null API key reports an error.
 */
using System;
using tornevo.Core.API.ProductKeys;
using tornevo.Core.ORM.Model;
using Xunit;

namespace Core.Tests.Licensing;

public class LimeLMTests
{
    [Fact] // C56: the key search of the licence administration: the form posted to the web API, the keys read back with their features
    public void AdvancedSearch_PostsTheOwnerFilter_ReadsKeysAndFeatures()
    {
        // Owner, module count and expiry come only from the features list: "mods" 5 is expected in
        // Modules and "expires" as a DateTime.
        using var server = new LocalHttp((_, _) => (200, "application/json", "jsonLimeLMApi({\"stat\":\"ok\",\"pkeys\":{\"pkey\":[{\"id\":7,\"key\":\"AAAA-BBBB\",\"email\":\"a@b.gr\"," +
            "\"acts\":3,\"acts_used\":1,\"features\":{\"feature\":[{\"name\":\"owner\",\"value\":\"123456789\"},{\"name\":\"mods\",\"value\":\"5\"}," +
            "{\"name\":\"expires\",\"value\":\"2030-01-31 00:00:00\"}]}}]}})"));
        var lime = new LimeLM("api-key-1", LimeLM.DefaultProductId, LimeLM.DefaultVersionId, server.Url, false);

        var res = lime.AdvancedSearch(new LimeLMRequest { AFM = "123456789" });

        Assert.False(res.HasErrors, res.ToString());
        Assert.Equal("POST", server.Requests.Single().method);
        Assert.Contains("method=limelm.pkey.advancedSearch&", server.Requests.Single().body);
        // The body is form-encoded, and the brackets of the array parameters may be
        // percent-escaped in it, so it is unescaped before matching.
        Assert.Contains("feature_name[]=owner&feature_value[]=123456789&feature_match[]=exact", Uri.UnescapeDataString(server.Requests.Single().body));
        // The API key and the format come last in the body, after the search fields.
        Assert.EndsWith("api_key=api-key-1&format=json", server.Requests.Single().body);
        var key = Assert.Single(res.Object);
        Assert.Equal((7, "AAAA-BBBB", 3, 5, "123456789"), (key.Code, key.Key, key.Acts, key.Modules, key.Owner));
        Assert.Equal(new DateTime(2030, 1, 31), key.Expires);
    }

    [Fact]
    public void PostRequest_AFailedStatIsAnErrorWithItsCode_NoApiKeyIsRefusedLocally()
    {
        using var server = new LocalHttp((_, _) => (200, "application/json", "jsonLimeLMApi({\"stat\":\"fail\",\"code\":\"2\",\"message\":\"Invalid API key\"})"));
        var res = new LimeLM("wrong", LimeLM.DefaultProductId, LimeLM.DefaultVersionId, server.Url, false).AdvancedSearch_Dict(new LimeLMRequest());
        Assert.Equal(("LimeLM: Invalid API key", "2"), (res.GetFirstError.Message, res.GetFirstError.Code));

        // No server is started for this URL; the null API key is expected to make AddFeature
        // return an error.
        Assert.True(new LimeLM(null, LimeLM.DefaultProductId, LimeLM.DefaultVersionId, "http://127.0.0.1:9/", false).AddFeature("x", false, null).HasErrors);
    }
}
