using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using DevExpress.XtraLayout;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraPivotGrid;

namespace DaltaVio
{
    public partial class InvoiceForm : MyUserControlInvoice, IUCExtension, ISupportInitializeNotification, ISupportInitialize
    {
        private void InitializeComponentPart4()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InvoiceForm));
            // rg_transbyrecipient.Properties
            ((DevExpress.Utils.ImageOptions)(rg_transbyrecipient.Properties.ContextImageOptions)).SvgImageSize = new System.Drawing.Size(20, 20);
            rg_transbyrecipient.Properties.DisplayMember = "Value";
            rg_transbyrecipient.Properties.DropDownRows = 2;
            rg_transbyrecipient.Properties.NullText = resources.GetString("rg_transbyrecipient.Properties.NullText");
            rg_transbyrecipient.Properties.PopupWidthMode = DevExpress.XtraEditors.PopupWidthMode.ContentWidth;
            rg_transbyrecipient.Properties.ValueMember = "Key";
            rg_transbyrecipient.StyleController = layoutControl1;
            // 
            // me_mydata_status
            // 
            me_mydata_status.Cursor = Cursors.Hand;
            resources.ApplyResources(me_mydata_status, "me_mydata_status");
            me_mydata_status.MenuManager = barManager1;
            me_mydata_status.Name = "me_mydata_status";
            me_mydata_status.Properties.AllowFocused = false;
            me_mydata_status.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
            me_mydata_status.Properties.AutoHeight = (bool)resources.GetObject("me_mydata_status.Properties.AutoHeight");
            me_mydata_status.Properties.ReadOnly = true;
            me_mydata_status.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            me_mydata_status.Properties.UseReadOnlyAppearance = false;
            me_mydata_status.StyleController = layoutControl1;
            me_mydata_status.TabStop = false;
            me_mydata_status.Tag = " alwaysenabled ";
            // 
            // ce_isDeliveryNote
            // 
            resources.ApplyResources(ce_isDeliveryNote, "ce_isDeliveryNote");
            ce_isDeliveryNote.MenuManager = barManager1;
            ce_isDeliveryNote.Name = "ce_isDeliveryNote";
            ce_isDeliveryNote.Properties.Caption = resources.GetString("ce_isDeliveryNote.Properties.Caption");
            ce_isDeliveryNote.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            ce_isDeliveryNote.StyleController = layoutControl1;
            // 
            // dt_dispatch_date
            // 
            resources.ApplyResources(dt_dispatch_date, "dt_dispatch_date");
            dt_dispatch_date.MenuManager = barManager1;
            dt_dispatch_date.Name = "dt_dispatch_date";
            dt_dispatch_date.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            dt_dispatch_date.Properties.Appearance.Options.UseTextOptions = true;
            dt_dispatch_date.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            dt_dispatch_date.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("dt_dispatch_date.Properties.Buttons")) });
            dt_dispatch_date.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("dt_dispatch_date.Properties.CalendarTimeProperties.Buttons")) });
            ((MaskSettings<MaskType>)dt_dispatch_date.Properties.MaskSettings).Set("mask", "dd/MM/yyyy");
            ((MaskSettings<MaskType>)dt_dispatch_date.Properties.MaskSettings).Set("useAdvancingCaret", true);
            dt_dispatch_date.StyleController = layoutControl1;
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(layoutControlGroup1, "layoutControlGroup1");
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            invoiceformbasicgrid,
            emptySpaceItem1,
            lciFinalStatus,
            lciSign,
            lcgBottomControls,
            lcgAddresses,
            emptyspace_abovegrid,
            emptySpaceItem8,
            lcg_header_left,
            lcg_mydata,
            lcg_header_right,
            lcg_header_middle});
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            layoutControlGroup1.Size = new System.Drawing.Size(1419, 663);
            layoutControlGroup1.TextVisible = false;
            // 
            // invoiceformbasicgrid
            // 
            invoiceformbasicgrid.Control = invoiceItemsGridControl;
            resources.ApplyResources(invoiceformbasicgrid, "invoiceformbasicgrid");
            invoiceformbasicgrid.Location = new System.Drawing.Point(0, 219);
            invoiceformbasicgrid.MinSize = new System.Drawing.Size(207, 100);
            invoiceformbasicgrid.Name = "invoiceformbasicgrid";
            invoiceformbasicgrid.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            invoiceformbasicgrid.Size = new System.Drawing.Size(1415, 100);
            invoiceformbasicgrid.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            invoiceformbasicgrid.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            resources.ApplyResources(emptySpaceItem1, "emptySpaceItem1");
            emptySpaceItem1.Location = new System.Drawing.Point(0, 319);
            emptySpaceItem1.MaxSize = new System.Drawing.Size(0, 10);
            emptySpaceItem1.MinSize = new System.Drawing.Size(10, 10);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new System.Drawing.Size(1415, 10);
            emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            // 
            // lciFinalStatus
            // 
            lciFinalStatus.Control = lcFinalStatus;
            resources.ApplyResources(lciFinalStatus, "lciFinalStatus");
            lciFinalStatus.Location = new System.Drawing.Point(0, 635);
            lciFinalStatus.MaxSize = new System.Drawing.Size(168, 17);
            lciFinalStatus.MinSize = new System.Drawing.Size(168, 17);
            lciFinalStatus.Name = "lciFinalStatus";
            lciFinalStatus.Size = new System.Drawing.Size(168, 24);
            lciFinalStatus.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            lciFinalStatus.TextVisible = false;
            lciFinalStatus.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // lciSign
            // 
            lciSign.Control = lcSign;
            resources.ApplyResources(lciSign, "lciSign");
            lciSign.Location = new System.Drawing.Point(168, 635);
            lciSign.MaxSize = new System.Drawing.Size(0, 24);
            lciSign.MinSize = new System.Drawing.Size(4, 24);
            lciSign.Name = "lciSign";
            lciSign.Size = new System.Drawing.Size(1247, 24);
            lciSign.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            lciSign.TextVisible = false;
            // 
            // lcgBottomControls
            // 
            lcgBottomControls.AppearanceGroup.Options.UseTextOptions = true;
            lcgBottomControls.AppearanceGroup.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(lcgBottomControls, "lcgBottomControls");
            lcgBottomControls.ExpandButtonMode = DevExpress.Utils.Controls.ExpandButtonMode.Inverted;
            lcgBottomControls.ExpandOnDoubleClick = true;
            lcgBottomControls.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            pmethodsanalysis,
            lcg_customfieldspanel,
            layoutControlGroup2,
            layoutControlGroup3,
            customerDebt});
            lcgBottomControls.Location = new System.Drawing.Point(0, 329);
            lcgBottomControls.Name = "lcgBottomControls";
            lcgBottomControls.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            lcgBottomControls.Size = new System.Drawing.Size(1415, 306);
            lcgBottomControls.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            lcgBottomControls.TextVisible = false;
            // 
            // pmethodsanalysis
            // 
            pmethodsanalysis.Control = pmethodsanalysisTextEdit;
            resources.ApplyResources(pmethodsanalysis, "pmethodsanalysis");
            pmethodsanalysis.Location = new System.Drawing.Point(0, 0);
            pmethodsanalysis.Name = "pmethodsanalysis";
            pmethodsanalysis.Size = new System.Drawing.Size(394, 24);
            pmethodsanalysis.TextSize = new System.Drawing.Size(122, 13);
            // 
            // lcg_customfieldspanel
            // 
            lcg_customfieldspanel.AppearanceGroup.BackColor = System.Drawing.Color.Transparent;
            lcg_customfieldspanel.AppearanceGroup.Options.UseBackColor = true;
            lcg_customfieldspanel.AppearanceGroup.Options.UseTextOptions = true;
            lcg_customfieldspanel.AppearanceGroup.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lcg_customfieldspanel.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            layoutControlItem6});
            lcg_customfieldspanel.Location = new System.Drawing.Point(394, 0);
            lcg_customfieldspanel.Name = "lcg_customfieldspanel";
            lcg_customfieldspanel.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            lcg_customfieldspanel.Size = new System.Drawing.Size(450, 304);
            resources.ApplyResources(lcg_customfieldspanel, "lcg_customfieldspanel");
            // 
            // layoutControlItem6
            // 
            layoutControlItem6.Control = customFields_UI_Invoice1;
            resources.ApplyResources(layoutControlItem6, "layoutControlItem6");
            layoutControlItem6.Location = new System.Drawing.Point(0, 0);
            layoutControlItem6.MinSize = new System.Drawing.Size(345, 120);
            layoutControlItem6.Name = "layoutControlItem6";
            layoutControlItem6.Size = new System.Drawing.Size(440, 269);
            layoutControlItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem6.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            layoutControlGroup2.AppearanceGroup.Options.UseTextOptions = true;
            layoutControlGroup2.AppearanceGroup.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            invi_notes,
            layoutControlItem9,
            emptySpaceItem6});
            layoutControlGroup2.Location = new System.Drawing.Point(0, 48);
            layoutControlGroup2.Name = "layoutControlGroup2";
            layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            layoutControlGroup2.Size = new System.Drawing.Size(394, 256);
            resources.ApplyResources(layoutControlGroup2, "layoutControlGroup2");
            // 
            // invi_notes
            // 
            invi_notes.Control = invi_notesTextEdit;
            resources.ApplyResources(invi_notes, "invi_notes");
            invi_notes.Location = new System.Drawing.Point(0, 26);
            invi_notes.MinSize = new System.Drawing.Size(14, 20);
            invi_notes.Name = "invi_notes";
            invi_notes.Size = new System.Drawing.Size(384, 195);
            invi_notes.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            invi_notes.Tag = "lefttooltip_invoicenotes";
            invi_notes.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            invi_notes.TextLocation = DevExpress.Utils.Locations.Top;
            invi_notes.TextToControlDistance = 0;
            invi_notes.TextVisible = false;
            // 
            // layoutControlItem9
            // 
            layoutControlItem9.Control = ddb_templatenotes;
            layoutControlItem9.Location = new System.Drawing.Point(0, 0);
            layoutControlItem9.MaxSize = new System.Drawing.Size(285, 26);
            layoutControlItem9.MinSize = new System.Drawing.Size(285, 26);
            layoutControlItem9.Name = "layoutControlItem9";
            layoutControlItem9.Size = new System.Drawing.Size(285, 26);
            layoutControlItem9.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem9.TextVisible = false;
            // 
            // emptySpaceItem6
            // 
            emptySpaceItem6.Location = new System.Drawing.Point(285, 0);
            emptySpaceItem6.Name = "emptySpaceItem6";
            emptySpaceItem6.Size = new System.Drawing.Size(99, 26);
            // 
            // layoutControlGroup3
            // 
            layoutControlGroup3.AppearanceGroup.Options.UseTextOptions = true;
            layoutControlGroup3.AppearanceGroup.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            empty_discount,
            lci_net_manual,
            lci_totaltax_manual,
            empty_totals_bottom_left,
            total_before_discount,
            total_discount,
            net_total,
            total_tax,
            invi_total,
            __apply_dtax,
            invi_dtax_amount,
            invi_dtax,
            invi_totalafterdtax,
            lci_extraamounts,
            layoutControlItem7,
            lci_deductionsamount,
            lci_extraamounts_vat,
            emptyspace_placeholder_totals,
            lci_totalafterdtax_customer});
            layoutControlGroup3.Location = new System.Drawing.Point(844, 0);
            layoutControlGroup3.Name = "layoutControlGroup3";
            layoutControlGroup3.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            layoutControlGroup3.Size = new System.Drawing.Size(569, 304);
            resources.ApplyResources(layoutControlGroup3, "layoutControlGroup3");
            // 
            // empty_discount
            // 
            resources.ApplyResources(empty_discount, "empty_discount");
            empty_discount.Location = new System.Drawing.Point(0, 5);
            empty_discount.MaxSize = new System.Drawing.Size(25, 48);
            empty_discount.MinSize = new System.Drawing.Size(25, 1);
            empty_discount.Name = "empty_discount";
            empty_discount.Size = new System.Drawing.Size(25, 48);
            empty_discount.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            // 
            // lci_net_manual
            // 
            lci_net_manual.Control = net_manualCheckEdit;
            resources.ApplyResources(lci_net_manual, "lci_net_manual");
            lci_net_manual.Location = new System.Drawing.Point(0, 53);
            lci_net_manual.Name = "lci_net_manual";
            lci_net_manual.Size = new System.Drawing.Size(25, 24);
            lci_net_manual.TextVisible = false;
            // 
            // lci_totaltax_manual
            // 
            lci_totaltax_manual.Control = totaltax_manualCheckEdit;
            resources.ApplyResources(lci_totaltax_manual, "lci_totaltax_manual");
            lci_totaltax_manual.Location = new System.Drawing.Point(0, 77);
            lci_totaltax_manual.Name = "lci_totaltax_manual";
            lci_totaltax_manual.Size = new System.Drawing.Size(25, 24);
            lci_totaltax_manual.TextVisible = false;
            // 
            // empty_totals_bottom_left
            // 
            resources.ApplyResources(empty_totals_bottom_left, "empty_totals_bottom_left");
            empty_totals_bottom_left.Location = new System.Drawing.Point(0, 101);
            empty_totals_bottom_left.MaxSize = new System.Drawing.Size(25, 83);
            empty_totals_bottom_left.MinSize = new System.Drawing.Size(25, 24);
            empty_totals_bottom_left.Name = "empty_totals_bottom_left";
            empty_totals_bottom_left.Size = new System.Drawing.Size(25, 168);
            empty_totals_bottom_left.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            // 
            // total_before_discount
            // 
            total_before_discount.Control = total_before_discountTextEdit;
            resources.ApplyResources(total_before_discount, "total_before_discount");
            total_before_discount.Location = new System.Drawing.Point(25, 5);
            total_before_discount.Name = "total_before_discount";
            total_before_discount.Size = new System.Drawing.Size(534, 24);
            total_before_discount.TextSize = new System.Drawing.Size(122, 13);
            // 
            // total_discount
            // 
            total_discount.Control = total_discountTextEdit;
            resources.ApplyResources(total_discount, "total_discount");
            total_discount.Location = new System.Drawing.Point(25, 29);
            total_discount.MinSize = new System.Drawing.Size(209, 24);
            total_discount.Name = "total_discount";
            total_discount.Size = new System.Drawing.Size(534, 24);
            total_discount.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            total_discount.TextSize = new System.Drawing.Size(122, 13);
            // 
            // net_total
            // 
            net_total.Control = net_totalTextEdit;
            resources.ApplyResources(net_total, "net_total");
            net_total.Location = new System.Drawing.Point(25, 53);
            net_total.MinSize = new System.Drawing.Size(209, 24);
            net_total.Name = "net_total";
            net_total.Size = new System.Drawing.Size(534, 24);
            net_total.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            net_total.TextSize = new System.Drawing.Size(122, 13);
            // 
            // total_tax
            // 
            total_tax.Control = total_taxTextEdit;
            resources.ApplyResources(total_tax, "total_tax");
            total_tax.Location = new System.Drawing.Point(25, 77);
            total_tax.MinSize = new System.Drawing.Size(209, 24);
            total_tax.Name = "total_tax";
            total_tax.Size = new System.Drawing.Size(534, 24);
            total_tax.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            total_tax.TextSize = new System.Drawing.Size(122, 13);
            // 
            // invi_total
            // 
            invi_total.Control = invi_totalTextEdit;
            resources.ApplyResources(invi_total, "invi_total");
            invi_total.Location = new System.Drawing.Point(25, 101);
            invi_total.MaxSize = new System.Drawing.Size(0, 24);
            invi_total.MinSize = new System.Drawing.Size(179, 24);
            invi_total.Name = "invi_total";
            invi_total.Size = new System.Drawing.Size(534, 24);
            invi_total.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            invi_total.TextSize = new System.Drawing.Size(122, 13);
            // 
            // __apply_dtax
            // 
            __apply_dtax.Control = apply_dtax;
            resources.ApplyResources(__apply_dtax, "__apply_dtax");
            __apply_dtax.Location = new System.Drawing.Point(25, 173);
            __apply_dtax.MaxSize = new System.Drawing.Size(162, 24);
            __apply_dtax.MinSize = new System.Drawing.Size(162, 24);
            __apply_dtax.Name = "__apply_dtax";
            __apply_dtax.Size = new System.Drawing.Size(162, 24);
            __apply_dtax.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            __apply_dtax.TextSize = new System.Drawing.Size(122, 13);
            // 
            // invi_dtax_amount
            // 
            invi_dtax_amount.Control = invi_dtax_amountTextEdit;
            resources.ApplyResources(invi_dtax_amount, "invi_dtax_amount");
            invi_dtax_amount.Location = new System.Drawing.Point(383, 173);
            invi_dtax_amount.Name = "invi_dtax_amount";
            invi_dtax_amount.Size = new System.Drawing.Size(176, 24);
            invi_dtax_amount.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            invi_dtax_amount.TextToControlDistance = 0;
            invi_dtax_amount.TextVisible = false;
            // 
            // invi_dtax
            // 
            invi_dtax.Control = invi_dtaxSpinEdit;
            resources.ApplyResources(invi_dtax, "invi_dtax");
            invi_dtax.Location = new System.Drawing.Point(327, 173);
            invi_dtax.Name = "invi_dtax";
            invi_dtax.Size = new System.Drawing.Size(56, 24);
            invi_dtax.TextVisible = false;
            // 
            // invi_totalafterdtax
            // 
            invi_totalafterdtax.Control = invi_totalafterdtaxTextEdit;
            resources.ApplyResources(invi_totalafterdtax, "invi_totalafterdtax");
            invi_totalafterdtax.Location = new System.Drawing.Point(25, 221);
            invi_totalafterdtax.MaxSize = new System.Drawing.Size(0, 24);
            invi_totalafterdtax.MinSize = new System.Drawing.Size(179, 24);
            invi_totalafterdtax.Name = "invi_totalafterdtax";
            invi_totalafterdtax.Size = new System.Drawing.Size(534, 24);
            invi_totalafterdtax.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            invi_totalafterdtax.TextSize = new System.Drawing.Size(122, 13);
            // 
            // lci_extraamounts
            // 
            lci_extraamounts.Control = te_totalextraamounts;
            lci_extraamounts.Location = new System.Drawing.Point(25, 125);
            lci_extraamounts.Name = "lci_extraamounts";
            lci_extraamounts.Size = new System.Drawing.Size(534, 24);
            resources.ApplyResources(lci_extraamounts, "lci_extraamounts");
            lci_extraamounts.TextSize = new System.Drawing.Size(122, 13);
            // 
            // layoutControlItem7
            // 
            layoutControlItem7.Control = tle_withheldcategory;
            layoutControlItem7.Location = new System.Drawing.Point(187, 173);
            layoutControlItem7.Name = "layoutControlItem7";
            layoutControlItem7.Size = new System.Drawing.Size(140, 24);
            layoutControlItem7.TextVisible = false;
            // 
            // lci_deductionsamount
            // 
            lci_deductionsamount.Control = te_totaldeductionsamount;
            lci_deductionsamount.Location = new System.Drawing.Point(25, 197);
            lci_deductionsamount.Name = "lci_deductionsamount";
            lci_deductionsamount.Size = new System.Drawing.Size(534, 24);
            resources.ApplyResources(lci_deductionsamount, "lci_deductionsamount");
            lci_deductionsamount.TextSize = new System.Drawing.Size(122, 13);
            // 
            // lci_extraamounts_vat
            // 
            lci_extraamounts_vat.Control = te_totalextraamounts_vat;
            lci_extraamounts_vat.Location = new System.Drawing.Point(25, 149);
            lci_extraamounts_vat.Name = "lci_extraamounts_vat";
            lci_extraamounts_vat.Size = new System.Drawing.Size(534, 24);
            resources.ApplyResources(lci_extraamounts_vat, "lci_extraamounts_vat");
            lci_extraamounts_vat.TextSize = new System.Drawing.Size(122, 13);
            // 
            // emptyspace_placeholder_totals
            // 
            emptyspace_placeholder_totals.Location = new System.Drawing.Point(0, 0);
            emptyspace_placeholder_totals.MinSize = new System.Drawing.Size(300, 5);
            emptyspace_placeholder_totals.Name = "item0";
            emptyspace_placeholder_totals.Size = new System.Drawing.Size(559, 5);
            emptyspace_placeholder_totals.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            // 
            // lci_totalafterdtax_customer
            // 
            lci_totalafterdtax_customer.Control = te_totalafterdtax_customer;
            lci_totalafterdtax_customer.Location = new System.Drawing.Point(25, 245);
            lci_totalafterdtax_customer.MaxSize = new System.Drawing.Size(0, 24);
            lci_totalafterdtax_customer.MinSize = new System.Drawing.Size(179, 24);
            lci_totalafterdtax_customer.Name = "lci_totalafterdtax_customer";
            lci_totalafterdtax_customer.Size = new System.Drawing.Size(534, 24);
            lci_totalafterdtax_customer.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            resources.ApplyResources(lci_totalafterdtax_customer, "lci_totalafterdtax_customer");
            lci_totalafterdtax_customer.TextSize = new System.Drawing.Size(122, 13);
            // 
            // customerDebt
            // 
            customerDebt.Control = customerDebtTextEdit;
            resources.ApplyResources(customerDebt, "customerDebt");
            customerDebt.Location = new System.Drawing.Point(0, 24);
            customerDebt.Name = "customerDebt";
            customerDebt.Size = new System.Drawing.Size(394, 24);
            customerDebt.TextSize = new System.Drawing.Size(122, 13);
            // 
            // lcgAddresses
            // 
            resources.ApplyResources(lcgAddresses, "lcgAddresses");
            lcgAddresses.ExpandButtonMode = DevExpress.Utils.Controls.ExpandButtonMode.Inverted;
            lcgAddresses.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            invi_billto,
            invi_shipto,
            emptySpaceItem2});
            lcgAddresses.Location = new System.Drawing.Point(0, 133);
            lcgAddresses.Name = "lcgAddresses";
            lcgAddresses.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            lcgAddresses.Size = new System.Drawing.Size(1415, 76);
            lcgAddresses.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            lcgAddresses.TextVisible = false;
            // 
            // invi_billto
            // 
            invi_billto.Control = invi_billtoTextEdit;
            resources.ApplyResources(invi_billto, "invi_billto");
            invi_billto.Location = new System.Drawing.Point(0, 0);
            invi_billto.MaxSize = new System.Drawing.Size(0, 100);
            invi_billto.MinSize = new System.Drawing.Size(103, 70);
            invi_billto.Name = "invi_billto";
            invi_billto.Size = new System.Drawing.Size(634, 70);
            invi_billto.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            invi_billto.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            invi_billto.TextLocation = DevExpress.Utils.Locations.Top;
            invi_billto.TextSize = new System.Drawing.Size(99, 18);
            invi_billto.TextToControlDistance = 5;
            // 
            // invi_shipto
            // 
            invi_shipto.Control = invi_shiptoTextEdit;
            resources.ApplyResources(invi_shipto, "invi_shipto");
            invi_shipto.Location = new System.Drawing.Point(644, 0);
            invi_shipto.MinSize = new System.Drawing.Size(103, 43);
            invi_shipto.Name = "invi_shipto";
            invi_shipto.Size = new System.Drawing.Size(765, 70);
            invi_shipto.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            invi_shipto.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            invi_shipto.TextLocation = DevExpress.Utils.Locations.Top;
            invi_shipto.TextSize = new System.Drawing.Size(99, 18);
            invi_shipto.TextToControlDistance = 5;
            // 
            // emptySpaceItem2
            // 
            emptySpaceItem2.Location = new System.Drawing.Point(634, 0);
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Size = new System.Drawing.Size(10, 70);
            // 
            // emptyspace_abovegrid
            // 
            resources.ApplyResources(emptyspace_abovegrid, "emptyspace_abovegrid");
            emptyspace_abovegrid.Location = new System.Drawing.Point(0, 209);
            emptyspace_abovegrid.MaxSize = new System.Drawing.Size(0, 10);
            emptyspace_abovegrid.MinSize = new System.Drawing.Size(104, 10);
            emptyspace_abovegrid.Name = "emptyspace_abovegrid";
            emptyspace_abovegrid.Size = new System.Drawing.Size(1415, 10);
            emptyspace_abovegrid.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            // 
            // emptySpaceItem8
            // 
            emptySpaceItem8.Location = new System.Drawing.Point(0, 128);
            emptySpaceItem8.MaxSize = new System.Drawing.Size(0, 5);
            emptySpaceItem8.MinSize = new System.Drawing.Size(10, 5);
            emptySpaceItem8.Name = "emptySpaceItem8";
            emptySpaceItem8.Size = new System.Drawing.Size(1415, 5);
            emptySpaceItem8.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            // 
            // lcg_header_left
            // 
            lcg_header_left.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            cust_code,
            layoutControlItem8,
            invi_taxtype,
            layoutControlItem2,
            li_countryforvat,
            emptySpaceItem3,
            emptySpaceItem5,
            li_dispatchcountry,
            li_isDeliveryNote,
            li_reverseDeliveryNote,
            emptySpaceItem9});
            lcg_header_left.Location = new System.Drawing.Point(0, 45);
            lcg_header_left.Name = "lcg_header_left";
            lcg_header_left.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            lcg_header_left.Size = new System.Drawing.Size(680, 83);
            lcg_header_left.TextVisible = false;
            // 
            // cust_code
            // 
            cust_code.AppearanceItemCaption.Options.UseTextOptions = true;
            cust_code.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            cust_code.Control = cust_codeGridLookup;
            resources.ApplyResources(cust_code, "cust_code");
            cust_code.Location = new System.Drawing.Point(0, 0);
            cust_code.MaxSize = new System.Drawing.Size(0, 24);
            cust_code.MinSize = new System.Drawing.Size(400, 24);
            cust_code.Name = "cust_code";
            cust_code.Size = new System.Drawing.Size(520, 24);
            cust_code.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            cust_code.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            cust_code.TextSize = new System.Drawing.Size(90, 13);
            cust_code.TextToControlDistance = 5;
            // 
            // layoutControlItem8
            // 
            layoutControlItem8.AppearanceItemCaption.Options.UseTextOptions = true;
            layoutControlItem8.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            layoutControlItem8.Control = lue_cust_branch_id;
            layoutControlItem8.Location = new System.Drawing.Point(520, 0);
            layoutControlItem8.MaxSize = new System.Drawing.Size(150, 24);
            layoutControlItem8.MinSize = new System.Drawing.Size(80, 24);
            layoutControlItem8.Name = "layoutControlItem8";
            layoutControlItem8.Size = new System.Drawing.Size(150, 24);
            layoutControlItem8.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            resources.ApplyResources(layoutControlItem8, "layoutControlItem8");
            layoutControlItem8.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            layoutControlItem8.TextToControlDistance = 0;
            layoutControlItem8.TextVisible = false;
            // 
            // invi_taxtype
            // 
            invi_taxtype.AppearanceItemCaption.Options.UseTextOptions = true;
            invi_taxtype.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            invi_taxtype.Control = invi_taxtypeLookUpEdit;
            resources.ApplyResources(invi_taxtype, "invi_taxtype");
            invi_taxtype.Location = new System.Drawing.Point(0, 25);
            invi_taxtype.MaxSize = new System.Drawing.Size(250, 24);
            invi_taxtype.MinSize = new System.Drawing.Size(170, 24);
            invi_taxtype.Name = "invi_taxtype";
            invi_taxtype.Size = new System.Drawing.Size(200, 24);
            invi_taxtype.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            invi_taxtype.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            invi_taxtype.TextSize = new System.Drawing.Size(90, 13);
            invi_taxtype.TextToControlDistance = 5;
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.AppearanceItemCaption.Options.UseTextOptions = true;
            layoutControlItem2.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            layoutControlItem2.Control = lue_shippingpurpose;
            layoutControlItem2.Location = new System.Drawing.Point(200, 25);
            layoutControlItem2.MaxSize = new System.Drawing.Size(300, 24);
            layoutControlItem2.MinSize = new System.Drawing.Size(140, 24);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new System.Drawing.Size(250, 24);
            layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            resources.ApplyResources(layoutControlItem2, "layoutControlItem2");
            layoutControlItem2.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            layoutControlItem2.TextSize = new System.Drawing.Size(90, 13);
            layoutControlItem2.TextToControlDistance = 5;
            // 
            // li_countryforvat
            // 
            li_countryforvat.AppearanceItemCaption.Options.UseTextOptions = true;
            li_countryforvat.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            li_countryforvat.Control = lue_countryvat;
            resources.ApplyResources(li_countryforvat, "li_countryforvat");
            li_countryforvat.ImageOptions.Alignment = System.Drawing.ContentAlignment.MiddleRight;
            li_countryforvat.ImageOptions.ImageToTextDistance = 2;
            li_countryforvat.ImageOptions.ImageUri.Uri = "business%20objects/bo_attention;Size16x16;Svg";
            li_countryforvat.Location = new System.Drawing.Point(0, 49);
            li_countryforvat.MaxSize = new System.Drawing.Size(0, 24);
            li_countryforvat.MinSize = new System.Drawing.Size(200, 24);
            li_countryforvat.Name = "li_countryforvat";
            li_countryforvat.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip");
            li_countryforvat.OptionsToolTip.ToolTipIconType = (DevExpress.Utils.ToolTipIconType)resources.GetObject("resource.ToolTipIconType");
            li_countryforvat.Size = new System.Drawing.Size(200, 24);
            li_countryforvat.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            li_countryforvat.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            li_countryforvat.TextSize = new System.Drawing.Size(90, 13);
            li_countryforvat.TextToControlDistance = 5;
            // 
            // emptySpaceItem3
            // 
            emptySpaceItem3.Location = new System.Drawing.Point(0, 24);
            emptySpaceItem3.MaxSize = new System.Drawing.Size(0, 1);
            emptySpaceItem3.MinSize = new System.Drawing.Size(1, 1);
            emptySpaceItem3.Name = "emptySpaceItem3";
            emptySpaceItem3.Size = new System.Drawing.Size(670, 1);
            emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            // 
            // emptySpaceItem5
            // 
            emptySpaceItem5.Location = new System.Drawing.Point(660, 25);
            emptySpaceItem5.Name = "emptySpaceItem5";
            emptySpaceItem5.Size = new System.Drawing.Size(10, 48);
            // 
            // li_dispatchcountry
            // 
            li_dispatchcountry.AppearanceItemCaption.Options.UseTextOptions = true;
            li_dispatchcountry.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            li_dispatchcountry.Control = lue_cntr_code_dispatch;
            li_dispatchcountry.Location = new System.Drawing.Point(450, 49);
            li_dispatchcountry.MaxSize = new System.Drawing.Size(250, 24);
            li_dispatchcountry.MinSize = new System.Drawing.Size(200, 24);
            li_dispatchcountry.Name = "li_dispatchcountry";
            li_dispatchcountry.Size = new System.Drawing.Size(200, 24);
            li_dispatchcountry.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            resources.ApplyResources(li_dispatchcountry, "li_dispatchcountry");
            li_dispatchcountry.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            li_dispatchcountry.TextSize = new System.Drawing.Size(90, 13);
            li_dispatchcountry.TextToControlDistance = 5;
            // 
            // li_isDeliveryNote
            // 
            li_isDeliveryNote.Control = ce_isDeliveryNote;
            li_isDeliveryNote.Location = new System.Drawing.Point(450, 25);
            li_isDeliveryNote.Name = "li_isDeliveryNote";
            li_isDeliveryNote.Size = new System.Drawing.Size(210, 24);
            resources.ApplyResources(li_isDeliveryNote, "li_isDeliveryNote");
            li_isDeliveryNote.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            li_isDeliveryNote.TextSize = new System.Drawing.Size(90, 13);
            li_isDeliveryNote.TextToControlDistance = 5;
            // 
            // li_reverseDeliveryNote
            // 
            li_reverseDeliveryNote.AppearanceItemCaption.Options.UseTextOptions = true;
            li_reverseDeliveryNote.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            li_reverseDeliveryNote.Control = od_reverseDeliveryNote;
            li_reverseDeliveryNote.Location = new System.Drawing.Point(200, 49);
            li_reverseDeliveryNote.MaxSize = new System.Drawing.Size(300, 24);
            li_reverseDeliveryNote.MinSize = new System.Drawing.Size(250, 24);
            li_reverseDeliveryNote.Name = "li_reverseDeliveryNote";
            li_reverseDeliveryNote.Size = new System.Drawing.Size(250, 24);
            li_reverseDeliveryNote.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            resources.ApplyResources(li_reverseDeliveryNote, "li_reverseDeliveryNote");
            li_reverseDeliveryNote.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            li_reverseDeliveryNote.TextSize = new System.Drawing.Size(90, 13);
            li_reverseDeliveryNote.TextToControlDistance = 5;
            // 
            // emptySpaceItem9
            // 
            emptySpaceItem9.Location = new System.Drawing.Point(650, 49);
            emptySpaceItem9.Name = "emptySpaceItem9";
            emptySpaceItem9.Size = new System.Drawing.Size(10, 24);
            // 
            // lcg_mydata
            // 
            lcg_mydata.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            li_vouvhertype_name,
            li_deviationtype,
            layoutControlItem4,
            layoutControlItem11,
            lci_mydata_status});
            lcg_mydata.Location = new System.Drawing.Point(0, 0);
            lcg_mydata.Name = "lcg_mydata";
            lcg_mydata.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            lcg_mydata.Size = new System.Drawing.Size(1415, 45);
            lcg_mydata.TextVisible = false;
            // 
            // li_vouvhertype_name
            // 
            li_vouvhertype_name.ContentHorzAlignment = DevExpress.Utils.HorzAlignment.Center;
            li_vouvhertype_name.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
            li_vouvhertype_name.Control = te_vouchertype_name;
            resources.ApplyResources(li_vouvhertype_name, "li_vouvhertype_name");
            li_vouvhertype_name.Location = new System.Drawing.Point(0, 0);
            li_vouvhertype_name.MaxSize = new System.Drawing.Size(0, 35);
            li_vouvhertype_name.MinSize = new System.Drawing.Size(430, 35);
            li_vouvhertype_name.Name = "li_vouvhertype_name";
            li_vouvhertype_name.Size = new System.Drawing.Size(581, 35);
            li_vouvhertype_name.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            li_vouvhertype_name.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            li_vouvhertype_name.TextToControlDistance = 0;
            li_vouvhertype_name.TextVisible = false;
            // 
            // li_deviationtype
            // 
            li_deviationtype.ContentHorzAlignment = DevExpress.Utils.HorzAlignment.Center;
            li_deviationtype.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
            li_deviationtype.Control = rg_transbyrecipient;
            li_deviationtype.Location = new System.Drawing.Point(710, 0);
            li_deviationtype.MaxSize = new System.Drawing.Size(250, 0);
            li_deviationtype.MinSize = new System.Drawing.Size(220, 25);
            li_deviationtype.Name = "li_deviationtype";
            li_deviationtype.Size = new System.Drawing.Size(235, 35);
            li_deviationtype.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            li_deviationtype.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.ContentHorzAlignment = DevExpress.Utils.HorzAlignment.Center;
            layoutControlItem4.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
            layoutControlItem4.Control = invi_manualTextEdit;
            resources.ApplyResources(layoutControlItem4, "layoutControlItem4");
            layoutControlItem4.Location = new System.Drawing.Point(581, 0);
            layoutControlItem4.MaxSize = new System.Drawing.Size(150, 0);
            layoutControlItem4.MinSize = new System.Drawing.Size(120, 24);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Size = new System.Drawing.Size(129, 35);
            layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem11
            // 
            layoutControlItem11.Control = lc_emailsent;
            layoutControlItem11.Location = new System.Drawing.Point(1396, 0);
            layoutControlItem11.Name = "layoutControlItem11";
            layoutControlItem11.Size = new System.Drawing.Size(9, 35);
            layoutControlItem11.TextVisible = false;
            layoutControlItem11.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // lci_mydata_status
            // 
            lci_mydata_status.Control = me_mydata_status;
            lci_mydata_status.Location = new System.Drawing.Point(945, 0);
            lci_mydata_status.MaxSize = new System.Drawing.Size(0, 35);
            lci_mydata_status.MinSize = new System.Drawing.Size(300, 35);
            lci_mydata_status.Name = "lci_mydata_status";
            lci_mydata_status.Size = new System.Drawing.Size(451, 35);
            lci_mydata_status.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            lci_mydata_status.TextVisible = false;
            // 
            // lcg_header_right
            // 
            lcg_header_right.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            invi_date,
            Σειρά,
            __invi_intcode,
            invi_relative,
            invi_salesperson,
            lc_dispatch_date});
            lcg_header_right.Location = new System.Drawing.Point(825, 45);
            lcg_header_right.Name = "lcg_header_right";
            lcg_header_right.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            lcg_header_right.Size = new System.Drawing.Size(590, 83);
            lcg_header_right.TextVisible = false;
            // 
            // invi_date
            // 
            invi_date.Control = invi_dateDateEdit;
            resources.ApplyResources(invi_date, "invi_date");
            invi_date.Location = new System.Drawing.Point(0, 0);
            invi_date.MaxSize = new System.Drawing.Size(250, 24);
            invi_date.MinSize = new System.Drawing.Size(200, 24);
            invi_date.Name = "invi_date";
            invi_date.Size = new System.Drawing.Size(200, 24);
            invi_date.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            invi_date.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            invi_date.TextSize = new System.Drawing.Size(90, 13);
            invi_date.TextToControlDistance = 2;
            // 
            // Σειρά
            // 
            Σειρά.AllowHtmlStringInCaption = true;
            Σειρά.Control = lue_series;
            Σειρά.Location = new System.Drawing.Point(200, 0);
            Σειρά.MaxSize = new System.Drawing.Size(350, 24);
            Σειρά.MinSize = new System.Drawing.Size(200, 24);
            Σειρά.Name = "Σειρά";
            Σειρά.Size = new System.Drawing.Size(200, 24);
            Σειρά.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        }
    }
}
