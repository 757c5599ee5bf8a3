/*
 * Handles customer operations: loading a customer by code, checking and saving edits, importing
 * customers from string argument maps, parsing VAT numbers, generating internal codes, fixing
 * split names during import, and listing non-zero balances. Edit is the main path. It calls
 * ValidateEdit, assigns an internal code to new customers, then saves the customer, its associated
 * persons, its opening debit row and its custom fields inside one ConnContext transaction, and
 * commits only at the end. EditMap and Correction_SplitNames prepare argument-based input that
 * ends up in Edit. Most methods share the static connection in Configuration.conn.
 */
using tornevo.Core.API;
using tornevo.Core.API.Authentication;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.Sql;
using CsvHelper;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;
using System.Resources;
using static tornevo.Core.API.Utils.TextUtils;
using System.Data.Common;

namespace tornevo.Core.API;

public class Customers : API.APIClass
{
    #region Generic Access

    [MethodAttributes]
    public static Result<object> Get(int code)
    {
        Result<object> res = new();

        Individual customer = Configuration.conn.ORMObject<Individual>(code);
        if (customer == null)
        {
            return res;
        }

        Provider<Individual> prov = new(customer, 0);

        return Get(prov);
    }

    public static DataChanges<T> Edit<T>(Provider<T> provider, bool checkonly) where T : Individual, new()
    {
        // Maps the flag onto EditOptions: true gives CheckOnly combined with
        // DoNotSaveCustomFields, and false gives Default.
        EditOptions options = checkonly ? EditOptions.CheckOnly | EditOptions.DoNotSaveCustomFields : EditOptions.Default;

        return Edit<T>(provider, options);
    }

