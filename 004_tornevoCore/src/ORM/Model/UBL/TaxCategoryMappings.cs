using System.Collections.Generic;
using System.Linq;
using tornevo.aws.myDATAProvider.UBL;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.ProviderService;

namespace tornevo.Core.ORM.Model.UBL
{
    /// <summary>
    /// Lookup tables that turn a national tax code, scoped by its allowance/charge kind, into a UBL
    /// code, plus the resolver that picks the table by kind. Keys carry the kind as well as the
    /// code because the same small integers (1, 2, 3...) recur across kinds with different
    /// meanings.
    /// </summary>
    public static class TaxCategoryMappings
    {
        #region CODES

        // Mapping: (kind, code) -> UBL tax category
        public static readonly Dictionary<(AllowanceChargesKind, int), TaxCategories_UNCL5189Codes> WithhelpCategoryUBLMap = new()
        {
            //Held at source – 102
            { (AllowanceChargesKind.Withheld, 1), TaxCategories_UNCL5189Codes.Code_104 },
            { (AllowanceChargesKind.Withheld, 2), TaxCategories_UNCL5189Codes.Code_104 },
            { (AllowanceChargesKind.Withheld, 3), TaxCategories_UNCL5189Codes.Code_104 },

            //Income tax – 103
            { (AllowanceChargesKind.Withheld, 4), TaxCategories_UNCL5189Codes.Code_104 },
            { (AllowanceChargesKind.Withheld, 5),  TaxCategories_UNCL5189Codes.Code_104},
            { (AllowanceChargesKind.Withheld, 6),  TaxCategories_UNCL5189Codes.Code_104},
            { (AllowanceChargesKind.Withheld, 7), TaxCategories_UNCL5189Codes.Code_104 },
            { (AllowanceChargesKind.Withheld, 8), TaxCategories_UNCL5189Codes.Code_104 },
            { (AllowanceChargesKind.Withheld, 9), TaxCategories_UNCL5189Codes.Code_104 },
            { (AllowanceChargesKind.Withheld, 10),  TaxCategories_UNCL5189Codes.Code_104},
            { (AllowanceChargesKind.Withheld, 11),  TaxCategories_UNCL5189Codes.Code_104},
            { (AllowanceChargesKind.Withheld, 12),  TaxCategories_UNCL5189Codes.Code_104},
            { (AllowanceChargesKind.Withheld, 13),  TaxCategories_UNCL5189Codes.Code_104},
            { (AllowanceChargesKind.Withheld, 14), TaxCategories_UNCL5189Codes.Code_104 },
            { (AllowanceChargesKind.Withheld, 15),  TaxCategories_UNCL5189Codes.Code_104},
            { (AllowanceChargesKind.Withheld, 16),  TaxCategories_UNCL5189Codes.Code_104},
            { (AllowanceChargesKind.Withheld, 17),  TaxCategories_UNCL5189Codes.Code_104},
            { (AllowanceChargesKind.Withheld, 18),  TaxCategories_UNCL5189Codes.Code_104},
        };

