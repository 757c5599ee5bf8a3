/*
 * API error kinds whose values equal their HTTP status codes (400, 401, 403, 404, 422, 500), so
 * casting a member to int gives the status number. Each Enum attribute holds an English message, a
 * Greek message and a false flag.
 */
namespace tornevo.Core.ORM.Model;
using tornevo.Core.API.Utils;

public enum ApiErrorCode
{
    [Enum("The request was malformed or invalid", "Η αίτηση ήταν εσφαλμένη ή μη έγκυρη", false)]
    BadRequest = 400,
    
    [Enum("Authentication is required and has failed or has not been provided", "Απαιτείται έλεγχος ταυτότητας που απέτυχε ή δεν παρασχέθηκε", false)]
    Unauthorized = 401,
    
    [Enum("The request is valid but the server is refusing to respond to it", "Η αίτηση είναι έγκυρη αλλά ο διακομιστής αρνείται να απαντήσει", false)]
    Forbidden = 403,
    
    [Enum("The requested resource could not be found", "Ο ζητούμενος πόρος δεν βρέθηκε", false)]
    NotFound = 404,
    
    /// <summary>
    /// 422 is for a request that parsed but failed validation, as opposed to 400 for a request that
    /// is malformed.
    /// </summary>
    [Enum("The request was well-formed but contains semantic errors (validation failed)", "Η αίτηση είναι σωστά διαμορφωμένη αλλά περιέχει σημασιολογικά σφάλματα (αποτυχία επικύρωσης)", false)]
    UnprocessableEntity = 422,
    
    [Enum("A generic error occurred on the server", "Παρουσιάστηκε γενικό σφάλμα στον διακομιστή", false)]
    InternalServerError = 500
}
