#pragma warning disable 1591

namespace tornevo.Core.ORM.Model.myDATA {
    using System.Xml.Serialization;

    using tornevo.Core.ORM.Model.Attributes;
    

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.aade.gr/myDATA/invoice/v1.0")]
    public enum CountryType {
        
        [CommonAttribute("Andorra", "Ανδόρρα")]
        AD,
        
        [CommonAttribute("United Arab Emirates", "Ηνωμένα Αραβικά Εμιράτα")]
        AE,
        
        [CommonAttribute("Afghanistan", "Αφγανιστάν")]
        AF,
        
        [CommonAttribute("Antigua and Barbuda", "Αντίγκουα και Μπαρμπούντα")]
        AG,
        
        [CommonAttribute("Anguilla", "Ανγκουίλα")]
        AI,
        
        [CommonAttribute("Albania", "Αλβανία")]
        AL,
        
        [CommonAttribute("Armenia", "Αρμενία")]
        AM,
        
        [CommonAttribute("Netherlands Antilles", "Ολλανδικές Αντίλλες")]
        AN,
        
        [CommonAttribute("Angola", "Αγκόλα")]
        AO,
        
        [CommonAttribute("Antarctica", "Ανταρκτική")]
        AQ,
        
        [CommonAttribute("Argentina", "Αργεντινή")]
        AR,
        
        [CommonAttribute("American Samoa", "Αμερικανική Σαμόα")]
        AS,
        
        [CommonAttribute("Austria", "Αυστρία")]
        AT,
        
        [CommonAttribute("Australia", "Αυστραλία")]
        AU,
        
        [CommonAttribute("Aruba", "Αρούμπα")]
        AW,
        
        [CommonAttribute("Åland Islands", "Νησιά Άλαντ")]
        AX,
        
        [CommonAttribute("Azerbaijan", "Αζερμπαϊτζάν")]
        AZ,
        
        [CommonAttribute("Bosnia and Herzegovina", "Βοσνία και Ερζεγοβίνη")]
        BA,
        
        [CommonAttribute("Barbados", "Μπαρμπάντος")]
        BB,
        
        [CommonAttribute("Bangladesh", "Μπανγκλαντές")]
        BD,
        
        [CommonAttribute("Belgium", "Βέλγιο")]
        BE,
        
        [CommonAttribute("Burkina Faso", "Μπουρκίνα Φάσο")]
        BF,
        
        [CommonAttribute("Bulgaria", "Βουλγαρία")]
        BG,
        
        [CommonAttribute("Bahrain", "Μπαχρέιν")]
        BH,
        
        [CommonAttribute("Burundi", "Μπουρούντι")]
        BI,
        
        [CommonAttribute("Benin", "Μπενίν")]
        BJ,
        
        [CommonAttribute("Saint Barthélemy", "Άγιος Βαρθολομαίος")]
        BL,
        
        [CommonAttribute("Bermuda", "Βερμούδα")]
        BM,
        
        [CommonAttribute("Brunei Darussalam", "Μπρουνέι")]
        BN,
        
        [CommonAttribute("Bolivia", "Βολιβία")]
        BO,
        
        [CommonAttribute("Brazil", "Βραζιλία")]
        BR,
        
        [CommonAttribute("Bahamas", "Μπαχάμες")]
        BS,
        
        [CommonAttribute("Bhutan", "Μπουτάν")]
        BT,
        
        [CommonAttribute("Bouvet Island", "Νησί Μπουβέ")]
        BV,
        
        [CommonAttribute("Botswana", "Μποτσουάνα")]
        BW,
        
        [CommonAttribute("Belarus", "Λευκορωσία")]
        BY,
        
        [CommonAttribute("Belize", "Μπελίζ")]
        BZ,
        
        [CommonAttribute("Canada", "Καναδάς")]
        CA,
        
        [CommonAttribute("Cocos (Keeling) Islands", "Νησιά Κόκος")]
        CC,
        
        [CommonAttribute("Congo, Democratic Republic of the", "Κονγκό, Δημοκρατία του")]
        CD,
        
        [CommonAttribute("Central African Republic", "Κεντροαφρικανική Δημοκρατία")]
        CF,
        
        [CommonAttribute("Congo", "Κονγκό")]
        CG,
        
        [CommonAttribute("Switzerland", "Ελβετία")]
        CH,
        
        [CommonAttribute("Côte d\'Ivoire", "Ακτή Ελεφαντοστού")]
        CI,
        
        [CommonAttribute("Cook Islands", "Νησιά Κουκ")]
        CK,
        
        [CommonAttribute("Chile", "Χιλή")]
        CL,
        
