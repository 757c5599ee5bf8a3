/*
 * Loads and edits one customer record on a data-bound form. The load handler binds the salesperson
 * and customer queries for Metadata.SelectedCode and fills defaults when the code is zero or below
 * (a new customer). It then builds Current_ORMObject from the current bound row, and the country,
 * VAT-check, tax-authority list and transaction-tab code all read and write that shared object and
 * row. Country changes refresh the VAT-check button and trigger AFM validation on a background
 * task, with UI updates marshalled back to the form. Transactions are bound lazily the first time
 * their tab is shown or a contact report is requested, tracked by invoicesloaded.
 */
using DevExpress.XtraBars;
using tornevo.Core;
using tornevo.Core.ORM.Model;
using tornevo.Core.Sql;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace DaltaVio
{
    public partial class CustomerForm: DaltaVio.MyUserControlCustomer, DaltaVio.IUCExtension, DaltaVio.IAISupported
    {
        #region ============== MyUserControl ==============

        private async void FCustomer_Load(object sender, EventArgs e)
        {
            // Stops here in the designer so no database calls run while the form is being edited
            // visually.
            if (DesignMode) return;

            try
            {
                CurrentVersion = tornevo.Core.Configuration.conn.AskForCurrentVersion();

                cust_nameTextEdit.Select();
                // The control stays hidden until loading finishes; if an exception is caught
                // below, the method returns before Visible is set back to true.
                Visible = false;

                LoadProvider();

                // The tax type lookup is bound to every "taxtype" value except the one named
                // "TaxTypeNone".
                DaltaVio.ORM.LOVValue_UI<tornevo.Core.ORM.Model.LOVValue>.BindLOVCaption(cust_taxtypeLookUpEdit.Properties, tornevo.Core.PersistentData.ObjectLists.GetListOfValues("taxtype").Where(x => x.Name != "TaxTypeNone"));

                DX.Controls.CountryEditor.Init(cntr_codeComboBoxEdit, "CountryCode", null);
                // For an existing customer the binding source is filtered to that single
                // cust_code; for a new one (code 0 or less) no filter is set.
                if (Metadata.SelectedCode > 0)
                {
                    customersBindingSource.Filter = "cust_code = " + Metadata.SelectedCode;
                }

                // Salespersons are bound before the customer master, because the next lines need
                // the master bound last.
                Metadata.EnableEditForm(salesPersonsGridView);

                //FIRST LOAD SUGGESTED SALESPERSONS 
                Metadata.FullBindQuery(ref salesPersonsBindingSource, "sale_code", 0, @"
SELECT      *
FROM        [SalesPersons]
WHERE       [sale_visible] = 1 
AND         [cust_code] = " + Metadata.SelectedCode, null, MetaData.T_DETAILS);

                //TO ΤΕΛΕΥΤΑΙΟ QUERY ΠΡΕΠΕΙ ΝΑ ΠΑΡΕΙ ΤΗΝ ΕΙΔΙΚΗ ΤΙΜΗ ΤΟΥ ΣΕ ΑΥΤΗ ΤΗΝ ΟΘΟΝΗ 
Metadata.FullBindQuery(ref customersBindingSource, "cust_code", Metadata.SelectedCode, @"
SELECT    *
FROM      [Customers]
WHERE     cust_code = " + Metadata.SelectedCode, null, MetaData.T_MASTER);

                // PostDo is called after binding, so the IsDisabled check below sees the state it
                // leaves.
                Metadata.PostDo(this);
                if (Metadata.IsDisabled)
                {
                    cust_afmgsisToggleSwitch.Enabled = false;
                    customer_downloadgsis.Enabled = false;
                }
                // Reads the customer's visible debit row that has no invoice linked and uses it as
                // the previous balance.
                Dict res = tornevo.Core.Configuration.conn.SelectLocalRecord("T_CustomersDebit", "cust_code = " + Metadata.SelectedCode + " and tcud_visible = 1 and invi_code is NULL");
                if (res.Count > 0)
                {
                    // Sales activity reads the debit column; any other activity reads the credit
                    // column.
                    string previousbalance_field = Activity == ActivityEnum.Sales ? "tcud_debit" : "tcud_credit";
                    cust_previousBalanceTextEdit.EditValue = (decimal)res[previousbalance_field];
                }

            // A new customer gets its defaults written straight into the current DataRow, so the
            // bound editors show them.
            if (Metadata.SelectedCode <= 0) // NEW CUSTOMER
            {
                    ((DataRowView)customersBindingSource.Current).Row["cust_intcode"] = "*";
                    ((DataRowView)customersBindingSource.Current).Row["cust_agreedigital"] = 0;
                    ((DataRowView)customersBindingSource.Current).Row["cust_registerstarted"] = DBNull.Value;
                    ((DataRowView)customersBindingSource.Current).Row["cust_registerstopped"] = DBNull.Value;
                    ((DataRowView)customersBindingSource.Current).Row["cust_deactivatedafm"] = 0;
                    // With no initialcustomer the enum's default value is used as the customer
                    // type.
                    var selected_customertype = initialcustomer != null ? initialcustomer.SelectedCustomerType : default(CustomerTypeEnum);
                    ((DataRowView)customersBindingSource.Current).Row["cust_isindividual"] = (int)selected_customertype;
                    EnableCustomerType(selected_customertype, false);

                    ((DataRowView)customersBindingSource.Current).Row["cust_intcode"] = "*";

                    Metadata.PreFillValues(this);
                    // The default tax type is copied from the customer row whose code is the
                    // option value opt_cust_code, parsed from its text form.
                    int default_taxtype = int.Parse(tornevo.Core.Configuration.conn.SelectLocalRecord("Customers", "cust_code = " + tornevo.Core.Configuration.opt_cust_code)["cust_taxtype"].ToString());
                    ((DataRowView)customersBindingSource.Current).Row["cust_taxtype"] = default_taxtype;
                    // Both the row and the lookup editor are set so the editor shows the default
                    // at once.
                    cust_taxtypeLookUpEdit.EditValue = default_taxtype;
                    ((DataRowView)customersBindingSource.Current).Row["cntr_code"] = tornevo.Core.ORM.Model.CountryBase.Greece;
                    cntr_codeComboBoxEdit.EditValue = tornevo.Core.ORM.Model.CountryBase.Greece;
            }

            // cust_logo holds raw image bytes; a null or DBNull value leaves the picture editor
            // unchanged.
            object logo = ((DataRowView)customersBindingSource.Current).Row["cust_logo"];
                
            if (logo != null && !(logo is DBNull))
            {
                    byte[] barrImg = (byte[])logo;
                    pictureEdit1.SetCustomImage(tornevo.Core.API.Utils.Imaging.GetImageFromBytes(barrImg));
            }

            if (Metadata.SelectedCode > 0)
            {
                // For an existing customer the tax type editor is set from the loaded row, since
                // that lookup was bound separately above.
                cust_taxtypeLookUpEdit.EditValue = ((DataRowView)customersBindingSource.Current).Row["cust_taxtype"];
                tornevo.Core.Configuration.Out.RestoreCursor();
            }

            // An internal customer, whose cust_internal reads "True", becomes read-only:
            // modifications are disabled and PostDo is run again to apply it.
            if (((DataRowView)customersBindingSource.Current).Row["cust_internal"].ToString() == "True")
            {
                Metadata.SetModifyDisabled();
                Metadata.IsDisabled = true;
                Metadata.PostDo(this);
            }
            else
            {
                // When PreFillValues or other code added FillFields, the form starts as modified
                // so the prefilled values can be saved.
                if (Metadata.FillFields.Count > 0)
                    Metadata.SetModifiedIfNotDisabled(ModifiedEnum.MODIFIED_YES);
                else
                    Metadata.SetModifiedIfNotDisabled(ModifiedEnum.MODIFIED_NO);
            }

            //May the app has not completely been executed because of a error on loading and this doesnt exist
            BarItem bi = Metadata.GetFormButton("Delete");
            // The Delete button can be missing when loading did not finish, so the check runs only
            // when it is found.
            if (bi != null)
                this.CheckCustomerInternalForDelete(bi);

                // Current_ORMObject is rebuilt from the bound row on every load, including
                // reloads; it is null when there is no current row.
                Current_ORMObject = CreateORMFromBindSource();
                if (Metadata.SelectedCode > 0)
                {
                    // Fields that the bound row does not carry are copied from the database, and
                    // the object's current state is then reset so those copies are not seen as
                    // edits.
                    LoadUnboundFromDB(Current_ORMObject, Metadata.SelectedCode);
                    Current_ORMObject.ResetCurrentObject();
                    lue_cntr_code_dispatch.EditValue = Current_ORMObject.DispatchCountryCode;
                    // A customer with no stored entity type is shown as Individual_Private.
                    lue_cust_type.EditValue = Current_ORMObject.EntityType.HasValue ? (int)Current_ORMObject.EntityType : (int)CustomerTypeEnum.Individual_Private;

                    // The load awaits the AAHT list here, then marks the form unmodified, because
                    // filling the editors raises change events.
                    await UpdateAAHT(gle_aaht, Current_ORMObject);
                    Metadata.SetModifiedIfNotDisabled(ModifiedEnum.MODIFIED_NO);
                }
                SetCustomerStatus(Current_ORMObject);

                // If the form opens on the transactions tab, the page-changed handler does not
                // run, so the transactions are bound here.
                if (tabbedControlGroup1.SelectedTabPage == TransactionsTabPage)
                {
                    if (!invoicesloaded)
                    {
                        BindTransactions();
                    }
                }

                if (tornevo.Core.Registration.UserRegInfo.IsTrial())
                    cust_afmgsisToggleSwitch.Enabled = false;
            }
            catch (Exception exc)
            {
                // Errors are logged and passed to Metadata; the control stays hidden and the steps
                // below are skipped.
                tornevo.Core.Log.Exc(exc);
                Metadata.HandleExceptionOnLoading(null);
                return;
            }

            Visible = true;
            // Called directly so the VAT-check button and AFM prefix match the loaded country even
            // when no edit event fired.
            cntr_codeComboBoxEdit_EditValueChanged(null, null);
            layoutControl1.Text = "Επεξεργασία Στοιχείων Συναλλασσόμενου";
        }



        #endregion

        #region ============== EVENTS ==============
        // EditValueChanged of Country Code
        private void cntr_codeComboBoxEdit_EditValueChanged(object sender, EventArgs e)
        {
            // Any change of the country editor, from the user or from code, goes through
            // UpdateCountryCode.
            UpdateCountryCode();
        }

        #endregion

        #region ============== DEVELOPMENT ==============
    
        /// <summary>
        /// Sets up the AAHT lookup as nullable with Caption shown and Code as the value, adds its
        /// columns, and writes each selection back into Current_ORMObject.B2G_AAHTCode.
        /// </summary>
        private void InitAAHTList()
        {
            DX.Controls.DXLookup.MakeNullableWithButton(gle_aaht.Properties);
            DX.Controls.DXLookup.InitGridLookupEdit(gle_aaht.Properties, "Caption", "Code");
            var mapnames = tornevo.Core.ORM.Model.External.AAHTRecordMap.GetMappedValues();
            SetColumnAAHTList("AHTCode", true, 0, mapnames);
            SetColumnAAHTList("AHTVATNumber", false, 1, mapnames);
            SetColumnAAHTList("AHTName", true, 2, mapnames);
            SetColumnAAHTList("ClearingServiceCode", true, 3, mapnames);
            SetColumnAAHTList("ClearingService", true, 4, mapnames);
            gle_aaht.EditValueChanged += (o, e) =>
            {
                // The selected value is stored only if it is a string; anything else stores null.
                if (o is DevExpress.XtraEditors.GridLookUpEdit gle)
                {
                    Current_ORMObject.B2G_AAHTCode = gle.EditValue as string;
                }
            };

        }

        /// <summary>
        /// Loads the AAHT list for a VAT number, which is the one passed in or else the customer's
        /// AFM, and selects the customer's B2G_AAHTCode in it; errors go into the returned Result
        /// and are not thrown.
        /// </summary>
        private static async Task<tornevo.Core.API.Result> UpdateAAHT(DevExpress.XtraEditors.GridLookUpEdit gle_aaht, tornevo.Core.ORM.Model.Customer customer, string vatNumber = null)
        {
            tornevo.Core.API.Result r = new tornevo.Core.API.Result();
            try
            {
                if (customer is null)
                {
                    r.AddError("Customer is null");
                    return r;
                }
                string afm = vatNumber ?? customer.AFM;
                List<tornevo.Core.ORM.Model.External.AAHTRecord> aahtlist = null;
                var aahtlist_current = gle_aaht.Properties.DataSource as List<tornevo.Core.ORM.Model.External.AAHTRecord>;
                // The VAT number of the list now bound is taken from its first record, so a list
                // with no records never matches.
                var afm_current = aahtlist_current?.FirstOrDefault()?.AHTVATNumber;

                // A blank VAT number gives an empty list, which disables the editor; a number
                // equal to afm_current leaves aahtlist null so the bound list is kept and nothing
                // is fetched.
                if (string.IsNullOrWhiteSpace(afm))
                    aahtlist = new List<tornevo.Core.ORM.Model.External.AAHTRecord>();
                else if (afm == afm_current)
                    aahtlist = null;
                else
                {
                    var l = await tornevo.Core.PersistentData.ObjectLists.GetAAHTList(afm);
                    // A fetched list is sorted by AHTCode before it is bound.
                    aahtlist = l.OrderBy(x => x.AHTCode).ToList();
                }


                if (aahtlist != null)
                {
                    // Control updates go through Invoke because the code after the await may
                    // resume on another thread.
                    gle_aaht.Invoke(new Action(() =>
                    {
                        gle_aaht.Properties.DataSource = aahtlist;
                        gle_aaht.Enabled = aahtlist.Count > 0;
                    }));
                }

                // The selected value is set in every case, including when the bound list was kept.
                gle_aaht.Invoke(new Action(() =>
                {
                    gle_aaht.EditValue = customer.B2G_AAHTCode;
                }));
            }
            catch (Exception e)
            {
                r.AddException("Error updating AAHT list", e);
            }
            return r;
        }

        /// <summary>
        /// Adds one AAHT grid column; an existing column with the same field name is left alone, so
        /// running setup twice adds no duplicates.
        /// </summary>
        private void SetColumnAAHTList(string name, bool visible, int index, Dictionary<string, string> mapnames)
        {
            if (gle_aaht.Properties.View.Columns.Any(x => x.FieldName == name)) return;
            // mapnames must contain the name, or the indexer throws; hidden columns get
            // VisibleIndex -1.
            gle_aaht.Properties.View.Columns.Add(new DevExpress.XtraGrid.Columns.GridColumn
            {
                Caption = mapnames[name],
                FieldName = name,
                Visible = visible,
                VisibleIndex = visible ? index : -1
            });
        }

        /// <summary>
        /// Binds the send-method lookup to the send methods valid for the configured provider and
        /// attaches its change handler.
        /// </summary>
        private void InitProvider()
        {
            MyDATAProviders provider = (MyDATAProviders)tornevo.Core.API.Invoices._UseMyDATAProvider;
            bool isAppPro = provider == MyDATAProviders.Provider_Service;
            NotifySendMethod defsendmet = (NotifySendMethod)Provider_OptionsSendMethod.ValueInt.Value;
            // The Default entry gets its own caption, passed "Application" when the provider is
            // not the service provider; for the service provider the translated configured default
            // method is appended in parentheses.
            string caption_fordefault = tornevo.Core.API.Utils.TranslateUtils.TranslateEnum((string)null, NotifySendMethod.Default, (string)null, !isAppPro ? "Application" : null);
            if (isAppPro) caption_fordefault += " (" + tornevo.Core.API.Utils.TranslateUtils.TranslateEnum(defsendmet, (string)null) + ")";
            // Union adds the value -1 to the valid methods unless it is already in them; each
            // entry becomes an int value with a translated caption.
            var sendmethods = tornevo.Core.ORM.Model.MyDataUtils.GetValidSendMethods(isAppPro).Union(new[] { unchecked((NotifySendMethod)(-1)) }).Select(x => new { value = (int)x, caption = (x == NotifySendMethod.Default) ? caption_fordefault : tornevo.Core.API.Utils.TranslateUtils.TranslateEnum(x) }).ToList();
            DX.Controls.DXLookup.BindLookupEdit(lue_sendmethod.Properties, sendmethods, "value", "caption");

            DX.Controls.DXLookup.PrepareColumns(lue_sendmethod.Properties);
            lue_sendmethod.EditValueChanged += lue_sendmethod_EditValueChanged;
        }

        /// <summary>
        /// Reads the send-method option item again on each access.
        /// </summary>
        private tornevo.Core.ORM.Model.OptionsItemValue Provider_OptionsSendMethod => tornevo.Core.Configuration.options.GetItem(OptItems.MyDataProvider_tornevo_SendMethod);

        private void LoadProvider()
        {
        }

        private void SaveProvider()
        {
            // Copies the AAHT editor's value into the ORM object; a non-string value stores null.
            Current_ORMObject.B2G_AAHTCode = gle_aaht.EditValue as string;
        }

        /// <summary>
        /// Copies the status, dispatch country and entity type fields from the stored record into
        /// the given object; when no record matches, the object is left unchanged.
        /// </summary>
        private static void LoadUnboundFromDB(tornevo.Core.ORM.Model.Customer ormobj, int selectedCode)
        {
            var ormdb = tornevo.Core.Configuration.conn.ORMObject<tornevo.Core.ORM.Model.Individual>("cust_code = " + selectedCode);
            if (ormdb != null)
            {
                ormobj.LastStatusByGsis = ormdb.LastStatusByGsis;
                ormobj.StatusByGsis = ormdb.StatusByGsis;
                ormobj.DispatchCountryCode = ormdb.DispatchCountryCode;
                ormobj.EntityType = ormdb.EntityType;
            }


        }

        private void UpdateCountryCode()
        {
            // The country lookup runs on a worker task; control changes go through BeginInvoke.
            Task.Run(async () =>
            {
                var cntr_code = cntr_codeComboBoxEdit.EditValue as int?;
                // An empty or non-int editor value becomes -1, which matches no country, so the
                // method returns without changes.
                var country = tornevo.Core.Data.Countries.FirstOrDefault(x => x.Code == (cntr_code ?? -1));
                if (country is null) return;
                BeginInvoke(new System.Action(() =>
                {
                    EnableCustomerType(GetCustomerType(), true);
                    // Greek and EU countries get their own check caption and are enabled only when
                    // the form is not disabled; any other country disables the check and clears
                    // taxa_code.
                    if (country.IsGreek)
                    {
                        customer_downloadgsis.Text = Resource1.CustomersCheckGreekVAT;
                        if (!Metadata.IsDisabled) customer_downloadgsis.Enabled = true;
                    }
                    else if (country.InEuropeanUnion)
                    {
                        customer_downloadgsis.Text = Resource1.CustomersCheckEUVIES;
                        if (!Metadata.IsDisabled) customer_downloadgsis.Enabled = true;
                    }
                    else
                    {
                        customer_downloadgsis.Text = Resource1.CustomersNoVatCheck;
                        customer_downloadgsis.Enabled = false;
                        taxa_codeLookUpEdit.EditValue = null;
                    }
                    ChangeAFMControlPrefix(cntr_code);
                }));

                // AFM validation runs only when the AFM editor holds a non-blank string.
                if (!string.IsNullOrWhiteSpace(cust_afmTextEdit.EditValue as string))
                {
                    await ValidateAFMControl(false);
                }   
                
            });
        }


        private void ChangeAFMControlPrefix(int? cntr_code)
        {
            // The AFM editor buttons depend on both the selected country and the owner's
            // configured country.
            int? org_cntr_code = tornevo.Core._Configuration.options_Owner.CountryCode;
            DX.Controls.CustomerAFMEditor.UpdateButtons(this.cust_afmTextEdit, cntr_code, org_cntr_code);
        }


        /// <summary>
        /// Stores the automatic AFM lookup option inside a transaction; switching it on first asks
        /// for the web service credentials, shown over the top form or else the main form.
        /// </summary>
        private void cust_afmgsisToggleSwitch_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                using (ConnContext c = new (tornevo.Core.Configuration.conn.AskForCurrentVersion()))
                {
                    c.BeginTransaction();

                    if (cust_afmgsisToggleSwitch.IsOn)
                    {
                        var topform = DX.Forms.FormUtils.GetTopForm() ?? _Program.mainFormNew;
                        DaltaVio.WebRequests.AFMGSISWebRequest.GetCredentials(false, topform);
                    }

                    tornevo.Core.Configuration.options.opt_auto_afmgsis = cust_afmgsisToggleSwitch.IsOn;
                    tornevo.Core.Configuration.options.SaveChanges();

                    c.Commit();


                }
                

            }
            catch (Exception exc)
            {
                // On failure the static connection state is reset before the error is handled, so
                // later operations do not reuse it.
                tornevo.Core.Sql.ConnContext.ResetStatic();
                tornevo.Core.Translations.HandleDBExceptions(exc);
            }
        }

        

        /// <summary>
        /// Builds the Individual object from the current bound row and its custom field values,
        /// then initialises the custom fields control with it; with no current row it returns null
        /// and the control is not initialised.
        /// </summary>
        public tornevo.Core.ORM.Model.Customer CreateORMFromBindSource()
        {
            tornevo.Core.ORM.Model.Individual ormobj = null;
            if (customersBindingSource.Current is DataRowView drv && drv.Row != null)
            {
                var customfields_values = customFields_UI_Customer1.GetCustomFieldValues("customers", Metadata.SelectedCode);
                ormobj = new tornevo.Core.ORM.Model.Individual(drv.Row, customfields_values);
                customFields_UI_Customer1.Init("customers", Metadata, ormobj, 2); // "customers" because it's "ORM_" + "Customers"
            }
            return ormobj;
        }

        private tornevo.Core.ORM.Model.CustomerTypeEnum GetCustomerType(object customersbs)
        {
            // Throws if the argument is not a DataRowView, because of the as-cast.
            return (tornevo.Core.ORM.Model.CustomerTypeEnum)(customersbs as DataRowView).Row["cust_isindividual"];
        }

        private void fcustomerOKButton_Click(object sender, EventArgs e)
        {
            SaveAll();
        }

        private void tabbedControlGroup1_SelectedPageChanged(object sender, DevExpress.XtraLayout.LayoutTabPageChangedEventArgs e)
        {
            // Transactions are bound only when the tab is newly entered, the customer already
            // exists, and they were not bound before.
            if (e.Page.Name == "TransactionsTabPage" && e.PrevPage.Name != "TransactionsTabPage" && Metadata.SelectedCode > 0)
            {
                if (!invoicesloaded)
                {
                    BindTransactions();
                }

            }
        }

        private void BindTransactions()
        {
            // The query receives the customer code, the start date, and the day after the end
            // date, all as yyyy-MM-dd.
            Metadata.FullBindQuery(ref t_CustomersDebitBindingSource, "tcud_code",
               Metadata.SelectedCode,
               string.Format(tornevo.Core.ORM.Model.Customer.Queries.T_CustomerDebit,
               Metadata.SelectedCode,
               ucDateRange1.GetDateTimeValueStart.ToString("yyyy-MM-dd"),
               ucDateRange1.GetDateTimeValueEnd.AddDays(1).ToString("yyyy-MM-dd")), null, MetaData.T_LIST, true);
            // Setting the flag stops the tab handler and ContactCard from binding again; the grid
            // is then sorted by date ascending.
            invoicesloaded = true;
            gridView1.Columns["tcud_date"].SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
        }

        /// <summary>
        /// Makes sure the transactions are bound, saves, and shows a contact report for
        /// Current_ORMObject with the transactions grid added as a detail band.
        /// </summary>
        public void ContactCard() 
        {
            if (!invoicesloaded)
            {
                BindTransactions();
            }

            // The date range is read before SaveAll and written back after it, so the report uses
            // the range chosen before saving.
            var selectedstart = ucDateRange1.GetDateTimeValueStart;
            var selectedend = ucDateRange1.GetDateTimeValueEnd;
            SaveAll();
            ucDateRange1.DateEditStart = selectedstart;
            ucDateRange1.DateEditEnd = selectedend;
            var rep = new DaltaVio.ReportFiles.ContactReport(this.Activity,
                ucDateRange1.GetDateTimeValueStart, ucDateRange1.GetDateTimeValueEnd)
            { 
                DataSource = new List<tornevo.Core.ORM.Model.Customer>() { this.Current_ORMObject } 
            };

            ReportFiles.ReportsHelper.AddGridAsDetailBand(rep, t_CustomersDebitGridControl);
            rep.Font = tornevo.Core.AppAppearanceCore.DefaultFont;
            ReportFiles.ReportsHelper.ShowReportPreview(rep, "dialog-cust-transactions");
        }


        public void tool_createinvoice(object sender, EventArgs e)
        {
            // Opens a new invoice with cust_code filled in from this form.
            Main.NewInvoice(this, new Dictionary<string, object>
            {
                { "cust_code", Metadata.SelectedCode }
            });
        }

        public void CreateRelativeVoucher(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The first argument attached to the clicked bar item is the task number; no app id is
            // passed.
            var parameters = Metadata.GetArgsOfBarItem(sender);
            int task = (int)parameters[0];
            int? apps_id = null;
            var at = Activity;

            tornevo.Core.PersistentData.ObjectLists.CreateRelativeVoucher(task, apps_id,
                at, new tornevo.Core.Dict { { "cust_code", Metadata.SelectedCode } });

            
            // The hosting form closes once the voucher has been created.
            Metadata.GetSimpleForm().Close();
        }

        public int selectedcountry
        {
            get
            {
                // Returns -1 when the country editor does not hold an int.
                return cntr_codeComboBoxEdit.EditValue is int
                    ? (int)cntr_codeComboBoxEdit.EditValue : -1;
            }

        }

        public override void ReloadData()
        {
            base.ReloadData();
            // Runs the full load again, which rebuilds Current_ORMObject and rebinds the queries.
            FCustomer_Load(null, null);
        }

        private void gridView1_CustomUnboundColumnData(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs e)
        {
            if (e.IsGetData)
            {
                // The invoice texts are built only when all four invoice fields can be read; a
                // missing invi_code, type, intcode or variation type sends the row to the else
                // branch.
                if (e.Row is DataRowView drv &&
                    ConvertOrNull<int>(drv.Row["invi_code"]) is int inviCode &&
                    ConvertOrNull<int>(drv.Row["invi_type"]) is int inviType &&
                    drv.Row["invi_intcode"] as string is string inviIntCode &&
                    ConvertOrNull<int>(drv.Row["invi_variationtype"]) is int inviVarType)
                {
                    if (e.Column.Name == "invoicename")
                    {
                        var n = drv.Row["vtse_name"] as string;
                        // A voucher series name is followed by " - " before the number; when it is
                        // null, the number follows the short type name directly.
                        if (n is not null) n += " - ";
                        // The invoice name is an HTML link whose href is the invoice code, showing
                        // the short type name, the series and the trimmed internal code.
                        e.Value = $@"<a href=""{inviCode}"">{tornevo.Core.PersistentData.ObjectLists.GetVoucherType(inviType).NameShort} {n}{inviIntCode.Trim()}</a>";
                    }
                    else if (e.Column.Name == "invi_type")
                    {
                        // The type column joins the full voucher type name and the deviation text
                        // for the variation type.
                        e.Value = string.Format("{0}{1}", tornevo.Core.PersistentData.ObjectLists.GetVoucherType(inviType).Name,
                            tornevo.Core.ORM.Model.Invoice.GetDeviationTypeForName((TransmittedByRecipient)inviVarType));
                    }
                }
                else
                {
                    if (e.Column.Name == "invi_type")
                    {
                        // Rows without complete invoice data show a fixed resource text in the
                        // type column only.
                        e.Value = Resource1.EKMETAFORAS;
                    }
                }
            
            }
        }

        /// <summary>
        /// Returns null for null or DBNull and for values that cannot be converted; for example
        /// "12" gives 12 and "abc" gives null.
        /// </summary>
        private T? ConvertOrNull<T>(object value) where T : struct
        {
            try
            {
                return (tornevo.Core.API.Utils.TextUtils.IsNullOrDBNull(value)) ? (T?)null
                    : (T)Convert.ChangeType(value, typeof(T));
            }
            catch (Exception)
            {
                return (T?)null;
            }
        }

        private void IncludeCancelledInvoices()
        {
            // A false option gives true, a true option gives false, and a missing value gives true
            // through the null fallback; the grid then refreshes.
            include_cancelled = !tornevo.Core.Configuration2.options.GetItemValueBoolean(tornevo.Core.ORM.Model.OptItems.Reports_IncludeCancelledInvoices) ?? true;
            gridView1.RefreshData();
        }

        #endregion
    }
}
