/*
 * Looks up a Greek tax number (AFM) through the public GSIS web service and maps the reply onto an
 * Individual model. It also supplies the customer operations built on the shared API base: fetch,
 * report export to PDF or text, delete, edit validation and creation from string arguments.
 * CallGsis sends the query and passes the returned basic record and activity list to HandleResult.
 * ValidateEdit runs field checks in turn and then calls ValidateGreekAFM,
 * CustomerAlreadyUsedInFinalInvoice and UniqueAFM, ending early when one of those checks fails.
 * Delete2 loads the row, rejects internal records through ValidateDelete and only then asks the
 * base class to remove it.
 */
using System;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Microsoft.Web.Services3.Design;
using Microsoft.Web.Services3;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Text.RegularExpressions;
using DaltaVio.gr.gsis.www1;
using DaltaVio.Model;
using tornevo.Core.WebRequests.Soap;
using DaltaVio.ORM;

namespace DaltaVio.API
{
    class Customers : APIClass
    {
        #region Consts

        /// <summary>
        /// flag for the class (on/off)
        /// </summary>
        private static bool Enable = true;
 
        
        
        /// <summary>
        /// the name of the source file without the extension
        /// </summary>
        internal static string exportfilenameprefix = "view";

        #endregion


        #region GSIS

        /// <summary>
        /// Returns a Result that holds the mapped Individual on success, or the service's own error
        /// code and description. Any exception during the call, including a connection failure,
        /// becomes one generic connection error.
        /// </summary>
        public static Result<DaltaVio.Model.Individual> CallGsis(string afm, string username, string password)
        {
            //all results here
            Result<DaltaVio.Model.Individual> ret = new Result<DaltaVio.Model.Individual>();

            decimal iRecCounter = 0;

            //init service by own code
            RgWsPublic service = new RgWsPublic();

            //set the security for this call
            Policy policy = new Policy(new PolicyAssertion[] { });
            // The credentials go in a WS-Security assertion inside a WSE policy attached to the
            // proxy, so they are in place before the method call below.
            policy.Assertions.Add(new PESecurityAssertion(username, password));
            service.SetPolicy(policy);

            //the output params
            RgWsPublicBasicRtUser basicRt = new RgWsPublicBasicRtUser();
            GenWsErrorRtUser error = new GenWsErrorRtUser();
            RgWsPublicFirmActRtUser[] firmActRt = new RgWsPublicFirmActRtUser[] { };
            decimal iCount = 0;

            try
            {
#pragma warning disable 612, 618
                // ServicePointManager is process-wide, so this also limits every later HTTPS
                // connection in the application to TLS 1.2.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
#pragma warning restore 612, 618

                service.Url = @"https://www1.gsis.gr/webtax2/wsgsis/RgWsPublic/RgWsPublicPort";

                //call the method (the only in the client)
                service.rgWsPublicAfmMethod(new RgWsPublicInputRtUser() { afmCalledFor = afm }, ref basicRt, ref firmActRt, ref iCount, ref error);
                
                //on error?
                if (error != null && !string.IsNullOrEmpty(error.errorCode))
                {
                    // An error code wins: the result returns with the error even if basicRt was
                    // also filled.
                    ret.AddError(error.errorCode, error.errorDescr);

                    //return
                    return ret;
                }

                //got data, return
                if (basicRt != null)
                {
                    // firmActRt is passed on as returned, and HandleResult picks the main activity
                    // from it.
                    ret.Object = HandleResult(basicRt, firmActRt);

                    //return
                    return ret;
                }
            }
            catch (Exception)
            {
                // The exception detail is dropped, so callers see only the generic connection
                // message with a null tag.
                ret.AddError(Resource1.Common_UnableToConnectToServer, null);

                //return
                return ret;
            }

            // Reached only when no error code came back and basicRt is null, in which case the
            // caller gets null instead of a Result.
            return null;
      }