        [CommonAttribute("Cameroon", "Καμερούν")]
        CM,
        
        [CommonAttribute("China", "Κίνα")]
        CN,
        
        [CommonAttribute("Colombia", "Κολομβία")]
        CO,
        
        [CommonAttribute("Costa Rica", "Κόστα Ρίκα")]
        CR,
        
        [CommonAttribute("Cuba", "Κούβα")]
        CU,
        
        [CommonAttribute("Cape Verde", "Πράσινο Ακρωτήριο")]
        CV,
        
        [CommonAttribute("Christmas Island", "Νησί Χριστουγέννων")]
        CX,
        
        [CommonAttribute("Cyprus", "Κύπρος")]
        CY,
        
        [CommonAttribute("Czech Republic", "Τσεχία")]
        CZ,
        
        [CommonAttribute("Germany", "Γερμανία")]
        DE,
        
        [CommonAttribute("Djibouti", "Τζιμπουτί")]
        DJ,
        
        [CommonAttribute("Denmark", "Δανία")]
        DK,
        
        [CommonAttribute("Dominica", "Ντομίνικα")]
        DM,
        
        [CommonAttribute("Dominican Republic", "Δομινικανή Δημοκρατία")]
        DO,
        
        [CommonAttribute("Algeria", "Αλγερία")]
        DZ,
        
        [CommonAttribute("Ecuador", "Εκουαδόρ")]
        EC,
        
        [CommonAttribute("Estonia", "Εσθονία")]
        EE,
        
        [CommonAttribute("Egypt", "Αίγυπτος")]
        EG,
        
        [CommonAttribute("Western Sahara", "Δυτική Σαχάρα")]
        EH,
        
        [CommonAttribute("Eritrea", "Ερυθραία")]
        ER,
        
        [CommonAttribute("Spain", "Ισπανία")]
        ES,
        
        [CommonAttribute("Ethiopia", "Αιθιοπία")]
        ET,
        
        [CommonAttribute("Finland", "Φινλανδία")]
        FI,
        
        [CommonAttribute("Fiji", "Φίτζι")]
        FJ,
        
        [CommonAttribute("Falkland Islands", "Νησιά Φώκλαντ")]
        FK,
        
        [CommonAttribute("Micronesia", "Μικρονησία")]
        FM,
        
        [CommonAttribute("Faroe Islands", "Νησιά Φερόε")]
        FO,
        
        [CommonAttribute("France", "Γαλλία")]
        FR,
        
        [CommonAttribute("Gabon", "Γκαμπόν")]
        GA,
        
        [CommonAttribute("United Kingdom", "Ηνωμένο Βασίλειο")]
        GB,
        
        [CommonAttribute("Grenada", "Γρενάδα")]
        GD,
        
        [CommonAttribute("Georgia", "Γεωργία")]
        GE,
        
        [CommonAttribute("French Guiana", "Γαλλική Γουιάνα")]
        GF,
        
        [CommonAttribute("Guernsey", "Γκέρνσι")]
        GG,
        
        [CommonAttribute("Ghana", "Γκάνα")]
        GH,
        
        [CommonAttribute("Gibraltar", "Γιβραλτάρ")]
        GI,
        
        [CommonAttribute("Greenland", "Γροιλανδία")]
        GL,
        
        [CommonAttribute("Gambia", "Γκάμπια")]
        GM,
        
        [CommonAttribute("Guinea", "Γουινέα")]
        GN,
        
        [CommonAttribute("Guadeloupe", "Γουαδελούπη")]
        GP,
        
        [CommonAttribute("Equatorial Guinea", "Ισημερινή Γουινέα")]
        GQ,
        
        [CommonAttribute("Greece", "Ελλάδα")]
        GR,
        
        [CommonAttribute("South Georgia and the South Sandwich Islands", "Νότια Γεωργία και Νότια Νησιά Σάντουιτς")]
        GS,
        
        [CommonAttribute("Guatemala", "Γουατεμάλα")]
        GT,
        
        [CommonAttribute("Guam", "Γκουάμ")]
        GU,
        
        [CommonAttribute("Guinea-Bissau", "Γουινέα-Μπισάου")]
        GW,
        
        [CommonAttribute("Guyana", "Γουιάνα")]
        GY,
        
        [CommonAttribute("Hong Kong", "Χονγκ Κονγκ")]
        HK,
        
        [CommonAttribute("Heard Island and McDonald Islands", "Νησί Χερντ και Νησιά ΜακΝτόναλντ")]
        HM,
        
        [CommonAttribute("Honduras", "Ονδούρα")]
        HN,
        
        [CommonAttribute("Croatia", "Κροατία")]
        HR,
        
