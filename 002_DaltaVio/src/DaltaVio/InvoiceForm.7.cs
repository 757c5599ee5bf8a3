/*
 * Sends the invoice shown in the form to myDATA through the provider chosen for its voucher type.
 * Pending edits are saved first, and credentials are checked. If an earlier transmission was
 * denied, the invoice is searched for rather than sent again. For the Parochos provider, existing
 * data is validated and the user is asked whether to continue. Optional B2G details may then be
 * edited before the send, and the outcome goes to HandleMyDataResult or to error dialogs. The
 * loading state is set with LoadingApp and lifted with RestoreApp around the remote calls.
 */
namespace DaltaVio;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.External.Parochos;
using tornevo.Core.ORM.Model;
using tornevo.Core.WebRequests.MyData;
using tornevo.Core.WebRequests.Parochos;
using tornevo.External.API.Parochos;
using DX.Modules.Reports;
using CoreAPI = tornevo.Core.API;

public partial class InvoiceForm : MyUserControlInvoice, IUCExtension, System.ComponentModel.ISupportInitializeNotification, System.ComponentModel.ISupportInitialize {
    /// <summary>
    /// Does nothing when ChooseMyDATAProvider returns no provider; every later step uses the
    /// provider value it returns.
    /// </summary>
    public async Task SendInvoiceMydata() {
        MyDATAProviders? myDataProvider = CoreAPI.Invoices.ChooseMyDATAProvider(this.VoucherType, this.actualMydataProvider, true);
        if (myDataProvider.HasValue) {
            // A negative SelectedCode or a modified form forces a save first, so the invoice sent
            // matches the stored record.
            if (this.SelectedCode < 0 || this.Metadata.IsModified == ModifiedEnum.MODIFIED_YES) {
                bool saved = this.SaveAll();
                if (!this.ErrorDialogOpened)
                    this.Metadata.toolsave_Click((object)null, (EventArgs)null);
                // Stops when the record still has no code, the metadata is not ready to save, or
                // SaveAll returned false.
                if (this.SelectedCode < 0 || !this.Metadata.IsReadyToSave || !saved)
                    return;
            }
            // When IsOtherMyDATAProvider returns null, the provider credentials for
            // _UseMyDATAProvider are checked; otherwise the myDATA credentials are checked.
            Result result = CoreAPI.Invoices.IsOtherMyDATAProvider(this.VoucherType) == null ? InvoiceDocReport.CheckProviderCredentials(false, CoreAPI.Invoices._UseMyDATAProvider) : InvoiceDocReport.CheckMyDataCredentials(false);
            if (!((Result)result).Finished) {
                Configuration.Out.ShowError(Resource1.MyData_CredentialsNotAvailable, (OutChoices)0, (string)null, true, false, false, (Exception)null, (string[])null);
                ((OutBase)Configuration.LogfileOut)?.ShowDialog(((Result)result).GetFirstError, "", (OutChoices)0, true, new TimeSpan(), Array.Empty<string>());
            } else {
                // The loading state set here is lifted by RestoreApp on the paths that return
                // below or fall through to the end.
                Configuration.Out.LoadingApp((string)null);
                Provider<Invoice> invoiceProvider = new Provider<Invoice>(this.Current_ORMObject, new long?(this.CurrentVersion));
                Invoice currentInvoice = this.Current_ORMObject;
                // Only a null-safe DidntExistInMyDataAndDenied result leads to a search instead of
                // a send; a null invoice takes the send branch.
                if ((currentInvoice != null ? (currentInvoice.IsTransmissionFailed() == ObstructionCauseEnum.DidntExistInMyDataAndDenied ? 1 : 0) : 0) != 0) {
                    MyDataResult<InvoiceSigning[]> myDataResult = await CoreAPI.Invoices.SearchInvoices(new List<Invoice>() {
            this.Current_ORMObject
          }, InvRequestStatus.ExistedInMyDataSearchRqtInvalid, this.Current_ORMObject.IsTransmissionFailed(), myDataProvider.Value);
                    if (!((Result)myDataResult).Finished)
                        Configuration.Out.ShowDialog(((Result)myDataResult).GetFirstError, "", (OutChoices)0, true, new TimeSpan(), Array.Empty<string>());
                    else if ((((Result<InvoiceSigning[]>)myDataResult).Content == null ? 0 : (((Result<InvoiceSigning[]>)myDataResult).Content.Length != 0 ? 1 : 0)) != 0 && ((Result<InvoiceSigning[]>)myDataResult).Content[0] != null) {
                        // Sorting on the bool descending puts signings that have an InvoiceMark
                        // first, and keeps the input order among ties; for signings [A without
                        // mark, B with mark], FirstOrDefault returns B.
                        IOrderedEnumerable<InvoiceSigning> orderedSignings = ((IEnumerable<InvoiceSigning>)((Result<InvoiceSigning[]>)myDataResult).Content).OrderByDescending<InvoiceSigning, bool>((Func<InvoiceSigning, bool>)(x => !string.IsNullOrEmpty(x.InvoiceMark)));
                        InvoiceSigning firstSigning = orderedSignings.FirstOrDefault<InvoiceSigning>();
                        if (string.IsNullOrEmpty(firstSigning.InvoiceMark))
                            Configuration.Out.ShowWarning("Το παραστατικό δεν έχει ακόμα εκδοθεί από τον πάροχο.", (OutChoices)0, (string)null, true);
                        else
                        {
                            // A marked signing means the invoice already exists, so the whole
                            // search result goes to HandleMyDataResult and the reload below is
                            // skipped.
                            this.HandleMyDataResult(myDataResult);
                            return;
                        }
                    }
                    else
                        Configuration.Out.ShowError("Invoice record cannot be found.", (OutChoices)0, (string)null, true, false, false, (Exception)null, (string[])null);
                    // Reached after a failed search, a signing without a mark, or an empty result;
                    // the form is reloaded so it shows the stored state.
                    this.ReloadData();
                    Configuration.Out.RestoreApp();
                } else {
                    if (myDataProvider.GetValueOrDefault() == MyDATAProviders.Provider_ParochosGR) {
                        // Validation runs only when the configured client is a
                        // ParochosInvoicingClient; otherwise the flow goes straight to the B2G and
                        // send steps.
                        if (Configuration.APIClient is ParochosInvoicingClient apiClient) {
                            string externalSystemId = invoiceProvider.Object.GetExternalSystemId();
                            Result<int> validationResult = await apiClient.ValidateExistingData(this.Current_ORMObject, externalSystemId, (AllowedChanges)10);
                            // checkResult gathers the messages for the question below; its Object
                            // is set to true only when validation reported no errors.
                            Result<bool> checkResult = new Result<bool>();
                            if (((Result)validationResult).HasErrors && ((Result)validationResult).Errors is IEnumerable<ResultItem> errors) {
                                List<ParochosResultItem> list = errors.OfType<ParochosResultItem>().ToList<ParochosResultItem>();
                                if (list.Any<ParochosResultItem>((Func<ParochosResultItem, bool>)(x => (int)x.GetError().GetValueOrDefault() == 80003)))
                                {
                                }
                                else if (list != null && list.Any<ParochosResultItem>())
                                {
                                    // The loop stops at the first item whose error category is
                                    // between 0 and 3. That item's description is added as an
                                    // error, or the item itself is added if the description is
                                    // empty. Items outside that range add nothing.
                                    foreach (var parochosResultItem in list)
                                    {
                                        var description = "";

                                        ErrorCategory? errorCategory = parochosResultItem.GetErrorCategory();
                                        if (errorCategory.HasValue && (int)errorCategory.Value >= 0 && (int)errorCategory.Value <= 3)
                                        {
                                            description = parochosResultItem.Describe() ?? "";
                                            if (!string.IsNullOrEmpty(description))
                                            {
                                                ((Result)checkResult).AddError(description, (string)null, (string)null, (string)null, 0, (string)null, (string)null, (MessageVisibility)1, (object)null, (Type)null);
                                                break;
                                            }
                                            if (description == "")
                                            {
                                                ((Result)checkResult).AddItem((ResultItem)parochosResultItem);
                                                break;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Used when validation failed without Parochos-typed items: a
                                    // "401" code shows the unauthorized-access message, and any
                                    // other failure becomes one error naming the external system
                                    // id, followed by two newlines and the size-adjusted cause
                                    // text.
                                    ResultItem firstError = ((Result)validationResult).GetFirstError;
                                    if (firstError != null && firstError.Code == "401")
                                    {
                                        ((Result)checkResult).Check<int>(validationResult, (Type)null);
                                        this.Out.ShowError(CommonAPI.UnauthorizedAccess((ProviderAPIClientBase)apiClient), (OutChoices)0, (string)null, true, false, false, (Exception)null, (string[])null);
                                    }
                                    else
                                    {
                                        ResultItem cause = ((Result)validationResult)?.GetFirstError;
                                        ((Result)checkResult).AddError(CoreAPI.Utils.TextUtils.ToText<string>(new string[] {
                                            $"Η προσπάθεια λήψης της κατάστασης του παραστατικού " + $"`{externalSystemId}` στο σύστημα του Παρόχου, " + $"απέτυχε. ",
                                            CoreAPI.Utils.TextUtils.RepeatString(CommonAPI.NEWLINE, 2),
                                            cause == null ? "" : "Αιτία: " + (cause.ToString(Array.Empty<string>()) is string causeText ? CoreAPI.Utils.SimplifiedHTML.SimplifiedHTML.Size(causeText, -1, true) : (string)null)
                                        }, "", false, false, (int?)null, false, (string)null, false, false), (string)null, (string)null, (string)null, 0, (string)null, (string)null, (MessageVisibility)1, (object)null, (Type)null);
                                    }
                                }
                            }
                            else
                                checkResult.Object = true;
                            (bool Proceed, OutResult? OutResult) answer = ((Result)checkResult).CheckAndShowWithQuestion("Θέλετε να συνεχίσετε με την αποστολή;", (OutChoices)4, false, false);
                            // proceed is 1 when the user accepted the question, or when the
                            // returned OutResult has a value equal to 6; otherwise it is 0.
                            int proceed;
                            if (!answer.Proceed)
                            {
                                OutResult? chosenResult = answer.OutResult;
                                OutResult outResult = (OutResult)6;
                                proceed = chosenResult.GetValueOrDefault() == outResult && chosenResult.HasValue ? 1 : 0;
                            }
                            else
                                proceed = 1;
                            // Sending is abandoned only when proceed is 0 and the check either
                            // succeeded or holds errors; for example, clean validation (Object
                            // true) followed by a declined question reloads the form and stops.
                            if (proceed == 0 && (checkResult.Object || ((Result)checkResult).HasErrors))
                            {
                                this.ReloadData();
                                Configuration.Out.RestoreApp();
                                return;
                            }
                        }
                    }
                    // For B2G-eligible invoices the loading state is lifted while EditB2GDetails
                    // runs, then set again before the send.
                    if (this.IsValidForB2G(myDataProvider))
                    {
                        Configuration.Out.RestoreApp();
                        Result<bool> b2gResult = await this.EditB2GDetails(false);
                        // An unfinished B2G edit shows its errors and stops without sending.
                        if (!((Result)b2gResult).Finished)
                        {
                            Configuration.Out.ShowError(((Result)b2gResult).ErrorsToString, (OutChoices)0, (string)null, true, false, false, (Exception)null, (string[])null);
                            return;
                        }
                        // A false result from the B2G edit also stops the send.
                        if (!b2gResult.Object)
                            return;
                        Configuration.Out.LoadingApp((string)null);
                    }
                    // SendInvoice receives the provider built from the current object and version,
                    // not the live form object.
                    Result sendResult = await CoreAPI.Invoices.SendInvoice<Invoice>(invoiceProvider, myDataProvider.Value);
                    // A myDATA result that the user did not cancel goes to HandleMyDataResult,
                    // which takes over from here.
                    if (sendResult is MyDataResult<InvoiceSigning[]> sentResult && !sentResult.UserCancelled)
                    {
                        this.HandleMyDataResult(sentResult);
                        return;
                    }
                    // If HandleParochosResult reports the result as handled, the form is reloaded
                    // and the flow ends.
                    if (InvoiceDocReport.HandleParochosResult(sendResult))
                    {
                        this.ReloadData();
                        Configuration.Out.RestoreApp();
                        return;
                    }
                    // Any other unfinished, uncancelled result shows its first error and reloads
                    // the form; cancelled or finished results fall through to RestoreApp.
                    if (sendResult != null && !sendResult.Finished && !sendResult.UserCancelled)
                    {
                        Configuration.Out.ShowDialog(sendResult.GetFirstError, "", (OutChoices)0, true, new TimeSpan(), Array.Empty<string>());
                        this.ReloadData();
                        Configuration.Out.RestoreApp();
                        return;
                    }
                }
                // Lifts the loading state for the paths that reach the end of this branch.
                Configuration.Out.RestoreApp();
            }
        }
    }
}

/// <summary>
/// Binds MyUserControl to Invoice as the base type of InvoiceForm; it adds no members of its own.
/// </summary>
public class MyUserControlInvoice : MyUserControl<Invoice> {
  }
