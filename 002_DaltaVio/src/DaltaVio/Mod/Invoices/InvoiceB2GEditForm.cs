/*
 * A dialog for editing an invoice's B2G fields (contract identifier, budget type, budget
 * identifier and buyer reference) and for showing its B2G publish log history. The constructor
 * builds the layout in code, starts in editable mode, and then fills the editors from the invoice
 * and from the customer's AAHT record. CreateAsync can also fetch the publish logs before the form
 * is shown. Once logs are stored in PublishLogs, SetControls switches the form to a read-only view
 * with a refresh button and a vertical step bar of log entries. Saving validates the inputs,
 * writes them back through SetB2GFields and closes the dialog with OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using DaltaVio.DX.Controls.DXLayout;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.mydata;
using tornevo.Core.API.mydata.Providers;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.SimplifiedHTML;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.ORM.Model.External;
using tornevo.External.API.Parochos;

namespace DaltaVio.Mod.Invoices
{

    /// <summary>
    /// Builds all of its controls in code rather than through a designer, so every layout item and
    /// event hook is created in InitializeComponents.
    /// </summary>
    public class InvoiceB2GEditForm : MyXtraForm
    {
        private B2GInvoiceReferenceControl b2gControl;
        private TextEdit txtAAHTCode, txtContractIdentifier, txtBudgetIdentifier;
        private ComboBoxEdit cmbBudgetType;
        private SimpleButton btnRefresh, btnSave, btnCancel;
        private LayoutControl layoutControl;
        private LayoutControlGroup layoutControlGroupEdit, layoutControlGroupLogs;
        private LayoutControlItem layoutAAHTCode, layoutContractIdentifier, layoutBudgetType, layoutBudgetIdentifier;
        private EmptySpaceItem emptySpaceItemAbove;
        private SimpleSeparator separator;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider;

        /// <summary>
        /// The invoice being edited; BtnSave_Click writes into this same instance rather than
        /// returning new values.
        /// </summary>
        private Invoice currentInvoice;
        /// <summary>
        /// Null until a publish-log query has run through UpdateLogs; SetControls uses null for the
        /// editable mode and non-null for the read-only log view.
        /// </summary>
        private PublishLogsResponse PublishLogs { get; set; }
        /// <summary>
        /// Filled lazily by GetAllControls on first use and then reused, so controls added to the
        /// layout afterwards are not included.
        /// </summary>
        private Control[]? allControls = null;



        /// <summary>
        /// currentInvoice must be assigned before InitializeComponents, because the B2G reference
        /// control is constructed there with it. The 600 width is applied after the buttons are
        /// placed, and their bottom-right anchors then carry them with the right edge.
        /// </summary>
        public InvoiceB2GEditForm(Invoice invoice)
        {
            currentInvoice = invoice;
            InitializeComponents();
            Width = 600;
            BindData();
        }

        

        private void GetAllControls()
        {
            // The helper returns container/control pairs; only the control half (Item2) is kept.
            allControls ??= LayoutDecorations.GetAllControlsWithParentContainers(layoutControl).Select(x => x.Item2).ToArray();
        }

        /// <summary>
        /// Applies a bold font and the app's default read-only background to every BaseEdit found
        /// in the layout.
        /// </summary>
        internal void SetReadonlyStyles(bool setReadonly)
        {
            GetAllControls();
            foreach (BaseEdit item in allControls.OfType<BaseEdit>())
            {
                item.Properties.Appearance.FontStyleDelta = FontStyle.Bold;
                item.Properties.AppearanceReadOnly.BackColor = AppAppearance.DefaultBackColor;
            }
        }

        /// <summary>
        /// Use this factory when logs are wanted, since a constructor cannot await. With getlogs
        /// true, a published invoice has its logs loaded before the form is returned, so it opens
        /// already in the read-only log view.
        /// </summary>
        public static async Task<InvoiceB2GEditForm> CreateAsync(Invoice invoice, bool getlogs)
        {
            var form = new InvoiceB2GEditForm(invoice);
            if (getlogs)
            {
                await form.GetB2GStatus();
            }
            return form;
        }

        /// <summary>
        /// An invoice counts as published to B2G when it has a provider URL.
        /// </summary>
        private bool IsPublishedToB2G() => currentInvoice.GetProviderUrl() != null;
        

        /// <summary>
        /// Calls the API only when all of these hold: the invoice passes IsValidForB2G, it has a
        /// provider URL, the configured client is the Parochos client, and an external system id is
        /// available (given or read from the invoice). Otherwise it returns a fresh Result without
        /// changing the form.
        /// </summary>
        private async Task<Result<PublishLogsResponse>> GetB2GStatus(string? externalSystemId = null)
        {
            var r = new Result<PublishLogsResponse>();
            if (currentInvoice.IsValidForB2G().Finished)
            {
                externalSystemId ??= currentInvoice.GetExternalSystemId();
                if (IsPublishedToB2G() && Configuration.APIClient is ParochosInvoicingClient apiclient_parochos && externalSystemId != null)
                {
                    var req_b2q = new PublishLogsRequest()
                    {
                        externalSystemId = externalSystemId,
                        PublishType = PublishTypeEnum.B2G
                    };
                    var res_b2g = await apiclient_parochos.GetPublishLogs(req_b2q);
                    // Merges the response's messages into r, so they are returned even when the
                    // call did not finish.
                    r.MergeItems(res_b2g);
                    // The log object is copied only on success; otherwise r.Object stays as
                    // constructed, and UpdateLogs stores that in PublishLogs.
                    if (res_b2g.Finished)
                        r.Object = res_b2g.Object;
                    UpdateLogs(r);
                }
            }
            return r;
        }

        /// <summary>
        /// PublishLogs must be set first, because SetControls and SetPublishLogs both branch on it.
        /// </summary>
        private void UpdateLogs(Result<PublishLogsResponse> r)
        {
            PublishLogs = r.Object;
            SetControls();
            SetPublishLogs(layoutControlGroupLogs, r.Errors);
        }

        private void InitializeComponents()
        {
            // Initialize controls
            txtAAHTCode = new DevExpress.XtraEditors.MemoEdit();
            txtContractIdentifier = new TextEdit();
            cmbBudgetType = new ComboBoxEdit();
            // Turns off mouse-wheel changes and typed text, so the budget type can only be one of
            // the BudgetTypeMap values added below.
            cmbBudgetType.Properties.AllowMouseWheel = false;
            cmbBudgetType.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            txtBudgetIdentifier = new TextEdit();
            

            // Instantiate buttons
            btnRefresh = new SimpleButton { Text = "Ανανέωση" };
            btnRefresh.ImageOptions.ImageUri = "SvgImages/XAF/Action_Reload";
            btnRefresh.ImageOptions.SvgImageSize = new Size(16, 16); // Set the size for the SVG image
            btnRefresh.ImageOptions.Location = ImageLocation.MiddleCenter; // Optionally adjust image location
            btnRefresh.Appearance.BackColor = DevExpress.LookAndFeel.DXSkinColors.FillColors.Primary;
            btnRefresh.Appearance.Options.UseBackColor = true; // Ensure the custom color is applied

            btnSave = new SimpleButton { Text = "Αποθήκευση" };
            btnSave.Appearance.BackColor = DevExpress.LookAndFeel.DXSkinColors.FillColors.Primary;
            btnSave.Appearance.Options.UseBackColor = true; // Ensure the custom color is applied
            btnCancel = new SimpleButton { Text = "Κλείσιμο" };

            // Layout control and group
            layoutControl = new LayoutControl();
            layoutControlGroupEdit = new LayoutControlGroup();
            layoutControlGroupLogs = new LayoutControlGroup();

            // Layout items
            layoutAAHTCode = new LayoutControlItem();
            layoutContractIdentifier = new LayoutControlItem();
            layoutBudgetType = new LayoutControlItem();
            layoutBudgetIdentifier = new LayoutControlItem();
            // Caps the trailing empty space at 20 pixels high so it does not take up the group's
            // spare height.
            emptySpaceItemAbove = new EmptySpaceItem() { MaxSize = new Size(0, 20) };

            // Separator
            separator = new SimpleSeparator();

            // Error provider
            dxErrorProvider = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider();

            // Shares the form's error provider, so the reference control's validation marks show
            // alongside the form's own field errors.
            b2gControl = new B2GInvoiceReferenceControl(currentInvoice, dxErrorProvider);

            // Group: Edit
            txtAAHTCode.Properties.ReadOnly = true;
            // The AAHT code is display-only; BindData fills it from the customer's AAHT record.
            layoutAAHTCode.Control = txtAAHTCode;
            layoutAAHTCode.Text = "Κωδικός AAHT";
            layoutAAHTCode.TextLocation = DevExpress.Utils.Locations.Top;
            layoutContractIdentifier.Control = txtContractIdentifier;
            layoutContractIdentifier.Text = "Αναγνωριστικό Σύμβασης";
            layoutContractIdentifier.TextLocation = DevExpress.Utils.Locations.Top;
            layoutBudgetType.Control = cmbBudgetType;
            layoutBudgetType.Text = "Τύπος Προϋπολογισμού";
            layoutBudgetType.TextLocation = DevExpress.Utils.Locations.Top;
            layoutBudgetIdentifier.Control = txtBudgetIdentifier;
            layoutBudgetIdentifier.Text = "Αναγνωριστικό Προϋπολογισμού (Σημείωση)";
            layoutBudgetIdentifier.TextLocation = DevExpress.Utils.Locations.Top;

            // Add controls to the EditGroup
            layoutControlGroupEdit.AddItem(layoutAAHTCode);
            layoutControlGroupEdit.AddItem(layoutContractIdentifier);
            layoutControlGroupEdit.AddItem(layoutBudgetType);
            layoutControlGroupEdit.AddItem(layoutBudgetIdentifier);
            layoutControlGroupEdit.AddItem("Buyer Reference", b2gControl);
            layoutControlGroupEdit.AddItem(emptySpaceItemAbove);

            layoutControl.Top = 10;
            layoutControl.Left = 10;
            layoutControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // Sized from the form's dimensions at this point, before ClientSize is set below; the
            // four-sided anchor then stretches the layout with later size changes.
            layoutControl.Height = Height - 100;
            layoutControl.Width = Width - 34;
            layoutControl.Root.AddGroup(layoutControlGroupEdit);
            layoutControl.Root.AddGroup(layoutControlGroupLogs);

            layoutControlGroupEdit.Text = "Επεξεργασία Στοιχείων";
            layoutControlGroupEdit.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroupLogs.Text = "Καταγραφές";

            // Add controls to the Form
            Controls.Add(layoutControl);
            Controls.Add(btnSave);
            Controls.Add(btnRefresh);
            Controls.Add(btnCancel);

            // Set form properties
            Text = "Επεξεργασία Τιμολογίου";
            IconOptions.ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(400, 600);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            // Removing the handler before adding it keeps a single subscription even if this code
            // runs more than once.
            btnCancel.Click -= BtnCancel_Click;
            btnCancel.Click += BtnCancel_Click;

            // PublishLogs is still null here, so the form always starts in the editable mode.
            SetControls();

            // The combo shows the map's display values; BtnSave_Click maps the chosen text back to
            // its key.
            foreach (var item in Invoice.BudgetTypeMap.Values)
            {
                cmbBudgetType.Properties.Items.Add(item);
            }


            // Save and Refresh share one position, and SetControls shows only one of them at a
            // time. Cancel sits 130 pixels to their right, so with 100-pixel-wide buttons there is
            // a 30-pixel gap. Example: at a width of 416, Save is at 166 and Cancel at 296.
            var bSize = new Size(100, 30);
            var bTop = Height - 80;
            var bLeftSave = Width - 250;
            var bLeftCancel = Width - 120;
            btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnSave.MaximumSize = bSize;
            btnSave.MinimumSize = bSize;
            btnSave.Left = bLeftSave;
            btnSave.Top = bTop;
            btnRefresh.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnRefresh.MaximumSize = bSize;
            btnRefresh.MinimumSize = bSize;
            btnRefresh.Left = bLeftSave;
            btnRefresh.Top = bTop;
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.MaximumSize = bSize;
            btnCancel.MinimumSize = bSize;
            btnCancel.Left = bLeftCancel;
            btnCancel.Top = bTop;
        }

        /// <summary>
        /// Switches between two modes based on PublishLogs. Null gives the editable form with Save.
        /// Non-null locks the editors, shows Refresh instead of Save, and rebuilds the log view.
        /// </summary>
        private void SetControls()
        {
            if (PublishLogs is null)
            {
                btnSave.Click -= BtnSave_Click;
                btnSave.Click += BtnSave_Click;
                btnSave.Visible = true;
                btnSave.Enabled = true;
                btnCancel.Enabled = true;
                btnRefresh.Visible = false;
                // Reserves 260 pixels of height for the logs group even while it holds no items.
                layoutControlGroupLogs.Height = 260;
                b2gControl.SetReadonlyStyles(false);
                SetReadonlyStyles(false);

            }
            else
            {
                btnRefresh.Visible = true;
                btnRefresh.Click -= BtnRefresh_Click;
                btnRefresh.Click += BtnRefresh_Click;
                btnSave.Visible = false;
                btnCancel.Enabled = true;

                // This branch sets the editors to read-only; the editable branch does not set
                // ReadOnly back to false.
                txtBudgetIdentifier.Properties.ReadOnly = true;
                txtContractIdentifier.Properties.ReadOnly = true;
                cmbBudgetType.Properties.ReadOnly = true;
                b2gControl.SetReadonlyStyles(true);
                SetReadonlyStyles(true);

                // Forces the logs group to be visible so the step bar appears once logs exist.
                layoutControlGroupLogs.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                SetPublishLogs(layoutControlGroupLogs, null);
            }
        }

        /// <summary>
        /// Creates one step item per log, in the order given. Each item's icon and optional
        /// indicator colour come from GetStatusDetails, and its two content blocks hold the status
        /// and the message with its timestamp.
        /// </summary>
        public static StepProgressBar CreateStepProgressBar(List<PublishLogs> logs)
        {
            // Initialize the StepProgressBar
            var stepProgressBar = new StepProgressBar
            {
                Dock = DockStyle.Top,
                Height = 200,
                Orientation = Orientation.Vertical,
                IndicatorLineThickness = 2,
                ShadowDrawMode = DevExpress.XtraEditors.StepProgressBarShadowDrawMode.BeforeContent,
                ShadowSize = 15,
                DistanceBetweenContentBlockElements = 5,
                ContentAlignment = ContentAlignment.TopLeft,
                AllowHtmlText = DevExpress.Utils.DefaultBoolean.True
            };

            // Add items dynamically based on logs
            foreach (var log in logs)
            {
                var statusDetails = GetStatusDetails(log.Status);

                var stepItem = new StepProgressBarItem
                {
                    Options = { Indicator = { ActiveStateDrawMode = IndicatorDrawMode.ActiveStateImage } },
                };
                stepItem.Options.Indicator.ActiveStateImageOptions.SvgImageSize = new Size(20, 20);
                stepItem.Options.Indicator.ActiveStateImageOptions.ImageUri = statusDetails.Icon;
                // The status name goes through SimplifiedHTML.Size for the HTML-enabled caption; a
                // null result falls back to an empty string.
                stepItem.ContentBlock1.Caption = SimplifiedHTML.Size(log.Status.ToString(), 1, true) ?? "";
                stepItem.ContentBlock2.Caption = log.Message ?? "";
                stepItem.ContentBlock2.Description = log.Timestamp.ToString(FieldFormatString.datetime);
                // Every item is set Inactive, so no step is shown as the current one.
                stepItem.State = StepProgressBarItemState.Inactive;
                stepItem.ContentBlock1.Appearance.Caption.FontStyleDelta = FontStyle.Bold;
                stepItem.ContentBlock2.Appearance.Caption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
                stepItem.ContentBlock2.Appearance.Caption.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
                stepItem.ContentBlock2.Appearance.Caption.FontSizeDelta = -1;
                stepItem.ContentBlock2.Appearance.Caption.FontStyleDelta = FontStyle.Bold;
                // The indicator colour is set only when the status attribute defines a dialog
                // type; otherwise the skin default stays.
                if (statusDetails.Color != null)
                    stepItem.Appearance.ActiveIndicatorColor = statusDetails.Color.Value;

                stepProgressBar.Items.Add(stepItem);
            }

            return stepProgressBar;
        }

        /// <summary>
        /// Clears the group first, so repeated calls replace the step bar instead of stacking a new
        /// one each time. With no PublishLogs, the group is left empty.
        /// </summary>
        private void SetPublishLogs(LayoutControlGroup group, IEnumerable<ResultItem>? errors)
        {
            group.Clear();

            if (PublishLogs is null)
                return;

            // Create the StepProgressBar
            var logs = Enumerable.Reverse(PublishLogs.PublishLogs).ToList();
            var stepProgressBar = CreateStepProgressBar(logs);

            // Add the StepProgressBar to the layout group
            var layoutItem = new LayoutControlItem
            {
                Control = stepProgressBar,
                TextVisible = false 
            };
            group.AddItem(layoutItem);
        }



        /// <summary>
        /// Reads the LogStatusAttribute on the enum member for the icon URI. The colour is null
        /// when that attribute has no DialogType.
        /// </summary>
        public static (string Icon, Color? Color) GetStatusDetails(B2GPublishStatus status)
        {
            var attr = EnumUtils.GetEnumAttr<LogStatusAttribute, B2GPublishStatus>(status, false);
            return (attr.Icon, attr.DialogType.HasValue ? XtraOutExtra.DialogTypeToColor(attr.DialogType.Value) : (Color?)null);
        }        

        /// <summary>
        /// Returns early when there is no invoice or no customer. The contract and budget editors
        /// are filled only when an AAHT record is found, while the buyer reference data is passed
        /// to the reference control either way.
        /// </summary>
        private async void BindData()
        {
            if (currentInvoice == null) return;

            var customer = currentInvoice.GetCustomerFK();
            if (customer is null)
            {
                return;
            }

            AAHTRecord aaht = await ((Customer)customer).GetAAHTRecord();
            if (aaht != null)
            {
                txtAAHTCode.Text = aaht.Description;
                txtContractIdentifier.Text = currentInvoice.B2G_ContractIdentifier;
                // With no stored budget type, EditValue becomes null and the combo shows nothing
                // selected; otherwise it shows the mapped display text.
                cmbBudgetType.EditValue = currentInvoice.B2G_BudgetType.HasValue ? Invoice.BudgetTypeMap[currentInvoice.B2G_BudgetType] : null;
                txtBudgetIdentifier.Text = currentInvoice.B2G_BudgetIdentifier;
            }

            if (currentInvoice.B2G_InvoiceReferenceData is not null)
                b2gControl.SetInvoiceReferenceData(currentInvoice.B2G_InvoiceReferenceData);

            if (!string.IsNullOrEmpty(currentInvoice.B2G_BuyerReference))
                b2gControl.SetB2G_BuyerReference(currentInvoice.B2G_BuyerReference);
        }

        
        /// <summary>
        /// Re-queries the API; when the request is made, UpdateLogs rebuilds the control mode and
        /// the step bar from the new response.
        /// </summary>
        private async void BtnRefresh_Click(object sender, EventArgs e)
        {
            await GetB2GStatus();
        }

        /// <summary>
        /// Runs every check before returning, so all invalid fields are marked in one pass. Errors
        /// are cleared first so that corrected fields lose their old marks.
        /// </summary>
        private void BtnSave_Click(object sender, EventArgs e)
        {
            dxErrorProvider.ClearErrors();
            bool ok = true;

            if (string.IsNullOrWhiteSpace(txtContractIdentifier.Text))
            {
                dxErrorProvider.SetError(txtContractIdentifier, "Contract Identifier cannot be empty.");
                ok = false;
            }

            if (cmbBudgetType.EditValue == null)
            {
                dxErrorProvider.SetError(cmbBudgetType, "Budget Type must be selected.");
                ok = false;
            }

            if (string.IsNullOrWhiteSpace(txtBudgetIdentifier.Text))
            {
                dxErrorProvider.SetError(txtBudgetIdentifier, "Budget Identifier cannot be empty.");
                ok = false;
            }

            if (!b2gControl.ValidateControls())
            {
                ok = false;
            }

            if (!ok)
            {
                return;
            }

            // Save the form data to the invoice
            var budgetType = Invoice.BudgetTypeMap.FirstOrDefault(x => x.Value == cmbBudgetType.EditValue.ToString()).Key;
            // Writes the validated values into the invoice through SetB2GFields, together with the
            // reference control's BT10ReferenceString.
            currentInvoice.SetB2GFields(txtContractIdentifier.Text, budgetType, txtBudgetIdentifier.Text, b2gControl?.BT10ReferenceString);

            // Close the form with OK result
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Closes with Cancel without calling SetB2GFields, so none of the edited values reach the
        /// invoice through this form.
        /// </summary>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
