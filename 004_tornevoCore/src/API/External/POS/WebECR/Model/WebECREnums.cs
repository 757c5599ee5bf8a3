/*
 * Enums for terminal payment intents: currency, intent progress, outcome with a Greek operator
 * message, and payment type.
 */
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.API.External.POS.WebECR.Model;

public enum CurrencyCode
{
    /// <summary>
    /// 978 is the ISO 4217 numeric code for the euro.
    /// </summary>
    EUR = 978
}

public enum WebECRIntentStatus
{
    Pending = 1,
    Sent = 2,
    Completed = 3
}

/// <summary>
/// Only Approved has an explicit value and the rest count up from it, so Declined is 2 and
/// MaxTransactions is 7.
/// </summary>
public enum WebECRIntentResult
{
    [Common("Η συναλλαγή ολοκληρώθηκε και εγκρίθηκε από το σύστημα εξουσιοδότησης.")]
    Approved = 1,

    [Common("Η συναλλαγή απορρίφθηκε από το σύστημα εξουσιοδότησης.")]
    Declined,

    [Common("Η συναλλαγή ακυρώθηκε από τον χρήστη του POS πριν την ολοκλήρωση.")]
    Cancelled,

    [Common("Η συναλλαγή απέτυχε να ολοκληρωθεί.")]
    Failed,

    [Common("Το αποτέλεσμα της συναλλαγής είναι άγνωστο. Η συσκευή δεν έχει απαντήσει με αποτελέσματα.")]
    Unknown,

    [Common("Η συναλλαγή απέτυχε επειδή το POS δεν είναι διαθέσιμο για συναλλαγές (είτε επεξεργάζεται άλλη συναλλαγή είτε είναι υπό συντήρηση).")]
    Busy,

    [Common("Η συσκευή POS έχει φτάσει το όριο συναλλαγών για τη συγκεκριμένη παρτίδα. Θα πρέπει να πραγματοποιηθεί κλείσιμο παρτίδας πριν συνεχιστούν οι συναλλαγές.")]
    MaxTransactions
}

public enum PaymentTypeWebECR
{
    CARD_PAYMENT = 0,
    IRIS = 1
}