    public static DataChanges<T> Edit<T>(Provider<T> provider, EditOptions options = EditOptions.Default) where T : Individual, new()
    {
        // Collects the merged results of validation, the customer save, the associate saves and
        // the custom field save. Success is set to "OK" only after the transaction commits.
        DataChanges<T> res_editmain = new();


        /* --------------- Object Creation/Edit --------------- */

        provider.Object.LoadForeignKeyObjects(true);


        // Validation runs before anything is written. When it fails, or when only checking is
        // requested, its items are returned and the database is left untouched.
        Result validateEdit = ValidateEdit(provider);
        if (!validateEdit.Finished || options == EditOptions.CheckOnly)
        {
            res_editmain.MergeItems(validateEdit);
            return res_editmain;
        }

        // A new customer (Code <= 0) receives its next internal code before the first save.
        if (provider.Object.Code <= 0)
        {
            provider.Object.IntCode = GetNextInternalCode();
        }

        bool op_ok = false;

        try
        {
            // Uses the static current version when it is positive; otherwise it asks the
            // connection. The same version is passed on to each associate edit.
            long version = alneria.Connectivity.ConnBase.CurrentVersion > 0 ? alneria.Connectivity.ConnBase.CurrentVersion : conn.AskForCurrentVersion();

            using (ConnContext ctx = new(version))
            {
                // The transaction covers the customer, its persons, the debit row and the custom
                // fields. An early return inside the using block leaves without reaching Commit.
                ctx.BeginTransaction();

                int code = provider.Object.Code;

                // With DoNotSaveCustomFields the plain Save is used. Otherwise SaveChanges runs
                // here with its first flag false, and custom fields are saved in a second
                // SaveChanges call just before commit.
                DataChange result_customer_save = options == EditOptions.DoNotSaveCustomFields ? provider.Object.Save(false, false) : provider.Object.SaveChanges(false, false, false, null);

                res_editmain.Merge(result_customer_save);

                // A new customer has no code until it is saved. The code is therefore taken from
                // AffectedCode, because the associates and the debit row below need it.
                if (code <= 0)
                {
                    code = result_customer_save.AffectedCode;
                    result_customer_save.Object.NumberOfAffected = 1;
                }

                if (provider.Object.Persons != null)
                {
                    // Persons marked not visible are deleted. Visible ones are linked to the
                    // customer code and saved through Associates.Edit.
                    foreach (Associate ass in provider.Object.Persons)
                    {
                        if (!ass.Visible)
                        {
                            Result res_assdelete = Associates.Delete(ass.Code, version, false);
                        }
                        else
                        {
                            ass.CustomerCode = code;
                            DataChange result_assoc_save = Associates.Edit(new Provider<Associate>(ass, version), false);
                            res_editmain.Merge(result_assoc_save);

                            // The first associate that fails to save stops the whole edit and
                            // returns its items.
                            if (!result_assoc_save.Finished)
                            {
                                res_editmain.MergeItems(result_assoc_save);
                                return res_editmain;
                            }
                        }
                    }
                }



                // Customer initial debit

                Dict dbupdate_debit = conn.SelectLocalRecord("T_CustomersDebit", "cust_code = " + code + " and invi_code is NULL", null);

                // The opening amount goes into tcud_debit for sales customers. When IsSales is
                // false or null it goes into tcud_credit.
                string debitamount = provider.Object.IsSales == true ? "tcud_debit" : "tcud_credit";

                // The opening row is the one with no invoice. An existing row is updated only when
                // its amount differs. A row is inserted only when none exists and the amount is
                // non-zero, with a null invoice and date and visibility 1.
                if (dbupdate_debit.Count > 0 && (decimal)dbupdate_debit[debitamount] != provider.Object.Amount)
                {
                    List<DbParameter> dbpars = [];
                    dbpars.Add(db.DbParameter("@" + debitamount, provider.Object.Amount));
                    conn.UpdateLocalRecords("T_CustomersDebit", "cust_code = " + code + " and tcud_visible = 1 and invi_code is NULL", dbpars.ToArray(), true);
                }
                else if (dbupdate_debit.Count == 0 && provider.Object.Amount != 0)
                {
                    List<DbParameter> dbpars = [];
                    dbpars.Add(db.DbParameter("@" + debitamount, provider.Object.Amount));
                    dbpars.Add(db.DbParameter("@invi_code", DBNull.Value));
                    dbpars.Add(db.DbParameter("@cust_code", code));
                    dbpars.Add(db.DbParameter("@tcud_date", DBNull.Value));
                    dbpars.Add(db.DbParameter("@tcud_visible", 1));
                    conn.InsertLocalRecord("T_CustomersDebit", dbpars.ToArray());
                }

                // ********** OTHER CUSTOM FIELDS *********** -------->

                res_editmain.Merge(provider.Object.SaveChanges(true, false, false, null));

                // op_ok is set only after a successful commit, so a thrown exception never marks
                // the result as OK.
                ctx.Commit();
                op_ok = true;
            }

            // With ReturnUpdated, the saved customer is reloaded after commit, and the result
            // object is replaced only if the reload also finished.
            if (res_editmain.Finished && options == EditOptions.ReturnUpdated)
            {
                Result<T> res_load = Load(provider, true);
                res_editmain.Merge(res_load);
                if (res_editmain.Finished)
                    res_editmain.Object = res_load.Object;
            }
        }
        catch (Exception ex)
        {
            // Resets the static connection context and turns the exception into result items
            // through HandleDBExceptions.
            ConnContext.ResetStatic();
            res_editmain.MergeItems(HandleDBExceptions(ex));
        }

        if (op_ok)
        {
            res_editmain.Success = "OK";
        }

        return res_editmain;
    }

    #endregion

    /// <summary>
    /// Builds an empty Individual, fills it from the string arguments, and runs Edit with the given
    /// check flag and version. If setting the properties fails, it returns before any validation or
    /// save.
    /// </summary>
    public static ResultFileImport EditMap(ArgumentsAsString args, bool checkonly, long checkversion)
    {
        ResultFileImport res = new();

        Individual customer = new();

        Result res_cust_set = Invoker.SetProperties(customer, args);
        if (!res_cust_set.Finished)
        {
            res.MergeItems(res_cust_set);
            return res;
        }

        Provider<Individual> provider = new(customer, checkversion);

        DataChanges<Individual> result_finalize = Edit(provider, checkonly);

        res.Merge(result_finalize);
        if (!result_finalize.Finished)
        {
            res.MergeItems(result_finalize);
            return res;
        }

        return res;
    }

