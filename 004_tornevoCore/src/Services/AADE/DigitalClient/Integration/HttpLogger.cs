/*
 * Writes HTTP request and response traffic to both the console and the log. Each public entry
 * point prints a colored title, then sends every header through HandleSensitiveValues and LogLine,
 * and finally the body. Spectre markup tags are used for the console and stripped with
 * RemoveMarkup before the text reaches Log.WriteLine.
 */
using tornevo.Core.API;

using Spectre.Console;


using System.Net.Http;
using System.Net.Http.Headers;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model.Logging;

namespace tornevo.Core.Services.AADE.DigitalClient.Integration;

public static class HttpLogger
{
    /// <summary>
    /// The headers argument and the body are written by LogRequestCore first. The message's own
    /// headers and its content headers follow after the body.
    /// </summary>
    public static void LogRequest(HttpRequestHeaders headers, string methodName, HttpRequestMessage request, string[]? keysSensitive = null)
    {
        // The body is read synchronously, blocking until the content is available. A request with
        // no content passes null, which LogRequestCore skips.
        LogRequestCore(
            request.Method,
            headers,
            methodName,
            request.RequestUri.ToString(),
            request.Content?.ReadAsStringAsync().GetAwaiter().GetResult(),
            keysSensitive);

        foreach (var header in request.Headers)
        {
            var keyValue = HandleSensitiveValues(header, keysSensitive);
            LogLine(keyValue.Key, keyValue.Value);
        }

        if (request.Content != null)
        {
            foreach (var header in request.Content.Headers)
            {
                LogLine(header.Key, string.Join(", ", header.Value));
            }
        }
    }

    public static void LogRequest(HttpMethod method, HttpRequestHeaders headers, string methodName, string requestUrl, string? bodyContent = null, string[]? keysSensitive = null)
    {
        LogRequestCore(method, headers, methodName, requestUrl, bodyContent, keysSensitive);
    }

    private static void LogRequestCore(HttpMethod method, HttpRequestHeaders headers, string methodName, string url, string? body, string[]? keysSensitive = null)
    {
        var title = $"[yellow] {methodName} Request:[/] {method} {url}";
        // The colored title reaches the terminal only when output is interactive, while the log
        // always receives the plain text.
        if (Configuration.ConsoleOut.IsTerminal) AnsiConsole.MarkupLine(title);
        Log.WriteLine(title.RemoveMarkup(), true);

        foreach (var header in headers)
        {
            var keyValue = HandleSensitiveValues(header, keysSensitive);
            LogLine(keyValue.Key, keyValue.Value);
        }

        // A null or empty body writes no Body line. Otherwise the body starts on its own line
        // after the label.
        if (!string.IsNullOrEmpty(body))
        {
            LogLine("Body", CommonAPI.NEWLINE + body);
        }
    }

    private static void LogLine(string key, string value)
    {
        // The value is appended as given after the grey key, so the console and the log show the
        // same text except for the tags.
        var keyValueTxt = "[grey]  " + key + ":[/] " + value;
        Configuration.ConsoleOut.LogInfo(keyValueTxt);
        Log.WriteLine(keyValueTxt.RemoveMarkup());
    }

    public static void LogResponse(HttpResponseMessage response, string[]? keysSensitive = null)
    {
        int statusCode = (int)response.StatusCode;
        // 2xx gives green, 3xx gives yellow and anything else gives red. For example, a 404 Not
        // Found prints a red title.
        string color = (statusCode >= 200 && statusCode < 300) ? "green" : (statusCode >= 300 && statusCode < 400) ? "yellow" : "red";
        var title = $"[{color}]Response:[/] {statusCode} {response.ReasonPhrase}";
        if (Configuration.ConsoleOut.IsTerminal) AnsiConsole.MarkupLine(title);
        Log.WriteLine(title.RemoveMarkup(), true);

        foreach (var header in response.Headers)
        {
            var headerValue = HandleSensitiveValues(header, keysSensitive);
            LogLine(headerValue.Key, headerValue.Value);
        }

        if (response.Content != null)
        {
            foreach (var header in response.Content.Headers)
            {
                LogLine(header.Key, header.Value.ToText(", "));
            }

            // The body is read after all headers, and the call blocks until the full content is
            // buffered.
            var responseContent = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            LogLine("Body", responseContent);
        }
    }

    private static KeyValuePair<string, string> HandleSensitiveValues(KeyValuePair<string, IEnumerable<string>> header, string[]? keysSensitive)
    {
        var key = header.Key;
        // A null keysSensitive makes the Any call yield null, so the comparison with true fails
        // and the real values are kept. A matching header name is replaced by exactly ten
        // asterisks whatever its length. Otherwise the header values are joined with ", ", so two
        // values a and b become "a, b".
        var value = keysSensitive?.Any(x => key.EqNoCase(x)) == true ? "*".RepeatString(10) : header.Value.ToText(", ");

        return new KeyValuePair<string, string>(key, value);
    }
}
