/*
 * Keeps a fixed in-memory catalogue of InvoiceTypeExternal entries and offers two lookups over it.
 * Each entry is built from a running index from 1 to 117, a second number, one or two Greek
 * titles, and optional settings for amount handling and classification. The table and the Unknown
 * placeholder are created once, when the class is first used, and are then shared by every caller.
 * GetByInvoiceType turns a myDATA invoice type plus a cancel flag into an entry, and GetById finds
 * an entry by its Code. Neither lookup adds to or changes the table; both scan it from the start
 * and return the first match.
 */
using System.Collections.Generic;
using System.Linq;
using tornevo.Core.ORM.Model.myDATA;

namespace tornevo.Core.PersistentData;

/// <summary>
/// Every member is static, so an instance of this class holds no data of its own, and every caller
/// reads the same shared catalogue. Static fields are set up in the order they appear, so Unknown
/// exists before InvoiceTypes is built. Nothing else needs to run first: the catalogue is ready as
/// soon as either lookup or field is used. To add a document type, add an entry to the list below.
/// Neither lookup knows how many entries there are, so adding one needs no change elsewhere in this
/// class.
/// </summary>
public class DocumentListInfo
{
    /// <summary>
    /// A placeholder entry with -1 in both numeric positions. It is not part of InvoiceTypes, so
    /// neither lookup can return it; code that wants a placeholder must name this field directly.
    /// For example, GetById(-1) does not give back this object, because the list holds no entry
    /// with that Code. The readonly modifier only stops the field from being pointed at another
    /// object. Whatever mutability InvoiceTypeExternal itself has is decided by that type, not by
    /// this declaration. Because it is internal, code outside the assembly cannot reach it, unlike
    /// the public InvoiceTypes list.
    /// </summary>
    internal static readonly InvoiceTypeExternal Unknown = new InvoiceTypeExternal(-1, -1, "Unknown", "");

