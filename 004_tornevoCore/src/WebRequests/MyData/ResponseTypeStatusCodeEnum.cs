/*
 * Response status codes, each with English and Greek text through CommonAttribute. The low values
 * 10 to 40 go up in steps of ten, and 999 is Unknown.
 */
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.WebRequests.MyData
{
    public enum ResponseTypeStatusCodeEnum
    {
        [CommonAttribute("Success", "Επιτυχημένο")]
        Success = 10,

        [CommonAttribute("Validation Error", "Σφάλμα Ελέγχου")]
        ValidationError = 20,

        [CommonAttribute("Technical Error", "Τεχνικό Σφάλμα")]
        TechnicalError = 30,

        [CommonAttribute("XML Syntax Error", "Σφάλμα Σύνταξης XML")]
        XMLSyntaxError = 40,

        /// <summary>
        /// From here on, each value equals the HTTP status code of the same name, so 400, 401, 408,
        /// 409 and 500 line up with standard HTTP responses.
        /// </summary>
        [CommonAttribute("Bad Request", "Κακό Αίτημα")]
        BadRequest = 400,

        [CommonAttribute("Unauthorized", "Μη Εξουσιοδοτημένο")]
        Unauthorized = 401,

        [CommonAttribute("Request Timeout", "Λήξη Χρόνου Αιτήματος")]
        RequestTimeout = 408,

        [CommonAttribute("Conflict", "Σύγκρουση")]
        Conflict = 409,

        [CommonAttribute("Server Error", "Σφάλμα Διακομιστή")]
        ServerError = 500,

        [CommonAttribute("Unknown", "Άγνωστο")]
        Unknown = 999,

    }
    
}