        /// <summary>
        /// Builds an unsaved Individual entirely from the GSIS reply: type, split names, tax
        /// office, main activity, address, status and registration dates.
        /// </summary>
        internal static Model.Individual HandleResult(RgWsPublicBasicRtUser res, RgWsPublicFirmActRtUser[] user)
        {
            Model.Individual ind = new Model.Individual();

            // The activity whose kind trims to "1" supplies Occupation and Activity; when there is
            // none, both become empty strings.
            RgWsPublicFirmActRtUser acts1 = user.FirstOrDefault(p => p.firmActKind != null && p.firmActKind.Trim() == "1");

            //type? If the inifl flag is ΦΠ = Physical + Corporate
            Model.CustomerTypeEnum lcustomertype = Model.CustomerTypeEnum.Corporate;
            // Any other flag value leaves the type as Corporate, and the split name fields below
            // stay null.
            if (res.INiFlagDescr.Trim() == "ΦΠ")
            {
                lcustomertype = CustomerTypeEnum.Individual_Corporate;
            }

            //separate names
            String LastName = null, FirstName = null;

            //individual name, separate
            if (lcustomertype == CustomerTypeEnum.Individual_Corporate)
            {
                // A double space is treated as the boundary between surname and given names, so
                // multi-word parts stay whole. For example, "SMITH  JOHN PAUL" gives ["SMITH",
                // "JOHN PAUL"].
                String[] Names = res.onomasia.Split(new string[] { "  " }, StringSplitOptions.RemoveEmptyEntries);

                LastName = Names[0];
                if (Names.Length > 1)
                {
                    // Given names are split on single spaces, and the last word is dropped when
                    // there are two or more. So "JOHN PAUL" yields FirstName "JOHN", while a lone
                    // "JOHN" is kept.
                    String[] FirstNames = Names[1].Split(' ');

                    // also considers the possibility that 3d name is not Segmented
                    if (FirstNames.Length > 1)
                        FirstNames = FirstNames.Take(FirstNames.Count() - 1).ToArray();

                    FirstName = string.Join(" ", FirstNames);
                }
            }

            ind.CustomerType = lcustomertype;

            ind.LastName = LastName;
            ind.FirstName = FirstName;

            ind.Name = res.onomasia.Trim();
            // Translates the GSIS office code into the application's own tax-office key through
            // the loaded data.
            ind.TaxAuthCode = Program.data.GetDOYFromDOYCode(res.doy);
            // Occupation is the trimmed activity description cut to at most 99 characters, so a
            // 150-character description keeps its first 99.
            ind.Occupation = acts1 != null ? acts1.firmActDescr.Trim().Substring(0, Math.Min(acts1.firmActDescr.Trim().Length,99)) : "";
            ind.Activity = acts1 != null ? acts1.firmActCode.ToString() : "";
            ind.CommercialTitle = res.commerTitle ?? "";
            // Only a deactivationFlag of "1" sets this to false; any other value, including null,
            // sets it to true.
            ind.IsDeactivatedAFM = res.deactivationFlag == "1" ? false : true;
            
            ind.Address = res.postalAddress + " " + res.postalAddressNo;
            ind.Area = res.postalAreaDescription;
            ind.PostalCode = res.postalZipCode;

            //deactev or pre-prin seperate, otherwise choose other
            ind.StatusByGsis = res.firmFlagDescr == "ΠΡΩΗΝ ΕΠΙΤΗΔΕΥΜΑΤΙΑΣ" ? CustomerStatusEnum.Prior : res.deactivationFlag == "2" ? CustomerStatusEnum.Deactivated : CustomerStatusEnum.Other;
            // Registration start and stop dates are copied as the service returned them.
            ind.cust_registerstarted = res.registDate;
            ind.cust_registerstopped = res.stopDate;

            String Legal = res.legalStatusDescr;

            return ind;
        }

        #endregion

        #region Base Type Methods

        /// <summary>
        /// Get detailed information about an individual customer
        /// </summary>
        [ModelAttributes(ApiProvider=APIProviderEnum.Yes)]
        internal static Result Get(Provider<Individual> provider)
        {
            return Get<Model.Individual>(provider);
        }

        #region Export to PDF

        /// <summary>
        /// handles the exporting to pdf
        /// </summary>
        internal static Result Export(ORMObject ormobject, string language = null, bool exportpdf = true, bool exporttxt = false, string filename = null)
        {
            return Export(new Provider<Individual>(ormobject as Individual), language, exportpdf, exporttxt, filename);
        }

