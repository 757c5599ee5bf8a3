/*
 * Checks tax numbers against two public registries and maps their replies onto customer data.
 * CallVies first requires the prefix to match a known country, then calls the EU VIES checkVat
 * SOAP service and returns a ViesVat. UpdateViesStatus copies that reply's validity and request
 * date onto a Customer. CallGsis calls the Greek GSIS RgWsPublic service under a username/password
 * security policy, and HandleGsisResult turns the basic record and the activity list into an
 * Individual. Failures are reported as Result errors.
 */
using System;
using System.Linq;
using bclass = tornevo.Core.API.APIClass;
using alneria.Connectivity;
using tornevo.Core.ORM.Model;
using tornevo.Core.Sql;
using Microsoft.Web.Services3.Design;
using tornevo.Core.WebRequests.Soap;
using tornevo.Core.gr.gsis.www1;
using tornevo.Core.eu.europa.ec;
using gr.gsis.rgwspublic.RgWsPublic.wsdl;
namespace tornevo.Core.API
{
    using RgWsPublic = tornevo.Core.gr.gsis.www1.RgWsPublic;
    public class CustomersGsis : bclass
    {
        static bool Enable = true;

        /// <summary>
        /// countryprefix and vatnumber are passed by ref, so the returned ViesVat holds the values
        /// the service sent back, not necessarily the caller's input.
        /// </summary>
        public static Result<ViesVat> CallVies(string countryprefix, string vatnumber, string requester_countryprefix, string requester_vatnumber)
        {
            Result<ViesVat> r = new Result<ViesVat>();
            Country c = Data.Countries.FirstOrDefault(x => x.VatinPrefix == countryprefix);

            if (c == null)
            {
                r.AddError("Wrong country prefix.");
                return r;
            }
            try
            {
                checkVatService vat = new checkVatService();
                bool valid = false;
                
                string address = "";
                string name = null; 
                string id = null; 
                DateTime requestDate;

                requestDate = vat.checkVat(ref countryprefix, ref vatnumber, out valid, out name, out address);

                r.Object = new ViesVat()
                {
                    IsValid = valid,
                    VatNumber = vatnumber,
                    CountryCode = countryprefix,
                    RequestDate = requestDate,
                    TraderAddress = address,
                    TraderName = name,
                    RequestId = id
                };
                return r;
            }
            catch (Exception exc)
            {
                // Exception messages that match a known VIES fault code are turned into readable
                // text; any other message is passed through unchanged.
                Dict errors = new Dict();
                errors.Add("INVALID_INPUT'", "The provided CountryCode is invalid or the VAT number is empty");
                errors.Add("SERVICE_UNAVAILABLE", "The VIES VAT service is unavailable, please try again later");
                errors.Add("MS_UNAVAILABLE", "The VAT database of the requested member country is unavailable, please try again later");
                errors.Add("TIMEOUT", "The request to VAT database of the requested member country has timed out, please try again later");
                errors.Add("SERVER_BUSY", "The service cannot process your request, please try again later");
                errors.Add("UNKNOWN", "Unknown error");
                Dict d1 = errors;
                object value = d1.ContainsKey(exc.Message) ? d1[exc.Message] : exc.Message;
                r.AddError(value.ToString());
                return r;
            }
        }

        public static Result<Individual> CallGsis(string afm, string username, string password)
        {
            Result<Individual> r = new Result<Individual>();
            try
            {
                // Logs the configured service endpoint; a logging failure is caught and logged so
                // the registry call still runs.
                Log.WriteLine("Default.tornevo_Core_gr_gsis_www1_RgWsPublic: ", true, null);
                Log.WriteLine(Properties.Settings.Default.tornevo_Core_gr_gsis_www1_RgWsPublic, true, null);
            }
            catch (Exception exc)
            {
                Log.Exc(exc);
            }

            RgWsPublic RgWsPublic = new RgWsPublic();
            // The policy's PESecurityAssertion adds the caller's username and password to each
            // request.
            Policy pl = new Policy();
            pl.Assertions.Add(new PESecurityAssertion(username, password));
            RgWsPublic.SetPolicy(pl);

            RgWsPublicBasicRtUser basic = new RgWsPublicBasicRtUser();
            GenWsErrorRtUser error = new GenWsErrorRtUser();
            // These locals start empty and are filled through the ref parameters of
            // rgWsPublicAfmMethod.
            RgWsPublicFirmActRtUser[] firmact = new RgWsPublicFirmActRtUser[0];
            decimal todo1 = 0;
            try
            {
                // ServicePointManager.SecurityProtocol is process-wide, so this setting also
                // applies to other HTTP connections made later by the process.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                // The endpoint is the configured one logged above (RgWsPublic takes it from the
                // settings; its default is the service's address).
               
                RgWsPublic.rgWsPublicAfmMethod(new RgWsPublicInputRtUser() { afmCalledFor = afm }, ref basic, ref firmact, ref todo1, ref error);
                // An error reported by the service is returned with its code and description, and
                // no customer is built.
                if (error != null && !string.IsNullOrEmpty(error.errorCode))
                {
                    r.AddError(error.errorCode, error.errorDescr);
                    return r;
                }
                if(basic != null)
                {
                    r.Object = HandleGsisResult(basic, firmact);
                    return r;
                }
            }

            catch (Exception exc)
            {
                // Transport or SOAP exceptions become a "cannot connect" error that carries the
                // exception message.
                r.AddError(Resource1.Common_UnableToConnectToServer, exc.Message);
                return r;
            }

            // Reached when the service reports no error but returns no basic record; the caller
            // then gets null instead of a Result.
            return null;
        }

