/*
 * Validates invoices and saves them, together with their items, payments, attachments and relation
 * rows, inside one database transaction. Edit sets defaults, loads related objects and
 * recalculates totals. It then runs ValidateEdit, which returns at the first failed check, and
 * uploads new local attachments before any database write. It saves the invoice first, because the
 * code returned by that save is needed as the foreign key of every child row. Then it saves the
 * children, the relation rows, the custom fields and the accounting transactions, and commits.
 * Messages gather in provider.Result, and the last DataChange is kept so that an exception can
 * name the entity being written.
 */
using tornevo.Core.API.Admin;
using tornevo.Core.ORM.Model;
using tornevo.Core;
using tornevo.Core.API.Authentication;
using System.Net.Http.Headers;
using System.Runtime.InteropServices.ComTypes;
using System.Xml.Serialization;
using tornevo.Core.ORM;
using alneria.Connectivity;
using tornevo.Core.Sql;
using System.Data;
using System.Data.Common;
using tornevo.Core.API.InvoiceCalculations;
using TimeZoneConverter;

namespace tornevo.Core.API
{
    //Στιγμιότυπο παραστατικού
    public partial class Invoices : APIClass
    {
        private const bool FLAG_CounterPart_CustomerValuesFromInvoice = true;

        /// <summary>
        /// Get an invoice by code
        /// </summary>
        /// <param name="code">The code of the invoice to get</param>
        /// <returns>The (serialized) object</returns>
        [tornevo.Core.ORM.Model.MethodAttributes()]
        public static Result<object> Get(int code) => APIClass.Get<Invoice>(new Provider<Invoice>(code));


        /// <summary>
        /// Runs the edit checks in a fixed order and returns provider.Result as soon as one check
        /// fails. Some checks run only for manual, retail-customer or sales invoices. The required
        /// custom fields check is the exception: when it fails, the result's items are cleared
        /// instead of returning, so it does not stop the edit.
        /// </summary>
        [Capability("CAP_INVOICE_E")]
        internal static Result ValidateEdit<T>(Provider<T> provider) where T : Invoice, new()
        {
            var res = provider.Result;
            if (!res.Check(CommonAPI_core.CheckForReadonlyMode<Invoice>(provider.Object))) return res;
            if (!res.Check(CheckMethodUserRole<Invoices>("ValidateEdit"))) return res;
            if (!res.Check(CheckVoucherType(provider))) return res;
            if (!res.Check(CheckIndividualPrivate(provider))) return res;
            if (!res.Check(CheckIndividualRequiredAddress(provider))) return res;
            if (!res.Check(CheckEmptyRecords(provider))) return res;
            if (!res.Check(CheckInvoiceDate(provider))) return res;
            if (!res.Check(CheckInvoiceDispatchDate(provider))) return res;
            if (provider.Object.Manual && !res.Check(CheckInternalCode(provider))) return res;
            if (provider.Object.IsRetailCustomer && !res.Check(CheckRetailCustomer(provider))) return res;
            if (!res.Check(CheckAFMStatus(provider))) return res;
            if (!res.Check(CheckBillingAddress(provider))) return res;
            if (!res.Check(CheckShippingPurpose(provider))) return res;
            if (!res.Check(CheckDispatchCountry(provider))) return res;
            if (!res.Check(CheckCounterPartCountryExtra(provider))) return res;
            if (!res.Check(CheckCounterPartCountry(provider))) return res;
            if (provider.Object.IsSales && !res.Check(CheckShipTo(provider))) return res;
            if (provider.Object.IsSales && !res.Check(AllowExtraAmounts(provider))) return res;
            if (provider.Object.IsSales && !res.Check(CheckTaxTypeCountry(provider))) return res;
            if (provider.Object.IsSales && !res.Check(CheckTaxTypeRule(provider))) return res;
            if (provider.Object.IsSales && !res.Check(CheckEmptyAFMCustomer(provider))) return res;
            if (!res.Check(CheckTimes(provider))) return res;
            if (!res.Check(CheckDeviationType(provider))) return res;
            if (!res.Check(CommonAPI.CheckRequiredCustomFields("invoices", provider))) { res.Items.Clear(); }
            return res;
        }

