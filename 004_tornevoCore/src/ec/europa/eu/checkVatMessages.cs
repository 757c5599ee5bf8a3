/*
 * Four message contracts, a request and a response each for checkVat and checkVatApprox, carry
 * their data as XML body elements. IsWrapped puts the members of each message inside one element
 * named by WrapperName, and every member uses the same types namespace as that wrapper, so all
 * child elements are qualified there. The Order values fix the sequence of elements inside each
 * wrapper. checkVatApprox sends trader details with the requester's own number and gets most of
 * those details back paired with a match member.
 */
namespace ec.europa.eu
{
    // The request and response messages of checkVatPortType (EU VIES checkVat service).

    [System.ServiceModel.MessageContract(WrapperName = "checkVat", WrapperNamespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", IsWrapped = true)]
    public partial class checkVatRequest
    {
        /// <summary>
        /// countryCode is written before vatNumber because of Order 0 and 1; members left with
        /// equal Order would fall back to alphabetical order, so renaming a field cannot move it
        /// while these numbers differ.
        /// </summary>
        [System.ServiceModel.MessageBodyMember(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 0)]
        public string countryCode;

        [System.ServiceModel.MessageBodyMember(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 1)]
        public string vatNumber;

        public checkVatRequest()
        {
        }

        public checkVatRequest(string countryCode, string vatNumber)
        {
            this.countryCode = countryCode;
            this.vatNumber = vatNumber;
        }
    }

    [System.ServiceModel.MessageContract(WrapperName = "checkVatResponse", WrapperNamespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", IsWrapped = true)]
    public partial class checkVatResponse
    {
        /// <summary>
        /// The response repeats the request's two fields at the same Order 0 and 1 before its own
        /// results.
        /// </summary>
        [System.ServiceModel.MessageBodyMember(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 0)]
        public string countryCode;

        [System.ServiceModel.MessageBodyMember(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 1)]
        public string vatNumber;

        /// <summary>
        /// DataType date makes XmlSerializer read and write only the calendar date, so requestDate
        /// carries no time of day; being a plain DateTime, it stays DateTime.MinValue when the
        /// element is missing.
        /// </summary>
        [System.ServiceModel.MessageBodyMember(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 2)]
        [System.Xml.Serialization.XmlElement(DataType = "date")]
        public System.DateTime requestDate;

        /// <summary>
        /// A bool defaults to false, so a reply lacking this element reads the same as one
        /// answering not valid.
        /// </summary>
        [System.ServiceModel.MessageBodyMember(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 3)]
        public bool valid;

        /// <summary>
        /// IsNullable lets XmlSerializer write a null name as an empty element marked
        /// xsi:nil="true" rather than leave it out, and read that element back as null.
        /// </summary>
        [System.ServiceModel.MessageBodyMember(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 4)]
        [System.Xml.Serialization.XmlElement(IsNullable = true)]
        public string name;

        [System.ServiceModel.MessageBodyMember(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 5)]
        [System.Xml.Serialization.XmlElement(IsNullable = true)]
        public string address;
    }

    [System.ServiceModel.MessageContract(WrapperName = "checkVatApprox", WrapperNamespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", IsWrapped = true)]
    public partial class checkVatApproxRequest
    {
        [System.ServiceModel.MessageBodyMember(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 0)]
        public string countryCode;

        [System.ServiceModel.MessageBodyMember(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 1)]
        public string vatNumber;

        /// <summary>
        /// traderName through traderCity, Order 2 to 6, each have a counterpart ending in Match in
        /// checkVatApproxResponse.
        /// </summary>
        [System.ServiceModel.MessageBodyMember(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 2)]
        public string traderName;

        [System.ServiceModel.MessageBodyMember(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 3)]
        public string traderCompanyType;

        [System.ServiceModel.MessageBodyMember(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 4)]
        public string traderStreet;

        [System.ServiceModel.MessageBodyMember(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 5)]
        public string traderPostcode;

        [System.ServiceModel.MessageBodyMember(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 6)]
        public string traderCity;

        /// <summary>
        /// The requester's country code and number come last, after every trader field.
        /// </summary>
        [System.ServiceModel.MessageBodyMember(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 7)]
        public string requesterCountryCode;

        [System.ServiceModel.MessageBodyMember(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 8)]
        public string requesterVatNumber;
    }

    [System.ServiceModel.MessageContract(WrapperName = "checkVatApproxResponse", WrapperNamespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", IsWrapped = true)]
    public partial class checkVatApproxResponse
    {
        [System.ServiceModel.MessageBodyMember(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 0)]
        public string countryCode;

        [System.ServiceModel.MessageBodyMember(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 1)]
        public string vatNumber;

        [System.ServiceModel.MessageBodyMember(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 2)]
        [System.Xml.Serialization.XmlElement(DataType = "date")]
        public System.DateTime requestDate;

        [System.ServiceModel.MessageBodyMember(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 3)]
        public bool valid;

        /// <summary>
        /// Only traderName and traderCompanyType are nullable in this reply; the other trader
        /// strings have no IsNullable, so XmlSerializer leaves their elements out when they are
        /// null.
        /// </summary>
        [System.ServiceModel.MessageBodyMember(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 4)]
        [System.Xml.Serialization.XmlElement(IsNullable = true)]
        public string traderName;

        [System.ServiceModel.MessageBodyMember(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 5)]
        [System.Xml.Serialization.XmlElement(IsNullable = true)]
        public string traderCompanyType;

        /// <summary>
        /// traderAddress has no field in the request and no Match member; street, postcode and city
        /// follow it as separate fields.
        /// </summary>
        [System.ServiceModel.MessageBodyMember(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 6)]
        public string traderAddress;

        [System.ServiceModel.MessageBodyMember(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 7)]
        public string traderStreet;

        [System.ServiceModel.MessageBodyMember(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 8)]
        public string traderPostcode;

        [System.ServiceModel.MessageBodyMember(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 9)]
        public string traderCity;

        /// <summary>
        /// The five Match members run in the same order as the trader fields of
        /// checkVatApproxRequest: name, company type, street, postcode, city.
        /// </summary>
        [System.ServiceModel.MessageBodyMember(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 10)]
        public matchCode traderNameMatch;

        [System.ServiceModel.MessageBodyMember(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 11)]
        public matchCode traderCompanyTypeMatch;

        [System.ServiceModel.MessageBodyMember(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 12)]
        public matchCode traderStreetMatch;

        [System.ServiceModel.MessageBodyMember(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 13)]
        public matchCode traderPostcodeMatch;

        [System.ServiceModel.MessageBodyMember(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 14)]
        public matchCode traderCityMatch;

        /// <summary>
        /// requestIdentifier is the last body element, after all match results.
        /// </summary>
        [System.ServiceModel.MessageBodyMember(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 15)]
        public string requestIdentifier;
    }
}