        [CommonAttribute("Haiti", "Αϊτή")]
        HT,
        
        [CommonAttribute("Hungary", "Ουγγαρία")]
        HU,
        
        [CommonAttribute("Indonesia", "Ινδονησία")]
        ID,
        
        [CommonAttribute("Ireland", "Ιρλανδία")]
        IE,
        
        [CommonAttribute("Israel", "Ισραήλ")]
        IL,
        
        [CommonAttribute("Isle of Man", "Νησί του Μαν")]
        IM,
        
        [CommonAttribute("India", "Ινδία")]
        IN,
        
        [CommonAttribute("British Indian Ocean Territory", "Βρετανικό Έδαφος Ινδικού Ωκεανού")]
        IO,
        
        [CommonAttribute("Iraq", "Ιράκ")]
        IQ,
        
        [CommonAttribute("Iran", "Ιράν")]
        IR,
        
        [CommonAttribute("Iceland", "Ισλανδία")]
        IS,
        
        [CommonAttribute("Italy", "Ιταλία")]
        IT,
        
        [CommonAttribute("Jersey", "Τζέρσι")]
        JE,
        
        [CommonAttribute("Jamaica", "Τζαμάικα")]
        JM,
        
        [CommonAttribute("Jordan", "Ιορδανία")]
        JO,
        
        [CommonAttribute("Japan", "Ιαπωνία")]
        JP,
        
        [CommonAttribute("Kenya", "Κένυα")]
        KE,
        
        [CommonAttribute("Kyrgyzstan", "Κιργιστάν")]
        KG,
        
        [CommonAttribute("Cambodia", "Καμπότζη")]
        KH,
        
        [CommonAttribute("Kiribati", "Κιριμπάτι")]
        KI,
        
        [CommonAttribute("Comoros", "Κομόρες")]
        KM,
        
        [CommonAttribute("Saint Kitts and Nevis", "Άγιος Χριστόφορος και Νέβις")]
        KN,
        
        [CommonAttribute("Korea, Democratic People's Republic of", "Βόρεια Κορέα")]
        KP,
        
        [CommonAttribute("Korea, Republic of", "Νότια Κορέα")]
        KR,
        
        [CommonAttribute("Kuwait", "Κουβέιτ")]
        KW,
        
        [CommonAttribute("Cayman Islands", "Νησιά Κέιμαν")]
        KY,
        
        [CommonAttribute("Kazakhstan", "Καζακστάν")]
        KZ,
        
        [CommonAttribute("Lao People\'s Democratic Republic", "Λάος")]
        LA,
        
        [CommonAttribute("Lebanon", "Λίβανος")]
        LB,
        
        [CommonAttribute("Saint Lucia", "Αγία Λουκία")]
        LC,
        
        [CommonAttribute("Liechtenstein", "Λιχτενστάιν")]
        LI,
        
        [CommonAttribute("Sri Lanka", "Σρι Λάνκα")]
        LK,
        
        [CommonAttribute("Liberia", "Λιβερία")]
        LR,
        
        [CommonAttribute("Lesotho", "Λεσότο")]
        LS,
        
        [CommonAttribute("Lithuania", "Λιθουανία")]
        LT,
        
        [CommonAttribute("Luxembourg", "Λουξεμβούργο")]
        LU,
        
        [CommonAttribute("Latvia", "Λετονία")]
        LV,
        
        [CommonAttribute("Libya", "Λιβύη")]
        LY,
        
        [CommonAttribute("Morocco", "Μαρόκο")]
        MA,
        
        [CommonAttribute("Monaco", "Μονακό")]
        MC,
        
        [CommonAttribute("Moldova", "Μολδαβία")]
        MD,
        
        [CommonAttribute("Montenegro", "Μαυροβούνιο")]
        ME,
        
        [CommonAttribute("Saint Martin", "Άγιος Μαρτίνος")]
        MF,
        
        [CommonAttribute("Madagascar", "Μαδαγασκάρη")]
        MG,
        
        [CommonAttribute("Marshall Islands", "Νησιά Μάρσαλ")]
        MH,
        
        [CommonAttribute("North Macedonia", "Βόρεια Μακεδονία")]
        MK,
        
        [CommonAttribute("Mali", "Μάλι")]
        ML,
        
        [CommonAttribute("Myanmar", "Μιανμάρ")]
        MM,
        
        [CommonAttribute("Mongolia", "Μογγολία")]
        MN,
        
        [CommonAttribute("Macao", "Μακάο")]
        MO,
        
        [CommonAttribute("Northern Mariana Islands", "Βόρεια Νησιά Μαριάνα")]
        MP,
        