        /// <summary>
        /// Checks whether an invoice can be recorded as final. Outside Provider_Service, a manual
        /// invoice, or one whose voucher detail has no machine, is rejected, and so is one already
        /// final. These rejections return a new Result, not provider.Result. Cancel invoices also
        /// get the cancel-date check but skip the required custom fields check.
        /// </summary>
        private static Result ValidateRecordFinal<T>(Provider<T> provider, MyDATAProviders useMydataProvider) where T : Invoice, new()
        {
            var res = provider.Result;

            if (useMydataProvider != MyDATAProviders.Provider_Service)
            {
                if (provider.Object.Manual || !provider.Object.VDetail.HasMachine)
                    return new Result(new ResultItem { Message = Resource1.InvoiceEdit_VoucherDoesNotSupportRecording });

                if (provider.Object.Manual || provider.Object.IsFinal)
                    return new Result(new ResultItem { Message = Resource1.InvoiceEdit_InvoiceIsAlreadyFinal });
            }

            if (provider.Object.IsCancel && !res.Check(CheckCancelBeforeInitialDate(provider))) return res;

            if (!res.Check(CheckTimes(provider))) return res;

            if (!res.Check(CheckAllowedEmptyValues(provider))) return res;

            if (!provider.Object.IsCancel && !res.Check(CommonAPI.CheckRequiredCustomFields("invoices", provider))) // If it is to cancel, we don't check on required custom fields
                return res;


            return res;
        }