    [Capability("CAP_CUSTOMER_E")]
    public static Result ValidateEdit<T>(Provider<T> provider) where T : Customer, new()
    {
        Result res = provider.Result;

        if (!res.Check(CommonAPI_core.CheckForReadonlyMode(provider.Object)))
            return res;

        if (!res.Check(ProductCheck(provider)))
            return res;

        if (!res.Check(UserPermissions.CheckMethodUserRole<Customers>(nameof(ValidateEdit))))
            return res;

        // A private individual with a blank AFM gets the placeholder value that UniqueAFM later
        // skips.
        if (provider.Object.CustomerType == CustomerTypeEnum.Individual_Private && string.IsNullOrWhiteSpace(provider.Object.AFM))
            provider.Object.AFM = "000000000";

        if (provider.Object.TaxAuthCode == null && !string.IsNullOrWhiteSpace(provider.Object.TaxAuthorityCode))
        {
            // Resolves the TaxAuthCode by matching TaxAuthorityCode against each authority's
            // IntCode. An unknown code is reported on the TaxAuthorityCode tag.
            var taxAuthority = Data.TaxAuthorities.FirstOrDefault(p => p.IntCode == provider.Object.TaxAuthorityCode);
            if (taxAuthority != null)
            {
                provider.Object.TaxAuthCode = taxAuthority.Code;
            }
            else
            {
                res.Items.Add(new ResultItem() { Tag = "TaxAuthorityCode", Message = Resource1.Customer_AuthorityCodeDoesntExist });
            }
            return res;
        }

        if (provider.Object.CustomerType == CustomerTypeEnum.Individual_Corporate || provider.Object.CustomerType == CustomerTypeEnum.Corporate)
        {
            if (provider.Object.CountryCode != 1 && !provider.Object.CountryFK.InEuropeanUnion || provider.Object.CountryFK.InEuropeanUnion)
                res.Check(CommonAPI.CheckStringNonEmpty<T>(provider, "AFM"));

            // When CountryCode is 1, corporate-type customers must also give an Occupation.
            if (provider.Object.CountryCode == 1)
            {
                res.Check(CommonAPI.CheckStringNonEmpty<T>(provider, "Occupation"));
            }

            // Both corporate types must have Address, PostalCode and Area.
            res.Check(CommonAPI.CheckStringNonEmpty<T>(provider, "Address"));
            res.Check(CommonAPI.CheckStringNonEmpty<T>(provider, "PostalCode"));
            res.Check(CommonAPI.CheckStringNonEmpty<T>(provider, "Area"));
        }

        // Both individual types need first and last names, while Corporate needs Name.
        if (provider.Object.CustomerType == CustomerTypeEnum.Individual_Private || provider.Object.CustomerType == CustomerTypeEnum.Individual_Corporate)
        {
            res.Check(CommonAPI.CheckStringNonEmpty<T>(provider, "FirstName"));
            res.Check(CommonAPI.CheckStringNonEmpty<T>(provider, "LastName"));
        }

        if (provider.Object.CustomerType == CustomerTypeEnum.Corporate)
        {
            res.Check(CommonAPI.CheckStringNonEmpty<T>(provider, "Name"));
        }

        // The email is validated only when one is given.
        if (!string.IsNullOrWhiteSpace(provider.Object.Email) && !res.Check(EmailClient.ValidateEmailAddresses(provider, "Email")))
            return res;

        // When CountryCode is 1, the AFM is checked with the tax authority check enabled.
        if (provider.Object.CountryCode == 1 && !res.Check(CustomersCore.ValidateGreekAFM(provider, "AFM", checkTaxAuthority: true)))
            return res;


        if (!res.Check(CustomerAlreadyUsedInFinalInvoice(provider, "AFM", "CustomerType")))
            return res;


        if (!res.Check(UniqueAFM(provider, "AFM")))
            return res;

        // A sales customer whose send method is a NotifySendMethod that requires email must have
        // an Email.
        if (provider.Object.IsSales == true && ORM.Model.MyDataUtils.GetSendMethod(provider.Object.SendMethod) is NotifySendMethod sendmethod &&
            ORM.Model.MyDataUtils.RequiresEmail(sendmethod))

            if (!res.Check(CommonAPI.CheckStringNonEmpty<T>(provider, "Email")))
                return res;

        return res;
    }

