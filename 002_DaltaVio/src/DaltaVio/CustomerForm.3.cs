/*
 * Handles the replies of the VIES and GSIS VAT-number lookups, fills the customer form from them,
 * shows the customer's tax status beside the VAT-number caption, keeps the form title in step with
 * the name fields, and saves the customer. The two lookup callbacks check the reply, turn it into
 * a list of PInfo entries through the matching MapPropertiesToControls overload, and pass that
 * list to MetaData.PopulateControls. Both callbacks touch controls only inside
 * _Program.SafeInvoke. GetResultFromGsis clears GsisRequestInProgress when it ends, and SaveAll
 * refuses to save while that flag is set. SaveAll unhooks TitleChanged from the name editors while
 * it saves and reloads, then hooks it back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using tornevo.Core;
using tornevo.Core.API;
using static tornevo.Core.Configuration;
using tornevo.Core.ORM.Model;
using DaltaVio.DX.Helpers;
using DevExpress.Docs;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using tornevo.Core.API.Utils;
using DaltaVio.DX.Controls;

namespace DaltaVio
{
    public partial class CustomerForm : MyUserControlCustomer, IUCExtension, IAISupported
    {
        /// <summary>
        /// Handles three cases. An unfinished reply with items shows its first error as a warning
        /// on the VAT field. A finished reply whose trader is invalid shows the not-valid warning.
        /// A finished reply whose trader is valid clears the warning, asks the user whether to use
        /// the returned data, and fills the form on Yes. A finished reply with no Object, or an
        /// unfinished one with no items, changes nothing.
        /// </summary>
        private void GetResultFromVIES(object sender, Result<ViesVat> result, MetaData Metadata)
        {
            if (!result.Finished && result.Items.Any())
            {
                _Program.SafeInvoke(a =>
                {
                    Metadata.ErProvider.SetError(cust_afmTextEdit, result.GetFirstError.Message,
                        DevExpress.XtraEditors.DXErrorProvider.ErrorType.Warning);
                });
            }
            else if (result.Finished && result.Object != null && !result.Object.IsValid)
            {
                _Program.SafeInvoke(a =>
                {
                    Metadata.ErProvider.SetError(cust_afmTextEdit, Resource1.VATNumber_is_not_valid,
                        DevExpress.XtraEditors.DXErrorProvider.ErrorType.Warning);
                });
            }
            else if (result.Finished && result.Object != null && result.Object.IsValid)
            {
                // Puts each comma-separated address part on its own line for the question. For
                // example, "Main St 1, 1000 City" becomes "Main St 1," then "1000 City" on the
                // next line. A missing address shows as "-".
                string traderAddress = result.Object.TraderAddress?.Replace(", ", "," + Environment.NewLine) ?? "-";
                string msg = string.Format(Resource1.USE_DATA_FROM_VIES, result.Object.TraderName,
                    traderAddress);
                // The Yes/No answer comes back from SafeInvoke as an object. The controls are
                // filled only when that object is the boolean true.
                object reObj = _Program.SafeInvoke(a =>
                {
                    Metadata.ErProvider.SetError(cust_afmTextEdit, null,
                        DevExpress.XtraEditors.DXErrorProvider.ErrorType.Warning);
                    if (Out.ShowWarning(msg, OutChoices.YesNo) == OutResult.Yes)
                    {
                        return true;
                    }

                    return false;
                });
                if (reObj is bool boolObj && boolObj)
                {
                    _Program.SafeInvoke(a =>
                    {
                        List<PInfo> pInfos = MapPropertiesToControls(result.Object, Activity);
                        MetaData.PopulateControls(this, pInfos);
                    });
                }
            }
        }

        /// <summary>
        /// DownloadFromGsisAndProcessResult decides whether the reply is usable. If it is, the
        /// mapped values fill the controls, and the register dates and deactivated flag are also
        /// written through CheckNull straight into the bound row. Each of those writes is skipped
        /// when the binding source has no current row.
        /// </summary>
        private void GetResultFromGsis(object sender, Result<Individual> result)
        {
            if (DownloadFromGsisAndProcessResult(result, cust_afmTextEdit, Metadata))
            {
                _Program.SafeInvoke(a =>
                {
                    Individual cust = result.Object;
                    List<PInfo> pInfos = MapPropertiesToControls(cust);
                    MetaData.PopulateControls(this, pInfos);

                    if (customersBindingSource.Current != null)
                        ((DataRowView)customersBindingSource.Current).Row["cust_registerstarted"] =
                            tornevo.Core.Configuration2.data.CheckNull(cust.cust_registerstarted);
                    if (customersBindingSource.Current != null)
                        ((DataRowView)customersBindingSource.Current).Row["cust_registerstopped"] =
                            tornevo.Core.Configuration2.data.CheckNull(cust.cust_registerstopped);
                    if (customersBindingSource.Current != null)
                        ((DataRowView)customersBindingSource.Current).Row["cust_deactivatedafm"] =
                            tornevo.Core.Configuration2.data.CheckNull(cust.IsDeactivatedAFM);
                    // The status and the time of the check are kept on the ORM object, because
                    // SaveAll copies them from there into the object it saves.
                    Current_ORMObject.StatusByGsis = cust.StatusByGsis;
                    Current_ORMObject.LastStatusByGsis = tornevo.Core.Configuration.Now;
                });
            }
            else
            {
                // A failed reply whose first item carries this message code still counts as a
                // check: the customer is stamped EDRASMENOS with the current time.
                if (result != null && !result.Finished && result.Items.Count > 0 &&
                    result.Items[0].Message == "RG_WS_PUBLIC_EPIT_NF")
                {
                    Current_ORMObject.LastStatusByGsis = tornevo.Core.Configuration.Now;
                    Current_ORMObject.StatusByGsis = CustomerStatusEnum.EDRASMENOS;
                }
            }

            // The status caption is refreshed after every reply, usable or not. Only after that is
            // the flag cleared that blocks SaveAll.
            _Program.SafeInvoke(a => { SetCustomerStatus(Current_ORMObject); });
            GsisRequestInProgress = false;
        }

        /// <summary>
        /// Builds the control values for a VIES trader. The type is forced to Corporate, the
        /// person-name, area and zip fields are blanked, and tax-office and activity data are
        /// cleared. An entry with two control names covers either of the two editors.
        /// </summary>
        internal static List<PInfo> MapPropertiesToControls(ViesVat vies, ActivityEnum activity)
        {
            string address = (vies.TraderAddress ?? string.Empty).Trim();
            address = address.Replace("\n", Environment.NewLine);
            // The country is found by matching its VatinPrefix to the reply's country code. With
            // no match, the address is kept as it is.
            Country country = tornevo.Core.Data.Countries.FirstOrDefault<Country>(x => x.VatinPrefix == vies.CountryCode);
            if (country != null)
            {
                // Drops a trailing country name, compared without case. If Name is "Belgium", "Rue
                // X 5 1000 Bruxelles BELGIUM" becomes "Rue X 5 1000 Bruxelles", cut at the last
                // occurrence and trimmed.
                if (address.ToLower().EndsWith(country.Name.ToLower()))
                {
                    int p = address.ToLower().LastIndexOf(country.Name.ToLower());
                    address = address.Substring(0, p).Trim();
                }
            }

            List<PInfo> pInfos = new List<PInfo>
            {
                new PInfo(new List<string> { "cust_isindividualRadioGroup" }, CustomerTypeEnum.Corporate),
                new PInfo(new List<string> { "cust_lastnameTextEdit" }, string.Empty),
                new PInfo(new List<string> { "cust_firstnameTextEdit" }, string.Empty),
                new PInfo(new List<string> { "cust_nameTextEdit" }, vies.TraderName),
                new PInfo(new List<string> { "onomasia" }, vies.TraderName),
                new PInfo(new List<string> { "taxa_codeLookUpEdit" }, null),
                new PInfo(new List<string> { "cust_occupationTextEdit", "cust_occupationEdit" }, string.Empty),
                new PInfo(new List<string> { "cust_activitycodeTextEdit" }, null),
                new PInfo(new List<string> { "cust_commercialTitleTextEdit" }, null),
                new PInfo(new List<string> { "cust_registerstarted" }, null),
                new PInfo(new List<string> { "cust_registerstopped" }, null),
                new PInfo(new List<string> { "cust_deactivatedafm" }, false),
                new PInfo(new List<string> { "cust_addressTextEdit", "cust_addressEdit" }, address),
                new PInfo(new List<string> { "cust_areaTextEdit" }, string.Empty),
                new PInfo(new List<string> { "cust_zipTextEdit" }, string.Empty),
                new PInfo(new List<string> { "statusbygsis" }, vies.IsValid ? CustomerStatusEnum.Active.ToString() : CustomerStatusEnum.Deactivated.ToString())
            };
            return pInfos;
        }

        /// <summary>
        /// Builds the control values from a GSIS record, covering the same controls as the VIES
        /// overload so either reply overwrites the same fields.
        /// </summary>
        internal static List<PInfo> MapPropertiesToControls(Individual cust)
        {
            List<PInfo> pInfos = new List<PInfo>
            {
                new PInfo(new List<string> { "cust_isindividualRadioGroup" },
                    ((int)(CustomerTypeEnum)cust.CustomerType)),
                new PInfo(new List<string> { "cust_lastnameTextEdit" }, cust.LastName),
                new PInfo(new List<string> { "cust_firstnameTextEdit" }, cust.FirstName),
                new PInfo(new List<string> { "cust_nameTextEdit" },
                    cust.CustomerType == CustomerTypeEnum.Corporate ? cust.Name : ""),
                new PInfo(new List<string> { "onomasia" }, cust.Name),
                new PInfo(new List<string> { "taxa_codeLookUpEdit" }, cust.TaxAuthCode),
                new PInfo(new List<string> { "cust_occupationTextEdit", "cust_occupationEdit" },
                    cust.Occupation),
                new PInfo(new List<string> { "cust_activitycodeTextEdit" }, cust.Activity),
                new PInfo(new List<string> { "cust_commercialTitleTextEdit" }, cust.CommercialTitle),
                new PInfo(new List<string> { "cust_registerstarted" }, cust.cust_registerstarted),
                new PInfo(new List<string> { "cust_registerstopped" }, cust.cust_registerstopped),
                new PInfo(new List<string> { "cust_deactivatedafm" }, cust.IsDeactivatedAFM),
                new PInfo(new List<string> { "cust_addressTextEdit", "cust_addressEdit" }, cust.Address),
                new PInfo(new List<string> { "cust_areaTextEdit" }, cust.Area),
                new PInfo(new List<string> { "cust_zipTextEdit" }, cust.PostalCode),
                new PInfo(new List<string> { "statusbygsis" }, cust.StatusByGsis.ToString())
            };
            return pInfos;
        }

        /// <summary>
        /// Shows the status after the VAT-number caption as a bracketed, translated text. The
        /// translation key is the enum type name joined to the value name, for example
        /// "CustomerStatusEnum" + "Active". Unknown gives an empty text.
        /// </summary>
        private void SetCustomerStatus(Customer currentContact)
        {
            cust_afm.AllowHtmlStringInCaption = true;
            string description = currentContact.StatusByGsis != CustomerStatusEnum.Unknown
                ? $"[{Translations.S(typeof(CustomerStatusEnum).Name + currentContact.StatusByGsis.ToString())}]"
                : "";
            bool bold = true;
            switch (currentContact.StatusByGsis)
            {
                // Green for active or reliable, red for former or RC_FOR_VAT, orange for
                // EDRASMENOS or deactivated, each at size 7 and bold. UNDER_LIQUIDARTION keeps its
                // bracketed text without HTML.
                case CustomerStatusEnum.Active:
                case CustomerStatusEnum.RELIABLE:
                    description = EditorHelper.HTMLText(description,
                        EditorHelper.ColorEnum.Green, true, bold, 7);
                    break;
                case CustomerStatusEnum.Former:
                case CustomerStatusEnum.RC_FOR_VAT:
                    description = EditorHelper.HTMLText(description,
                        EditorHelper.ColorEnum.Red, true, bold, 7);
                    break;
                case CustomerStatusEnum.EDRASMENOS:
                case CustomerStatusEnum.Deactivated:
                    description = EditorHelper.HTMLText(description,
                        EditorHelper.ColorEnum.Orange, true, bold, 7);
                    break;
                case CustomerStatusEnum.UNDER_LIQUIDARTION:
                    break;
                case CustomerStatusEnum.Unknown:
                    break;
            }

            // Keeps only the caption text before the first '<', which drops the HTML added by an
            // earlier call. It then appends three spaces and the new description, so a colored
            // status replaces the old one rather than stacking.
            cust_afm.Text = (cust_afm.Text != null
                ? cust_afm.Text.Split('<')[0].Trim() + "   "
                : "") + description;
        }

        /// <summary>
        /// Sets the form title from the customer type. A nonzero int gives "First Last", and 0
        /// gives the commercial title if it is a non-empty string, otherwise the company name. Any
        /// other value, such as null or DBNull, gives an empty title.
        /// </summary>
        public void TitleChanged(object sender, EventArgs e)
        {
            if (cust_isindividualRadioGroup.EditValue != null && cust_isindividualRadioGroup.EditValue is int &&
                (int)cust_isindividualRadioGroup.EditValue != 0)
                Title = cust_firstnameTextEdit.Text + " " + cust_lastnameTextEdit.Text;
            else if (cust_isindividualRadioGroup.EditValue != DBNull.Value &&
                     cust_isindividualRadioGroup.EditValue is int && (int)cust_isindividualRadioGroup.EditValue == 0)
                Title = cust_commercialTitleTextEdit.EditValue is string && !string.IsNullOrEmpty((string)cust_commercialTitleTextEdit.EditValue)
                    ? (string)cust_commercialTitleTextEdit.EditValue
                    : cust_nameTextEdit.Text;
            else
                Title = "";
        }

        private void gridView1_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {
            // Cells of the "invi_code_manual" column that hold DBNull get MetaData.emptyEditor
            // instead of the column's own editor.
            if (e.Column.Name == "invi_code_manual")
            {
                if (e.CellValue == DBNull.Value) 
                    e.RepositoryItem = MetaData.emptyEditor;
            }
        }

        /// <summary>
        /// Read from configuration on every access, so no value is cached here.
        /// </summary>
        private int OwnerCountry => tornevo.Core.Configuration.OptionsOwnerCountryCode;

        /// <summary>
        /// Clearing ActiveControl makes the focused editor leave focus, so its pending edit is
        /// committed before the row is read. The method returns false at once, before the wait
        /// cursor, while a GSIS lookup is still running.
        /// </summary>
        public override bool SaveAll()
        {
            ActiveControl = null;
            if (GsisRequestInProgress) return false;
            Out.WaitCursor();
            // For customer type 2, an empty or null VAT number is filled with nine zeros before
            // validation.
            if (cust_isindividualRadioGroup.EditValue is int && 2 == (int)cust_isindividualRadioGroup.EditValue)
            {
                if (!(cust_afmTextEdit.EditValue != null && cust_afmTextEdit.EditValue != DBNull.Value) ||
                    cust_afmTextEdit.EditValue.ToString() == "")
                {
                    cust_afmTextEdit.EditValue = "000000000";
                }
            }

            Validate();
            // Nothing is written unless the form reports MODIFIED_YES. Otherwise the method only
            // restores the cursor and returns false.
            if (Metadata.IsModified == ModifiedEnum.MODIFIED_YES)
            {
                ((DataRowView)customersBindingSource.Current).Row["cust_isowner"] = 0;
                ((DataRowView)customersBindingSource.Current).Row["cust_visible"] = 1;
                ((DataRowView)customersBindingSource.Current).Row["cust_gender"] = 0;
                ((DataRowView)customersBindingSource.Current).Row["cust_title"] = 0;
                ((DataRowView)customersBindingSource.Current).Row["cust_type"] = 1;
                ((DataRowView)customersBindingSource.Current).Row["cust_internal"] = 0;
                ((DataRowView)customersBindingSource.Current).Row["cust_priority"] = 0;
                ((DataRowView)customersBindingSource.Current).Row["cust_issales"] = Activity == ActivityEnum.Sales ? 1 : 0;
                ((DataRowView)customersBindingSource.Current).Row["cust_taxtype"] =
                    cust_taxtypeLookUpEdit.EditValue == DBNull.Value
                        ? (object)10
                        : cust_taxtypeLookUpEdit.EditValue;

                DataRow cvs = (customersBindingSource.Current as DataRowView).Row;
                cvs["cust_version_id"] = 0;

                // EndEdit commits the row before the internal code is checked and before the ORM
                // object is built from the binding source.
                customersBindingSource.EndEdit();

                // An internal code containing "*" is replaced with the next code from
                // Customers.GetNextInternalCode.
                if (((DataRowView)customersBindingSource.Current).Row["cust_intcode"].ToString().Contains("*"))
                    ((DataRowView)customersBindingSource.Current).Row["cust_intcode"] = Customers.GetNextInternalCode();

                // TitleChanged is detached from all three name editors so that the reload after
                // the save does not recompute the title. It is reattached near the end.
                cust_nameTextEdit.EditValueChanged -= TitleChanged;
                cust_firstnameTextEdit.EditValueChanged -= TitleChanged;
                cust_lastnameTextEdit.EditValueChanged -= TitleChanged;

                // The new object comes from the bound row. Status, entity type and last-check time
                // are copied from the current object, and a null previous balance becomes zero.
                Customer cc = CreateORMFromBindSource();

                cc.StatusByGsis = Current_ORMObject.StatusByGsis;
                cc.EntityType = Current_ORMObject.EntityType;
                cc.LastStatusByGsis = Current_ORMObject.LastStatusByGsis;
                cc.Amount = Convert.ToDecimal(cust_previousBalanceTextEdit.EditValue ?? decimal.Zero);
                cc.CopyAllCustomFields(Current_ORMObject);
                // When the runtime types differ, the new object takes the current object's data
                // and replaces it. Otherwise the current object takes the new values and stays the
                // same instance.
                if (Current_ORMObject.GetType() != cc.GetType())
                {
                    cc.Assign(Current_ORMObject, true);
                    Current_ORMObject = cc;
                }
                else
                {
                    Current_ORMObject.Assign(cc);
                }

                Customer cc2 = Current_ORMObject;
                // Dispatch country is kept only when the editor holds an int, and entity type
                // falls back to B2B. A logo is stored only for a custom image, and null clears it.
                cc2.DispatchCountryCode =
                    lue_cntr_code_dispatch.EditValue is int ? (int?)lue_cntr_code_dispatch.EditValue : null;
                Current_ORMObject.EntityType = (EntityTypeEnum)(lue_cust_type.EditValue is int
                    ? (EntityTypeEnum)lue_cust_type.EditValue
                    : EntityTypeEnum.B2B);
                Current_ORMObject.SetLogo(pictureEdit1.Image == null || !pictureEdit1.IsCustomImage()
                    ? null
                    : Imaging.ImageToByteArray(pictureEdit1.Image));

                SaveProvider();

                salesPersonsBindingSource.EndEdit();
                // The filter is removed so every sales-person row is saved, not only the visible
                // ones, and is put back afterwards. Codes below -1 are clamped to -1.
                string filter = salesPersonsBindingSource.Filter;
                salesPersonsBindingSource.RemoveFilter();
                Current_ORMObject.Persons = salesPersonsBindingSource
                    .Cast<DataRowView>()
                    .Select(p =>
                    {
                        Associate obj = new Associate(p.Row);
                        obj.AssignEmptyCurrent<Associate>(false);
                        if (obj.Code < -1) obj.Code = -1;
                        return obj;
                    }).ToList();
                salesPersonsBindingSource.Filter = filter;

                bool reload = false;
                Result result = null;
                // If the edit neither finished nor was handled, its errors are shown through
                // Metadata.Validate and the method returns true. This path does not reload and
                // does not reattach the title handlers.
                result = Customers.Edit(
                    new Provider<Individual>(Current_ORMObject as Individual, CurrentVersion),
                    EditOptions.Default);
                if (!result.Finished && !result.Handled)
                {
                    Metadata.Validate(result);
                    return true;
                }

                // The flag is taken before ReloadData, and after the reload it decides whether the
                // form is marked MODIFIED_SAVED.
                if (Metadata.IsModified == ModifiedEnum.MODIFIED_YES)
                    reload = true;

                Metadata.SelectedCode = Current_ORMObject.Code;
                tornevo.Core.PersistentData.ObjectLists.ResetContacts();   // the invoices' customer lists take the saved customer, as ItemForm resets the items

                // Invoices are marked as not loaded before ReloadData runs for the saved customer.
                invoicesloaded = false;
                ReloadData();

                if (reload) Metadata.SetModifiedIfNotDisabled(ModifiedEnum.MODIFIED_SAVED);
                // With CLOSEONOK the method returns here. Reattaching the title handlers and
                // restoring the cursor run only when the form stays open.
                if (Metadata.ReturnType == MetaData.CLOSEONOK)
                {
                    return false;
                }

                // The first-name handler is always reattached. The last-name handler is added for
                // a person and the company-name handler for a company, matching the fields
                // TitleChanged reads.
                cust_firstnameTextEdit.EditValueChanged += TitleChanged;
                if ((cust_isindividualRadioGroup.EditValue is int && (int)cust_isindividualRadioGroup.EditValue != 0))
                {
                    cust_lastnameTextEdit.EditValueChanged += TitleChanged;
                }
                else
                {
                    cust_nameTextEdit.EditValueChanged += TitleChanged;
                }
            }

            Out.RestoreCursor();
            return false;
        }
    }
}
