/*
 * Event ids from Viva headers: 11xx codes report normal outcomes, 12xx validation errors, and 1300
 * and 1400 unexpected ones. Several ids share one meaning through suffixed members, such as
 * DuplicateSession, which has three. ErrorEnum attributes hold English and Greek messages; some
 * error members have none.
 */
using tornevo.Core.API.Utils;
using tornevo.Core.API.External.POS;
using System;

namespace tornevo.Core.API.External.POS.Viva;

[Flags]
public enum HeadersVivaEventId
{
    // INFORMATIONS
    SessionCreated = 1100,
    /// <summary>
    /// With no value given, this takes 1101, one above SessionCreated.
    /// </summary>
    SessionCreated_1,
    /// <summary>
    /// 1108 is set out of order, so the next member needs its own value of 1102.
    /// </summary>
    SessionCreated_2 = 1108,
    SessionReturned = 1102,
    /// <summary>
    /// Counting on from 1102, this is 1103 and AbortAccepted is 1104.
    /// </summary>
    SessionReturned_1,
    AbortAccepted,
    /// <summary>
    /// No member uses 1105.
    /// </summary>
    DevicesReturned = 1106,
    TokenReturned = 1107,

    //ERRORS

    //VALIDATION ERRORS
    [ErrorEnum("There was a problem with data from the request", "Υπήρξε πρόβλημα με τα δεδομένα του αιτήματος")]
    ValidationFailed = 1200,

    [ErrorEnum("This sessionId already exists in the database", "Το συγκεκριμένο sessionId υπάρχει ήδη στη βάση")]
    DuplicateSession = 1201,
    /// <summary>
    /// Despite the blank line below it, this attribute belongs to DuplicateSession_1.
    /// </summary>
    [ErrorEnum("This sessionId already exists in the database", "Το συγκεκριμένο sessionId υπάρχει ήδη στη βάση")]

    DuplicateSession_1 = 1202,

    [ErrorEnum("This sessionId already exists in the database", "Το συγκεκριμένο sessionId υπάρχει ήδη στη βάση")]
    DuplicateSession_2 = 1212,

    [ErrorEnum("Parent session doesn't exist in the database or it has been successfully aborted", "Το parent session δεν υπάρχει ή έχει ήδη ακυρωθεί")]
    ParentSessionNotFound = 1203,

    [ErrorEnum("Parent session doesn't exist in the database or it has been successfully aborted", "Το parent session δεν υπάρχει ή έχει ήδη ακυρωθεί")]
    ParentSessionNotFound_1 = 1213,
    /// <summary>
    /// Has no ErrorEnum message, as does SessionAlreadyAborted.
    /// </summary>
    SessionInWrongState = 1204,

    [ErrorEnum("Session doesn't exist in the database", "Το session δεν υπάρχει στη βάση")]
    SessionNotFound = 1205,

    [ErrorEnum("Session doesn't exist in the database", "Το session δεν υπάρχει στη βάση")]
    SessionNotFound_1 = 1207,

    [ErrorEnum("Only cash register that created the session can abort it", "Μόνο το ταμείο που δημιούργησε το session μπορεί να το ακυρώσει")]
    WrongEcrId = 1206,
    SessionAlreadyAborted = 1208,

    // UNEXPECTED ERRORS
    [ErrorEnum("There was an error while saving data to the database", "Παρουσιάστηκε σφάλμα κατά την αποθήκευση")]
    ErrorOccurred = 1300,

    [ErrorEnum("The server is currently unable to handle the request", "Ο διακομιστής δεν μπορεί να εξυπηρετήσει το αίτημα αυτή τη στιγμή")]
    ServerBusy = 1400
}