    static ResultItem ProductCheck<T>(Provider<T> provider) where T : Customer, new()
    {
        // Applies only to new records under the Free product. It counts every customer record ever
        // created, excluding owner and internal ones. With a maximum of 50, a count of 50 gives 50
        // > 49 and the save is refused. A null return means the check passed.
        if (provider.Object.Code <= 0 && ModulesAccess.Product == ProductsEnum.Free && alneria.Connectivity.ConnSql.CountRecordsCreated("Customers", false, null, $"cust_isowner = 0 and cust_internal = 0") > (ModulesAccess.FreeProduct_MaxNumberCustomers - 1))
        {
            return new ResultItem() { Message = Resource1.TotalNumberOfRecordsEverReached };
        }

        return null;
    }

    static ResultItem UniqueAFM<T>(Provider<T> provider, string propertyname) where T : ORMObject, new()
    {
        // Returns null for a blank or placeholder AFM. Uniqueness is checked among non-owner
        // customers on the same side only. The same AFM can therefore exist once as a sales
        // customer and once as a purchase customer.
        ORMField field = provider.GetField(propertyname);
        Customer customer = provider.Object as Customer;

        if (string.IsNullOrWhiteSpace(customer.AFM) || customer.AFM == "000000000")
        {
            return null;
        }

        bool sales = customer.IsSales == true;

        if (!customer.IsUnique("AFM", "cust_isowner = 0 and cust_issales = " + (sales ? 1 : 0), null, true).Item1)
        {
            return new ResultItem()
            {
                Tag = "AFM",
                Message = Resource1.Common_Unique_Field + (sales ? Resource1.Customer_AFM_EXISTED : Resource1.Customer_AFM_EXISTED_Purchases),
                Field = field.FieldAttributes.Field
            };
        }

        return null;
    }

