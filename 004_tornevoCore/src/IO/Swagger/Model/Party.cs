/*
 * Holds the party data sent to and read from the provider's API and turns it into JSON with
 * Json.NET. The DataContract and DataMember attributes set each JSON key, and EmitDefaultValue =
 * false leaves out every member whose value equals its type's default. The two nested enums are
 * written as their names, not as numbers. VatNumber is the only computed member: it reads through
 * to AFM until it is set itself.
 */
using System;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Party object: the issuer or the customer of a document, as the provider's API takes it.
    /// </summary>
    [DataContract]
    public class Party
    {
        /// <summary>
        /// Json.NET calls this constructor when it deserializes a Party and then fills the
        /// properties through their setters. Because it is protected, other code must use the
        /// public constructor or a subclass.
        /// </summary>
        [JsonConstructor]
        protected Party()
        {
        }

        /// <summary>
        /// Every parameter is optional, so callers name only the fields they need. VatNumber has no
        /// parameter here, so it stays unset and falls back to AFM.
        /// </summary>
        public Party(string aFM = default, CountryISO31662Enum? countryISO31662 = default, bool isRetailCustomer = default,
            string firstName = default, string lastName = default, string name = default, string commercialTitle = default,
            int branchId = default, SendMethodEnum? sendMethod = default, int? countryCode = default, string address = default,
            string phone1 = default, string phone2 = default, string phone3 = default, string area = default,
            string postalCode = default, string email = default, string shippingAddress = default, string shippingArea = default,
            string shippingPostalCode = default, string shippingCountry = default, int? dispatchCountryCode = default,
            string notesGDPR = default, string occupation = default)
        {
            AFM = aFM;
            CountryISO31662 = countryISO31662;
            IsRetailCustomer = isRetailCustomer;
            FirstName = firstName;
            LastName = lastName;
            Name = name;
            CommercialTitle = commercialTitle;
            BranchId = branchId;
            SendMethod = sendMethod;
            CountryCode = countryCode;
            Address = address;
            Phone1 = phone1;
            Phone2 = phone2;
            Phone3 = phone3;
            Area = area;
            PostalCode = postalCode;
            Email = email;
            ShippingAddress = shippingAddress;
            ShippingArea = shippingArea;
            ShippingPostalCode = shippingPostalCode;
            ShippingCountry = shippingCountry;
            DispatchCountryCode = dispatchCountryCode;
            NotesGDPR = notesGDPR;
            Occupation = occupation;
        }

        /// <summary>
        /// Here and on each member below, EmitDefaultValue = false omits the key when the value is
        /// null, or 0 or false for the non-nullable value types.
        /// </summary>
        [DataMember(Name = "AFM", EmitDefaultValue = false)]
        public string AFM { get; set; }

        /// <summary>
        /// Backing field for VatNumber; a null value means it was never set. While it is null the
        /// getter returns AFM, so serializing a Party with AFM "X" and no VatNumber writes "X"
        /// under both keys.
        /// </summary>
        private string vatNumber;
        /// <summary>
        /// Falls back to AFM when not set, as the provider's party does.
        /// </summary>
        [DataMember(Name = "VatNumber", EmitDefaultValue = false)]
        public string VatNumber { get => vatNumber ?? AFM; set => vatNumber = value; }

        /// <summary>
        /// The JSON key CountryISO3166_2 differs from the property name, so a payload must use the
        /// key, not the property name.
        /// </summary>
        [DataMember(Name = "CountryISO3166_2", EmitDefaultValue = false)]
        public CountryISO31662Enum? CountryISO31662 { get; set; }

        /// <summary>
        /// Because this is a plain bool, false is never written. A receiver therefore sees a
        /// missing key where the value is false.
        /// </summary>
        [DataMember(Name = "IsRetailCustomer", EmitDefaultValue = false)]
        public bool IsRetailCustomer { get; set; }

        [DataMember(Name = "FirstName", EmitDefaultValue = false)]
        public string FirstName { get; set; }

        [DataMember(Name = "LastName", EmitDefaultValue = false)]
        public string LastName { get; set; }

        [DataMember(Name = "Name", EmitDefaultValue = false)]
        public string Name { get; set; }

        [DataMember(Name = "CommercialTitle", EmitDefaultValue = false)]
        public string CommercialTitle { get; set; }

        /// <summary>
        /// Because this is a plain int, a BranchId of 0 is left out of the JSON rather than sent as
        /// 0.
        /// </summary>
        [DataMember(Name = "BranchId", EmitDefaultValue = false)]
        public int BranchId { get; set; }

        /// <summary>
        /// Nullable, so null is omitted, and any set value, including the first member, is written
        /// as its name.
        /// </summary>
        [DataMember(Name = "SendMethod", EmitDefaultValue = false)]
        public SendMethodEnum? SendMethod { get; set; }

        /// <summary>
        /// Nullable int, so only null is omitted and an explicit 0 is written.
        /// </summary>
        [DataMember(Name = "CountryCode", EmitDefaultValue = false)]
        public int? CountryCode { get; set; }

        [DataMember(Name = "Address", EmitDefaultValue = false)]
        public string Address { get; set; }

        [DataMember(Name = "Phone1", EmitDefaultValue = false)]
        public string Phone1 { get; set; }

        [DataMember(Name = "Phone2", EmitDefaultValue = false)]
        public string Phone2 { get; set; }

        [DataMember(Name = "Phone3", EmitDefaultValue = false)]
        public string Phone3 { get; set; }

        [DataMember(Name = "Area", EmitDefaultValue = false)]
        public string Area { get; set; }

        [DataMember(Name = "PostalCode", EmitDefaultValue = false)]
        public string PostalCode { get; set; }

        [DataMember(Name = "Email", EmitDefaultValue = false)]
        public string Email { get; set; }

        [DataMember(Name = "ShippingAddress", EmitDefaultValue = false)]
        public string ShippingAddress { get; set; }

        [DataMember(Name = "ShippingArea", EmitDefaultValue = false)]
        public string ShippingArea { get; set; }

        [DataMember(Name = "ShippingPostalCode", EmitDefaultValue = false)]
        public string ShippingPostalCode { get; set; }

        [DataMember(Name = "ShippingCountry", EmitDefaultValue = false)]
        public string ShippingCountry { get; set; }

        /// <summary>
        /// Nullable like CountryCode, so null is omitted and an explicit 0 is still sent.
        /// </summary>
        [DataMember(Name = "DispatchCountryCode", EmitDefaultValue = false)]
        public int? DispatchCountryCode { get; set; }

        /// <summary>
        /// The customer's notes (GDPR consent text).
        /// </summary>
        [DataMember(Name = "Notes", EmitDefaultValue = false)]
        public string NotesGDPR { get; set; }

        /// <summary>
        /// Like the other strings, this is omitted when null. An empty string is still written,
        /// because only null counts as the default.
        /// </summary>
        [DataMember(Name = "Occupation", EmitDefaultValue = false)]
        public string Occupation { get; set; }

        /// <summary>
        /// Virtual, so a subclass can change the output. The result is indented and honours the
        /// keys and omissions set above.
        /// </summary>
        public virtual string ToJson()
        {
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// How the document reaches the customer; the values are those of NotifySendMethod.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum SendMethodEnum
        {
            /// <summary>
            /// The numbers are fixed so that they line up with NotifySendMethod.
            /// StringEnumConverter writes the name ("Email"), so these numbers never appear in the
            /// JSON.
            /// </summary>
            Email = 1,
            Snailmail = 2,
            Hybrid = 3,
            Archive = 4
        }

        /// <summary>
        /// The country as an ISO 3166-1 alpha-2 code (the myDATA country list); NONE for none.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum CountryISO31662Enum
        {
            /// <summary>
            /// NONE is the first member, so it is value 0 and the default of the non-nullable enum.
            /// On the nullable property it is still not null, so it is written as "NONE" rather
            /// than omitted.
            /// </summary>
            NONE,
            /// <summary>
            /// The member names are written into the JSON exactly as spelled, so renaming or
            /// reordering them changes the strings or numbers the API receives.
            /// </summary>
            AD, AE, AF, AG, AI, AL, AM, AN, AO, AQ, AR, AS, AT, AU, AW, AX,
            AZ, BA, BB, BD, BE, BF, BG, BH, BI, BJ, BL, BM, BN, BO, BR, BS,
            BT, BV, BW, BY, BZ, CA, CC, CD, CF, CG, CH, CI, CK, CL, CM, CN,
            CO, CR, CU, CV, CX, CY, CZ, DE, DJ, DK, DM, DO, DZ, EC, EE, EG,
            EH, ER, ES, ET, FI, FJ, FK, FM, FO, FR, GA, GB, GD, GE, GF, GG,
            GH, GI, GL, GM, GN, GP, GQ, GR, GS, GT, GU, GW, GY, HK, HM, HN,
            HR, HT, HU, ID, IE, IL, IM, IN, IO, IQ, IR, IS, IT, JE, JM, JO,
            JP, KE, KG, KH, KI, KM, KN, KP, KR, KW, KY, KZ, LA, LB, LC, LI,
            LK, LR, LS, LT, LU, LV, LY, MA, MC, MD, ME, MF, MG, MH, MK, ML,
            MM, MN, MO, MP, MQ, MR, MS, MT, MU, MV, MW, MX, MY, MZ, NA, NC,
            NE, NF, NG, NI, NL, NO, NP, NR, NU, NZ, OC, OM, PA, PE, PF, PG,
            PH, PK, PL, PM, PN, PR, PS, PT, PW, PY, QA, RE, RO, RS, RU, RW,
            SA, SB, SC, SD, SE, SG, SH, SI, SJ, SK, SL, SM, SN, SO, SR, ST,
            SV, SY, SZ, TC, TD, TF, TG, TH, TJ, TK, TL, TM, TN, TO, TR, TT,
            TV, TW, TZ, UA, UG, UM, US, UY, UZ, VA, VC, VE, VG, VI, VN, VU,
            WF, WS, YE, YT, ZA, ZM, ZW
        }
    }
}
