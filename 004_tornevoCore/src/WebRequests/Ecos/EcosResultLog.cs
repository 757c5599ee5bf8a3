/*
 * Turns Ecos API responses into multi-line text and writes that text to the log. Each ToString
 * overload starts with a header naming the response type, adds one line per non-null field, and
 * ends with Success, which is a bool and so is always printed.
 */
using tornevo.Core.API;
using System.Linq;
using System.Text;

namespace tornevo.Core.WebRequests.Ecos
{
    public class EcosResultLog
    {
        public static void LogWrite(BadRequestResponse result)
        {
            // This calls the response's own ToString, not ToString(BadRequestResponse) below.
            Log.WriteLine(result.ToString(), true);
        }

        public static void LogWrite(BaseResponse result)
        {
            Log.WriteLine(ToString(result), true);
        }

        public static string ToString(BadRequestResponse result)
        {
            StringBuilder line = new StringBuilder();
            line.AppendLine("---- Elise API response: BadRequestResponse ----");

            if (result.Message is not null) line.AppendLine("Message: " + result.Message);

            if (result.Errors is not null)
            {
                // Each error gets its own line starting with a tab and dash, so errors a and b
                // give "Errors: \t - a" then "\t - b".
                line.AppendLine("Errors: " + string.Join(CommonAPI.NEWLINE, result.Errors.Select(x => "\t - " + x)));
            }

            if (result.ErrorMessage is not null) line.AppendLine("ErrorMessage: " + result.ErrorMessage);

            if (result.SignatureData is not null) line.AppendLine("SignatureData: " + result.SignatureData);

            if (result.MyDataRequest is not null) line.AppendLine("MyDataRequest: " + result.MyDataRequest);

            if (result.MyDataResponse is not null) line.AppendLine("MyDataResponse: " + result.MyDataResponse);

            if (result.MyDataErrors is not null)
            {
                // Each entry is printed as its key, a colon, a tab, then its value.
                line.AppendLine("MyDataErrors: " + string.Join(CommonAPI.NEWLINE, result.MyDataErrors.Select(x => "\t - " + x.Key.ToString() + ":\t" + x.Value)));
            }

            line.AppendLine("Success: " + result.Success.ToString());
            return line.ToString();
        }

        public static string ToString(BaseResponse result)
        {
            StringBuilder line = new StringBuilder();
            line.AppendLine("---- Elise API response: BaseResponse ----");

            if (result.Message is not null) line.AppendLine("Message: " + result.Message);

            line.AppendLine("Success: " + result.Success.ToString());
            return line.ToString();
        }
    }
}