        /// <summary>
        /// The activity whose kind trims to "1" supplies Occupation and Activity. The "ΦΠ" flag
        /// selects Individual_Corporate, and every other flag gives Corporate.
        /// </summary>
        internal static Individual HandleGsisResult(RgWsPublicBasicRtUser res, RgWsPublicFirmActRtUser[] user)
        {
            Individual customer = new Individual();


            var up = user.FirstOrDefault(p => p.firmActKind != null && p.firmActKind.Trim() == "1");

            CustomerTypeEnum type = CustomerTypeEnum.Corporate;
            if (res.INiFlagDescr.Trim() == "ΦΠ")
            {
                type = CustomerTypeEnum.Individual_Corporate;
            }
            string lastName = null;
            string firstName = null;
            if (type == CustomerTypeEnum.Individual_Corporate)
            {
                // The registry name is split on double spaces. The first part becomes the last
                // name, and the second part loses its last word when it has more than one. For
                // example, "A  B C" gives last name "A" and first name "B". With only one part,
                // firstName stays null.
                string[] onoms_pats = res.onomasia.Split(new string[] { "  " }, StringSplitOptions.RemoveEmptyEntries);
                lastName = onoms_pats[0];

                if (onoms_pats.Length > 1)
                {
                    string[] onoma_pateras = onoms_pats[1].Split(' ');
                    if (onoma_pateras.Length > 1)
                        onoma_pateras = onoma_pateras.Take(onoma_pateras.Count() - 1).ToArray();

                    firstName = string.Join(" ", onoma_pateras);
                }
            }
            customer.CustomerType = type;
            customer.LastName = lastName;
            customer.FirstName = firstName;
            customer.Name = res.onomasia.Trim();
            customer.TaxAuthCode = Configuration2.data.GetDOYFromDOYCode(res.doy);
            // Occupation is trimmed and capped at 99 characters, and is empty when no kind-1
            // activity exists.
            customer.Occupation = up != null ? up.firmActDescr.Trim().Substring(0, Math.Min(up.firmActDescr.Trim().Length, 99)) : "";
            customer.Activity = up != null ? up.firmActCode.ToString() : "";
            customer.CommercialTitle = res.commerTitle ?? "";
            // IsDeactivatedAFM is false only for flag "1"; any other value, including null, gives
            // true.
            customer.IsDeactivatedAFM = res.deactivationFlag == "1" ? false : true;
            customer.Address = res.postalAddress + " " + res.postalAddressNo;
            customer.Area = res.postalAreaDescription;
            customer.PostalCode = res.postalZipCode;
            // A match on firmFlagDescr gives Former and takes precedence; otherwise flag "2" gives
            // Deactivated, and anything else gives Active.
            customer.StatusByGsis = res.firmFlagDescr == "ΠΡΩΗΝ ΕΠΙΤΗΔΕΥΜΑΤΙΑΣ" ? CustomerStatusEnum.Former : res.deactivationFlag == "2" ? CustomerStatusEnum.Deactivated : CustomerStatusEnum.Active;

            // Enumerable.Max skips nulls, so a present date earlier than the database's minimum is
            // raised to that minimum; a null date stays null.
            customer.cust_registerstarted = res.registDate.HasValue ? new DateTime?[] { Configuration.conn.Db.DateTimeMinValue(), res.registDate }.Max() : res.registDate;
            customer.cust_registerstopped = res.stopDate.HasValue ? new DateTime?[] { Configuration.conn.Db.DateTimeMinValue(), res.stopDate }.Max() : res.stopDate;
            return customer;
        }
        /// <summary>
        /// Only a finished result with a reply object changes the customer. The status becomes
        /// VIESValid or VIESInvalid, and LastStatusByGsis takes the request date. Otherwise the
        /// customer is left untouched.
        /// </summary>
        public static void UpdateViesStatus(Customer ormobj, Result<ViesVat> r_vies)
        {
            if (r_vies.Finished && r_vies.Object != null && !r_vies.Object.IsValid)
            {
                ormobj.StatusByGsis = CustomerStatusEnum.VIESInvalid;
                ormobj.LastStatusByGsis = r_vies.Object.RequestDate;
            }
            else if (r_vies.Finished && r_vies.Object != null && r_vies.Object.IsValid)
            {
                ormobj.StatusByGsis = CustomerStatusEnum.VIESValid;
                ormobj.LastStatusByGsis = r_vies.Object.RequestDate;
            }
        }
    }
    /// <summary>
    /// Carries one VIES reply as filled in by CallVies.
    /// </summary>
    public class ViesVat
    {
        public string CountryCode { get; set; }
        public string VatNumber { get; set; }
        public DateTime RequestDate { get; set; }
        public bool IsValid { get; set; }
        public string TraderName { get; set; }
        public string TraderAddress { get; set; }
        public string RequestId { get; set; }
    }
}
