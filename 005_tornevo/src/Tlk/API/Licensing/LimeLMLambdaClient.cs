/*
 * Sends a manual-activation XML request, wrapped in JSON, to a fixed HTTP endpoint through the
 * shared Configuration.HttpClient, and returns the activation response text in a Result. Every
 * failure ends as an error on the Result rather than an exception, including a non-success HTTP
 * status, an error reported by the service, a timeout, a network fault or a JSON fault.
 * CallManualActivation blocks on the async version for synchronous callers.
 */
using tornevo.Core;
using tornevo.Core.API;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace Tlk.API.Licensing
{
    public class LimeLMLambdaClient
    {
        private readonly HttpClient _httpClient;
        private static readonly string _lambdaFunctionUrl = "https://licensing-activation.example/";

        public static async Task<Result<string>> CallManualActivationAsync(string xmlActivationRequest)
        {
            var res = new Result<string>();

            try
            {
                // Prepare request payload
                var requestPayload = new LambdaRequest
                {
                    xml_content = xmlActivationRequest
                };

                var jsonPayload = JsonConvert.SerializeObject(requestPayload);
                var content = new StringContent(jsonPayload, Encoding.UTF8, "application/json");

                Log.WriteLine("Calling Lambda function...");
                Log.WriteLine($"Payload: {jsonPayload}");

                // Make the HTTP POST request
                var response = await Configuration.HttpClient.PostAsync(_lambdaFunctionUrl, content);
                var responseContent = await response.Content.ReadAsStringAsync();

                Log.WriteLine($"HTTP Status: {response.StatusCode}");
                Log.WriteLine($"Response: {responseContent}");

                if (response.IsSuccessStatusCode)
                {
                    // The success flag decides the outcome; the result text is read from the
                    // nested data.act_resp_xml.data path.
                    var lambdaResponse = JsonConvert.DeserializeObject<LambdaResponse>(responseContent);

                    if (lambdaResponse.success)
                    {
                        // Extract the activation response data
                        var extractedData = lambdaResponse.data.act_resp_xml.data;                        
                        res.Object = extractedData;
                        Log.WriteLine("Manual activation successful!");                        
                    }
                    else
                    {
                        res.AddError($"LimeLM Error: {lambdaResponse.error}");
                        // Copies the service's error code onto the first error so callers can
                        // branch on it.
                        if (!string.IsNullOrEmpty(lambdaResponse.code))
                            res.GetFirstError.Code = lambdaResponse.code;                        
                    }
                }
                else
                {
                    res.AddError($"HTTP Error: {response.StatusCode} - {responseContent}");
                }
            }
            catch (TaskCanceledException ex) when (ex.InnerException is TimeoutException)
            {
                res.AddError("Request timed out while calling Lambda function");
            }
            catch (HttpRequestException ex)
            {
                res.AddError($"HTTP request failed: {ex.Message}");
            }
            catch (JsonException ex)
            {
                res.AddError($"JSON parsing failed: {ex.Message}");
            }
            catch (Exception ex)
            {
                res.AddError($"Unexpected error: {ex.Message}");
            }

            return res;
        }

        // Synchronous wrapper for compatibility
        public static Result<string> CallManualActivation(string xmlActivationRequest)
        {
            // Blocks the calling thread until the request finishes; since the async method catches
            // everything, the Result carries any failure.
            return CallManualActivationAsync(xmlActivationRequest).GetAwaiter().GetResult();
        }

        public void Dispose()
        {
            _httpClient?.Dispose();
        }
    }    
}
