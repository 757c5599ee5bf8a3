/*
 * Comparison operators for conditions. Each has a Common attribute with a one-line Greek
 * description of the test. Values are explicit and not consecutive: Equals is 1 and the others run
 * from 10 to 70.
 */
using tornevo.Core.ORM.Model.Attributes;
namespace tornevo.Core.ORM.Enums;

public enum MatchOp
{
    [Common(@"Οι δύο τιμές είναι ίσες")]
    Equals = (0x00000001),

    [Common(@"Οι δύο τιμές δεν είναι ίσες")]
    DoesNotEqual = (10),

    [Common(@"Το κείμενο περιέχει ολόκληρο το καθορισμένο κείμενο")]
    Contains = (20),

    /// <summary>
    /// StartsWith (25) and EndsWith (28) sit between Contains (20) and GreaterThan (30), so the
    /// text operators stay below 30.
    /// </summary>
    [Common(@"Το κείμενο αρχίζει με το καθορισμένο πρόθεμα")]
    StartsWith = (25),

    [Common(@"Το κείμενο τελειώνει με το καθορισμένο επίθεμα")]
    EndsWith = (28),

    [Common(@"Η πρώτη τιμή είναι μεγαλύτερη από τη δεύτερη")]
    GreaterThan = (30),

    [Common(@"Η πρώτη τιμή είναι μικρότερη από τη δεύτερη")]
    LessThan = (40),

    [Common(@"Η πρώτη τιμή είναι μεγαλύτερη ή ίση με τη δεύτερη")]
    GreaterThanOrEqualTo = (50),

    [Common(@"Η πρώτη τιμή είναι μικρότερη ή ίση με τη δεύτερη")]
    LessThanOrEqualTo = (60),

    [Common(@"Η τιμή βρίσκεται εντός του καθορισμένου εύρους")]
    Between = (70),
}