        /// <summary>
        /// Exports the report of an individual customer
        /// </summary>
        [ModelAttributes(ApiProvider = APIProviderEnum.Yes)]
        internal static Result Export(Provider<Individual> provider, string language = null, bool exportpdf = true, bool exporttxt = false, string filename = null)
        {
            // The result is typed to the report, so callers can take the rendered CustomerReport
            // from result.Object.
            Result<CustomerReport> result = new Result<DaltaVio.API.Customer.Reports.CustomerReport>();

            //check whether the current provider's object exists in the database
            if (!result.Check(provider.CheckObjectExists())) return result;

            //load details for ith object
            provider.Object.LoadChildren(true);

            // The report is bound to a one-item list holding the loaded customer, so it renders a
            // single customer. Init is called only after Language and DataSource are set.
            CustomerReport report = new CustomerReport() { Language = language, DataSource = new List<Model.Individual>() { provider.Object } };

            //init report
            report.Init();

            //export
            if (exportpdf) report.ExportToPdf(Program.app_temp_dir + " \\" + (filename ?? exportfilenameprefix) + ".pdf");

            // Both files use one base name, taken from filename or else exportfilenameprefix, and
            // go under the application temp directory. The text export uses tab separators and
            // UTF-8.
            if (exporttxt) report.ExportToText(Program.app_temp_dir + " \\" + (filename ?? exportfilenameprefix) + ".txt", new TextExportOptions("\t", Encoding.UTF8));

            //all good
            result.Object = report;

            return result;
        }

        #endregion

        /// <summary>
        /// remove a record
        /// </summary>
        internal static Result Delete(int code)
        {
            // No version is passed, and child records are checked because checkchildren keeps its
            // default of true.
            return Delete2(code, null);
        }

        /// <summary>
        /// Removes a record from the DB
        /// </summary>
        private static Result Delete2(int code, long? version = null, bool checkchildren = true)
        {
            Result result = new Result();

            // Only visible customers count; a hidden or unknown code yields the
            // record-doesn't-exist item tagged Code.
            Dict row = Program.conn.SelectLocalRecord("Customers", "cust_visible = 1 and cust_code = " + code);

            if (row == null || row.Count == 0)
            {
                result.Items.Add(new ResultItem() { Message = Resource1.Common_RecordDoesntExist, Tag = "Code" });

                return result;
            }

            // DecideCustomer picks the concrete customer class from the row; the "as Individual"
            // cast below gives null for any other class.
            Model.Customer customer = Model.Customer.DecideCustomer(row);

            result.Merge(ValidateDelete(new Provider<Individual>(customer as Individual, version)));

            // Stops when validation left the result unfinished, so a rejected customer never
            // reaches the base Delete.
            if (!result.Finished) return result;

            // The table name comes from the customer's own metadata rather than being fixed.
            result.Merge(Delete(customer.DBMetaData.Table, code, version, checkchildren));

            return result;
        }

        /// <summary>
        /// Validates whether a customer can be deleted
        /// </summary>
        private static Result ValidateDelete<T>(Provider<T> provider) where T : Model.Customer, new()
        {
            Result result = provider.Result;

            T cust = provider.Object;

            // Internal records cannot be deleted; any other customer passes with the provider's
            // existing result unchanged.
            if (cust.Internal)
            {
                result.Check(new ResultItem() { Tag = "Internal", Message = Resource1.Common_CannotDeleteAnInternalRecord });

                return result;
            }

            return result;
        }