        // Mapping: (kind, code) -> UBL charge reason
        public static readonly Dictionary<(AllowanceChargesKind, int), ChargeReason_UNCL7161Codes> OtherTaxesCategoryUBLMap = new()
        {
            // Special levy – 501
            { (AllowanceChargesKind.OtherTaxes, 1),  ChargeReason_UNCL7161Codes.CAP},

            // Solidarity contribution – 502
            { (AllowanceChargesKind.OtherTaxes, 2),  ChargeReason_UNCL7161Codes.CAP},
            
            // Contribution to Culture Promotion and Support - Law 4523/2018 – 503
            { (AllowanceChargesKind.OtherTaxes, 3),  ChargeReason_UNCL7161Codes.CAP},

            // Immovable Property Transfers - Law 1297/99 - 504
            { (AllowanceChargesKind.OtherTaxes, 4),  ChargeReason_UNCL7161Codes.CAP},

            // Contribution for Tourism Infrastructure Fund – 505
            { (AllowanceChargesKind.OtherTaxes, 5),  ChargeReason_UNCL7161Codes.CAP},
            
            // Fees for issuing documents by the consular authorities of Greece - Article 17, para. 3 of the Code for the Collection of Dues and Fees of the Ministry of Foreign Affairs (Government Gazette Α’ 90/9.6.1975) – 506
            { (AllowanceChargesKind.OtherTaxes, 6),  ChargeReason_UNCL7161Codes.AEF},
            
            // Income tax from interest, dividends, dues, etc. – Article 64 Greek Income Tax Code - 507
            { (AllowanceChargesKind.OtherTaxes, 7),  ChargeReason_UNCL7161Codes.AEF},
            
            // Special fee for inventories - article 5, L.2873/2000 – 508
            { (AllowanceChargesKind.OtherTaxes, 8),  ChargeReason_UNCL7161Codes.AEF},
            
            // Fee for issuing documents by the consular authorities of Greece - Article 17, para. 1 of the Code for the Collection of Dues and Fees of the Ministry of Foreign Affairs (Government Gazette Α’ 90/9.6.1975) – 509
            { (AllowanceChargesKind.OtherTaxes, 9),  ChargeReason_UNCL7161Codes.AEF},
            
            // Duties and exports on oil and petroleum products - Article 6 par. 1 (a) of the Law 3336/2005 – 510
            { (AllowanceChargesKind.OtherTaxes, 10),  ChargeReason_UNCL7161Codes.AEF},
            
            // Consular authorities personal income fund - Article 17, para. 2 of the Code for the Collection of Dues and Fees of the Ministry of Foreign Affairs (Government Gazette Α’ 90/9.6.1975) – 511

            { (AllowanceChargesKind.OtherTaxes, 11),  ChargeReason_UNCL7161Codes.AA},
            // Liquefied petroleum gas - Article 10 par. 5 and Article 102 of the Law no. 2880/26.2.2001 (A’37) – 512
            { (AllowanceChargesKind.OtherTaxes, 12),  ChargeReason_UNCL7161Codes.ABK},

            // Special fee - Law 3808/2009 (A’ 162) – 513
            { (AllowanceChargesKind.OtherTaxes, 13),  ChargeReason_UNCL7161Codes.ABK},

            // Special fee, Law 3808/2009 (A’ 162) – 514
            { (AllowanceChargesKind.OtherTaxes, 14),  ChargeReason_UNCL7161Codes.ABK},

            // Fund of Processing Solid Tobacco - 515
            { (AllowanceChargesKind.OtherTaxes, 15),  ChargeReason_UNCL7161Codes.CAP},

            // e-waste tax Article 2 paragraph 4 Law 3854/2010 – 516
            { (AllowanceChargesKind.OtherTaxes, 16),  ChargeReason_UNCL7161Codes.ABK},

            // Tax to finance the operation of the State Pension Funds - Article 35, Law 2459/1997 – 517
            { (AllowanceChargesKind.OtherTaxes, 17),  ChargeReason_UNCL7161Codes.ABK},

            // Royalty - 518
            { (AllowanceChargesKind.OtherTaxes, 18),  ChargeReason_UNCL7161Codes.ABK},

            // VAT on fees (NBS - Hellenic Central Securities Depository S.A.) – 519
            { (AllowanceChargesKind.OtherTaxes, 19),  ChargeReason_UNCL7161Codes.ABK},

            // Advertisement fee for the disco tables and machines [article 10, Law No 4800/2021 (A’ 97)] – 520
            { (AllowanceChargesKind.OtherTaxes, 20),  ChargeReason_UNCL7161Codes.AEF},

            // Radio and television fee – 521
            { (AllowanceChargesKind.OtherTaxes, 21),  ChargeReason_UNCL7161Codes.AEF},

            // Tax on the price of electricity received by the final consumers receiving high voltage or medium voltage electricity – 522
            { (AllowanceChargesKind.OtherTaxes, 22),  ChargeReason_UNCL7161Codes.AEF},

            // Fee for the use of water resources – 523
            { (AllowanceChargesKind.OtherTaxes, 23),  ChargeReason_UNCL7161Codes.AEF},

            // Contribution to the Social Insurance Institute (IKA) of the Agric. Insurance Organisation (OGA) - Article 49 of Law 694/1977 (A’ 208) and Article 16 of Law 2592/1998 (A’ 67) – 524
            { (AllowanceChargesKind.OtherTaxes, 24),  ChargeReason_UNCL7161Codes.AEF},

            // Passenger ship ticket charges – 525
            { (AllowanceChargesKind.OtherTaxes, 25),  ChargeReason_UNCL7161Codes.AEF},

            // Special building contribution – 526
            { (AllowanceChargesKind.OtherTaxes, 26),  ChargeReason_UNCL7161Codes.AEF},

            // Special Solidarity Fee - Law 3808/2009 (A’ 162) – 527
            { (AllowanceChargesKind.OtherTaxes, 27),  ChargeReason_UNCL7161Codes.AEF},

            // Climate Crisis Fund -V (AA) Law 4647/2019 – 528
            { (AllowanceChargesKind.OtherTaxes, 28),  ChargeReason_UNCL7161Codes.AEF},

            // Contribution to the NSSG - Article 19 Law 3220/2004 – 529
            { (AllowanceChargesKind.OtherTaxes, 29),  ChargeReason_UNCL7161Codes.AEF},

            // Special levy 530
            { (AllowanceChargesKind.OtherTaxes, 30),  ChargeReason_UNCL7161Codes.AEF},
        };