        [CommonAttribute("Martinique", "Μαρτινίκα")]
        MQ,
        
        [CommonAttribute("Mauritania", "Μαυριτανία")]
        MR,
        
        [CommonAttribute("Montserrat", "Μονσεράτ")]
        MS,
        
        [CommonAttribute("Malta", "Μάλτα")]
        MT,
        
        [CommonAttribute("Mauritius", "Μαυρίκιος")]
        MU,
        
        [CommonAttribute("Maldives", "Μαλδίβες")]
        MV,
        
        [CommonAttribute("Malawi", "Μαλάουι")]
        MW,
        
        [CommonAttribute("Mexico", "Μεξικό")]
        MX,
        
        [CommonAttribute("Malaysia", "Μαλαισία")]
        MY,
        
        [CommonAttribute("Mozambique", "Μοζαμβίκη")]
        MZ,
        
        [CommonAttribute("Namibia", "Ναμίμπια")]
        NA,
        
        [CommonAttribute("New Caledonia", "Νέα Καληδονία")]
        NC,
        
        [CommonAttribute("Niger", "Νίγηρας")]
        NE,
        
        [CommonAttribute("Norfolk Island", "Νησί Νόρφολκ")]
        NF,
        
        [CommonAttribute("Nigeria", "Νιγηρία")]
        NG,
        
        [CommonAttribute("Nicaragua", "Νικαράγουα")]
        NI,
        
        [CommonAttribute("Netherlands", "Ολλανδία")]
        NL,
        
        [CommonAttribute("Norway", "Νορβηγία")]
        NO,
        
        [CommonAttribute("Nepal", "Νεπάλ")]
        NP,
        
        [CommonAttribute("Nauru", "Ναουρού")]
        NR,
        
        [CommonAttribute("Niue", "Νιούε")]
        NU,
        
        [CommonAttribute("New Zealand", "Νέα Ζηλανδία")]
        NZ,
        
        [CommonAttribute("Oceania", "Ωκεανία")]
        OC,
        
        [CommonAttribute("Oman", "Ομάν")]
        OM,
        
        [CommonAttribute("Panama", "Παναμάς")]
        PA,
        
        [CommonAttribute("Peru", "Περού")]
        PE,
        
        [CommonAttribute("French Polynesia", "Γαλλική Πολυνησία")]
        PF,
        
        [CommonAttribute("Papua New Guinea", "Παπούα Νέα Γουινέα")]
        PG,
        
        [CommonAttribute("Philippines", "Φιλιππίνες")]
        PH,
        
        [CommonAttribute("Pakistan", "Πακιστάν")]
        PK,
        
        [CommonAttribute("Poland", "Πολωνία")]
        PL,
        
        [CommonAttribute("Saint Pierre and Miquelon", "Άγιος Πέτρος και Μικελόν")]
        PM,
        
        [CommonAttribute("Pitcairn", "Πίτκερν")]
        PN,
        
        [CommonAttribute("Puerto Rico", "Πουέρτο Ρίκο")]
        PR,
        
        [CommonAttribute("Palestine", "Παλαιστίνη")]
        PS,
        
        [CommonAttribute("Portugal", "Πορτογαλία")]
        PT,
        
        [CommonAttribute("Palau", "Παλάου")]
        PW,
        
        [CommonAttribute("Paraguay", "Παραγουάη")]
        PY,
        
        [CommonAttribute("Qatar", "Κατάρ")]
        QA,
        
        [CommonAttribute("Réunion", "Ρεουνιόν")]
        RE,
        
        [CommonAttribute("Romania", "Ρουμανία")]
        RO,
        
        [CommonAttribute("Serbia", "Σερβία")]
        RS,
        
        [CommonAttribute("Russian Federation", "Ρωσία")]
        RU,
        
        [CommonAttribute("Rwanda", "Ρουάντα")]
        RW,
        
        [CommonAttribute("Saudi Arabia", "Σαουδική Αραβία")]
        SA,
        
        [CommonAttribute("Solomon Islands", "Νησιά Σολομώντα")]
        SB,
        
        [CommonAttribute("Seychelles", "Σεϋχέλλες")]
        SC,
        
        [CommonAttribute("Sudan", "Σουδάν")]
        SD,
        
        [CommonAttribute("Sweden", "Σουηδία")]
        SE,
        
        [CommonAttribute("Singapore", "Σιγκαπούρη")]
        SG,
        
        [CommonAttribute("Saint Helena", "Αγία Ελένη")]
        SH,
        
        [CommonAttribute("Slovenia", "Σλοβενία")]
        SI,
        