        /// <summary>
        /// Validates whether fields in a theretofore unsaved customer are proper my own logic
        /// </summary>
        internal static Result ValidateEdit<T>(Provider<T> provider) where T : Model.Customer, new()
        {
            Result result = provider.Result;

            //AFM not completed
            if (provider.Object.CustomerType == Model.CustomerTypeEnum.Individual_Private && string.IsNullOrWhiteSpace(provider.Object.AFM))
            {
                // A private individual without an AFM gets nine zeros. Later checks accept this
                // value: ValidateGreekAFM is called with all-zero allowed, and UniqueAFM skips it.
                provider.Object.AFM = "000000000";
            }
            // When only the text tax-authority code is given, it is resolved to the numeric key by
            // matching IntCode. A miss adds an error tagged TaxAuthorityCode.
            if (!provider.Object.TaxAuthCode.HasValue && !string.IsNullOrWhiteSpace(provider.Object.TaxAuthorityCode))
            {
                Model.TaxAuthority lta = Data.TaxAuthorities.Where(p => p.IntCode == provider.Object.TaxAuthorityCode).FirstOrDefault();

                if (lta != null)
                {
                    provider.Object.TaxAuthCode = lta.Code;
                }
                else
                {
                    result.Items.Add(new ResultItem() { Tag = "TaxAuthorityCode", Message = Resource1.Customer_AuthorityCodeDoesntExist });
                }

                // The method returns here whether or not the lookup succeeded, so the checks below
                // run only when this branch is not taken.
                return result;
            }

            // Corporate and individual-corporate customers need an occupation and a full address;
            // AFM and tax authority are required only when CountryCode is 1.
            if (provider.Object.CustomerType == DaltaVio.Model.CustomerTypeEnum.Individual_Corporate || provider.Object.CustomerType == DaltaVio.Model.CustomerTypeEnum.Corporate)
            {
                //requirements
                if (provider.Object.CountryCode == 1)
                {
                    result.Check(Common.CheckStringNonEmpty(provider, "AFM"));
                }
                if (provider.Object.CountryCode == 1)
                {
                    result.Check(Common.CheckStringNonEmpty(provider, "TaxAuthCode"));
                }
                result.Check(Common.CheckStringNonEmpty(provider, "Occupation"));
                result.Check(Common.CheckStringNonEmpty(provider, "Address"));
                result.Check(Common.CheckStringNonEmpty(provider, "PostalCode"));
                result.Check(Common.CheckStringNonEmpty(provider, "Area"));
            }

            // Private and individual-corporate customers need first and last names, while plain
            // corporate ones need Name instead.
            if (provider.Object.CustomerType == DaltaVio.Model.CustomerTypeEnum.Individual_Private || provider.Object.CustomerType == DaltaVio.Model.CustomerTypeEnum.Individual_Corporate)
            {
                result.Check(Common.CheckStringNonEmpty(provider, "FirstName"));
                result.Check(Common.CheckStringNonEmpty(provider, "LastName"));

            }

            if (provider.Object.CustomerType == DaltaVio.Model.CustomerTypeEnum.Corporate)
            {
                result.Check(Common.CheckStringNonEmpty(provider, "Name"));
            }

            if (!string.IsNullOrWhiteSpace(provider.Object.Email))
            {
                // Email is validated only when present, and an invalid address ends validation at
                // once.
                if (!result.Check(EmailClient.ValidateEmailAddresses(provider, "Email")))
                    return result;
            }

            //greek customers
            if (provider.Object.CountryCode == 1)
            {
                //AFM must be valid
                if (!result.Check(ValidateGreekAFM(provider, "AFM", true)))
                    return result;
            }

            //AFM is already used in any invoice / document
            if (provider.Object.CustomerType != DaltaVio.Model.CustomerTypeEnum.Individual_Private)
            {
                // Private individuals skip this check, so their AFM may change even after a final
                // invoice.
                if (!result.Check(CustomerAlreadyUsedInFinalInvoice(provider, "AFM")))
                    return result;
            }

            //AFM is unique
            if (!result.Check(UniqueAFM(provider, "AFM")))
                return result;

            //EMAIL required to digital agree
            if (provider.Object.DigitalAgree == DigitalAgreementTypes.Agreed)
            {
                if (!result.Check(Common.CheckStringNonEmpty(provider, "Email")))
                    return result;
            }

            return result;
        }

        /// <summary>
        /// TRUE if AFM is not already used in another record
        /// </summary>
        private static ResultItem UniqueAFM<T>(Provider<T> provider, string propertyname) where T : ORMObject, new()
        {
            ORMField field = provider.GetField(propertyname);

            object v = field.Value;

            Model.Customer obj = provider.Object as Model.Customer;

            //ignore the test for either empty or micro
            if (string.IsNullOrWhiteSpace(obj.AFM) || obj.AFM == "000000000") return null; 

            // Uniqueness is checked separately for sales and purchase customers, and owner records
            // are excluded, so the same AFM may exist once on each side.
            bool issales = obj.IsSales.HasValue && obj.IsSales.Value;

            //fetch the rest requirement
            if (!obj.IsUnique("AFM", "cust_isowner = 0 and cust_issales = " + (issales ? 1:0)))
            { 
                // The message adds the sales or purchases wording to the generic uniqueness text.
                // Field holds the database column behind the AFM property.
                return new ResultItem() { Tag = "AFM", Message = Resource1.Common_Unique_Field + (issales ? DaltaVio.Resource1.AFM_EXISTED : DaltaVio.Resource1.AFM_EXISTED_Purchases), Field = field.FieldAttributes.Field  }; 
            }

            return null;
          
        }