        // Mapping: (kind, code) -> UBL charge reason
        public static readonly Dictionary<(AllowanceChargesKind, int), ChargeReason_UNCL7161Codes> FeesCategoryUBLMap = new()
        {
            // Stamp duty - Law1337/83 - 601
            { (AllowanceChargesKind.Fees, 1), ChargeReason_UNCL7161Codes.AAA },

            // Company Acts Duty – Art.48 Law 1892/90 – 602
            { (AllowanceChargesKind.Fees, 2), ChargeReason_UNCL7161Codes.AAA },
            
            // Notary Public Stamps - Grants - Law 1846/1951 - 603
            { (AllowanceChargesKind.Fees, 3), ChargeReason_UNCL7161Codes.AAA },

            // Consulate Fees - Foreign decrees & documents (Art 5 of Law 3026/1954) – 604
            { (AllowanceChargesKind.Fees, 4), ChargeReason_UNCL7161Codes.AAA },
            
            // National Library and National Archives of Greece Stamp - N 2646/98 - 605
            { (AllowanceChargesKind.Fees, 5), ChargeReason_UNCL7161Codes.AAA },
            
            // Fee for reduction and cancellation of share option's capital - par. 8, art. 1, Law. 3054/2002 (gov. gazette 238/A/3.10.2002) - 606
            { (AllowanceChargesKind.Fees, 6), ChargeReason_UNCL7161Codes.AAA },
            
            // Compulsory contribution referring to Copyright Law 2121/1993 point i para 1 art 54 – 607
            { (AllowanceChargesKind.Fees, 7), ChargeReason_UNCL7161Codes.AAA },
            
            // Compulsory contribution referring to Copyright Law 2121/1993 point ii para 1 art 54 – 608
            { (AllowanceChargesKind.Fees, 8), ChargeReason_UNCL7161Codes.AEV },
            
            // Dominion Fees - Law 183/1973 (Government Gazette 26/A/12.2.1973) - 609
            { (AllowanceChargesKind.Fees, 9), ChargeReason_UNCL7161Codes.ACF },
            
            // Contribution & generation of VAT by bank - Art. 1 Law 4446/16 par.1 (Government Gazette 240/A/30.12.2016) - 610
            { (AllowanceChargesKind.Fees, 10), ChargeReason_UNCL7161Codes.ABK },

            // Contribution referring to Huge Funds - Art 2 Law 2590/98 (Government Gazette 40/A/13.3.1998) - 611
            { (AllowanceChargesKind.Fees, 11), ChargeReason_UNCL7161Codes.ABK },

            // Transcription of agreements for political prisoners – Presidential decree of 9.7.1977 – 612
            { (AllowanceChargesKind.Fees, 12), ChargeReason_UNCL7161Codes.ACF },
            
            // Contribution for National Organization for Medicines – 613
            { (AllowanceChargesKind.Fees, 13), ChargeReason_UNCL7161Codes.AAA },

            // Registration duty in legal entities - Art. 36 Law 2963/2001 - 614
            { (AllowanceChargesKind.Fees, 14), ChargeReason_UNCL7161Codes.AAA },
            
            // Contribution for Greek State Gazette - Art. 37 Law 4129/2013 - 615
            { (AllowanceChargesKind.Fees, 15), ChargeReason_UNCL7161Codes.AAA },
            
            // Revenues in favour of the Free Trade Zone Secretariat from licensing and supporting services to FTZ - Article 14 Law 5034/1931 – 616
            { (AllowanceChargesKind.Fees, 16), ChargeReason_UNCL7161Codes.AEV },

            // Contribution to the Public Pension Funds Payroll Expenses for Employers - Article 12 no. 2616/1998 (Α 97) - 617
            { (AllowanceChargesKind.Fees, 17), ChargeReason_UNCL7161Codes.AEV },

            // Registration fee in legal entities - par 2 Art 3 Law. 3604/2007 - 618
            { (AllowanceChargesKind.Fees, 18), ChargeReason_UNCL7161Codes.ABK },
            
            // Contribution in favor of Maritime Fund - Article 7 para. 9 and Article 9 para. 3 of Law 141/1974 (A’ 276) – 619
            { (AllowanceChargesKind.Fees, 19), ChargeReason_UNCL7161Codes.ABK },

            // Fee for the use of state land - Article 21 of Law 3427/2005 (A’ 307) – 620
            { (AllowanceChargesKind.Fees, 20), ChargeReason_UNCL7161Codes.ABK },
            
            // Seaport fees - alienation of land until the application of the new provisions of article 98, par. 2 of Law 4069/2012 (A’ 180) – 621
            { (AllowanceChargesKind.Fees, 21), ChargeReason_UNCL7161Codes.ABK },

            // Fee for the sale of coke products (gov. gazette 709/12-1-1966) – 622
            { (AllowanceChargesKind.Fees, 22), ChargeReason_UNCL7161Codes.ABK },
        };
        // Mapping: (kind, code) -> UBL charge reason
        public static readonly Dictionary<(AllowanceChargesKind, int), ChargeReason_UNCL7161Codes> StampDutyCategoryUBLMap = new()
        {
            // State; - 701
            { (AllowanceChargesKind.StampDuty, 1), ChargeReason_UNCL7161Codes.SAE },
            // General State; - 702
            { (AllowanceChargesKind.StampDuty, 2), ChargeReason_UNCL7161Codes.SAE },

            // Kick back; - 703
            { (AllowanceChargesKind.StampDuty, 3), ChargeReason_UNCL7161Codes.SAE },
            // General Kick back - 704
            { (AllowanceChargesKind.StampDuty, 4), ChargeReason_UNCL7161Codes.SAE }
        };
        /// <summary>
        /// Union of the Fees, OtherTaxes and StampDuty tables, built once at type initialisation.
        /// The kind in each key keeps the sources from colliding, so (Fees, 1) and (OtherTaxes, 1)
        /// are separate entries. ToDictionary throws on a duplicate key, so a repeated (kind, code)
        /// pair in any source table would fail the whole class at first use. Because static fields
        /// initialise in text order, this field must stay below the three tables it reads; moved
        /// above them it would see nulls.
        /// </summary>
        public static readonly Dictionary<(AllowanceChargesKind, int), ChargeReason_UNCL7161Codes> AllAllowanceChargeCategoryUBLMap
            = FeesCategoryUBLMap
                .Concat(OtherTaxesCategoryUBLMap)
                .Concat(StampDutyCategoryUBLMap)
                .ToDictionary(x => x.Key, x => x.Value);