    /// <summary>
    /// Public, static and not readonly, so any code can replace the whole list or add, remove or
    /// reorder entries, and every later lookup sees the change. Order matters because both lookups
    /// return the first match. The second numbers rise from 40 to 502 with no repeats; keep new
    /// values distinct so a lookup on them cannot land on two entries. Titles do repeat, such as
    /// three entries that differ only in that number, so a title is not a key. The entries use only
    /// Negate and Nullify from AmountChangeEnum; the rest leave it out. Only eight entries pass
    /// classificationType.
    /// </summary>
    public static List<InvoiceTypeExternal> InvoiceTypes = new()
    {
        new InvoiceTypeExternal(
            1,
            40,
            "ΔΕΛΤΙΟ ΠΟΣΟΤΙΚΗΣ ΠΑΡΑΛΑΒΗΣ",
            "",
            AmountChangeEnum.Nullify,
            true
        ),
        new InvoiceTypeExternal(2, 54, "ΑΠΟΔΕΙΞΗ ΑΣΦΑΛΙΣΤΡΩΝ", "", isClassificationActive: true),
        new InvoiceTypeExternal(3, 56, "ΑΠΟΔΕΙΞΗ ΕΠΙΣΤΡΟΦΗΣ ΑΣΦΑΛΙΣΤΡΩΝ", "", AmountChangeEnum.Negate, true),
        new InvoiceTypeExternal(
            4,
            58,
            "ΤΙΜΟΛΟΓΙΟ ΑΓΟΡΑΣ (ΑΠΟ ΑΓΡΟΤΕΣ)",
            "",
            AmountChangeEnum.Negate,
            false,
            true
        ),
        new InvoiceTypeExternal(
            5,
            60,
            "ΤΙΜΟΛΟΓΙΟ ΑΓΟΡΑΣ (ΑΠΟ ΙΔΙΩΤΕΣ)",
            "",
            AmountChangeEnum.Negate,
            false,
            true
        ),
        new InvoiceTypeExternal(
            6,
            62,
            "ΤΙΜΟΛΟΓΙΟ ΑΓΟΡΑΣ (ΑΠΟ ΑΡΝΟΥΜΕΝΟΥΣ)",
            "",
            AmountChangeEnum.Negate,
            false,
            true
        ),
        new InvoiceTypeExternal(7, 63, "ΔΕΛΤΙΟ ΕΙΣΑΓΩΓΗΣ", "", AmountChangeEnum.Nullify),
        new InvoiceTypeExternal(8, 65, "ΤΙΤΛΟΣ ΑΠΟΘΗΚΕΥΣΗΣ", "", AmountChangeEnum.Nullify),
        new InvoiceTypeExternal(9, 137, "ΕΙΣΙΤΗΡΙΟ", isClassificationActive: true),
        new InvoiceTypeExternal(10, 138, "ΕΙΣΙΤΗΡΙΟ", isClassificationActive: true),
        new InvoiceTypeExternal(11, 139, "ΕΙΣΙΤΗΡΙΟ", isClassificationActive: true),
        new InvoiceTypeExternal(12, 145, "ΕΙΣΙΤΗΡΙΟ ΠΛΟΙΩΝ", isClassificationActive: true),
        new InvoiceTypeExternal(13, 147, "ΕΙΣΙΤΗΡΙΟ ΥΔΡΟΘΕΡΑΠΕΙΑΣ", isClassificationActive: true),
        new InvoiceTypeExternal(14, 158, "ΔΕΛΤΙΟ ΑΠΟΣΤΟΛΗΣ", "", AmountChangeEnum.Nullify, true),
        new InvoiceTypeExternal(
            15,
            159,
            "ΣΥΓΚΕΝΤΡΩΤΙΚΟ ΔΕΛΤΙΟ ΑΠΟΣΤΟΛΗΣ",
            "",
            AmountChangeEnum.Nullify,
            true
        ),
        new InvoiceTypeExternal(
            16,
            160,
            "ΔΕΛΤΙΟ ΕΣΩΤΕΡΙΚΗΣ ΔΙΑΚΙΝΗΣΗΣ",
            "",
            AmountChangeEnum.Nullify
        ),
        new InvoiceTypeExternal(
            17,
            161,
            "ΤΙΜΟΛΟΓΙΟ (Πώληση Αγαθών)",
            "",
            isClassificationActive: true,
            isClassificationAutomatic: true,
            classificationType: InvoiceType.Item11
        ),
        new InvoiceTypeExternal(
            18,
            162,
            "ΤΙΜΟΛΟΓΙΟ ΠΑΡΟΧΗΣ ΥΠΗΡΕΣΙΩΝ",
            "",
            isClassificationActive: true,
            isClassificationAutomatic: true,
            classificationType: InvoiceType.Item21
        ),
        new InvoiceTypeExternal(
            19,
            163,
            "ΤΙΜΟΛΟΓΙΟ ΠΑΡΟΧΗΣ ΥΠΗΡΕΣΙΩΝ",
            isClassificationAutomatic: true
        ),
        new InvoiceTypeExternal(
            20,
            165,
            "ΤΙΜΟΛΟΓΙΟ",
            isClassificationActive: true,
            isClassificationAutomatic: true
        ),
        new InvoiceTypeExternal(
            21,
            166,
            "ΤΙΜΟΛΟΓΙΟ ΠΩΛΗΣΗΣ ΠΡΟΙΟΝΤΩΝ",
            "",
            isClassificationActive: true,
            isClassificationAutomatic: true
        ),
        new InvoiceTypeExternal(
            22,
            167,
            "ΤΙΜΟΛΟΓΙΟ ΠΩΛΗΣΗΣ ΕΜΠΟΡΕΥΜΑΤΩΝ",
            isClassificationActive: false,
            isClassificationAutomatic: true
        ),
        new InvoiceTypeExternal(23, 168, "ΕΚΚΑΘΑΡΙΣΗ", "", AmountChangeEnum.Negate),
        new InvoiceTypeExternal(
            24,
            169,
            "ΠΙΣΤΩΤΙΚΟ ΤΙΜΟΛΟΓΙΟ",
            "",
            AmountChangeEnum.Negate,
            isClassificationActive: true,
            isClassificationAutomatic: true,
            classificationType: InvoiceType.Item52
        ),
        new InvoiceTypeExternal(
            25,
            172,
            "ΑΠΟΔΕΙΞΗ ΛΙΑΝΙΚΗΣ ΠΩΛΗΣΗΣ ΠΡΟΙΟΝΤΩΝ",
            isClassificationActive: true,
            isClassificationAutomatic: false,
            classificationType: InvoiceType.Item111
        ),
        new InvoiceTypeExternal(
            26,
            173,
            "ΑΠΟΔΕΙΞΗ ΛΙΑΝΙΚΗΣ ΠΩΛΗΣΗΣ ΕΜΠΟΡΕΥΜΑΤΩΝ",
            isClassificationActive: true,
            isClassificationAutomatic: false,
            classificationType: InvoiceType.Item111
        ),
        new InvoiceTypeExternal(
            27,
            174,
            "ΑΠΟΔΕΙΞΗ ΠΑΡΟΧΗΣ ΥΠΗΡΕΣΙΩΝ",
            isClassificationActive: true,
            isClassificationAutomatic: false,
            classificationType: InvoiceType.Item112
        ),
        new InvoiceTypeExternal(
            28,
            175,
            "ΠΙΣΤΩΤΙΚΗ ΑΠΟΔΕΙΞΗ ΛΙΑΝΙΚΗΣ ΠΩΛΗΣΗΣ ΕΜΠΟΡΕΥΜΑΤΩΝ",
            "",
            AmountChangeEnum.Negate,
            isClassificationActive: true,
            isClassificationAutomatic: false,
            classificationType: InvoiceType.Item114
        ),
        new InvoiceTypeExternal(29, 176, "ΑΠΟΔΕΙΞΗ ΕΙΣΠΡΑΞΗΣ", "", isClassificationActive: true),
        new InvoiceTypeExternal(30, 177, "ΔΕΛΤΙΟ ΚΙΝΗΣΗΣ", "", AmountChangeEnum.Nullify),
        new InvoiceTypeExternal(31, 178, "ΑΠΟΔΕΙΞΗ ΑΥΤΟΠΑΡΑΔΟΣΗΣ", "", isClassificationActive: true),
        new InvoiceTypeExternal(32, 179, "ΑΠΟΔΕΙΞΗ ΔΑΠΑΝΗΣ", "", AmountChangeEnum.Negate, true),
        new InvoiceTypeExternal(33, 180, "ΦΟΡΤΩΤΙΚΗ", ""),
        new InvoiceTypeExternal(34, 181, "ΚΑΤΑΣΤΑΣΗ ΑΠΟΣΤΟΛΗΣ", "", AmountChangeEnum.Nullify),
        new InvoiceTypeExternal(35, 182, "ΔΙΟΡΘΩΤΙΚΟ ΣΗΜΕΙΩΜΑ", "", AmountChangeEnum.Negate),
        new InvoiceTypeExternal(36, 183, "ΑΠΟΔΕΙΞΗ ΜΕΤΑΦΟΡΑΣ", "", isClassificationActive: true),
        new InvoiceTypeExternal(37, 188, "ΔΕΛΤΙΟ ΠΑΡΑΓΓΕΛΙΑΣ", "", AmountChangeEnum.Nullify),
        new InvoiceTypeExternal(
            38,
            190,
            "ΑΠΟΔΕΙΞΗ ΠΩΛΗΣΗΣ (Αεροπ.Εισιτηρίων)",
            "",
            isClassificationActive: true
        ),
        new InvoiceTypeExternal(39, 191, "ΕΚΚΑΘΑΡΙΣΗ (Αεροπορικών εισιτηρίων)", "", AmountChangeEnum.Negate),
        new InvoiceTypeExternal(
            40,
            192,
            "ΑΠΟΔΕΙΞΗ ΠΑΡΑΔΟΘΕΝΤΩΝ ΕΙΣΙΤΗΡΙΩΝ",
            "",
            isClassificationActive: true
        ),
        new InvoiceTypeExternal(41, 193, "ΕΚΚΑΘΑΡΙΣΗ (Εισιτήρια Αστικών Συγκοινωνιών)", "", AmountChangeEnum.Negate),
        new InvoiceTypeExternal(42, 194, "ΕΚΚΑΘΑΡΙΣΗ (Εφημερίδων και περιοδικών)", "", AmountChangeEnum.Negate),
        new InvoiceTypeExternal(43, 195, "ΕΚΚΑΘΑΡΙΣΗ (Μεριδίων αμοιβ. Κεφαλαίων)", "", AmountChangeEnum.Negate),
        new InvoiceTypeExternal(
            44,
            196,
            "ΑΠΟΔΕΙΞΗ ΠΑΡΑΔΟΘΕΙΣΩΝ ΚΑΡΤΩΝ",
            "",
            isClassificationActive: true
        ),
        new InvoiceTypeExternal(45, 197, "ΕΚΚΑΘΑΡΙΣΗ (Καρτών σταθμ. δημ. χωρ.)", "", AmountChangeEnum.Negate),
        new InvoiceTypeExternal(46, 199, "ΕΚΚΑΘΑΡΙΣΗ", "", AmountChangeEnum.Negate),
        new InvoiceTypeExternal(47, 200, "ΕΚΚΑΘΑΡΙΣΗ", "", AmountChangeEnum.Negate),
        new InvoiceTypeExternal(48, 209, "ΕΚΚΑΘΑΡΙΣΗ (ΚΤΕΛ)", "", AmountChangeEnum.Negate),
        new InvoiceTypeExternal(49, 210, "ΕΚΚΑΘΑΡΙΣΗ (ΙΜΕ)", "", AmountChangeEnum.Negate),
        new InvoiceTypeExternal(
            50,
            211,
            "ΕΚΚΑΘΑΡΙΣΗ (Ασφαλιστικών επιχειρήσεων)",
            "",
            AmountChangeEnum.Negate
        ),
        new InvoiceTypeExternal(51, 212, "ΕΚΚΑΘΑΡΙΣΗ (Κοινοπραξιών πλοίων)", "", AmountChangeEnum.Negate),
        new InvoiceTypeExternal(52, 213, "ΕΚΚΑΘΑΡΙΣΗ", "", AmountChangeEnum.Negate),
        new InvoiceTypeExternal(
            53,
            214,
            "ΤΙΜΟΛΟΓΙΟ ΠΩΛΗΣΗΣ ΠΡΟΙΟΝΤΩΝ ΔΕΛΤΙΟ ΑΠΟΣΤΟΛΗΣ",
            "",
            isClassificationAutomatic: true
        ),
        new InvoiceTypeExternal(
            54,
            215,
            "ΕΙΔΙΚΟ ΑΚΥΡΩΤΙΚΟ ΣΤΟΙΧΕΙΟ",
            "Χωρίς έλεγχο", isClassificationActive: true
        ),
        new InvoiceTypeExternal(
            55,
            217,
            "ΒΙΒΛΙΟ ΣΤΑΘΜΕΥΣΗΣ (οχηματων) ΑΠΟΔΕΙΞΗ ΠΑΡΟΧΗΣ ΥΠΗΡΕΣΙΩN", isClassificationActive: true
        ),
        new InvoiceTypeExternal(
            56,
            218,
            "ΒΙΒΛΙΟ ΣΤΑΘΜΕΥΣΗΣ-ΦΥΛΑΞΗΣ ΣΚΑΦΩΝ ΑΠΟΔΕΙΞΗ ΠΑΡΟΧΗΣ ΥΠΗΡΕΣΙΩN",
            isClassificationActive: true
        ),
        new InvoiceTypeExternal(
            57,
            219,
            "ΒΙΒΛΙΟ ΕΡΓΩΝ - ΔΕΛΤΙΟ ΑΠΟΣΤΟΛΗΣ", "",
            AmountChangeEnum.Nullify
        ),
        new InvoiceTypeExternal(
            58,
            221,
            "ΤΙΜΟΛΟΓΙΟ -ΔΕΛΤΙΟ ΑΠΟΣΤΟΛΗΣ", "",
            isClassificationActive: false,
            isClassificationAutomatic: true
        ),
        new InvoiceTypeExternal(
            59,
            222,
            "ΤΙΜΟΛΟΓΙΟ ΠΩΛΗΣΗΣ ΕΜΠΟΡΕΥΜΑΤΩΝ ΔΕΛΤΙΟ ΑΠΟΣΤΟΛΗΣ", "",
            isClassificationActive: true,
            isClassificationAutomatic: true
        ),
        new InvoiceTypeExternal(
            60,
            223,
            "ΤΙΜΟΛΟΓΙΟ ΠΑΡΟΧΗΣ ΥΠΗΡΕΣΙΩΝ ΔΕΛΤΙΟ ΑΠΟΣΤΟΛΗΣ", "",
            isClassificationActive: false,
            isClassificationAutomatic: true
        ),
        new InvoiceTypeExternal(
            61,
            224,
            "ΤΙΜΟΛΟΓΙΟ (Αγοράς από ιδιώτη) ΔΕΛΤΙΟ ΑΠΟΣΤΟΛΗΣ", "",
            AmountChangeEnum.Negate,
            isClassificationActive: false,
            isClassificationAutomatic: true
        ),
        new InvoiceTypeExternal(
            62,
            225,
            "ΤΙΜΟΛΟΓΙΟ (Αγοράς αγροτ.προϊόν.) ΔΕΛΤΙΟ ΑΠΟΣΤΟΛΗΣ", "",
            AmountChangeEnum.Negate,
            isClassificationActive: false,
            isClassificationAutomatic: true
        ),
        new InvoiceTypeExternal(
            63,
            226,
            "ΤΙΜΟΛΟΓΙΟ (Παροχή Υπηρεσιων) ΤΙΜΟΛΟΓΙΟ (Πώληση Αγαθών)", "",
            isClassificationActive: false,
            isClassificationAutomatic: true
        ),
        new InvoiceTypeExternal(
            64,
            227,
            "ΤΙΜΟΛΟΓΙΟ(Παροχή Υπηρεσιων) ΤΙΜΟΛΟΓΙΟ(Πώληση Αγαθών)-ΔΕΛ.ΑΠ.", "",
            isClassificationActive: false,
            isClassificationAutomatic: true
        ),
        new InvoiceTypeExternal(
            65,
            228,
            "ΕΚΚΑΘΑΡΙΣΗ - ΔΕΛΤΙΟ ΑΠΟΣΤΟΛΗΣ", "",
            AmountChangeEnum.Negate
        ),
        new InvoiceTypeExternal(
            66,
            229,
            "ΔΕΛΤΙΟ ΠΟΣΟΤΙΚΗΣ ΠΑΡΑΛΑΒΗΣ", "ΠΙΣΤΩΤΙΚΟ ΤΙΜΟΛΟΓΙΟ",
            AmountChangeEnum.Negate,
            isClassificationActive: false,
            isClassificationAutomatic: true
        ),
        new InvoiceTypeExternal(
            67,
            231,
            "ΑΠΟΔΕΙΞΗ ΛΙΑΝΙΚΗΣ ΠΩΛΗΣΗΣ", "ΔΕΛΤΙΟ ΑΠΟΣΤΟΛΗΣ",
            isClassificationActive: true,
            isClassificationAutomatic: false
        ),
        new InvoiceTypeExternal(
            68,
            232,
            "ΑΠΟΔΕΙΞΗ ΠΑΡΟΧΗΣ ΥΠΗΡΕΣΙΩΝ", "ΔΕΛΤΙΟ ΑΠΟΣΤΟΛΗΣ",
            isClassificationActive: true,
            isClassificationAutomatic: false
        ),
        new InvoiceTypeExternal(
            69,
            233,
            "ΑΠΟΔΕΙΞΗ ΠΑΡΟΧΗΣ ΥΠΗΡΕΣΙΩΝ", "ΑΠΟΔΕΙΞΗ ΛΙΑΝΙΚΗΣ ΠΩΛΗΣΗΣ", isClassificationActive: true, isClassificationAutomatic: false
        ),
        new InvoiceTypeExternal(
            70,
            234,
            "ΑΠΟΔΕΙΞΗ ΕΠΑΓΓΕΛΜΑΤΙΚΗΣ ΔΑΠΑΝΗΣ", "ΔΕΛΤΙΟ ΑΠΟΣΤΟΛΗΣ",
            AmountChangeEnum.Negate,
            isClassificationActive: true,
            isClassificationAutomatic: false
        ),
        new InvoiceTypeExternal(
            71,
            235,
            "ΑΠΟΔΕΙΞΗ ΕΠΙΣΤΡΟΦΗΣ", "ΔΕΛΤΙΟ ΑΠΟΣΤΟΛΗΣ",
            AmountChangeEnum.Negate,
            isClassificationActive: true,
            isClassificationAutomatic: false
        ),
        new InvoiceTypeExternal(
            72,
            236,
            "ΠΙΣΤΩΤΙΚΟ ΤΙΜΟΛΟΓΙΟ", "ΔΕΛΤΙΟ ΑΠΟΣΤΟΛΗΣ",
            AmountChangeEnum.Negate,
            isClassificationAutomatic: true
        ),
        new InvoiceTypeExternal(
            73,
            237,
            "ΦΟΡΤΩΤΙΚΗ - ΤΙΜΟΛΟΓΙΟ", "(Παροχή Υπηρεσιων)",
            isClassificationActive: false,
            isClassificationAutomatic: true
        ),
        new InvoiceTypeExternal(74, 238, "ΒΙΒΛΙΟ ΑΠΟΘΗΚΕΥΣΗΣ", "ΤΙΤΛΟΣ ΑΠΟΘΗΚΕΥΣΗΣ", AmountChangeEnum.Nullify),
        new InvoiceTypeExternal(
            75,
            239,
            "ΕΙΣΙΤΗΡΙΟ - ΑΠΟΔΕΙΞΗ ΜΕΤΑΦΟΡΑΣ", "",
            isClassificationActive: true
        ),
        new InvoiceTypeExternal(76, 240, "ΣΥΓΚΕΝΤΡΩΤΙΚΗ ΦΟΡΤΩΤΙΚΗ", ""),
        new InvoiceTypeExternal(
            77,
            242,
            "ΒΙΒΛΙΟ ΕΙΣΕΡΧΟΜΕΝΩΝ", "ΑΠΟΔΕΙΞΗ ΠΑΡΟΧΗΣ ΥΠΗΡΕΣΙΩΝ", 
            isClassificationActive: true,
            isClassificationAutomatic: false
        ),
        new InvoiceTypeExternal(
            78,
            245,
            "ΤΙΜΟΛΟΓΙΟ (Αγοράς Αγροτ.Προϊόν.)", "ΕΚΚΑΘΑΡΙΣΗ",
            AmountChangeEnum.Negate,
            isClassificationActive: false,
            isClassificationAutomatic: true
        ),
        new InvoiceTypeExternal(
            79,
            246,
            "ΑΠΟΔΕΙΞΗ & ΗΜΕΡΟΛΟΓΙΟ ΜΕΤΑΦΟΡΑΣ", "",
            isClassificationActive: true,
            isClassificationAutomatic: false
        ),
        new InvoiceTypeExternal(
            80,
            247,
            "ΜΗΤΡΩΟ ΜΑΘΗΤΩΝ", "ΑΠΟΔΕΙΞΗ ΠΑΡΟΧΗΣ ΥΠΗΡΕΣΙΩΝ", 
            isClassificationActive: true,
            isClassificationAutomatic: false
        ),
        new InvoiceTypeExternal(
            81,
            251,
            "ΑΠΟΔΕΙΞΗ ΑΥΤΟΠΑΡΑΔΟΣΗΣ", "ΔΕΛΤΙΟ ΑΠΟΣΤΟΛΗΣ", 
            isClassificationActive: true
        ),
        new InvoiceTypeExternal(
            82,
            252,
            "ΑΠΟΔΕΙΞΗ ΠΑΡΟΧΗΣ ΥΠΗΡΕΣΙΩΝ",
            "ΜΙΣΘΩΤΗΡΙΟ ΣΥΜΒΟΛΑΙΟ ΑΥΤΟΚΙΝΗΤΩΝ", 
            isClassificationActive: true
        ),
        new InvoiceTypeExternal(
            83,
            253,
            "ΔΕΛΤΙΟ ΑΠΟΣΤΟΛΗΣ-ΑΠΟΔ.ΛΙΑΝ.ΠΩΛ.", "ΑΠΟΔ.ΠΑΡΟΧΗΣ ΥΠΗΡΕΣΙΩN",
            isClassificationActive: true,
            isClassificationAutomatic: false
        ),
        new InvoiceTypeExternal(
            84,
            254,
            "ΔΕΛΤΙΟ ΑΠΟΣΤΟΛΗΣ-ΑΠΟΔ.ΛΙΑΝ.ΠΩΛ.", "ΑΠΟΔΕΙΞΗ ΠΑΡΟΧΗΣ ΥΠΗΡΕΣΙΩΝ", 
            isClassificationActive: true,
            isClassificationAutomatic: false
        ),
        new InvoiceTypeExternal(
            85,
            257,
            "ΑΠΟΔΕΙΞΗ ΠΑΡΟΧΗΣ ΥΠΗΡΕΣΙΩΝ", "ΤΙΜΟΛ(Πώλησης)-ΔΕΛΤΙΟ ΑΠΟΣΤΟΛΗΣ", 
            isClassificationActive: true,
            isClassificationAutomatic: true
        ),
        new InvoiceTypeExternal(
            86,
            258,
            "ΑΠΟΔΕΙΞΗ ΠΩΛΗΣΗΣ ΕΙΣΙΤΗΡΙΩΝ", "ΑΠΟΔΕΙΞΗ ΠΑΡΟΧΗΣ ΥΠΗΡΕΣΙΩΝ", 
            isClassificationActive: true
        ),
        new InvoiceTypeExternal(87, 259, "ΒΙΒΛΙΟ ΕΠΙΣΚΕΨΗΣ ΑΣΘΕΝΩΝ", "ΑΠΟΔ.ΠΑΡΟΧ.ΥΠΗΡΕΣ. (ιατροί,οδον)", 
                                isClassificationActive: true, isClassificationAutomatic: false),
        new InvoiceTypeExternal(
            88,
            260,
            "ΒΙΒΛΙΟ ΕΡΓΩΝ-ΤΙΜΟΛΟΓΙΟ", "ΔΕΛΤΙΟ ΑΠΟΣΤΟΛΗΣ",
            isClassificationActive: false,
            isClassificationAutomatic: true
        ),
        new InvoiceTypeExternal(
            89,
            267,
            "ΤΙΜΟΛΟΓΙΟ - ΔΕΛΤΙΟ ΑΠΟΣΤΟΛΗΣ", "ΣΥΝΟΔΕΥΤΙΚΟ ΔΙΟΙΚΗΤΙΚΟ ΕΓΓΡΑΦΟ",
            isClassificationActive: false,
            isClassificationAutomatic: true
        ),
        new InvoiceTypeExternal(90, 268, "ΑΠΟΔΕΙΞΗ ΠΑΡΟΧΗΣ ΥΠΗΡΕΣΙΩΝ", "ΔΕΛΤΙΟ ΠΟΣΟΤΙΚΗΣ ΠΑΡΑΛΑΒΗΣ",
            isClassificationActive: true,
            isClassificationAutomatic: false,
            classificationType: InvoiceType.Item21),
        new InvoiceTypeExternal(
            91,
            270,
            "ΤΙΜΟΛΟΓΙΟ ΑΓΟΡΑΣ", "",
            AmountChangeEnum.Negate,
            isClassificationActive: false,
            isClassificationAutomatic: true
        ),
        new InvoiceTypeExternal(
            92,
            272,
            "ΤΙΜΟΛΟΓΙΟ ΑΓΟΡΑΣ", "ΔΕΛΤΙΟ ΑΠΟΣΤΟΛΗΣ",
            AmountChangeEnum.Negate,
            isClassificationActive: false,
            isClassificationAutomatic: true
        ),
        new InvoiceTypeExternal(93, 279, "ΑΠΟΔ ΠΑΡΟΧΗΣ ΥΠΗΡΕΣΙΩΝ", "ΔΕΛ.ΠΟΣ.ΠAΡΑΛΑΒΗΣ-ΔΕΛ.ΑΠΟΣΤΟΛΗΣ",
            isClassificationActive: true,
            isClassificationAutomatic: false),
        new InvoiceTypeExternal(
            94,
            295,
            "ΔΕΛΤΙΟ ΠΟΣΟΤΙΚΗΣ ΠΑΡΑΛΑΒΗΣ", "ΤΙΜΟΛΟΓΙΟ ΑΓΟΡΑΣ",
            AmountChangeEnum.Negate,
            isClassificationActive: false,
            isClassificationAutomatic: true
        ),
        new InvoiceTypeExternal(
            95,
            298,
            "ΔΕΛΤΙΟ ΠΟΣΟΤΙΚΗΣ ΠΑΡΑΔΟΣΗΣ", "(ΕΚΜ DVD κ.λ.π.)",
            AmountChangeEnum.Nullify
        ),
        new InvoiceTypeExternal(
            96,
            299,
            "ΔΕΛΤΙΟ ΠΟΣΟΤΙΚΗΣ ΠΑΡΑΛΑΒΗΣ", "(ΕΚΜ DVD κ.λ.π.)",
            AmountChangeEnum.Nullify
        ),
        new InvoiceTypeExternal(97, 301, "Δ. ΠΟΣΟΤΙΚΗΣ ΠΑΡΑΛΑΒΗΣ", "ΑΠΟΔ.ΠΑΡΟΧ.ΥΠΗΡΕΣ.(ΕΚΜ DVD κλπ)",
            isClassificationActive: true, isClassificationAutomatic: false),
        new InvoiceTypeExternal(98, 302, "Δ. ΠΟΣΟΤΙΚΗΣ ΠΑΡΑΔΟΣΗΣ", "ΑΠΟΔ.ΠΑΡΟΧ.ΥΠΗΡΕΣ.(ΕΚΜ DVD κλπ)",
            isClassificationActive: true, isClassificationAutomatic: false),
        new InvoiceTypeExternal(99, 303, "Δ. ΠΟΣΟΤΙΚΗΣ ΠΑΡΑΔΟΣΗΣ", "ΔΕΛΤΙΟ ΑΠΟΣΤΟΛΗΣ (ΕΚΜ DVD κλπ)",
            AmountChangeEnum.Nullify),
        new InvoiceTypeExternal(100, 304, "Δ. ΠΟΣΟΤΙΚΗΣ ΠΑΡΑΛΑΒΗΣ", "ΔΕΛΤΙΟ ΑΠΟΣΤΟΛΗΣ (ΕΚΜ DVD κλπ)",
            AmountChangeEnum.Nullify),
        new InvoiceTypeExternal(101, 306, "(ΕΚΜDVD) Δ.ΑΠΟΣΤΟΛΗΣ", "Δ.ΠΟΣ.ΠΑΡΑΛΑΒΗΣ-ΑΠΟΔ.ΠΑΡ.ΥΠΗΡΕΣ.",
            isClassificationActive: true, isClassificationAutomatic: false),
        new InvoiceTypeExternal(102, 307, "(ΕΚΜDVD) Δ.ΑΠΟΣΤΟΛΗΣ", "Δ.ΠΟΣ.ΠΑΡΑΛΑΒΗΣ-ΑΠΟΔ.ΠΑΡ.ΥΠΗΡΕΣ.",
            isClassificationActive: true, isClassificationAutomatic: false),
        new InvoiceTypeExternal(
            103,
            308,
            "ΑΠΟΔ. ΠΑΡΟΧΗΣ ΥΠΗΡΕΣΙΩΝ", "Β. ΕΙΣΕΡΧΟΜΕΝΩΝ - Β. ΣΤΑΘΜΕΥΣΗΣ",
            isClassificationActive: true,
            isClassificationAutomatic: false
        ),
        new InvoiceTypeExternal(
            104,
            310,
            "ΠΑΡΑΔΟΣΗ ΚΤΙΣΜΑΤΩΝ", ""
        ),
        new InvoiceTypeExternal(
            105,
            313,
            "ΒΙΒΛΙΟ ΠΕΛΑΤΩΝ", "ΑΠΟΔΕΙΞΗ ΠΑΡΟΧΗΣ ΥΠΗΡΕΣΙΩΝ",
            isClassificationActive: true,
            isClassificationAutomatic: false
        ),
        new InvoiceTypeExternal(106, 316, "ΔΕΛΤΙΟ ΕΠΙΣΚΕΥΗΣ", "", AmountChangeEnum.Nullify),
        new InvoiceTypeExternal(
            107,
            317,
            "ΣΥΓΚΕΝΤΡΩΤΙΚΟ ΔΕΛΤΙΟ ΕΠΙΣΤΡΟΦΗΣ",
            "",
            AmountChangeEnum.Nullify,
            true
        ),
        new InvoiceTypeExternal(108, 328, "ΕΙΣΙΤΗΡΙΟ ΕΚΔΗΛΩΣΕΩΝ", "", isClassificationActive: true),
        new InvoiceTypeExternal(
            109,
            329,
            "ΤΙΜΟΛΟΓΙΟ(Παροχ.Υπηρ.)", "ΤΙΜ.(Αγορ.Αγρ.Προϊόν.)-ΔΕΛ.ΑΠΟΣΤ",
            isClassificationActive: false,
            isClassificationAutomatic: true
        ),
        new InvoiceTypeExternal(
            110,
            350,
            "ΠΙΣΤΩΤΙΚΟ ΤΙΜΟΛΟΓΙΟ", "ΠΩΛΗΣΗΣ ΠΡΟΙΟΝΤΩΝ",
            AmountChangeEnum.Negate,
            isClassificationActive: false,
            isClassificationAutomatic: true
        ),
        new InvoiceTypeExternal(
            111,
            351,
            "ΠΙΣΤΩΤΙΚΗ ΑΠΟΔΕΙΞΗ", "ΛΙΑΝΙΚΗΣ ΠΩΛΗΣΗΣ ΠΡΟΙΟΝΤΩΝ",
            AmountChangeEnum.Negate, isClassificationActive: true, isClassificationAutomatic: false
        ),
        new InvoiceTypeExternal(
            112,
            352,
            "ΠΙΣΤΩΤΙΚΟ ΤΙΜΟΛΟΓΙΟ", "ΠΑΡΟΧΗΣ ΥΠΗΡΕΣΙΩΝ",
            AmountChangeEnum.Negate,
            isClassificationActive: false,
            isClassificationAutomatic: true
        ),
        new InvoiceTypeExternal(
            113,
            353,
            "ΠΙΣΤΩΤΙΚΗ ΑΠΟΔΕΙΞΗ", "ΠΑΡΟΧΗΣ ΥΠΗΡΕΣΙΩΝ",
            AmountChangeEnum.Negate, isClassificationActive: true, isClassificationAutomatic: false
        ),
        new InvoiceTypeExternal(
            114,
            354,
            "ΠΙΣΤΩΤΙΚΟ ΤΙΜΟΛΟΓΙΟ", "ΠΩΛΗΣΗΣ ΕΜΠΟΡΕΥΜΑΤΩΝ",
            AmountChangeEnum.Negate,
            isClassificationActive: false,
            isClassificationAutomatic: true
        ),
        new InvoiceTypeExternal(115, 500, "ΔΙΑΦΟΡΑ ΒΙΒΛΙΑ", "", AmountChangeEnum.Nullify),
        new InvoiceTypeExternal(116, 501, "ΛΟΙΠΑ ΣΤΟΙΧΕΙΑ", ""),
        new InvoiceTypeExternal(117, 502, "ΑΝΤΙΤΥΠΟ", "", AmountChangeEnum.Nullify, true)
    };