        /// <summary>
        /// returns an error if AFM is already used in a final invoice. The purpose is to prevent the change of AFM after the issue of a final invoice
        /// </summary>
        public static ResultItem CustomerAlreadyUsedInFinalInvoice<T>(Provider<T> provider, string propertyname) where T : ORMObject, new()
        {
            ORMField field = provider.GetField(propertyname);

            object v = field.Value;
            
            int cust_code = provider.Object.Code;

            // A code of zero or below marks an unsaved customer, which cannot yet appear on any
            // invoice.
            if (cust_code <= 0) return null; //new customer, for sure not used anywhere

            object v2 = v;

            Dict tempdictionary = new Dict();

            tempdictionary.Add("cust_code", (int)cust_code);
            // The flow-step key is looked up by name, so the query matches only invoices that
            // reached the final invoice step.
            tempdictionary.Add("flst_code", Program.data.FlowSteps.GetKeyFromValue("STEP_INVOICES_FINAL"));

            // Comparing against the new AFM finds final invoices issued under a different AFM; a
            // single match is enough to block the change.
            tempdictionary.Add("invi_cust_afm", v2);

            //execute and get the first member
            Invoice lret = Program.conn.ORMObject<Invoice>("invi_visible = 1 and cust_code = @cust_code and flst_code = @flst_code and invi_cust_afm <> @invi_cust_afm", tempdictionary, null, false, false);

            if (lret != null)
            {
                   return new ResultItem() { Message = (lret.IsSales ? DaltaVio.Resource1.FINAL_INVOICE_WITH_DIFFERENT_AFM : DaltaVio.Resource1.FINAL_INVOICE_WITH_DIFFERENT_AFM_Purchases) + (Environment.NewLine + Environment.NewLine + DaltaVio.Resource1.CREATE_NEW_CUSTOMER), Tag = "AFM" };
            }

            return null;
        }

        /// <summary>
        /// TRUE if new AFM is greek style
        /// </summary>
        public static ResultItem ValidateGreekAFM<T>(Provider<T> provider, string propertyname, bool allowallzero) where T : ORMObject, new()
        {
            ORMField field = provider.GetField(propertyname);

            dynamic v = field.Value;

            // Null becomes an empty string and surrounding spaces are removed, so " 123456789 " is
            // judged as "123456789".
            v = (v ?? "").Trim();
            
            //error message returned on failure
            ResultItem ri = new ResultItem();
            ri.Tag = propertyname;
            ri.Message = string.Format(Resource1.Customer_NotAValidAFM, v);
            ri.Field = field.FieldAttributes.Field;

            //must be numbers
            Regex r = new Regex("^[0-9]+$");

            Match m = r.Match(v);

            // Exactly nine digits are required; "12345678" or "12345678A" fail here with the
            // formatted invalid-AFM message.
            if (v.Length != 9 || !m.Success)
            {
                return ri;
            }

            //all zero is accepted only when allowed
            if (!allowallzero && int.Parse(v) == 0) return ri;

            //checksum calculation based on the AFM pattern
            int n1 = int.Parse(v[0].ToString()) * 256;
            // The first eight digits are weighted by powers of two, from 256 down to 2.
            int n2 = int.Parse(v[1].ToString()) * 128;
            int n3 = int.Parse(v[2].ToString()) * 64;
            int n4 = int.Parse(v[3].ToString()) * 32;
            int n5 = int.Parse(v[4].ToString()) * 16;
            int n6 = int.Parse(v[5].ToString()) * 8;
            int n7 = int.Parse(v[6].ToString()) * 4;
            int n8 = int.Parse(v[7].ToString()) * 2;

            try
            {
                // The weighted sum is taken modulo 11, then modulo 10 so that a remainder of 10
                // becomes 0, and must equal the ninth digit. For "123456789" the sum is 1004, 1004
                // % 11 = 3, and 3 differs from 9, so it is rejected. "000000000" sums to 0 and
                // passes when all-zero is allowed.
                int r1 = (n1 + n2 + n3 + n4 + n5 + n6 + n7 + n8) % 11 % 10;
                int r2 = int.Parse(v[8].ToString());

                if (r1 != r2)
                {
                    return ri;
                }

                return null;
            }
            catch
            {
                return ri;
            }
        }

        #endregion

        #region Edit Recs

        public static string GetNextInternalCode()
        {
            // Codes are left-padded with zeros to 12 characters for sorting, so "10" ranks above
            // "9" and the highest numeric code comes first.
            return Conn.CalculateNextEnty("", "select cust_intcode, (replicate('0',12-len(cust_intcode)) + cust_intcode) as paddedcode " +
                                                " from [Customers] where cust_visible = 1 and cust_intcode like '{0}%' order by paddedcode desc", "cust_intcode");
        }

        internal static Result EditMap(ArgumentsAsString args, bool checkonly, long checkversion)
        {
            Individual inv = new Individual();

            // Properties are set from the string arguments onto a fresh Individual, and any
            // failure there returns before Edit is reached.
            Result result = Invoker.SetProperties(inv, args);

            if (!result.Finished) return result;
            
            // checkversion travels with the provider into Edit, and checkonly is passed through
            // unchanged.
            return Edit(new Provider<Individual>(inv, checkversion), checkonly);
        }

        #endregion
    }
}