        /// <summary>
        /// Create or change an invoice
        /// </summary>
        /// <param name="provider">An object provider for the invoice Invoice Object to create or change.
        /// If the invoice Code specified in the object is 0, the object will be saved as new entry in the database.
        /// Otherwise the invoice record with the specified Code will be changed.</param>
        /// <param name="checkonly">Use this flag to check only the object before saving and resolve any possible problems
        /// in the object fields before creating or changing the invoice record in the database.
        /// If this flag is specified then no actual save in the database will occur.</param>
        /// <returns>A result object of the operation and possible error or warning messages</returns>
        public static Result Edit<T>(Provider<T> provider, bool checkonly = false) where T : Invoice, new()
        {
            // Starts from an empty result so messages from an earlier call on the same provider do
            // not carry into this one.
            provider.Result = new Result();
            provider.Object.AppVersion = Configuration.PublishVersion;
            // SignDate keeps its own time of day but takes the calendar day of Date; a sign time
            // of 14:30 is moved onto the invoice's day at 14:30.
            provider.Object.SignDate = provider.Object.Date.Date.Add(provider.Object.SignDate.TimeOfDay);

            // A tax type of 0 (or none) is treated as not set and replaced by the default 10 before loading
            // and validating.
            if ((provider.Object.TaxType ?? 0) == 0)
                provider.Object.TaxType = 10;

            // Related objects such as the voucher detail must be loaded before totals are computed
            // and before the checks that read them.
            provider.Object.LoadForeignKeyObjects(true);       // ensure loaded objects
            UpdateTotalAmount(provider.Object);
            var res = ValidateEdit(provider);
            // With checkonly, nothing is uploaded or written even when validation passes.
            if (!res.Finished || checkonly)
                return res;

            // Save attachments, if they exist
            if (provider.Object.Attachments != null && provider.Object.Attachments.Where(a => a.Visible && !a.IsRemoteFile).Count() > 0)
            {
                // Uploading happens before the transaction starts; if it fails, the messages are
                // merged and the method returns without touching the database.
                Result<FilesInfo[]> result_upload = UploadAttachments(provider);
                if (!result_upload.Finished)
                {
                    res.MergeItems(result_upload);
                    return res;
                }
            }


            // Holds the last change attempted, so the catch block can report which entity, change
            // type and code was being written when the exception occurred.
            DataChange datachange = null;
            bool saveResult = false;
            try
            {

                // Uses the already known connection version when it is positive, otherwise asks
                // the connection for it.
                long cv = ConnBase.CurrentVersion > 0 ? ConnBase.CurrentVersion : Configuration.conn.AskForCurrentVersion();
                using (ConnContext ctx = new ConnContext(cv))
                {

                    // Commit is reached only after every save below; the early returns for item
                    // validation and transaction errors leave the using block without committing.
                    ctx.BeginTransaction();
                    // A code of 0 or less marks a new invoice; it is replaced by the code produced
                    // by the insert so child rows can point to it.
                    int invoicecode = provider.Object.Code;

                    // Recalculate the invoice, needed for saving
                    UpdateTotalAmount(provider.Object);
                    // Notes and the customer and salesperson details are filled in just before the
                    // save so the stored row reflects the current values.
                    UpdateInvoiceNotes(provider.Object);

                    FillCustomerDetails(provider.Object);
                    FillSalesPersonsDetails(provider.Object);

                    // save invoice itself
                    datachange = new DataChange("Invoices", invoicecode > 0 ? TypeOfChange.Update : TypeOfChange.Insert, invoicecode);
                    // The DataChange built on the previous line is overwritten by the save's own
                    // result. If SaveChanges throws, the catch block still reports the intended
                    // table, change type and code.
                    datachange = provider.Object.SaveChanges();
                    if (invoicecode <= 0)
                    {
                        invoicecode = datachange.AffectedCode;
                    }

                    // Save invoice items
                    if (provider.Object.Items != null)
                    {
                        // Save the rest record
                        int sn = 0;
                        // sn counts only the visible items that were validated and saved, so it
                        // gives the position of a failing item among the visible ones for
                        // UpdateResult.
                        foreach (InvoiceItem o in provider.Object.Items)
                        {
                            o.InvoiceCode = invoicecode;
                            // A hidden item with a positive code exists in the database and is
                            // deleted; a hidden item with no code was never stored and is skipped.
                            if (!o.Visible && o.Code > 0)       // if one old item is not visible, then it was deleted: remove it from the database
                            {
                                datachange = new DataChange("InvoiceItem", TypeOfChange.Delete, o.Code);
                                datachange = o.Delete();
                            }
                            else if (o.Visible)       // visible items to save
                            {
                                var prov = provider.CreateSame(o);
                                // Each item is validated against its parent invoice; on failure
                                // res2 itself is returned, so the caller gets the item's messages
                                // rather than res.
                                var res2 = InvoiceItems.ValidateEdit(prov, provider.Object);
                                if (!res2.Finished)
                                {
                                    prov.UpdateResult(res2, sn);
                                    return res2;
                                }
                                datachange = new DataChange("InvoiceItem", o.Code <= 0 ? TypeOfChange.Insert : TypeOfChange.Update, o.Code);
                                datachange = o.Save();
                                sn++;
                            }
                        }
                    }

                    // Save invoice payments
                    if (provider.Object.Payments != null)
                    {
                        // Unlike items, every hidden payment is passed to Delete whatever its
                        // code, and every visible one is saved as an insert or update.
                        foreach (InvoicePayment o in provider.Object.Payments)
                        {
                            o.invi_code = invoicecode;
                            if (!o.Visible)
                            {
                                datachange = new DataChange("InvoicePayments", TypeOfChange.Delete, o.Code);
                                datachange = o.Delete();
                            }
                            else
                            {
                                datachange = new DataChange("InvoicePayments", o.Code <= 0 ? TypeOfChange.Insert : TypeOfChange.Update, o.Code);
                                datachange = o.Save();
                            }
                        }
                    }

                    // Save attachments
                    if (provider.Object.Attachments != null)
                    {
                        foreach (FilesInfo o in provider.Object.Attachments)
                        {
                            // Entity and EntityCode tie each file record to this invoice, using
                            // the code obtained after the invoice insert.
                            o.Entity = "invoices";
                            o.EntityCode = invoicecode;
                            if (!o.Visible)
                            {
                                datachange = new DataChange("FilesInfo", TypeOfChange.Delete, o.Code);
                                datachange = o.Delete();
                            }
                            else
                            {
                                datachange = new DataChange("FilesInfo", o.Code <= 0 ? TypeOfChange.Insert : TypeOfChange.Update, o.Code);
                                datachange = o.Save();
                            }
                        }
                    }

                    //relative invoices update
                    UpdateRelativeInvoices(provider, provider.Object.IsFinal);
                    // The customer amount custom field is set after the children are saved, and
                    // the invoice is saved a second time so this value is stored.
                    CalculateDefaultCustomFields(provider.Object);
                    provider.Object.SaveChanges();

                    // Update the internal accounting transactions
                    if (provider.Object.Manual && !provider.Object.IsFinalManual)
                    {
                        // manual invoice without import record is always ready for registering invoice
                        DataChanges dc = UpdateTransactions(provider.Object);
                        // A failure while updating transactions merges its messages into res and
                        // returns without committing.
                        if (!dc.Finished)
                        {
                            res.MergeItems(dc);
                            return res;
                        }

                    }
                    else if (!provider.Object.Manual && provider.Object.IsDraft) // may have transactions if was e-invoice issued before
                        ResetTransactions(provider.Object);

                    // saveResult is set only after a successful commit, so Success is reported
                    // only then.
                    ctx.Commit();
                    saveResult = true;

                }


            }

            catch (Exception ex)
            {
                //reload data dictionary when exception
                ConnContext.ResetStatic();

                // result_ stays null when the exception came before the first DataChange was
                // assigned; otherwise it names the entity, change type and affected code for
                // HandleDBExceptions.
                Result result_ = datachange == null ? null : new Result(string.Concat("Error while saving the invoice: ",
                    $"Entity: {datachange.Tag}, Type of change: {datachange.ExecutionType}, ",
                    $"Affected code: {datachange.AffectedCode}"));
                res.MergeItems(HandleDBExceptions(ex, true, result_));
            }

            // On any failure Success is left unset and res carries only the merged error items.
            if (saveResult)
            {
                res.Success = "OK";
            }

            // Cached data for the referenced items is reset whether or not the save succeeded.
            if (provider.Object.Items != null)
            {
                // reset items so they get updated
                List<int?> itemcodes = provider.Object.Items?.Select(x => x.ItemCode).Distinct().Where(x => x.HasValue).ToList();
                // Only distinct non-null item codes are reset; for example, items with codes 5, 5,
                // null and 8 reset items 5 and 8.
                itemcodes.ForEach(x => PersistentData.ObjectLists.ResetItem(x.Value));
            }

            return res;
        }




