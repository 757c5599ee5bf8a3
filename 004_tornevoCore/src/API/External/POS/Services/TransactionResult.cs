using tornevo.Core.External.POS;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.Model.POS;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.API.External.POS.Services;

/// <summary>
/// Numeric values are fixed codes, with Greek descriptions supplied by the attributes.
/// </summary>
public enum TransactionResult
{
    [CommonAttribute("Η συναλλαγή ολοκληρώθηκε και εγκρίθηκε από το σύστημα εξουσιοδότησης.")]
    Approved = 1,               // OK - The transaction was completed and approved by auth system.

    [CommonAttribute("Η συναλλαγή απορρίφθηκε από το σύστημα εξουσιοδότησης.")]
    Declined = 2, // Declined - The transaction was declined by auth system. 

    [CommonAttribute("Η συναλλαγή ακυρώθηκε από τον χρήστη του POS πριν την ολοκλήρωση.")]
    Cancelled = 3,               // Canceled - The transaction was canceled.

    [CommonAttribute("Η συναλλαγή απέτυχε να ολοκληρωθεί.")]
    Failed = 4,                  //Failed – The transaction could not be completed.

    [CommonAttribute("Το αποτέλεσμα της συναλλαγής είναι άγνωστο. Η συσκευή δεν έχει απαντήσει με αποτελέσματα.")]
    Unknown = 5,    //  Unknown since there are no results returned by the device. 

    [CommonAttribute("Η συναλλαγή απέτυχε επειδή το POS δεν είναι διαθέσιμο για συναλλαγές (είτε επεξεργάζεται άλλη συναλλαγή είτε είναι υπό συντήρηση).")]
    Busy = 6,                   // The transaction failed because the POS Is not available for transactions (whether is processing another transaction or is under maintenance).

    [CommonAttribute("Η συσκευή POS έχει φτάσει το όριο συναλλαγών για τη συγκεκριμένη παρτίδα. Θα πρέπει να πραγματοποιηθεί κλείσιμο παρτίδας πριν συνεχιστούν οι συναλλαγές.")]
    MaxTransactions = 7,           // Maximum transactions. The POS has reached the transactions limit for the current batch. A batch close will need to be performed before continuing with transactions.

    /// <summary>
    /// Other has no description attribute, so no text can be looked up from it.
    /// </summary>
    Other = 8,
}

/// <summary>
/// The third attribute argument repeats the numeric value as a string code, so the two must change
/// together.
/// </summary>
public enum PosDeviceStatusEnum
{
    [CommonAttribute("Device is in the warehouse", "Αποθήκη", "0")]
    WareHouse = 0,

    [CommonAttribute("Device is live", "Ζωντανός", "1")]
    Live = 1,

    [CommonAttribute("Device is ready to ship", "Έτοιμο για αποστολή", "2")]
    ReadyToShip = 2,

    [CommonAttribute("Device is in stock", "Σε απόθεμα", "3")]
    InStock = 3,

    [CommonAttribute("Device is pending key injection", "Εκκρεμεί εισαγωγή κλειδιού", "4")]
    PendingKeyInjection = 4,

    [CommonAttribute("Device is lost", "Χαμένο", "5")]
    Lost = 5,

    [CommonAttribute("Device is broken", "Σπασμένο", "6")]
    Broken = 6,

    [CommonAttribute("Device is locked", "Κλειδωμένο", "7")]
    Locked = 7,
}

/// <summary>
/// Tracks the local send state of a transaction, apart from the result the authorisation system
/// returns.
/// </summary>
public enum TransactionStatus
{
    Unknown,
    Pending,
    Sent,
    Completed
}