    /// <summary>
    /// Gives cancellation priority over everything else. When isCancel is true, myDATAInvoiceType
    /// is not looked at at all, and the result is the entry whose Code is 215. Among the list
    /// entries, only the 54th has 215 in its argument list. When isCancel is false, the method
    /// scans the list in order and returns the first entry whose myDATAInvoiceType equals the
    /// argument. So if several entries carry the same value, the one nearest the top wins, and
    /// moving entries around can change which one is returned. When nothing matches, the result is
    /// FirstOrDefault's default, not Unknown.
    /// </summary>
    internal static InvoiceTypeExternal GetByInvoiceType(InvoiceType? myDATAInvoiceType, bool isCancel)
    {
        // Starts empty only so the variable is declared before the branch. Both branches always
        // assign it, so this initial null never reaches the return statement. It can still come
        // back null through FirstOrDefault when no entry matches. The variable is declared
        // nullable, while the method's declared return type is not. Callers should therefore be
        // ready for a missing match, even though the signature does not show it. This matters most
        // in the second branch, where the invoice type passed in decides whether any entry is
        // found.
        InvoiceTypeExternal? output = null;
        // The order of the test defines the precedence. Because isCancel is checked first, a
        // cancelled document with a valid invoice type still gets the 215 entry and never the
        // entry for its own type. For example, GetByInvoiceType(x, true) returns the same object
        // for every x, including null. Swapping the branches, or folding the flag into the
        // predicate, would change which entry cancelled documents get. The whole list is scanned
        // on each call, so the cost grows with the number of entries, and a match near the end
        // costs the most.
        if (isCancel)
            output = InvoiceTypes.FirstOrDefault(x => x.Code == 215);
        else
            output = InvoiceTypes.FirstOrDefault(x => x.myDATAInvoiceType == myDATAInvoiceType);

        // Returns a shared entry straight from the static list, not a copy built for this call.
        // Whatever a caller does to the returned object through members that can change it is
        // therefore seen by every later lookup that returns the same entry. The same holds for
        // GetById. If the caller gets the default because nothing matched, it has to pick its own
        // fallback. Unknown is one option it can reference directly, since this method never
        // returns that placeholder itself.
        return output;
    }

    /// <summary>
    /// Finds an entry by its Code with a front-to-back linear scan, and returns the first hit or
    /// FirstOrDefault's default when none matches. It uses the same Code test as the cancel branch
    /// of GetByInvoiceType. So GetById(215) and GetByInvoiceType(anything, true) return the same
    /// object. The catalogue builds no index or dictionary, so each call walks the list again.
    /// Because of that, changes to InvoiceTypes show up at once, with nothing cached that could go
    /// stale.
    /// </summary>
    internal static InvoiceTypeExternal GetById(int id)
    {
        // Matches on Code only: the titles, amount settings and classification flags play no part
        // in the search. The second numbers in the list are distinct, so if Code holds them, a
        // value matches at most once. If entries with the same Code are ever added, only the first
        // in list order can be reached through this method.
        return InvoiceTypes.FirstOrDefault(x => x.Code == id);
    }
}