        /// <summary>
        /// Stores the invoice's after-tax customer total in the custom field whose name comes from
        /// the resource string, so it is saved with the invoice's next SaveChanges.
        /// </summary>
        public static void CalculateDefaultCustomFields(Invoice inv)
        {
            string fieldName = Resource1.InvoiceEdit_CustomField_CustomerAmount;
            inv.SetCustomFieldValue(fieldName, inv.TotalAfterDTaxForCustomer);
        }





        /// <summary>
        /// Every relation row of these types to the initial, also the ones not (yet) the latest final
        /// (a draft's), so that a voucher's own row is replaced and the latest one found. Only rows
        /// whose invr_code is an int are kept, since those codes are joined into the SQL conditions below.
        /// </summary>
        private static Dict[] GetAllRelativesOfInit(int init_invoicecode, TransformInvoiceEnum[] reltypes)
        {
            return Configuration.conn.QueryScriptList(
                    Invoice.Queries.AllRelativesOfInit(init_invoicecode,
                        null,
                        false,
                        reltypes.SelectToArray(x => (int)x))
                    ).Where(x => x["invr_code"] is int).ToArray();
        }


        // Invoice Relatives Table
        private static void UpdateRelativeInvoices<T>(Provider<T> provider, bool setlatestfinal) where T : Invoice, new()
        {
            // Finds the initial invoice from rel_inv_init, or else from InitialOfThis. For a
            // cancel voucher it uses the Cancel and CancelOrCredit types, and for a credit voucher
            // Credit and CancelOrCredit. When neither applies it uses rel_inv_init_2 with
            // CopyChangeType. If an initial code exists but the voucher is neither cancel nor
            // credit, the list stays empty and nothing is written. The rel_inv_init_2 branch is
            // then not tried either.
            int inivcode = provider.Object.Code;
            int? init_code = 0;
            List<TransformInvoiceEnum> reltypes = new List<TransformInvoiceEnum>();

            var init_invcode = provider.Object.rel_inv_init;
            if (!init_invcode.HasValue && provider.Object.InitialOfThis != null)
                init_invcode = provider.Object.InitialOfThis.Code;

            if (init_invcode.HasValue && init_invcode.Value > 0)
            {
                init_code = init_invcode;
                // If invoice is canceling VisibleVDetails other invoice or VisibleVDetails other credit note respectively set types 
                if (provider.Object.VDetail.IsCancelVoucherOf != null)
                {
                    reltypes.Add(TransformInvoiceEnum.Cancel);
                    reltypes.Add(TransformInvoiceEnum.CancelOrCredit);
                }
                else if (provider.Object.VDetail.IsCreditVoucherOf != null)
                {
                    reltypes.Add(TransformInvoiceEnum.Credit);
                    reltypes.Add(TransformInvoiceEnum.CancelOrCredit);
                }

            }
            else if (provider.Object.rel_inv_init_2 != null && provider.Object.rel_inv_init_2 > 0)
            {
                init_code = provider.Object.rel_inv_init_2;
                reltypes.Add(TransformInvoiceEnum.CopyChangeType);
            }

            if (init_code > 0 && reltypes.Count() > 0)
            {
                var init_docs = GetAllRelativesOfInit(init_code.Value, reltypes.ToArray());
                var init_codes = init_docs.Select(x => x["invr_code"].ToString());
                // " 1 = 0 " matches no rows, so the condition stays valid SQL when the initial
                // invoice has no relation rows yet.
                string allinitcodes = " 1 = 0 ";
                if (init_docs.Length != 0) allinitcodes = "invr_code in (" + string.Join(", ", init_codes) + ")";
                // Writes this invoice's relation row, replacing a row for the same invoice among
                // the initial's relatives if there is one. The row is stored with the first
                // relation type, and with latest-final and has-more both false until they are
                // recomputed below.
                Configuration.conn.InsertOrReplaceExistedRecord("RelativeInvoices",
                new DbParameter[]  {
                    Configuration.conn.Db.DbParameter("@invi_code", inivcode),
                    Configuration.conn.Db.DbParameter("@invi_code2", init_code),
                    Configuration.conn.Db.DbParameter("@invr_date", Configuration.Now),
                    Configuration.conn.Db.DbParameter("@invr_type", (int)reltypes[0], System.Data.SqlDbType.Int),
                    Configuration.conn.Db.DbParameter("@invr_islatestfinal", false, System.Data.SqlDbType.Bit),
                    Configuration.conn.Db.DbParameter("@invr_hasmore", false, System.Data.SqlDbType.Bit),
                    Configuration.conn.Db.DbParameter("@invr_visible", true, System.Data.SqlDbType.Bit)
                }, "invi_code = " + inivcode + " and " + allinitcodes, "invr_code");

                // The flag passed in is the invoice's IsFinal, so latest-final markers are
                // recomputed only for final invoices.
                if (setlatestfinal)
                {
                    if (provider.Object.Manual) // refetch if relative invoices table changed with insertorreplace
                    {
                        // For manual invoices the relatives are read again so the row just
                        // inserted or replaced is included in the set marked below.
                        init_docs = GetAllRelativesOfInit(init_code.Value, reltypes.ToArray());
                        init_codes = init_docs.Select(x => x["invr_code"].ToString());
                        allinitcodes = " 1 = 0 ";
                        if (init_docs.Length != 0) allinitcodes = "invr_code in (" + string.Join(", ", init_codes) + ")";
                    }

                    // Set all records to latest false
                    Configuration.conn.UpdateLocalRecords("RelativeInvoices",
                            allinitcodes,
                            new DbParameter[]  {
                                        Configuration.conn.Db.DbParameter("@invr_islatestfinal", false, System.Data.SqlDbType.Bit),
                                        Configuration.conn.Db.DbParameter("@invr_hasmore", false, System.Data.SqlDbType.Bit)
                            }, true);

                    // Find the record with the latest date and mark it as latest and
                    // mark it also if there is another VisibleVDetail invoice for the same init code to get deleted locally
                    var result = init_docs.OrderByDescending(x => (DateTime)x["invr_date"]).FirstOrDefault();
                    // With three relation rows, all three are first cleared, then the row with the
                    // newest invr_date gets latest-final true and has-more true. With a single
                    // row, has-more is false.
                    bool hasmore = init_docs.Length > 1; // there is more than 1 record
                    Configuration.conn.UpdateLocalRecords("RelativeInvoices",
                            "invr_code = " + result["invr_code"]?.ToString(),
                            new DbParameter[] {
                                        Configuration.conn.Db.DbParameter("@invr_islatestfinal", true, System.Data.SqlDbType.Bit),
                                        Configuration.conn.Db.DbParameter("@invr_hasmore", hasmore, System.Data.SqlDbType.Bit)
                            }, true);

                }
            }






        }

