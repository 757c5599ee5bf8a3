/*
 * Event handlers and helpers for the customer editing control. They react to edits of the send
 * method, customer type, tax number and email, build the printed report header, compute custom
 * grid totals and fill defaults for new sales person rows. They also run tax registry (GSIS) and
 * EU VAT (VIES) lookups. Shared fields link them: `isindividual` caches the last customer type
 * applied, `selectedcountry` drives country-specific rules, `GsisRequestInProgress` guards lookups
 * and `sum` carries the running balance between grid summary steps. A type change flows from the
 * radio group handler into `EnableCustomerType`, and an edited tax number flows from validation
 * into `ValidateAFMControl` and then into the background lookup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DaltaVio.DX.Controls;
using DaltaVio.DX.Forms;
using DaltaVio.WebRequests;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using HorzAlignment = DevExpress.Utils.HorzAlignment;
using VertAlignment = DevExpress.Utils.VertAlignment;


namespace DaltaVio
{
    public partial class CustomerForm : MyUserControlCustomer, IUCExtension, IAISupported
    {

        /// <summary>
        /// In Sales activity, email becomes mandatory exactly when the chosen send method reports
        /// that it requires email. An unknown method gives null and so false. A non-int edit value,
        /// or Purchases activity, leaves the mandatory state untouched.
        /// </summary>
        void lue_sendmethod_EditValueChanged(object sender, EventArgs e)
        {
            if (lue_sendmethod.EditValue is int selected)
            {
                if (Activity == ActivityEnum.Sales)
                {
                    var bRequiresEmail = MyDataUtils.GetSendMethod((NotifySendMethod)selected)?.RequiresEmail() ?? false;
                    Metadata.SetMandatory(cust_emailTextEdit,bRequiresEmail);
                }
            }
        }

        void ucDateRange1_DatesChanged(object sender, DaltaVio.DX.Controls.DatesRangeArgs arg)
        {
            // Transactions are rebound only while the control is visible and the date range
            // control already has a module, so date changes made during setup do not trigger a
            // reload.
            if (!Visible || ucDateRange1.Module == null) return;
            BindTransactions();
        }

        internal override bool UpdateTouchUIMode()
        {
            // Returns the base result unchanged and adds no touch-mode adjustments of its own.
            var res = base.UpdateTouchUIMode();
            return res;
        }

        void pictureEdit1_IsModifiedChanged(object sender, EventArgs e)
        {
            // A changed picture marks the record as modified unless the form is disabled.
            Metadata.SetModifiedIfNotDisabled();
        }
        void EditInvoice(object sender, EventArgs e)
        {
            // Takes `invi_code` from the focused transaction row and opens the invoice form in a
            // new tab, passing the current activity and that code.
            var code = MetaData.selectFocusedRow(gridView1, "invi_code");         
            MetaData.OpenUserControlInTab(typeof(InvoiceForm), null, new object[] { Activity, code });
        }
        void PrintableComponentLink_CreateReportHeaderArea(object sender, CreateAreaEventArgs e)
        {
            // Draws four header lines into 600-wide rectangles stacked at y = 1, 40, 80 and 100.
            // The title is bold and centred; address, area/zip/country and phone/fax use the
            // default font, aligned near.
            var headers = new List<Brick>();

            e.Graph.DefaultBrickStyle.SetAlignment(HorzAlignment.Center, VertAlignment.Center);
            e.Graph.DefaultBrickStyle.Padding = new PaddingInfo(5, 5, 0, 0);      

            e.Graph.Font = AppAppearanceCore.BoldFont;

            var drw = ((System.Data.DataRowView)customersBindingSource.Current);

            // The caption depends on the activity (sales or purchases card), followed by the
            // customer's internal code and a preview text built from the current row.
            var s = (Activity == ActivityEnum.Sales ? Resource1.CustomersCard : Resource1.CustomersCard_Purchases) + ": " + drw["cust_intcode"]?.ToString() + " " + tornevo.Core.Configuration2.data.GetCustomerPreviewFromCustomerRow((DataRowView)customersBindingSource.Current);
            headers.Add(e.Graph.DrawString(s, Color.Black, new RectangleF(1, 1, 600, 40), BorderSide.None));

            e.Graph.DefaultBrickStyle.SetAlignment(HorzAlignment.Near, VertAlignment.Center);
            e.Graph.Font = AppAppearanceCore.DefaultFont;
            headers.Add(e.Graph.DrawString(drw["cust_address"].ToString(), Color.Black, new RectangleF(1, 40, 600, 40), BorderSide.None));

            // The country name is read from the local Countries table only when `cntr_code` is an
            // int. For DBNull or any other value, an empty string is printed after area and zip.
            headers.Add(e.Graph.DrawString(
                drw["cust_area"].ToString() + " " + drw["cust_zip"].ToString() + " " +
                    ((drw["cntr_code"] is int) ? Configuration.conn.SelectLocalRecord("Countries", "cntr_code = @cntr_code", new[] { Configuration.conn.Db.DbParameter("@cntr_code", drw["cntr_code"]) })["cntr_name"] : "")?.ToString(),
                Color.Black, new RectangleF(1, 80, 600, 20), BorderSide.None));

            headers.Add(e.Graph.DrawString(
               drw["cust_phone1"].ToString() + " / " + drw["cust_fax"]?.ToString(), Color.Black, new RectangleF(1, 100, 600, 40), BorderSide.None));
        }
        void gridView1_CustomSummaryCalculate(object sender, DevExpress.Data.CustomSummaryEventArgs e)
        {
            GridView view = sender as GridView;
            // Two custom totals are handled here: `tcud_sum` gets a running balance, and
            // `tcud_date` only gets a label. The `sum` field carries the balance across the Start,
            // Calculate and Finalize calls for one summary pass.
            if ((e.IsTotalSummary&&(e.Item as GridSummaryItem).FieldName=="tcud_sum"))
            {
                var obj = e.Item as GridSummaryItem;
                if (obj.FieldName == "tcud_sum")
                {
                    switch (e.SummaryProcess)
                    {
                        case CustomSummaryProcess.Start:
                            // Initialization.                            

                            sum = 0;
                            break;
                        case CustomSummaryProcess.Calculate:
                            // Calculation.
                            decimal? debit = null, credit = null;
                            // Debit and credit are read only when they are not DBNull, which
                            // avoids casting DBNull to decimal.
                            if (view.GetRowCellValue(e.RowHandle, "tcud_debit") is not DBNull) debit = (decimal?)view.GetRowCellValue(e.RowHandle, "tcud_debit");
                            if (view.GetRowCellValue(e.RowHandle, "tcud_credit") is not DBNull) credit = (decimal?)view.GetRowCellValue(e.RowHandle, "tcud_credit");
                            // With both values present the row adds debit minus credit; for
                            // example, debit 100 and credit 30 add 70. If either is missing, the
                            // row's own `tcud_sum` value is added, but only when it is a decimal.
                            if (credit is not null && debit is not null) sum += (decimal)debit - (decimal)credit;
                            else if (e.FieldValue is decimal) sum += (decimal)e.FieldValue;
                            break;
                        case CustomSummaryProcess.Finalize:
                            // Finalization.
                            e.TotalValue = sum;
                            break;
                    }
                }
            }
            else if (e.IsTotalSummary && (e.Item as GridSummaryItem).FieldName == "tcud_date")
            {
                var obj = e.Item as GridSummaryItem;
                // The date column's total cell shows the localized "Totals:" text instead of a
                // computed value.
                if (obj.FieldName == "tcud_date" && e.SummaryProcess == CustomSummaryProcess.Finalize) e.TotalValue =  Resource1.Totals + ":";
            }
        }
        bool CheckCustomerInternalForDelete(object item)
        {
            // Decides whether the delete bar item is enabled and returns the same decision. With
            // no current row it is false. For a customer chosen from the list (`SelectedCode` > 0)
            // whose `cust_internal` is true it is false. In every other case it is true.
            bool res = false;

            if (customersBindingSource.Current == null) res = false;
            else
            {
                DataRow row = (customersBindingSource.Current as DataRowView).Row;
                // Επιλογή ID πελάτη από τη λίστα (δηλαδή όχι νέο ID)
                if (Metadata.SelectedCode > 0 && (bool)row["cust_internal"])
                {
                    res = false;
                }
                else
                {
                    res = true;
                }
            }

            // A disabled form always disables delete, whatever the row checks decided.
            res = res && !Metadata.IsDisabled;

            Metadata.EnableBarItem(item, res);

            return res;
        }
        void EnableCustomerType(CustomerTypeEnum? b, bool force = false)
        {
            // Without `force`, a null type or the type already applied (`isindividual`) returns at
            // once, so repeated events do not reset fields. Corporate shows company name and
            // commercial title and hides first name, last name, AT number and AMKA. Individual and
            // External do the reverse.
            if (!force && (b == null || isindividual == b)) return;
            // True when a country is selected (above 0) and it is not Greece. For a foreign
            // country the tax authority lookup is hidden; it is never made mandatory.
            var bchk = selectedcountry > 0 && selectedcountry != CountryBase.Greece;
            MetaData.Visible(layoutControl1, cust_nameTextEdit, b == CustomerTypeEnum.Corporate);
            Metadata.SetMandatory(cust_nameTextEdit, b == CustomerTypeEnum.Corporate);
            // Values of the name fields that become hidden are cleared through
            // `ValueChanged(null)`, so a corporate record keeps no person names and vice versa.
            if (b != CustomerTypeEnum.Corporate) Metadata.ValueChanged(cust_nameTextEdit, null);
            MetaData.Visible(layoutControl1, cust_firstnameTextEdit, b != CustomerTypeEnum.Corporate);
            Metadata.SetMandatory(cust_firstnameTextEdit, b != CustomerTypeEnum.Corporate);
            if (b == CustomerTypeEnum.Corporate) Metadata.ValueChanged(cust_firstnameTextEdit, null);
            MetaData.Visible(layoutControl1, cust_lastnameTextEdit, b != CustomerTypeEnum.Corporate);
            Metadata.SetMandatory(cust_lastnameTextEdit, b != CustomerTypeEnum.Corporate);
            if (b == CustomerTypeEnum.Corporate) Metadata.ValueChanged(cust_lastnameTextEdit, null);
            MetaData.Visible(layoutControl1, cust_atnumberTextEdit, b != CustomerTypeEnum.Corporate);
            MetaData.Visible(layoutControl1, cust_amkaTextEdit, b != CustomerTypeEnum.Corporate);
            MetaData.Visible(layoutControl1, cust_commercialTitleTextEdit, b == CustomerTypeEnum.Corporate);

            // Corporate and Individual_Corporate count as businesses; External and null do not.
            // For example, External makes the remaining listed mandatory fields optional.
            var isBusinessNotIndividual = b == CustomerTypeEnum.Corporate || b.GetValueOrDefault() == CustomerTypeEnum.Individual_Corporate;
            if (bchk)
            {
                MetaData.Visible(layoutControl1, taxa_codeLookUpEdit, false, true);
                Metadata.SetMandatory(taxa_codeLookUpEdit, false);
            }
            else
            {
                MetaData.Visible(layoutControl1, taxa_codeLookUpEdit, true, true);
                Metadata.SetMandatory(taxa_codeLookUpEdit, false);
            }
            Metadata.SetMandatory(cust_occupationTextEdit, isBusinessNotIndividual);
            // Name fields are skipped because their mandatory state was set above. For a foreign
            // country, tax number and occupation become optional; every other listed control is
            // mandatory only for businesses.
            foreach (var c in Mandatories.Where(p => p.Name != "cust_firstnameTextEdit" && p.Name != "cust_lastnameTextEdit" && p.Name != "cust_nameTextEdit"))
            {
                if ((c == cust_afmTextEdit || c == cust_occupationTextEdit) && bchk) Metadata.SetMandatory(c, false);
                else Metadata.SetMandatory(c, isBusinessNotIndividual);
            }
            // Both handlers are detached first so that `TitleChanged` ends up attached to exactly
            // one field and never twice. It is then called once to refresh the title from that
            // field's current value.
            cust_nameTextEdit.EditValueChanged -= TitleChanged;
            cust_lastnameTextEdit.EditValueChanged -= TitleChanged;
            if (b != CustomerTypeEnum.Corporate)
            {

                cust_lastnameTextEdit.EditValueChanged += TitleChanged;
                TitleChanged(cust_lastnameTextEdit, null);
            }
            else
            {
                cust_nameTextEdit.EditValueChanged += TitleChanged;
                TitleChanged(cust_nameTextEdit, null);
            }
            // Recorded last, so the early-return check at the top compares against the type whose
            // layout was actually applied.
            isindividual = b;
        }
        void salesPersonsGridView_InitNewRow(object sender, InitNewRowEventArgs e)
        {
            ((System.Data.DataRowView)salesPersonsGridView.GetRow(e.RowHandle)).Row["sale_visible"] = true;
            ((System.Data.DataRowView)salesPersonsGridView.GetRow(e.RowHandle)).Row["cust_code"] = ((System.Data.DataRowView)customersBindingSource.Current).Row["cust_code"];
            // A new sales person row is visible by default and linked to the current customer's
            // code. Its internal code comes from the greatest existing `sale_intcode`, compared as
            // strings; for example, "001", "004" and "002" give "004". With no rows, an empty
            // string is passed on.
            string a = "";
            for(var i=0; i<salesPersonsGridView.RowCount; i++)
            {
                if (a.CompareTo(salesPersonsGridView.GetRowCellValue(i, "sale_intcode").ToString())<0) a = salesPersonsGridView.GetRowCellValue(i, "sale_intcode").ToString();
            }
            ((System.Data.DataRowView)salesPersonsGridView.GetRow(e.RowHandle)).Row["sale_intcode"] = tornevo.Core.Misc.CalculateNextIntCode(a);
        }

        CustomerTypeEnum? GetCustomerType()
        {
            // Maps radio values 2, 1 and 0 to External, Individual_Corporate and Corporate. Any
            // other value, or a non-int such as null or DBNull, gives null.
            if (cust_isindividualRadioGroup.EditValue is int)
            {
                if ((int)cust_isindividualRadioGroup.EditValue == 2) return CustomerTypeEnum.External; //external
                else if ((int)cust_isindividualRadioGroup.EditValue == 1) return CustomerTypeEnum.Individual_Corporate;//individual
                else if ((int)cust_isindividualRadioGroup.EditValue == 0) return CustomerTypeEnum.Corporate;// business
            }
            return null;
        }

        void cust_isindividualRadioGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Issue markers are cleared first, since the mandatory rules are about to change.
            Metadata.ClearControlsWithIssues();
            // If the selected item is disabled, the selection moves to the next item.
            if (cust_isindividualRadioGroup.SelectedIndex > -1 && !cust_isindividualRadioGroup.Properties.Items[cust_isindividualRadioGroup.SelectedIndex].Enabled) cust_isindividualRadioGroup.SelectedIndex = cust_isindividualRadioGroup.SelectedIndex + 1;
            if (cust_isindividualRadioGroup.EditValue != DBNull.Value)
                if ((int)cust_isindividualRadioGroup.EditValue == 2)
                {
                    //external
                    if (!cust_lastnameTextEdit.Visible || Metadata.CheckIfMandatory(cust_addressTextEdit))
                    {
                     // External is applied when the last-name field is hidden or the address is
                     // currently mandatory.
                     EnableCustomerType(CustomerTypeEnum.External);
                    }
                }
                else if ((int)cust_isindividualRadioGroup.EditValue == 1)
                {
                    //individual
                    if ((cust_afmTextEdit.EditValue as string) == "000000000") cust_afmTextEdit.EditValue = string.Empty;
                    // The nine-zero tax number is cleared when switching to individual. The
                    // individual layout is applied when last name is hidden or the address is not
                    // mandatory.
                    if (!cust_lastnameTextEdit.Visible || !Metadata.CheckIfMandatory(cust_addressTextEdit))
                    {
                        EnableCustomerType(CustomerTypeEnum.Individual_Corporate);
                    }
                }
                else if ((int)cust_isindividualRadioGroup.EditValue == 0)
                {
                    //business
                    if ((cust_afmTextEdit.EditValue as string) == "000000000") cust_afmTextEdit.EditValue = string.Empty;
                    // The business layout is applied only while the company name field is hidden,
                    // that is, when a non-corporate layout is showing.
                    if (!cust_nameTextEdit.Visible)
                    {
                        EnableCustomerType(CustomerTypeEnum.Corporate);
                    }
                }
        }

        void taxa_codeLookUpEdit_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            // For a non-empty key that resolves to a tax authority, the lookup shows "IntCode -
            // Name". An empty, null or DBNull value, or an unresolved key, keeps the default text.
            if (taxa_codeLookUpEdit.EditValue != null && taxa_codeLookUpEdit.EditValue?.ToString() != "" && taxa_codeLookUpEdit.EditValue != DBNull.Value)
            {
                var taxa = taxa_codeLookUpEdit.Properties.GetRowByKeyValue(taxa_codeLookUpEdit.EditValue) as TaxAuthority;
                if (taxa != null)
                    e.DisplayText = taxa.IntCode + " - " + taxa.Name;
            }
        }

        void customer_downloadgsis_Click(object sender, EventArgs e)
        {
            // Nothing happens when no country matches `selectedcountry`, or when the country is
            // neither Greek nor in the EU.
            var selected_country = Data.Countries.FirstOrDefault(x => x.Code == selectedcountry);
            if (selected_country == null) return;
            var str = cust_afmTextEdit.EditValue.ToString();
            if (selected_country.IsGreek)
            {
                // A non-null result from the Greek tax number check means the number is invalid.
                // The error is shown and no lookup starts.
                if (CustomersCore.ValidateGreekAFM(str, true) != null)
                {
                    Metadata.SetError(cust_afmTextEdit, Resource1.AFM_is_not_valid);
                    return;
                }

                // With the toggle on, the lookup runs in the background. Otherwise it runs through
                // the authentication dialog.
                if (cust_afmgsisToggleSwitch.IsOn) TryAutoAndPopulate();
                else AuthenticationDialogAndPopulate();
            }
            else if (selected_country.InEuropeanUnion)
            {
                var result = tornevo.Core.API.Customers.ValidateVATIN(str, selected_country.Code, true);
                // An empty number, or a validation that did not finish, is reported as an invalid
                // VAT number before any VIES call.
                if (str.Trim().Length == 0 || !result.Finished)
                {
                    Metadata.SetError(cust_afmTextEdit, Resource1.VATNumber_is_not_valid);
                    return;
                }

                // VIES is queried with the customer's country prefix and number plus the owner's
                // prefix and tax number. The response updates the stored status, the status
                // display and the modified flag before it is shown.
                var viesResult = CustomersGsis.CallVies(selected_country.VatinPrefix, str, _Configuration.options_Owner.CountryFK.VatinPrefix,
                    _Configuration.options_Owner.AFM);
                CustomersGsis.UpdateViesStatus(Current_ORMObject, viesResult);
                SetCustomerStatus(Current_ORMObject);
                Metadata?.SetModifiedIfNotDisabled();
                GetResultFromVIES(null, viesResult, Metadata);
            }
        }

        void AuthenticationDialogAndPopulate()
        {
            // The in-progress flag blocks re-entry. This path waits for the dialog call to return,
            // then clears the flag.
            if (GsisRequestInProgress) return;
            GsisRequestInProgress = true;
            GetResultFromGsis(null, AFMGSISWebRequest.gsisService(cust_afmTextEdit.EditValue.ToString(), false, FindForm()));
            GsisRequestInProgress = false;
        }

        void TryAutoAndPopulate()
        {
            // The two nine-digit values shown are never sent to the registry.
            if (cust_afmTextEdit.EditValue as string == "000000000" || cust_afmTextEdit.EditValue as string == "999999999") return;
            if (GsisRequestInProgress) return;
            GsisRequestInProgress = true;
            // The owner form for any dialogs is the topmost form, or the main form when none is
            // found.
            var form = FormUtils.GetTopForm() ?? _Program.mainFormNew;
            // Runs `gsisService` in the background with (tax number, true, owner form), shows its
            // progress image on the tax number editor and hands the result to `GetResultFromGsis`.
            AsyncAction<Result<Individual>, Tuple<string, bool, Form>> action = new AsyncAction<Result<Individual>, Tuple<string, bool, Form>>();
            action.Func = AFMGSISWebRequest.gsisService;
            action.ImageControl = cust_afmTextEdit;
            action.ActionFinished += GetResultFromGsis;
            action.Start(new Tuple<string, bool, Form>(cust_afmTextEdit.EditValue.ToString(), true, form));
        }

        async void cust_afmTextEdit_Validating(object sender, CancelEventArgs e)
        {
            // Validation and lookup run only when the edit value differs from the old one as an
            // object, so unchanged focus changes cost no service call.
            var ischanged = cust_afmTextEdit.OldEditValue != cust_afmTextEdit.EditValue;
            if (ischanged)
                await ValidateAFMControl(ischanged);
        }

        async Task ValidateAFMControl(bool trypopulate)
        {
            // Greece passes no specific country; any other selected country is passed as its
            // integer code.
            int? specific_country = null;
            if (selectedcountry != CountryBase.Greece) specific_country = (int)selectedcountry;
            var r_val = CustomerAFMEditor.Validate(cust_afmTextEdit, specific_country, Metadata);
            if (r_val.Finished)
            {
                // On success, the normalized number returned by the validator replaces the typed
                // text and the error is cleared. The automatic lookup then runs only for Greece
                // with the toggle on.
                cust_afmTextEdit.EditValue = (object)r_val.Object;
                Metadata.SetError(cust_afmTextEdit, null);
                if (trypopulate && cust_afmgsisToggleSwitch.IsOn && selectedcountry == CountryBase.Greece)
                {
                    TryAutoAndPopulate();
                }

            }
            if (trypopulate)
            {
                // Whenever population is requested, the stored GSIS status is reset to Unknown
                // with no date, even if validation failed, because the number changed.
                Current_ORMObject.StatusByGsis = CustomerStatusEnum.Unknown;
                Current_ORMObject.LastStatusByGsis = null;
                SetCustomerStatus(Current_ORMObject);
            }
            // The AAHT lookup is refreshed with whatever the tax number field holds at this point.
            await UpdateAAHT(gle_aaht, Current_ORMObject, (string)cust_afmTextEdit.EditValue);
        }

        void cust_emailTextEdit_Validating(object sender, CancelEventArgs e)
        {
            if (cust_emailTextEdit.EditValue is string str)
            {
                // The email is trimmed and then checked. A non-null result means it is invalid,
                // and the trimmed address appears in the error. Non-string values are not checked.
                string email = ((string)cust_emailTextEdit.EditValue).Trim();
                var r = DaltaVio.API.EmailClient.ValidateEmailAddresses(email);
                if (r != null)
                {
                    Metadata.SetError(sender as Control, string.Format(Resource1.EmailIsNotValid, email));
                }
            }
        }

        internal static bool DownloadFromGsisAndProcessResult(Result<Individual> Result,
            TextEdit cust_afmTextEdit,
            MetaData Metadata)
        {
            // Returns true only when the user answers Yes to using the registry data. A null
            // result, an error result or a No answer all give false.
            if (Result != null)
            {
                // An unfinished result with items is an error. Its first item decides the message:
                // a connection failure gets a warning naming the service, "RG_WS_PUBLIC_EPIT_NF"
                // gets no message, and any other code gets its translated text with the code in
                // parentheses.
                if (!Result.Finished && Result.Items.Count > 0)
                {
                    var item = Result.Items.First();
                    if (item.Message == tornevo.Core.API.Resource1.Common_UnableToConnectToServer)
                    {
                        // UI updates go through `SafeInvoke`, since the result may arrive from the
                        // background action.
                        _Program.SafeInvoke(state =>
                        {
                            string s = string.Format(tornevo.Core.API.Resource1.Support_Unable_to_connect_to_remote_service,
                                tornevo.Core.API.Resource1.Title_WebServicePublicRegistration, item.Message2);
                            Metadata.SetError(cust_afmTextEdit, s, ErrorType.Warning);
                        });
                    }
                    else if (item.Message != "RG_WS_PUBLIC_EPIT_NF")
                    {
                        _Program.SafeInvoke(state =>
                        {
                            var m2 = item.Message2;
                            var m = item.Message;
                            Metadata.ErProvider.SetError(cust_afmTextEdit,
                                $"{Translations.S(m2)}{(!string.IsNullOrEmpty(m) ? " (" + m + ")" : "")}",
                                ErrorType.Warning);
                        });
                    }
                }
                else if (Result.Object != null)
                {
                    // The prompt names the customer type, individual or company, and the full name
                    // returned by the registry.
                    string msg = string.Format(Resource1.USE_DATA_FROM_GSIS,
                        Result.Object.CustomerType.GetValueOrDefault() == CustomerTypeEnum.Individual_Corporate
                            ? tornevo.Core.API.Resource1.Customer_isindividual_corporate
                            : tornevo.Core.API.Resource1.Customer_iscompany, Result.Object.FullName);
                    var it = _Program.SafeInvoke<object>(state =>
                    {
                        if (Configuration.Out.ShowWarning(msg, OutChoices.YesNo) == OutResult.Yes)
                        {
                            return true;
                        }

                        return false;
                    });
                    // The boxed answer counts as Yes only when it is a bool true; any other
                    // returned value is treated as No.
                    return it is bool b && b;
                }
            }
            return false;
        }
    }
}
