/*
 * Customers that are persons or companies, from the "Customers" table, exposed to API providers
 * with bilingual field captions. The tax number, country and name properties pick defaults
 * according to the customer type. Private individuals fall back to DefaultAFM. Country falls back
 * to GR. FullName switches between the company name and first plus last name. The class also
 * converts billing and shipping addresses to and from the myDATA AddressType.
 */
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.PersistentData;
using System;
using System.Data;
using System.Linq;

namespace tornevo.Core.ORM.Model
{
    [ClassAttributes(TableName = "Customers", TableVersions = "CustomersVersions", IsApiProviderReady = true)]
    public class Individual : Customer
    {
        /// <summary>
        /// Makes the copy through the copy constructor, so it is a new Individual filled by Assign.
        /// </summary>
        public override Customer Clone()
        {
            return new ORM.Model.Individual((ORM.Model.Customer)this);
        }

        public Individual(ORM.Model.Customer c) : base()
        {
            Assign(c, false, false, false);           
        }


        public Individual() : base() { }
        public Individual(DataRow row, tornevo.Core.Dict[] custom, bool keepinternalcopy) : base(row, custom, keepinternalcopy) { }
        /// <summary>
        /// These overloads pass keepinternalcopy as true.
        /// </summary>
        public Individual(DataRow row, tornevo.Core.Dict[] custom = null) : this(row, custom, true) { }
        public Individual(tornevo.Core.Dict row, tornevo.Core.Dict[] custom, bool keepinternalcopy) : base(row, custom, keepinternalcopy) { }
        public Individual(tornevo.Core.Dict row, tornevo.Core.Dict[] custom = null) : this(row, custom, true) { }

        public bool IsPrivateIndividual => CustomerType == CustomerTypeEnum.Individual_Private;

        [ModelAttributesAPI(Field = "cust_code", ApiProvider = APIProviderEnum.ALL, Order = 1)]
        [Common("Customer internal code identifier", "Εσωτερικός κωδικός αναγνώρισης πελάτη")]
        //primary key
        public override int Code { get; set; }

        /// <summary>
        /// Code 1 is reserved for the default retail customer.
        /// </summary>
        [ModelAttributesAPIReadOnly()]
        [Common("Indicates if this is the default `Retail customer`", "Προεπιλεγμένος `Πελάτης λιανικής`")]
        public virtual bool IsRetailCustomer => Code == 1;

        [ModelAttributesAPI()]
        [Common("Retail customer flag", "Σημαία λιανικού πελάτη")]
        public bool RetailCustomer
        {
            get => retailCustomer;
            // Setting the flag to true also forces Code to 1; setting it to false leaves Code
            // unchanged.
            set
            {
                retailCustomer = value;
                if (retailCustomer) Code = 1;
            }

        }
        private bool retailCustomer;

        CountryType? countryISO3166_2;
        [ModelAttributesAPIYes()]
        [Common("Country ISO 3166-2 code", "Κωδικός χώρας ISO 3166-2")]
        public virtual CountryType CountryISO3166_2
        {
            get
            {
                // Resolved on the first read and then cached: the retail customer is always GR,
                // and other customers use GetCountryISO3166_2 with GR when that is null.
                return countryISO3166_2 ??= (IsRetailCustomer ? CountryType.GR : GetCountryISO3166_2) ?? CountryType.GR;
            }
            set
            {
                // CountryCode changes only when a country whose type, including extra types,
                // matches the value; otherwise the previous code stays.
                countryISO3166_2 = value;
                if (Data.Countries.FirstOrDefault(x => x.GetCountryType(true) == countryISO3166_2) is Country c)
                    this.CountryCode = c.Code;
            }

        }

        [ModelAttributesAPI(Field = "cust_firstname", ApiProvider = APIProviderEnum.PARASTATIKO)]
        [Common("First name", "Όνομα")]
        public virtual string FirstName { get; set; }

        [ModelAttributesAPI(Field = "cust_lastname", ApiProvider = APIProviderEnum.PARASTATIKO)]
        [Common("Last name", "Επώνυμο")]
        public virtual string LastName { get; set; }

        /// <summary>
        /// ΑΤ
        /// </summary>
        [ModelAttributesAPI(Field = "cust_atnumber", Order = 80)]
        [Common("AT number", "Αριθμός ΑΤ")]
        public string ATNumber { get; set; }


        [ModelAttributesAPI(Field = "cust_amka", Order = 70)]
        [Common("AMKA social security number", "Αριθμός ΑΜΚΑ")]
        public string AMKA { get; set; }

        [ModelAttributesAPIYes()]
        [Common("VAT number", "Αριθμός ΦΠΑ")]
        public virtual string VatNumber
        {
            // Reads and writes pass through AFM, so VatNumber and AFM always show the same value.
            get => AFM;
            set
            {
                vatNumber = value;
                AFM = vatNumber;
            }
        }
        private string vatNumber;

        [ModelAttributesAPINo(Field = "cust_afm")]
        [Common("AFM tax number", "Αριθμός ΑΦΜ")]
        public override string AFM
        { 
            get 
            {
                // A private individual with an empty stored AFM gets DefaultAFM; the stored value
                // is returned for every other customer.
                return !base.AFM.IsEmpty() || !this.IsPrivateIndividual ? base.AFM : DefaultAFM; 
            }
            set => base.AFM = value; 
        }

        /// <summary>
        /// Concatenates with no separator: GR and "123456789" give "GR123456789"; with no country
        /// the result is only the AFM.
        /// </summary>
        public string CountryCode_AFM => (this.GetCountryISO3166_2?.ToString() ?? null) + AFM;