        private static Result<FilesInfo[]> UploadAttachments<T>(Provider<T> provider) where T : Invoice, new()
        {


            // Only visible files that are not remote are uploaded; remote files are left as they
            // are.
            var files = provider.Object.Attachments.Where(a => a.Visible && !a.IsRemoteFile).ToArray();

            // Each file is zipped before upload and named with the "inv-" prefix plus the
            // invoice's short name. No user confirmation or owner restriction is applied.
            var upload = new FilesToUpload()
            {
                AllowUploadOnlyByOwner = false,
                NeedsUserConfirmToUpload = false,
                EntityNameAsPrefix = "inv-" + provider.Object.GetInvoiceShortName(),
                ZipEachFileBeforeUpload = true,
                Files = files
            };

            Result<FilesInfo[]> result_upload = new Result<FilesInfo[]>();
            // result_upload is filled only by the FlowFinish handler, with either the errors or
            // the uploaded file list. The value returned is whatever that handler has set when
            // Start returns.
            FlowProcess<IFilesToUpload> fp = new FlowProcess<IFilesToUpload>();
            fp.FlowSteps = UploadFiles.FlowSteps;
            fp.FlowBegin += (o, args) =>
            {
                // The app shows its loading state while the upload flow runs and is restored when
                // it finishes, whatever the outcome.
                Out.LoadingApp();
            };
            fp.FlowFinish += (o, args) =>
            {
                Out.RestoreApp();
                if (!args.Result.Finished)
                    result_upload.MergeItems(args.Result);
                else
                    result_upload.Object = args.Result.Object.Files;

            };

            foreach (var step in fp.FlowSteps)
            {
                // The same progress handler is attached to every step; it filters for the upload
                // step itself.
                step.StepProgress += upload_StepProgress;
            }

            FlowResult<IFilesToUpload> flow_result_upload = new FlowResult<IFilesToUpload>() { Object = upload };
            fp.Start(flow_result_upload);

            return result_upload;

        }

        private static void upload_StepProgress(StepProgressArgs<IFilesToUpload> args)
        {
            // Progress is shown only for the actual upload step. A zero percentage shows an empty
            // text instead of "0%".
            if (args.Step.FlowStepEnum == FlowStepsEnum.STEP_FLOWMICRO_UPLOADFILES_UPLOAD)
            {
                string percentDone = args.PercentDone > 0 ? args.PercentDone.ToString() + "%" : "";
                Out.LoadingApp(percentDone);
                Out.ShowDialog(percentDone, null, OutChoices.None);

            }


        }

    }



}