        #endregion

        /// <summary>
        /// Resolves a stored list value to its UBL code text. The list type is converted to a kind
        /// first, so the integer code is always read within that kind's table.
        /// </summary>
        internal static string GetUBLCode(LOVValue_MyData allowance_charges)
        {
            var ac_enum = allowance_charges.ListType.Convert();
            return GetUBLCode(ac_enum, allowance_charges.MyDataCodeInt);
        }

        /// <summary>
        /// Returns the UBL code as its short text, or an empty string when the kind has no mapping
        /// or the code is not listed for that kind. Callers have to treat the empty string as "no
        /// code", because no exception is raised for unmapped input.
        /// </summary>
        internal static string GetUBLCode(AllowanceChargesKind chargetype, int myDataCode)
        {
            // Withholdings resolve to a tax category from code list 5189 rather than a charge
            // reason from 7161, so they use their own table and return type.
            if (chargetype==AllowanceChargesKind.Withheld)
            {
                if (WithhelpCategoryUBLMap.TryGetValue((chargetype, myDataCode), out var code))
                    return code.CommonShortDescr();
                // Every withholding code, listed or not, ends up as Code_104, because all table
                // entries are Code_104 as well. Adding a withholding code that needs a different
                // category means changing both the table entry and this fallback.
                return  TaxCategories_UNCL5189Codes.Code_104.CommonShortDescr();
            }
            else
            {
                // Only these three kinds are present in the combined table. Any other kind falls
                // through to the empty result without being looked up.
                if (chargetype == AllowanceChargesKind.OtherTaxes || chargetype == AllowanceChargesKind.Fees|| chargetype == AllowanceChargesKind.StampDuty)
                {
                    // The full (kind, code) tuple is the key, so a code that exists only under
                    // another kind is not found here. For example, (Fees, 30) misses even though
                    // (OtherTaxes, 30) exists.
                    if (AllAllowanceChargeCategoryUBLMap.TryGetValue((chargetype, myDataCode), out var code))
                        return code.CommonShortDescr();
                    return "";
                }
                return "";
            }
        }
    }
}