    public static ResultItem CustomerAlreadyUsedInFinalInvoice<T>(Provider<T> provider, string propname_afm, string propname_custtype) where T : ORMObject, new()
    {
        // Stops a saved customer's AFM or type from being changed once invoices disagree with it.
        // New customers (code <= 0) skip the check. The dictionary supplies the query parameters,
        // and flst_code is the key of the final invoices step.
        dynamic afm = provider.GetField(propname_afm).Value;
        dynamic custtype = provider.GetField(propname_custtype).Value;
        int custcode = provider.Object.Code;

        if (custcode <= 0)
        {
            return null;
        }

        Dict dict_dbfinalinvoice = new();
        dict_dbfinalinvoice.Add("cust_code", custcode);
        dict_dbfinalinvoice.Add("flst_code", Configuration2.data.FlowSteps.GetKeyFromValue("STEP_INVOICES_FINAL"));

        dict_dbfinalinvoice.Add("invi_cust_afm", afm);
        dict_dbfinalinvoice.Add("custtype", (int)custtype);

        // For non-private types, any visible final-step invoice of this customer that carries a
        // different non-empty AFM blocks the change.
        if (custtype != CustomerTypeEnum.Individual_Private)
        {
            Invoice finalinvoice = conn.ORMObject<Invoice>(@"
        invi_visible = 1
and     cust_code = @cust_code
and     flst_code = @flst_code
and     invi_cust_afm is not null
and     invi_cust_afm <> ''
and     invi_cust_afm <> @invi_cust_afm", dict_dbfinalinvoice);

            if (finalinvoice != null)
            {
                return new ResultItem()
                {
                    Message = (finalinvoice.IsSales == true ? Resource1.Customer_FINAL_INVOICE_WITH_DIFFERENT_AFM : Resource1.Customer_FINAL_INVOICE_WITH_DIFFERENT_AFM_Purchases) + Environment.NewLine + Environment.NewLine + Resource1.Customer_CREATE_NEW_CUSTOMER,
                    Tag = "AFM"
                };
            }
        }

        // For private individuals, any visible invoice of this customer whose individual flag
        // differs from the current type blocks the change. This query does not filter on flow
        // step.
        if (custtype == CustomerTypeEnum.Individual_Private)
        {
            Invoice finalinvoice = conn.ORMObject<Invoice>(@"
        invi_visible = 1
and     cust_code = @cust_code
and     invi_cust_isindividual <> @custtype", dict_dbfinalinvoice);

            if (finalinvoice != null)
            {
                // The message names both types through resource keys built as "Customer_is" plus
                // the lowercased type name.
                return new ResultItem()
                {
                    Message = string.Format(Resource1.Customer_FINAL_INVOICE_WITH_DIFFERENT_CUSTOMERTYPE, Resource1.ResourceManager.GetString("Customer_is" + custtype.ToString().ToLower()), Resource1.ResourceManager.GetString("Customer_is" + finalinvoice.CustomerIsIndividual.ToString().ToLower())),
                    Tag = "CustomerType"
                };
            }
        }

        return null;
    }

    public static Result<Tuple<string, Country>> ValidateVATIN(string number, int? specific_country_code, bool allowallzero)
    {
        // Returns the trimmed number and its country. A leading two-letter prefix is stripped only
        // when it matches some country's VatinPrefix; an unmatched prefix stays in the number. For
        // example, "ab 123" with a country whose prefix is "AB" gives "123".
        number = (number ?? "").Trim();
        Country specificcountry = null;
        Result<Tuple<string, Country>> res = new();

        if (specific_country_code.HasValue)
        {
            specificcountry = Data.Countries.FirstOrDefault(x => x.Code == specific_country_code.Value);
        }

        if (number.Length > 1 && number.Substring(0, 2).All(x => char.IsLetter(x)))
        {
            string prefix = number.Substring(0, 2).ToUpper();
            Country country = Data.Countries.FirstOrDefault(x => x.VatinPrefix == prefix);

            if (country != null)
            {
                // A prefix that belongs to a different country than the requested one is an error.
                if (specific_country_code.HasValue && specific_country_code != country.Code)
                {
                    res.AddError("Resource1.WrongCountryPrefix");
                    return res;
                }

                number = number.Substring(2).Trim();
            }
        }

        // The prefix country is used only for this consistency check. The returned country is the
        // requested one or, if none is requested or it is not found, Greece.
        if (specificcountry == null)
        {
            specificcountry = Data.Countries.FirstOrDefault(x => x.Code == CountryBase.Greece);
        }

        // Only Greek numbers get further validation, with allowallzero passed through.
        if (specificcountry.Code == CountryBase.Greece)
        {
            if (!res.Check(CustomersCore.ValidateGreekAFM(number, allowallzero)))
                return res;
        }

        res.Object = new(number, specificcountry);
        return res;
    }

    public static string GetNextInternalCode()
    {
        alneria.Connectivity.ConnBase connection = Configuration.conn;

        // Left-pads each visible code to 12 characters with "0" so that a text sort orders them
        // numerically. For example, "9" becomes "000000000009" and sorts below "000000000010". The
        // Format call keeps {0} as a placeholder for CalculateNextEntry to fill with the empty
        // prefix.
        string query = "\nSELECT      cust_intcode,\n            (" + connection.PadLeftText("0", 12, "cust_intcode") + ") as paddedcode \nFROM        [Customers] \nWHERE       cust_visible = 1 and \n            cust_intcode like '{0}%'\nORDER BY    paddedcode desc";

        return alneria.Connectivity.ConnSql.CalculateNextEntry("", string.Format(query, "{0}"), "cust_intcode");
    }

    static (string, string)? GetSplitNames(string name1, string name2)
    {
        // Returns a split only when name1 is blank and name2 contains a space. The first word is
        // returned alone and the remaining words are rejoined with spaces, so "A B C" gives ("A",
        // "B C"). In every other case it returns null.
        string fullname = null;

        if (string.IsNullOrWhiteSpace(name1) && !string.IsNullOrWhiteSpace(name2))
        {
            fullname = name2.ToString();
        }

        if (fullname != null && fullname.Contains(" "))
        {
            string[] parts = fullname.Split(' ');
            string first = parts.FirstOrDefault();
            string rest = Utils.TextUtils.ToText(parts.Skip(1), " ");
            return (first, rest);
        }

        return null;
    }

    [System.ComponentModel.Description("Split names for CustomerType = Individual (2)")]
    public static Result<ArgumentsAsString> Correction_SplitNames(ArgumentsAsString args_orig)
    {
        // Only applies when CustomerType is the string "2". If FirstName is blank and LastName
        // holds several words, the first word moves to FirstName. In the mirror case, the first
        // word of FirstName moves to LastName. The arguments are copied, so the originals stay
        // unchanged, and a warning records the change.
        if (args_orig["CustomerType"]?.ToString() == "2")
        {
            (string, string)? split_last = GetSplitNames(args_orig["FirstName"]?.ToString(), args_orig["LastName"]?.ToString());
            if (split_last.HasValue)
            {
                object lastname_orig = args_orig["LastName"];
                ArgumentsAsString args = ObjectExtensions.Copy(args_orig, true);
                args["FirstName"] = split_last.Value.Item1.Trim();
                args["LastName"] = split_last.Value.Item2.Trim();

                Result<ArgumentsAsString> res = new();
                res.AddWarning($"LastName: `{lastname_orig}` => " + $"FirstName: `{args["FirstName"]}`, " + $"LastName: `{args["LastName"]}`");
                res.Object = args;
                return res;
            }

            (string, string)? split_first = GetSplitNames(args_orig["LastName"]?.ToString(), args_orig["FirstName"]?.ToString());
            if (split_first.HasValue)
            {
                object firstname_orig = args_orig["FirstName"];
                ArgumentsAsString args = ObjectExtensions.Copy(args_orig, true);
                args["LastName"] = split_first.Value.Item1.Trim();
                args["FirstName"] = split_first.Value.Item2.Trim();

                Result<ArgumentsAsString> res = new();
                res.AddWarning($"FirstName: `{firstname_orig}` => " + $"LastName: `{args["LastName"]}`, " + $"FirstName: `{args["FirstName"]}`");
                res.Object = args;
                return res;
            }
        }

        // Returns null when nothing needed correcting.
        return null;
    }

    public static Result<Dictionary<int, (bool?, decimal)>> GetCustomersBalances()
    {
        Result<Dictionary<int, (bool? iscustomeroptionforsales, decimal amount)>> res = new();
        try
        {
            // Loads every visible non-owner, non-internal Individual and computes its debit. Zero
            // balances are dropped, and the rest are keyed by customer code together with the
            // IsSales flag.
            res.Object = Configuration.conn.ORMListObject<Individual>("cust_isowner = 0 and cust_internal = 0 and cust_visible = 1").Select(x => (x.Code, x.IsSales, x.GetCustomerDebit())).Where(p => p.Item3 != decimal.Zero).ToDictionary(p => p.Code, p => (p.IsSales, p.Item3));
        }
        catch (Exception ex)
        {
            // Any failure is recorded on the result instead of being thrown.
            res.AddException(ex, "GetCustomersBalance");
        }
        return res;
    }
}
