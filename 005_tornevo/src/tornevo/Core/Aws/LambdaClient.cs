/*
 * Posts a payload as JSON to a Lambda function URL and returns the response body as a string. A
 * non-success status makes EnsureSuccessStatusCode throw an HttpRequestException to the caller.
 */
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace tornevo.Core.Aws;

public class LambdaClient
{
    private readonly HttpClient _httpClient;
    private readonly string _functionUrl;

    public LambdaClient(string functionUrl)
    {
        // Each instance creates and keeps its own HttpClient for all its calls.
        _httpClient = new HttpClient();
        _functionUrl = functionUrl ?? throw new ArgumentNullException(nameof(functionUrl));
    }

    public async Task<string> InvokeLambdaAsync(object payload)
    {
        var content = new StringContent(JsonConvert.SerializeObject(payload), Encoding.UTF8, "application/json");
        var response = await _httpClient.PostAsync(_functionUrl, content);
        response.EnsureSuccessStatusCode();  // Throws exception if not successful

        return await response.Content.ReadAsStringAsync();
    }
}