        [CommonAttribute("Svalbard and Jan Mayen", "Σβάλμπαρντ και Γιαν Μάγιεν")]
        SJ,
        
        [CommonAttribute("Slovakia", "Σλοβακία")]
        SK,
        
        [CommonAttribute("Sierra Leone", "Σιέρα Λεόνε")]
        SL,
        
        [CommonAttribute("San Marino", "Άγιος Μαρίνος")]
        SM,
        
        [CommonAttribute("Senegal", "Σενεγάλη")]
        SN,
        
        [CommonAttribute("Somalia", "Σομαλία")]
        SO,
        
        [CommonAttribute("Suriname", "Σουρινάμ")]
        SR,
        
        [CommonAttribute("Sao Tome and Principe", "Σάο Τομέ και Πρίνσιπε")]
        ST,
        
        [CommonAttribute("El Salvador", "Ελ Σαλβαδόρ")]
        SV,
        
        [CommonAttribute("Syrian Arab Republic", "Συρία")]
        SY,
        
        [CommonAttribute("Swaziland", "Σουαζιλάνδη")]
        SZ,
        
        [CommonAttribute("Turks and Caicos Islands", "Νησιά Τερκς και Κάικος")]
        TC,
        
        [CommonAttribute("Chad", "Τσαντ")]
        TD,
        
        [CommonAttribute("French Southern Territories", "Γαλλικά Νότια Εδάφη")]
        TF,
        
        [CommonAttribute("Togo", "Τόγκο")]
        TG,
        
        [CommonAttribute("Thailand", "Ταϊλάνδη")]
        TH,
        
        [CommonAttribute("Tajikistan", "Τατζικιστάν")]
        TJ,
        
        [CommonAttribute("Tokelau", "Τοκελάου")]
        TK,
        
        [CommonAttribute("Timor-Leste", "Ανατολικό Τιμόρ")]
        TL,
        
        [CommonAttribute("Turkmenistan", "Τουρκμενιστάν")]
        TM,
        
        [CommonAttribute("Tunisia", "Τυνησία")]
        TN,
        
        [CommonAttribute("Tonga", "Τόνγκα")]
        TO,
        
        [CommonAttribute("Turkey", "Τουρκία")]
        TR,
        
        [CommonAttribute("Trinidad and Tobago", "Τρινιντάντ και Τομπάγκο")]
        TT,
        
        [CommonAttribute("Tuvalu", "Τουβαλού")]
        TV,
        
        [CommonAttribute("Taiwan", "Ταϊβάν")]
        TW,
        
        [CommonAttribute("Tanzania", "Τανζανία")]
        TZ,
        
        [CommonAttribute("Ukraine", "Ουκρανία")]
        UA,
        
        [CommonAttribute("Uganda", "Ουγκάντα")]
        UG,
        
        [CommonAttribute("United States Minor Outlying Islands", "Απομακρυσμένα Νησιά των ΗΠΑ")]
        UM,
        
        [CommonAttribute("United States", "Ηνωμένες Πολιτείες")]
        US,
        
        [CommonAttribute("Uruguay", "Ουρουγουάη")]
        UY,
        
        [CommonAttribute("Uzbekistan", "Ουζμπεκιστάν")]
        UZ,
        
        [CommonAttribute("Vatican City", "Βατικανό")]
        VA,
        
        [CommonAttribute("Saint Vincent and the Grenadines", "Άγιος Βικέντιος και Γρεναδίνες")]
        VC,
        
        [CommonAttribute("Venezuela", "Βενεζουέλα")]
        VE,
        
        [CommonAttribute("British Virgin Islands", "Βρετανικές Παρθένοι Νήσοι")]
        VG,
        
        [CommonAttribute("U.S. Virgin Islands", "Αμερικανικές Παρθένοι Νήσοι")]
        VI,
        
        [CommonAttribute("Vietnam", "Βιετνάμ")]
        VN,
        
        [CommonAttribute("Vanuatu", "Βανουάτου")]
        VU,
        
        [CommonAttribute("Wallis and Futuna", "Ουάλις και Φουτούνα")]
        WF,
        
        [CommonAttribute("Samoa", "Σαμόα")]
        WS,
        
        [CommonAttribute("Yemen", "Υεμένη")]
        YE,
        
        [CommonAttribute("Mayotte", "Μαγιότ")]
        YT,
        
        [CommonAttribute("South Africa", "Νότια Αφρική")]
        ZA,
        
        [CommonAttribute("Zambia", "Ζάμπια")]
        ZM,
        
        [CommonAttribute("Zimbabwe", "Ζιμπάμπουε")]
        ZW,
    }
}

#pragma warning restore 1591
