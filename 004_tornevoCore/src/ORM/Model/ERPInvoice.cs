/*
 * Holds one invoice row read through a JsonMapper, with each value kept as text under the field
 * name given in ModelAttributes. Computed properties parse those strings when read: dates with the
 * yyyyMMdd pattern and amounts with the English culture, so a malformed value throws on property
 * access rather than on load. Null amount strings parse to zero, and a null CALCBAL parses to
 * null. Two amounts are scaled by fixed factors when FTRDATE is not earlier than a cutoff, and a
 * separate group of ALGOBOX fields maps lower-case field names onto the same object.
 */
using System;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.ORM.Model
{
    [ClassAttributes(TableName = "ERPInvoices", IsApiProviderReady = false)]
    public class ERPInvoice : ORMObject<JsonMapper>
    {
        public ERPInvoice() : base()
        {
            Code = -1;
        }
        public ERPInvoice(Dict row, JsonMapper ormmapper) : base(row, ormmapper) { }

        public override int Code { get; set; }
        public override bool Visible { get; set; }

        [ModelAttributes(Field = "CATEGORY")]
        public string CATEGORY { get; set; } //the first field is the invoice category Τιμολόγιο πώλησης/Υπηρεσίας, Πιστωτικό τιμολόγιο πώλησεις/υπηρεσίας, Τιμολόγιο παροχής υπηρεσιών, Τιμολόγιο πώλησης ενδοκοινοτικό/εξωκοινοτικό 
        [ModelAttributes(Field = "FTRDATE")]
        public string FTRDATE { get; set; }
        /// <summary>
        /// FTRDATE must match yyyyMMdd exactly or ParseExact throws FormatException; Expires
        /// applies the same rule to ZN_SNEXPDATE.
        /// </summary>
        public DateTime PostDate => DateTime.ParseExact(FTRDATE, "yyyyMMdd", Configuration.culture);
        [ModelAttributes(Field = "ZN_SNEXPDATE")]
        public string ZN_SNEXPDATE { get; set; }
        public DateTime Expires => DateTime.ParseExact(ZN_SNEXPDATE, "yyyyMMdd", Configuration.culture);
        [ModelAttributes(Field = "FTRTIME")]
        public string FTRTIME { get; set; }
        [ModelAttributes(Field = "ALTERDATE")]
        public string ALTERDATE { get; set; }
        [ModelAttributes(Field = "COMM_DATE")]
        public string COMM_DATE { get; set; }
        [ModelAttributes(Field = "AFM")]
        public string? AFM { get; set; }
        [ModelAttributes(Field = "EMAIL")]
        public string? Email { get; set; }
        [ModelAttributes(Field = "ITEID")]
        public string? ITEID { get; set; }
        [ModelAttributes(Field = "SERNUM")]
        public string? SERNUM { get; set; }
        [ModelAttributes(Field = "PAYMENT")]
        public string? PAYMENT { get; set; }
        [ModelAttributes(Field = "LOGISTIS")]
        public string? LOGISTIS { get; set; }
        [ModelAttributes(Field = "LOGAFM")]
        public string? LOGISTIS_AFM { get; set; }
        [ModelAttributes(Field = "POLITIS")]
        public string? POLITIS { get; set; }
        [ModelAttributes(Field = "TRADECODE")]
        public string? TRADECODE { get; set; }
        [ModelAttributes(Field = "TOTVALUE")]
        public string? TOTVALUE { get; set; }//η αξία συμπεριλαμβανομένου ΦΠΑ 124
        [ModelAttributes(Field = "CALCBAL")]
        public string? CALCBAL { get; set; }
        [ModelAttributes(Field = "TOTDISCOUNT")]
        public string? TOTDISCOUNT { get; set; }

        [ModelAttributes(Field = "FTRID")]
        public string FTRID { get; set; }
        [ModelAttributes(Field = "CUSNAME")]
        public string CUSNAME { get; set; }
        [ModelAttributes(Field = "FVALUE")]
        public string? FVALUE { get; set; } //Αξία χωρίς Φ.Π.Α. 100
        [ModelAttributes(Field = "COMMERCIAL")]
        public string? COMMERCIAL { get; set; }
        [ModelAttributes(Field = "SUPPORT")]
        public string? SUPPORT { get; set; }
        [ModelAttributes(Field = "LOGCOM")]
        public string? LOGCOM { get; set; }
        [ModelAttributes(Field = "BANKCOM")]
        public string? BANKCOM { get; set; }
        [ModelAttributes(Field = "CARDLINKCOM")]
        public string CARDLINKCOM { get; set; }
        
        /// <summary>
        /// Null for blank ITEID; otherwise int.Parse with the English culture, which throws on
        /// non-numeric text.
        /// </summary>
        public int? ITEID_INT => string.IsNullOrWhiteSpace(ITEID) ? null as int? :int.Parse(ITEID, Configuration.english_culture);

        public const decimal FPA24 = 0.24M;
        public const decimal merisma_perc = 0.4M;
        public decimal FVALUE_DEC => FVALUE != null ? decimal.Parse(FVALUE, Configuration.english_culture) : decimal.Zero;
        /// <summary>
        /// FVALUE_DEC is returned as is when FTRDATE sorts before the cutoff string; from the
        /// cutoff on it is multiplied by 0.89 and 0.3, so 100 becomes 26.7. Eight-digit yyyyMMdd
        /// text orders the same as the dates it holds.
        /// </summary>
        public decimal FVALUE_DEC_FINAL => FTRDATE.CompareTo("20211001") < 0 ? FVALUE_DEC : FVALUE_DEC * 0.89M * 0.3M;
        public decimal TOTALVALUE_DEC => TOTVALUE != null ? decimal.Parse(TOTVALUE, Configuration.english_culture) : decimal.Zero;
        public decimal CARDLINKCOM_DEC => CARDLINKCOM != null ? decimal.Parse(CARDLINKCOM, Configuration.english_culture) : decimal.Zero;

        [ModelAttributes(Field = "code")]
        public string ALGOBOX_CODE { get; set; }
        [ModelAttributes(Field = "name")]
        public string ALGOBOX_CUSNAME { get; set; }
        [ModelAttributes(Field = "afm")]
        public string ALGOBOX_AFM { get; set; }
        [ModelAttributes(Field = "trndate")]
        public string ALGOBOX_TRNDATE { get; set; }
        [ModelAttributes(Field = "TOTVALUE")]
        public string ALGOBOX_TOTVALUE { get; set; }//η αξία συμπεριλαμβανομένου ΦΠΑ 124
        /// <summary>
        /// Removes FPA24 from the tax-inclusive total and then takes merisma_perc of the result: a
        /// TOTVALUE of 124 gives 124 / 1.24 = 100, then 40.
        /// </summary>
        public decimal fvalue_dec_calculated => TOTALVALUE_DEC / (1+FPA24) * merisma_perc;

        public decimal ALGOBOX_TOTVALUE_DEC => ALGOBOX_TOTVALUE != null ? decimal.Parse(ALGOBOX_TOTVALUE, Configuration.english_culture) : decimal.Zero;

        decimal? _CALCBALDec => CALCBAL != null ? decimal.Parse(CALCBAL, Configuration.english_culture) : default(decimal?);
        /// <summary>
        /// Null when CALCBAL is null; otherwise the same date-dependent scaling as
        /// FVALUE_DEC_FINAL.
        /// </summary>
        public decimal? CALCBALDec => !_CALCBALDec.HasValue ? null : FTRDATE.CompareTo("20211001") < 0 ? _CALCBALDec : _CALCBALDec * 0.89M * 0.3M;
    }
}