        /// <summary>
        /// Empty when there is no linked country or that country has no prefix.
        /// </summary>
        public string VatinPrefix => this.CountryFK is null || this.CountryFK.VatinPrefix is null ? "" : this.CountryFK.VatinPrefix;

        [ModelAttributesAPIReadOnly()]
        [Common("VAT identification number", "Αναγνωριστικό ΦΠΑ")]
        public string VATIN => PrefixAndAFM("");

        /// <summary>
        /// the greek afm or vatin
        /// </summary>
        public string GreekAFMOrVatin
        {
            get
            {
                if (this.AFM == null)
                    return "";
                else
                {
                    string str = this.AFM.Trim();
                    // Greek customers, and those with no linked country, get the trimmed AFM
                    // alone; others get the prefix, a space and the AFM, such as "DE 123".
                    return this.CountryFK?.IsGreek != false ? str : this.PrefixAndAFM(" ");
                }
            }
        }

        /// <summary>
        ///     get a string with the vatin (VATINPrefix + " " + AFM)
        /// </summary>
        public string PrefixAndAFM(string glue)
        {
            if (this.AFM == null)
                return "";
            // The AFM is trimmed before the prefix and glue are added; with no AFM the result is
            // "".
            string str = this.AFM.Trim();
            return this.VatinPrefix + glue + str;
        }

        /// <summary>
        /// Both parts are trimmed, so missing names still leave a single space.
        /// </summary>
        public string FullNameIndividual => (this.FirstName ?? "").Trim() + " " + (this.LastName ?? "").Trim();
        /// <summary>
        /// Business entity name or private Last Name &amp; First Name
        /// </summary>
        public override string FullName
        {
            // With no type, or type None, Name is used and the person's name is the fallback when
            // Name is empty; Corporate always uses Name, and other types use the person's name.
            get => this.CustomerType == null || this.CustomerType == CustomerTypeEnum.None ?
                 this.Name.IfNullOrEmpty(this.FullNameIndividual) :
                  this.CustomerType == CustomerTypeEnum.Corporate ? this.Name : this.FullNameIndividual;
        }
 
        [ModelAttributesAPINo(Field = "cust_gender", Order = 50)]
        [Common("Gender", "Φύλο")]
        public CustomerGender Gender { get; set; }


        /// <summary>
        /// της μορφής ISO/IEC 11179 https://en.wikipedia.org/wiki/ISO/IEC_11179
        /// </summary>
        [ModelAttributes(Field = "cust_title", ApiProvider = APIProviderEnum.ERP)]
        public ContactTitle Title { get; set; }

        /// <summary>
        /// Checks run in order: internal first, then company, then private; any other customer maps
        /// through the numeric value of Gender.
        /// </summary>
        public override ContactType ContactType =>
            Internal ? ContactType.Internal :
            this.CustomerType == CustomerTypeEnum.Corporate ? ContactType.Company :
            this.IsPrivateIndividual ? ContactType.Private :
            (ContactType)this.Gender;

        /// <summary>
        /// Business entity name
        ///  In an eeinvoice this must the VAT registered owner name
        /// </summary>
        [ModelAttributesAPI(Field = "cust_name", ApiProvider = APIProviderEnum.PARASTATIKO)]
        [Common("Company name", "Επωνυμία εταιρείας")]
        public override string Name { get; set; }

        [ModelAttributesAPI(Field = "cust_commercialTitle", Order = 50)]
        [Common("Commercial title", "Εμπορική επωνυμία")]
        public virtual string CommercialTitle { get; set; }

        /// <summary>
        /// The commercial title line is included only when that title is not blank.
        /// </summary>
        public string Old => this.Name + Environment.NewLine +
            (!string.IsNullOrWhiteSpace(this.CommercialTitle) ? this.CommercialTitle + Environment.NewLine : "") + this.Occupation;



        /// <summary>
        /// whether the customer type is allowed for the voucher type
        /// </summary>
        /// <param name="vt"></param>
        public bool IsCustomerTypeAllowed(VoucherType vt)
        {
            // A customer with no type is checked as None.
            return vt.AllowedCustomerTypes.Contains(this.CustomerType ?? CustomerTypeEnum.None);
        }


        /// <summary>
        /// Get shipping AddressType from customer 
        /// </summary>
        public ORM.Model.myDATA.AddressType GetShippingAddressType()
        {
            // The street number is always "0", because the address number is kept inside
            // ShippingAddress.
            ORM.Model.myDATA.AddressType addressType = new()
            {
                city = ShippingArea,
                street = ShippingAddress,
                number = "0",
                postalCode = ShippingPostalCode
            };

            return addressType;
        }
        /// <summary>
        /// Get Billing AddressType from customer 
        /// </summary>
        public ORM.Model.myDATA.AddressType GetBillingAddressType()
        {
            ORM.Model.myDATA.AddressType addressType = new()
            {
                city = Area,
                street = Address,
                number = "0",
                postalCode = PostalCode
            };

            return addressType;
        }
        /// <summary>
        /// based on the given address set shipping address
        /// </summary>
        /// <param name="billingAddress">address to use as shipping address</param>
        public void SetShippingAddress(ORM.Model.myDATA.AddressType billingAddress)
        {
            // A number that is empty or "0" is dropped; what remains is joined with the street by
            // ToText with a space.
            this.ShippingAddress = new[] { billingAddress.street, billingAddress.number.IfNotEmpty() is string number && number.Trim() != "0" ? number : null }.ToText(" ");
            this.ShippingArea = billingAddress.city;
            this.ShippingPostalCode = billingAddress.postalCode;
        }

    }
}
