/*
 * Finishes building the options control: it sets up a voucher-type tree whose rows nest by Code
 * and parent code, attaches column editors and handlers, lays out hidden pages, then ends batched
 * initialization with EndInit and ResumeLayout calls.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ButtonPanel;
using DevExpress.XtraEditors.ButtonsPanelControl;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Tile;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraNavBar;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;

namespace DaltaVio
{
    public partial class OptionsForm : MyUserControlOwner, IUCExtension
    {

        /// <summary>
        /// The UserFavourite toggle stores -1 for on and 0 for off, so code reading that field must
        /// test for -1 rather than 1.
        /// </summary>
        private void InitializeComponentPart4()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(OptionsForm));
            ButtonImageOptions buttonImageOptions2 = new ButtonImageOptions();
            ButtonImageOptions buttonImageOptions3 = new ButtonImageOptions();
            ButtonImageOptions buttonImageOptions4 = new ButtonImageOptions();
            EditorButtonImageOptions editorButtonImageOptions1 = new EditorButtonImageOptions();
            SerializableAppearanceObject serializableAppearanceObject1 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject2 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject3 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject4 = new SerializableAppearanceObject();
            buttonImageOptions2.ImageUri.Uri = "add;size16x16;office2013";
            resources.ApplyResources(buttonImageOptions2, "buttonImageOptions2");
            buttonImageOptions2.SvgImageSize = new Size(16, 16);
            resources.ApplyResources(buttonImageOptions3, "buttonImageOptions3");
            buttonImageOptions3.SvgImageSize = new Size(16, 16);
            buttonImageOptions4.ImageUri.Uri = "edit;size16x16;DevAV";
            resources.ApplyResources(buttonImageOptions4, "buttonImageOptions4");
            buttonImageOptions4.SvgImageSize = new Size(16, 16);
            ((LayoutGroup)lcg_inv_comments).CustomHeaderButtons.AddRange(new IBaseButton[3]
            {
                            new GroupBoxButton(resources.GetString("lcg_inv_comments.CustomHeaderButtons"), (bool)resources.GetObject("lcg_inv_comments.CustomHeaderButtons1"), buttonImageOptions2, (DevExpress.XtraBars.Docking2010.ButtonStyle)resources.GetObject("lcg_inv_comments.CustomHeaderButtons2"), resources.GetString("lcg_inv_comments.CustomHeaderButtons3"), (int)resources.GetObject("lcg_inv_comments.CustomHeaderButtons4"), (bool)resources.GetObject("lcg_inv_comments.CustomHeaderButtons5"), (SuperToolTip)resources.GetObject("lcg_inv_comments.CustomHeaderButtons6"), (bool)resources.GetObject("lcg_inv_comments.CustomHeaderButtons7"), (bool)resources.GetObject("lcg_inv_comments.CustomHeaderButtons8"), (bool)resources.GetObject("lcg_inv_comments.CustomHeaderButtons9"), (object)resources.GetString("lcg_inv_comments.CustomHeaderButtons10"), (int)resources.GetObject("lcg_inv_comments.CustomHeaderButtons11")),
                            new GroupBoxButton(resources.GetString("lcg_inv_comments.CustomHeaderButtons12"), (bool)resources.GetObject("lcg_inv_comments.CustomHeaderButtons13"), buttonImageOptions3, (DevExpress.XtraBars.Docking2010.ButtonStyle)resources.GetObject("lcg_inv_comments.CustomHeaderButtons14"), resources.GetString("lcg_inv_comments.CustomHeaderButtons15"), (int)resources.GetObject("lcg_inv_comments.CustomHeaderButtons16"), (bool)resources.GetObject("lcg_inv_comments.CustomHeaderButtons17"), (SuperToolTip)resources.GetObject("lcg_inv_comments.CustomHeaderButtons18"), (bool)resources.GetObject("lcg_inv_comments.CustomHeaderButtons19"), (bool)resources.GetObject("lcg_inv_comments.CustomHeaderButtons20"), (bool)resources.GetObject("lcg_inv_comments.CustomHeaderButtons21"), (object)resources.GetString("lcg_inv_comments.CustomHeaderButtons22"), (int)resources.GetObject("lcg_inv_comments.CustomHeaderButtons23")),
                            new GroupBoxButton(resources.GetString("lcg_inv_comments.CustomHeaderButtons24"), (bool)resources.GetObject("lcg_inv_comments.CustomHeaderButtons25"), buttonImageOptions4, (DevExpress.XtraBars.Docking2010.ButtonStyle)resources.GetObject("lcg_inv_comments.CustomHeaderButtons26"), resources.GetString("lcg_inv_comments.CustomHeaderButtons27"), (int)resources.GetObject("lcg_inv_comments.CustomHeaderButtons28"), (bool)resources.GetObject("lcg_inv_comments.CustomHeaderButtons29"), (SuperToolTip)resources.GetObject("lcg_inv_comments.CustomHeaderButtons30"), (bool)resources.GetObject("lcg_inv_comments.CustomHeaderButtons31"), (bool)resources.GetObject("lcg_inv_comments.CustomHeaderButtons32"), (bool)resources.GetObject("lcg_inv_comments.CustomHeaderButtons33"), (object)resources.GetString("lcg_inv_comments.CustomHeaderButtons34"), (int)resources.GetObject("lcg_inv_comments.CustomHeaderButtons35"))
            });
            ((LayoutGroup)lcg_inv_comments).HeaderButtonsLocation = GroupElementLocation.AfterText;
            ((BaseLayoutItem)lcg_inv_comments).Location = new Point(444, 555);
            ((BaseLayoutItem)lcg_inv_comments).Name = "lcg_inv_comments";
            ((BaseLayoutItem)lcg_inv_comments).Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            ((BaseLayoutItem)lcg_inv_comments).Size = new Size(513, 55);
            resources.ApplyResources(lcg_inv_comments, "lcg_inv_comments");
            ((LayoutGroup)lcg_inv_comments).CustomButtonClick += lcg_inv_comments_CustomButtonClick;
            VouchersTabPage.Controls.Add(layoutControl1);
            VouchersTabPage.Name = "VouchersTabPage";
            resources.ApplyResources(VouchersTabPage, "VouchersTabPage");
            VouchersTabPage.Tag = "optionstabpage3";
            layoutControl1.Controls.Add(treeListVoucherTypes);
            resources.ApplyResources(layoutControl1, "layoutControl1");
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(543, 447, 722, 350);
            layoutControl1.Root = layoutControlGroup3;
            treeListVoucherTypes.Appearance.HeaderPanel.Options.UseTextOptions = true;
            treeListVoucherTypes.Appearance.HeaderPanel.TextOptions.HAlignment = HorzAlignment.Center;
            treeListVoucherTypes.Appearance.HeaderPanel.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(treeListVoucherTypes, "treeListVoucherTypes");
            treeListVoucherTypes.Columns.AddRange(new TreeListColumn[9]
            {
                            col_lval_code, col_alterseries, col_vtyp_nostart, col_vtyp_nostart_credit, col_vtyp_nostart_cancel, col_vtyp_notactive_user, col_vtyp_machine_sign, col_vtyp_ggpsid, colOtherMyDataProvider
            });
            treeListVoucherTypes.DataSource = voucherTypesBindingSource;
            treeListVoucherTypes.KeyFieldName = "Code";
            treeListVoucherTypes.Name = "treeListVoucherTypes";
            treeListVoucherTypes.OptionsBehavior.EditorShowMode = TreeListEditorShowMode.MouseDownFocused;
            treeListVoucherTypes.OptionsView.ShowButtons = false;
            treeListVoucherTypes.OptionsView.ShowIndicator = false;
            treeListVoucherTypes.ParentFieldName = "vtyp_lval_code_parent";
            treeListVoucherTypes.RepositoryItems.AddRange(new RepositoryItem[9]
            {
                            repositoryItemLookUpEdit3, repositoryItemToggleSwitch1, notsupported_rte, repositoryItemTextEdit3, nostart_init_rte, na_vouchertype_rte, be_alterseries, repositoryItemToggleSwitch2, te_mydataproviders
            });
            treeListVoucherTypes.CustomNodeCellEdit += new GetCustomNodeCellEditEventHandler(treeList2_CustomNodeCellEdit);
            treeListVoucherTypes.BeforeCollapse += new BeforeCollapseEventHandler(treeList2_BeforeCollapse);
            treeListVoucherTypes.CustomDrawNodeCell += new CustomDrawNodeCellEventHandler(treeList2_CustomDrawNodeCell);
            treeListVoucherTypes.ShowingEditor += treeList2_ShowingEditor;
            resources.ApplyResources(col_lval_code, "col_lval_code");
            col_lval_code.ColumnEdit = repositoryItemLookUpEdit3;
            col_lval_code.FieldName = "lval_code";
            col_lval_code.Name = "col_lval_code";
            col_lval_code.OptionsColumn.AllowEdit = false;
            col_lval_code.OptionsColumn.AllowFocus = false;
            col_lval_code.OptionsColumn.AllowSort = false;
            col_lval_code.OptionsFilter.AllowFilter = false;
            resources.ApplyResources(repositoryItemLookUpEdit3, "repositoryItemLookUpEdit3");
            ((RepositoryItemButtonEdit)repositoryItemLookUpEdit3).Buttons.AddRange(new EditorButton[1]
            {
                            new EditorButton((ButtonPredefines)resources.GetObject("repositoryItemLookUpEdit3.Buttons"))
            });
            ((RepositoryItemLookUpEditBase)repositoryItemLookUpEdit3).DisplayMember = "lval_name";
            ((RepositoryItem)repositoryItemLookUpEdit3).Name = "repositoryItemLookUpEdit3";
            ((RepositoryItemPopupBase)repositoryItemLookUpEdit3).ShowDropDown = ShowDropDown.Never;
            ((RepositoryItemLookUpEditBase)repositoryItemLookUpEdit3).ValueMember = "lval_code";
            col_alterseries.AppearanceCell.Options.UseTextOptions = true;
            col_alterseries.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            col_alterseries.AppearanceHeader.Options.UseTextOptions = true;
            col_alterseries.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            col_alterseries.AppearanceHeader.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(col_alterseries, "col_alterseries");
            col_alterseries.ColumnEdit = be_alterseries;
            col_alterseries.FieldName = "Code";
            col_alterseries.Name = "col_alterseries";
            col_alterseries.OptionsColumn.AllowSort = false;
            col_alterseries.OptionsFilter.AllowFilter = false;
            col_alterseries.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowForFocusedCell;
            resources.ApplyResources(be_alterseries, "be_alterseries");
            be_alterseries.Buttons.AddRange(new EditorButton[1]
            {
                            new EditorButton((ButtonPredefines)resources.GetObject("be_alterseries.Buttons"), resources.GetString("be_alterseries.Buttons1"), (int)resources.GetObject("be_alterseries.Buttons2"), (bool)resources.GetObject("be_alterseries.Buttons3"), (bool)resources.GetObject("be_alterseries.Buttons4"), (bool)resources.GetObject("be_alterseries.Buttons5"), editorButtonImageOptions1, new KeyShortcut(Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, resources.GetString("be_alterseries.Buttons6"), (object)resources.GetString("be_alterseries.Buttons7"), (SuperToolTip)resources.GetObject("be_alterseries.Buttons8"), (ToolTipAnchor)resources.GetObject("be_alterseries.Buttons9"))
            });
            ((RepositoryItem)be_alterseries).Name = "be_alterseries";
            be_alterseries.TextEditStyle = TextEditStyles.HideTextEditor;
            be_alterseries.ButtonClick += be_alterseries_ButtonClick;
            ((RepositoryItem)be_alterseries).CustomDisplayText += be_alterseries_CustomDisplayText;
            col_vtyp_nostart.AppearanceCell.Options.UseTextOptions = true;
            col_vtyp_nostart.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            col_vtyp_nostart.AppearanceHeader.Options.UseTextOptions = true;
            col_vtyp_nostart.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            col_vtyp_nostart.AppearanceHeader.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(col_vtyp_nostart, "col_vtyp_nostart");
            col_vtyp_nostart.ColumnEdit = nostart_init_rte;
            col_vtyp_nostart.FieldName = "StartNumberInitSeries";
            col_vtyp_nostart.Name = "col_vtyp_nostart";
            col_vtyp_nostart.OptionsColumn.AllowSort = false;
            col_vtyp_nostart.OptionsFilter.AllowFilter = false;
            resources.ApplyResources(nostart_init_rte, "nostart_init_rte");
            nostart_init_rte.Mask.EditMask = resources.GetString("nostart_init_rte.Mask.EditMask");
            nostart_init_rte.Mask.MaskType = (MaskType)resources.GetObject("nostart_init_rte.Mask.MaskType");
            nostart_init_rte.Mask.UseMaskAsDisplayFormat = (bool)resources.GetObject("nostart_init_rte.Mask.UseMaskAsDisplayFormat");
            ((RepositoryItem)nostart_init_rte).Name = "nostart_init_rte";
            col_vtyp_nostart_credit.AppearanceCell.Options.UseTextOptions = true;
            col_vtyp_nostart_credit.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            col_vtyp_nostart_credit.AppearanceHeader.Options.UseTextOptions = true;
            col_vtyp_nostart_credit.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            col_vtyp_nostart_credit.AppearanceHeader.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(col_vtyp_nostart_credit, "col_vtyp_nostart_credit");
            col_vtyp_nostart_credit.FieldName = "StartNumberCreditInitSeries";
            col_vtyp_nostart_credit.Name = "col_vtyp_nostart_credit";
            col_vtyp_nostart_credit.OptionsColumn.AllowSort = false;
            col_vtyp_nostart_credit.OptionsFilter.AllowFilter = false;
            col_vtyp_nostart_cancel.AppearanceCell.Options.UseTextOptions = true;
            col_vtyp_nostart_cancel.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            col_vtyp_nostart_cancel.AppearanceHeader.Options.UseTextOptions = true;
            col_vtyp_nostart_cancel.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            col_vtyp_nostart_cancel.AppearanceHeader.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(col_vtyp_nostart_cancel, "col_vtyp_nostart_cancel");
            col_vtyp_nostart_cancel.FieldName = "StartNumberCancelInitSeries";
            col_vtyp_nostart_cancel.Name = "col_vtyp_nostart_cancel";
            col_vtyp_nostart_cancel.OptionsColumn.AllowSort = false;
            col_vtyp_nostart_cancel.OptionsFilter.AllowFilter = false;
            col_vtyp_notactive_user.AppearanceCell.Options.UseTextOptions = true;
            col_vtyp_notactive_user.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            col_vtyp_notactive_user.AppearanceHeader.Options.UseTextOptions = true;
            col_vtyp_notactive_user.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            col_vtyp_notactive_user.AppearanceHeader.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(col_vtyp_notactive_user, "col_vtyp_notactive_user");
            col_vtyp_notactive_user.ColumnEdit = repositoryItemToggleSwitch2;
            col_vtyp_notactive_user.FieldName = "UserFavourite";
            col_vtyp_notactive_user.Name = "col_vtyp_notactive_user";
            col_vtyp_notactive_user.OptionsColumn.AllowSort = false;
            col_vtyp_notactive_user.OptionsFilter.AllowFilter = false;
            col_vtyp_notactive_user.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowForFocusedRow;
            ((RepositoryItem)repositoryItemToggleSwitch2).Appearance.Options.UseTextOptions = true;
            ((RepositoryItem)repositoryItemToggleSwitch2).Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            resources.ApplyResources(repositoryItemToggleSwitch2, "repositoryItemToggleSwitch2");
            ((RepositoryItem)repositoryItemToggleSwitch2).Name = "repositoryItemToggleSwitch2";
            repositoryItemToggleSwitch2.ValueOff = 0;
            repositoryItemToggleSwitch2.ValueOn = -1;
            col_vtyp_machine_sign.AppearanceCell.Options.UseTextOptions = true;
            col_vtyp_machine_sign.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            col_vtyp_machine_sign.AppearanceHeader.Options.UseTextOptions = true;
            col_vtyp_machine_sign.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            col_vtyp_machine_sign.AppearanceHeader.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(col_vtyp_machine_sign, "col_vtyp_machine_sign");
            col_vtyp_machine_sign.ColumnEdit = repositoryItemToggleSwitch1;
            col_vtyp_machine_sign.FieldName = "vtyp_machine_sign_user";
            col_vtyp_machine_sign.Name = "col_vtyp_machine_sign";
            col_vtyp_machine_sign.OptionsColumn.AllowSort = false;
            col_vtyp_machine_sign.OptionsFilter.AllowFilter = false;
            ((RepositoryItem)repositoryItemToggleSwitch1).Appearance.Options.UseTextOptions = true;
            ((RepositoryItem)repositoryItemToggleSwitch1).Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            resources.ApplyResources(repositoryItemToggleSwitch1, "repositoryItemToggleSwitch1");
            ((RepositoryItem)repositoryItemToggleSwitch1).Name = "repositoryItemToggleSwitch1";
            col_vtyp_ggpsid.AppearanceCell.Options.UseTextOptions = true;
            col_vtyp_ggpsid.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            col_vtyp_ggpsid.AppearanceHeader.Options.UseTextOptions = true;
            col_vtyp_ggpsid.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            col_vtyp_ggpsid.AppearanceHeader.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(col_vtyp_ggpsid, "col_vtyp_ggpsid");
            col_vtyp_ggpsid.ColumnEdit = repositoryItemTextEdit3;
            col_vtyp_ggpsid.FieldName = "vtyp_ggpsid";
            col_vtyp_ggpsid.Name = "col_vtyp_ggpsid";
            col_vtyp_ggpsid.OptionsColumn.AllowMove = false;
            col_vtyp_ggpsid.OptionsColumn.AllowMoveToCustomizationForm = false;
            col_vtyp_ggpsid.OptionsColumn.AllowSort = false;
            col_vtyp_ggpsid.OptionsFilter.AllowFilter = false;
            resources.ApplyResources(repositoryItemTextEdit3, "repositoryItemTextEdit3");
            repositoryItemTextEdit3.Mask.EditMask = resources.GetString("repositoryItemTextEdit3.Mask.EditMask");
            repositoryItemTextEdit3.Mask.MaskType = (MaskType)resources.GetObject("repositoryItemTextEdit3.Mask.MaskType");
            repositoryItemTextEdit3.Mask.UseMaskAsDisplayFormat = (bool)resources.GetObject("repositoryItemTextEdit3.Mask.UseMaskAsDisplayFormat");
            ((RepositoryItem)repositoryItemTextEdit3).Name = "repositoryItemTextEdit3";
            resources.ApplyResources(colOtherMyDataProvider, "colOtherMyDataProvider");
            colOtherMyDataProvider.ColumnEdit = te_mydataproviders;
            colOtherMyDataProvider.FieldName = "TransmissionChannel";
            colOtherMyDataProvider.Name = "colOtherMyDataProvider";
            colOtherMyDataProvider.OptionsColumn.AllowSort = false;
            colOtherMyDataProvider.OptionsFilter.AllowFilter = false;
            ((RepositoryItem)te_mydataproviders).Name = "te_mydataproviders";
            resources.ApplyResources(notsupported_rte, "notsupported_rte");
            ((RepositoryItem)notsupported_rte).Name = "notsupported_rte";
            ((RepositoryItem)notsupported_rte).CustomDisplayText += na_signbox_rte_CustomDisplayText;
            ((RepositoryItem)na_vouchertype_rte).Appearance.Options.UseTextOptions = true;
            ((RepositoryItem)na_vouchertype_rte).Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            resources.ApplyResources(na_vouchertype_rte, "na_vouchertype_rte");
            ((RepositoryItem)na_vouchertype_rte).Name = "na_vouchertype_rte";
            ((RepositoryItem)na_vouchertype_rte).CustomDisplayText += na_vouchertype_rte_CustomDisplayText;
            resources.ApplyResources(layoutControlGroup3, "layoutControlGroup3");
            ((LayoutGroup)layoutControlGroup3).EnableIndentsWithoutBorders = DefaultBoolean.True;
            ((LayoutGroup)layoutControlGroup3).GroupBordersVisible = false;
            layoutControlGroup3.Items.AddRange(new BaseLayoutItem[1]
            {
                            layoutControlItem6
            });
            ((BaseLayoutItem)layoutControlGroup3).Name = "Root";
            ((BaseLayoutItem)layoutControlGroup3).Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            ((BaseLayoutItem)layoutControlGroup3).Size = new Size(1016, 533);
            ((BaseLayoutItem)layoutControlGroup3).TextVisible = false;
            layoutControlItem6.Control = treeListVoucherTypes;
            resources.ApplyResources(layoutControlItem6, "layoutControlItem6");
            ((BaseLayoutItem)layoutControlItem6).Location = new Point(0, 0);
            ((BaseLayoutItem)layoutControlItem6).Name = "layoutControlItem6";
            ((BaseLayoutItem)layoutControlItem6).Size = new Size(1016, 533);
            ((BaseLayoutItem)layoutControlItem6).TextLocation = Locations.Top;
            ((BaseLayoutItem)layoutControlItem6).TextSize = new Size(0, 0);
            ((BaseLayoutItem)layoutControlItem6).TextVisible = false;
            SalesPersonsTabPage.Name = "SalesPersonsTabPage";
            SalesPersonsTabPage.PageVisible = false;
            resources.ApplyResources(SalesPersonsTabPage, "SalesPersonsTabPage");
            SalesPersonsTabPage.Tag = "optionstabpage4";
            xtraTabPage1.Controls.Add(treeList1);
            xtraTabPage1.Name = "xtraTabPage1";
            xtraTabPage1.PageVisible = false;
            resources.ApplyResources(xtraTabPage1, "xtraTabPage1");
            treeList1.Columns.AddRange(new TreeListColumn[1]
            {
                            colicat_desc
            });
            treeList1.KeyFieldName = "icat_code";
            resources.ApplyResources(treeList1, "treeList1");
            treeList1.Name = "treeList1";
            treeList1.ParentFieldName = "icat_code_parent";
            colicat_desc.FieldName = "icat_desc";
            colicat_desc.Name = "colicat_desc";
            resources.ApplyResources(colicat_desc, "colicat_desc");
            layoutControl2.Controls.Add(simpleButton3);
            layoutControl2.Controls.Add(ucPicture2);
            layoutControl2.Controls.Add(simpleButton4);
            resources.ApplyResources(layoutControl2, "layoutControl2");
            layoutControl2.Name = "layoutControl2";
            layoutControl2.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(122, 197, 777, 694);
            layoutControl2.Root = layoutControlGroup9;
            resources.ApplyResources(simpleButton3, "simpleButton3");
            simpleButton3.Name = "simpleButton3";
            ((BaseControl)(object)simpleButton3).StyleController = layoutControl2;
            ucPicture2.EditValue = null;
            ucPicture2.EmptyImage = null;
            ucPicture2.Image = null;
            resources.ApplyResources(ucPicture2, "ucPicture2");
            ucPicture2.Name = "ucPicture2";
            ucPicture2.SetCommonEmptyImage = false;
            ucPicture2.ShowButtons = false;
            ucPicture2.ShowPicture = true;
            ucPicture2.StyleController = layoutControl2;
            ucPicture2.ToolTip = "";
            resources.ApplyResources(simpleButton4, "simpleButton4");
            simpleButton4.Name = "simpleButton4";
            ((BaseControl)(object)simpleButton4).StyleController = layoutControl2;
            resources.ApplyResources(layoutControlGroup9, "layoutControlGroup9");
            ((LayoutGroup)layoutControlGroup9).EnableIndentsWithoutBorders = DefaultBoolean.True;
            ((LayoutGroup)layoutControlGroup9).GroupBordersVisible = false;
            layoutControlGroup9.Items.AddRange(new BaseLayoutItem[2]
            {
                            tabbedControlGroup3,
                            tabbedControlGroup4
            });
            ((BaseLayoutItem)layoutControlGroup9).Name = "Root";
            ((BaseLayoutItem)layoutControlGroup9).Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
            ((BaseLayoutItem)layoutControlGroup9).Size = new Size(976, 780);
            ((BaseLayoutItem)layoutControlGroup9).TextVisible = false;
            ((BaseLayoutItem)tabbedControlGroup3).Location = new Point(0, 460);
            ((BaseLayoutItem)tabbedControlGroup3).Name = "tabbedControlGroup1";
            ((BaseLayoutItem)tabbedControlGroup3).Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            ((TabbedGroup)tabbedControlGroup3).SelectedTabPage = layoutControlGroup10;
            ((BaseLayoutItem)tabbedControlGroup3).Size = new Size(970, 314);
            tabbedControlGroup3.TabPages.AddRange(new BaseLayoutItem[2]
            {
                            layoutControlGroup11,
                            layoutControlGroup10
            });
            layoutControlGroup10.Items.AddRange(new BaseLayoutItem[1]
            {
                            layoutControlItem7
            });
            ((BaseLayoutItem)layoutControlGroup10).Location = new Point(0, 0);
            ((BaseLayoutItem)layoutControlGroup10).Name = "layoutControlGroup8";
            ((BaseLayoutItem)layoutControlGroup10).Size = new Size(964, 285);
            resources.ApplyResources(layoutControlGroup10, "layoutControlGroup10");
            ((BaseLayoutItem)layoutControlItem7).Location = new Point(0, 0);
            ((BaseLayoutItem)layoutControlItem7).Name = "layoutControlItem14";
            ((BaseLayoutItem)layoutControlItem7).Size = new Size(964, 285);
            ((BaseLayoutItem)layoutControlItem7).TextSize = new Size(0, 0);
            ((BaseLayoutItem)layoutControlItem7).TextVisible = false;
            layoutControlGroup11.Items.AddRange(new BaseLayoutItem[5]
            {
                            layoutControlItem9,
                            splitterItem2,
                            layoutControlItem10,
                            layoutControlItem11,
                            emptySpaceItem1
            });
            ((BaseLayoutItem)layoutControlGroup11).Location = new Point(0, 0);
            ((BaseLayoutItem)layoutControlGroup11).Name = "layoutControlGroup6";
            ((BaseLayoutItem)layoutControlGroup11).Size = new Size(964, 285);
            resources.ApplyResources(layoutControlGroup11, "layoutControlGroup11");
            layoutControlItem9.Control = ucPicture2;
            ((BaseLayoutItem)layoutControlItem9).Location = new Point(0, 0);
            ((BaseLayoutItem)layoutControlItem9).MinSize = new Size(32, 102);
            ((BaseLayoutItem)layoutControlItem9).Name = "layoutControlItem28";
            ((BaseLayoutItem)layoutControlItem9).Size = new Size(668, 102);
            layoutControlItem9.SizeConstraintsType = SizeConstraintsType.Custom;
            resources.ApplyResources(layoutControlItem9, "layoutControlItem9");
            ((BaseLayoutItem)layoutControlItem9).TextLocation = Locations.Top;
            ((BaseLayoutItem)layoutControlItem9).TextSize = new Size(0, 0);
            ((BaseLayoutItem)layoutControlItem9).TextVisible = false;
            splitterItem2.AllowHotTrack = true;
            resources.ApplyResources(splitterItem2, "splitterItem2");
            ((BaseLayoutItem)splitterItem2).Location = new Point(668, 0);
            ((BaseLayoutItem)splitterItem2).Name = "splitterItem1";
            ((BaseLayoutItem)splitterItem2).Size = new Size(296, 128);
            layoutControlItem10.Control = simpleButton4;
            resources.ApplyResources(layoutControlItem10, "layoutControlItem10");
            ((BaseLayoutItem)layoutControlItem10).Location = new Point(0, 102);
            ((BaseLayoutItem)layoutControlItem10).MinSize = new Size(132, 26);
            ((BaseLayoutItem)layoutControlItem10).Name = "layoutControlItem13";
            ((BaseLayoutItem)layoutControlItem10).Size = new Size(331, 26);
            layoutControlItem10.SizeConstraintsType = SizeConstraintsType.Custom;
            ((BaseLayoutItem)layoutControlItem10).TextSize = new Size(0, 0);
            ((BaseLayoutItem)layoutControlItem10).TextVisible = false;
            layoutControlItem11.Control = simpleButton3;
            resources.ApplyResources(layoutControlItem11, "layoutControlItem11");
            ((BaseLayoutItem)layoutControlItem11).Location = new Point(331, 102);
            ((BaseLayoutItem)layoutControlItem11).Name = "layoutControlItem5";
            ((BaseLayoutItem)layoutControlItem11).Size = new Size(337, 26);
            ((BaseLayoutItem)layoutControlItem11).TextSize = new Size(0, 0);
            ((BaseLayoutItem)layoutControlItem11).TextVisible = false;
            emptySpaceItem1.AllowHotTrack = false;
            ((BaseLayoutItem)emptySpaceItem1).Location = new Point(0, 128);
            ((BaseLayoutItem)emptySpaceItem1).MinSize = new Size(104, 24);
            ((BaseLayoutItem)emptySpaceItem1).Name = "emptySpaceItem2";
            ((BaseLayoutItem)emptySpaceItem1).Size = new Size(964, 157);
            emptySpaceItem1.SizeConstraintsType = SizeConstraintsType.Custom;
            ((BaseLayoutItem)emptySpaceItem1).TextSize = new Size(0, 0);
            ((BaseLayoutItem)tabbedControlGroup4).Location = new Point(0, 0);
            ((BaseLayoutItem)tabbedControlGroup4).Name = "tabbedControlGroup2";
            ((TabbedGroup)tabbedControlGroup4).SelectedTabPage = layoutControlGroup12;
            ((BaseLayoutItem)tabbedControlGroup4).Size = new Size(970, 460);
            tabbedControlGroup4.TabPages.AddRange(new BaseLayoutItem[2]
            {
                            layoutControlGroup12,
                            layoutControlGroup13
            });
            layoutControlGroup12.Items.AddRange(new BaseLayoutItem[3]
            {
                            emptySpaceItem3,
                            simpleSeparator4,
                            simpleSeparator5
            });
            ((BaseLayoutItem)layoutControlGroup12).Location = new Point(0, 0);
            ((BaseLayoutItem)layoutControlGroup12).Name = "layoutControlGroup4";
            ((BaseLayoutItem)layoutControlGroup12).Size = new Size(946, 413);
            emptySpaceItem3.AllowHotTrack = false;
            resources.ApplyResources(emptySpaceItem3, "emptySpaceItem3");
            ((BaseLayoutItem)emptySpaceItem3).Location = new Point(0, 0);
            ((BaseLayoutItem)emptySpaceItem3).Name = "esRestore";
            ((BaseLayoutItem)emptySpaceItem3).Size = new Size(946, 389);
            ((BaseLayoutItem)emptySpaceItem3).TextSize = new Size(0, 0);
            simpleSeparator4.AllowHotTrack = false;
            resources.ApplyResources(simpleSeparator4, "simpleSeparator4");
            ((BaseLayoutItem)simpleSeparator4).Location = new Point(0, 389);
            ((BaseLayoutItem)simpleSeparator4).Name = "simpleSeparator1";
            ((BaseLayoutItem)simpleSeparator4).Padding = new DevExpress.XtraLayout.Utils.Padding(4, 4, 4, 4);
            ((BaseLayoutItem)simpleSeparator4).Size = new Size(946, 13);
            ((BaseLayoutItem)simpleSeparator4).Spacing = new DevExpress.XtraLayout.Utils.Padding(6, 6, 6, 6);
            simpleSeparator5.AllowHotTrack = false;
            ((BaseLayoutItem)simpleSeparator5).Location = new Point(0, 402);
            ((BaseLayoutItem)simpleSeparator5).Name = "simpleSeparator3";
            ((BaseLayoutItem)simpleSeparator5).Padding = new DevExpress.XtraLayout.Utils.Padding(12, 2, 2, 2);
            ((BaseLayoutItem)simpleSeparator5).Size = new Size(946, 11);
            ((BaseLayoutItem)simpleSeparator5).Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 5, 5);
            ((BaseLayoutItem)layoutControlGroup13).Location = new Point(0, 0);
            ((BaseLayoutItem)layoutControlGroup13).Name = "lcgSecondLanguage";
            ((BaseLayoutItem)layoutControlGroup13).Size = new Size(946, 413);
            resources.ApplyResources(gridColumn1, "gridColumn1");
            gridColumn1.Name = "gridColumn1";
            layoutControlItem21.Control = gc_posmanagers;
            ((BaseLayoutItem)layoutControlItem21).Location = new Point(444, 0);
            ((BaseLayoutItem)layoutControlItem21).Name = "layoutControlItem21";
            ((BaseLayoutItem)layoutControlItem21).Size = new Size(513, 411);
            ((BaseLayoutItem)layoutControlItem21).TextSize = new Size(0, 0);
            ((BaseLayoutItem)layoutControlItem21).TextVisible = false;

            base.Appearance.BackColor = Color.Transparent;
            base.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(OptionsTabControl);
            base.Name = "OptionsForm";
            base.Load += Options_Load;
            ((ISupportInitialize)OptionsTabControl).EndInit();
            OptionsTabControl.ResumeLayout(performLayout: false);
            CompanyDetailsTabPage.ResumeLayout(performLayout: false);
            ((ISupportInitialize)tableLayoutPanel1ConvertedLayout).EndInit();
            ((Control)tableLayoutPanel1ConvertedLayout).ResumeLayout(performLayout: false);
            ((ISupportInitialize)textEdit1.Properties).EndInit();
            ((ISupportInitialize)cust_websiteTextEdit.Properties).EndInit();
            ((ISupportInitialize)memoEdit1.Properties).EndInit();
            ((ISupportInitialize)ceFirstTime.Properties).EndInit();
            ((ISupportInitialize)cbRestoreDB.Properties).EndInit();
            ((ISupportInitialize)cust_commercialTitleTextEdit.Properties).EndInit();
            ((ISupportInitialize)cust_activitycodeTextEdit.Properties).EndInit();
            ((ISupportInitialize)cust_afmTextEdit.Properties).EndInit();
            ((ISupportInitialize)cust_faxTextEdit.Properties).EndInit();
            ((ISupportInitialize)cust_nameTextEdit.Properties).EndInit();
            ((ISupportInitialize)cust_firstnameTextEdit.Properties).EndInit();
            ((ISupportInitialize)cust_lastnameTextEdit.Properties).EndInit();
            ((ISupportInitialize)cust_areaTextEdit.Properties).EndInit();
            ((ISupportInitialize)cust_zipTextEdit.Properties).EndInit();
            ((ISupportInitialize)cust_phone1TextEdit.Properties).EndInit();
            ((ISupportInitialize)cust_occupationEdit.Properties).EndInit();
            ((ISupportInitialize)specialitiesLookUpEdit.Properties).EndInit();
            ((ISupportInitialize)specialitiesBindingSource).EndInit();
            ((ISupportInitialize)gridLookUpEdit1View).EndInit();
            ((ISupportInitialize)repositoryItemLookUpEdit2).EndInit();
            ((ISupportInitialize)cntr_codeSpinEdit.Properties).EndInit();
            ((ISupportInitialize)cust_addressEdit.Properties).EndInit();
            ((ISupportInitialize)taxa_codeLookUpEdit.Properties).EndInit();
            ((ISupportInitialize)customGridLookUpEdit1View).EndInit();
            ((ISupportInitialize)textEdit2.Properties).EndInit();
            ((ISupportInitialize)textEdit4.Properties).EndInit();
            ((ISupportInitialize)textEdit6.Properties).EndInit();
            ((ISupportInitialize)textEdit11.Properties).EndInit();
            ((ISupportInitialize)textEdit5.Properties).EndInit();
            ((ISupportInitialize)textEdit7.Properties).EndInit();
            ((ISupportInitialize)textEdit10.Properties).EndInit();
            ((ISupportInitialize)textEdit8.Properties).EndInit();
            ((ISupportInitialize)cb_cust_branch_id.Properties).EndInit();
            ((ISupportInitialize)te_gencommreg.Properties).EndInit();
            ((ISupportInitialize)textEdit3.Properties).EndInit();
            ((ISupportInitialize)te_cust_english_doy.Properties).EndInit();
            ((ISupportInitialize)layoutControlGroup6).EndInit();
            ((ISupportInitialize)layoutControlItem28).EndInit();
            ((ISupportInitialize)splitterItem1).EndInit();
            ((ISupportInitialize)layoutControlItem13).EndInit();
            ((ISupportInitialize)layoutControlItem5).EndInit();
            ((ISupportInitialize)emptySpaceItem2).EndInit();
            ((ISupportInitialize)layoutControlGroup1).EndInit();
            ((ISupportInitialize)tabbedControlGroup2).EndInit();
            ((ISupportInitialize)lcg_greekLang).EndInit();
            ((ISupportInitialize)cust_firstname).EndInit();
            ((ISupportInitialize)cust_lastname).EndInit();
            ((ISupportInitialize)cust_afm).EndInit();
            ((ISupportInitialize)layoutControlItem26).EndInit();
            ((ISupportInitialize)cust_name).EndInit();
            ((ISupportInitialize)commonname).EndInit();
            ((ISupportInitialize)cust_occupation).EndInit();
            ((ISupportInitialize)cust_doy).EndInit();
            ((ISupportInitialize)cust_phone1).EndInit();
            ((ISupportInitialize)cust_fax).EndInit();
            ((ISupportInitialize)cust_address).EndInit();
            ((ISupportInitialize)cust_area).EndInit();
            ((ISupportInitialize)cust_zip).EndInit();
            ((ISupportInitialize)cntr_code).EndInit();
            ((ISupportInitialize)logoimage).EndInit();
            ((ISupportInitialize)cust_activitycode).EndInit();
            ((ISupportInitialize)emptySpaceItem7).EndInit();
            ((ISupportInitialize)logosignature).EndInit();
            ((ISupportInitialize)layoutControlItem19).EndInit();
            ((ISupportInitialize)lci_gencommreg).EndInit();
            ((ISupportInitialize)spec_code).EndInit();
            ((ISupportInitialize)layoutControlItem16).EndInit();
            ((ISupportInitialize)cust_email_verify).EndInit();
            ((ISupportInitialize)lcgSecondLang).EndInit();
            ((ISupportInitialize)cust_name1).EndInit();
            ((ISupportInitialize)commonname1).EndInit();
            ((ISupportInitialize)cust_doy1).EndInit();
            ((ISupportInitialize)cust_email1).EndInit();
            ((ISupportInitialize)cust_phone2).EndInit();
            ((ISupportInitialize)cust_fax1).EndInit();
            ((ISupportInitialize)cust_area1).EndInit();
            ((ISupportInitialize)cust_zip1).EndInit();
            ((ISupportInitialize)emptySpaceItem4).EndInit();
            ((ISupportInitialize)layoutControlItem12).EndInit();
            ((ISupportInitialize)cust_occupation1).EndInit();
            ((ISupportInitialize)cust_activitycode1).EndInit();
            ((ISupportInitialize)layoutControlItem15).EndInit();
            ((ISupportInitialize)emptySpaceItem5).EndInit();
            ((ISupportInitialize)layoutControlItem17).EndInit();
            ((ISupportInitialize)layoutControlItem20).EndInit();
            ((ISupportInitialize)layoutControlGroup8).EndInit();
            ((ISupportInitialize)lcg_refreshviewer).EndInit();
            ((ISupportInitialize)lci_ucReportViewer).EndInit();
            ((ISupportInitialize)lciRestoreCheck).EndInit();
            ((ISupportInitialize)lciRestoreData).EndInit();
            ((ISupportInitialize)esRestore).EndInit();
            ((ISupportInitialize)simpleSeparator1).EndInit();
            ((ISupportInitialize)lciFirstTime).EndInit();
            ((ISupportInitialize)lci_dboncloud).EndInit();
            FinanceTabPage.ResumeLayout(performLayout: false);
            ((ISupportInitialize)tableLayoutPanel2ConvertedLayout).EndInit();
            ((Control)tableLayoutPanel2ConvertedLayout).ResumeLayout(performLayout: false);
            ((ISupportInitialize)gc_posmanagers).EndInit();
            ((ISupportInitialize)tileView1).EndInit();
            ((ISupportInitialize)lu_providers.Properties).EndInit();
            ((ISupportInitialize)lue_prov_credentials.Properties).EndInit();
            ((ISupportInitialize)lue_prov_sendmethod.Properties).EndInit();
            ((ISupportInitialize)lue_invperiodresolution.Properties).EndInit();
            ((ISupportInitialize)ts_record_otheramountvat.Properties).EndInit();
            ((ISupportInitialize)tle_vatexemption.Properties).EndInit();
            ((ISupportInitialize)treeList2).EndInit();
            ((ISupportInitialize)lue_mydata_credentials.Properties).EndInit();
            ((ISupportInitialize)lue_mydata_graceperiod.Properties).EndInit();
            ((ISupportInitialize)tle_withheldcategory.Properties).EndInit();
            ((ISupportInitialize)treeListLookUpEdit1TreeList).EndInit();
            ((ISupportInitialize)tlResources).EndInit();
            ((ISupportInitialize)repositoryItemSearchLookUpEdit1).EndInit();
            ((ISupportInitialize)repositoryItemSearchLookUpEdit1View).EndInit();
            ((ISupportInitialize)te_boxggpskey.Properties).EndInit();
            ((ISupportInitialize)BoxDetailsMemoEdit.Properties).EndInit();
            ((ISupportInitialize)tsBox.Properties).EndInit();
            ((ISupportInitialize)reducedtax_areaLookUpEdit.Properties).EndInit();
            ((ISupportInitialize)cust_amkaTextEdit.Properties).EndInit();
            ((ISupportInitialize)cust_taxtypeSpinEdit.Properties).EndInit();
            ((ISupportInitialize)opt_dtaxSpinEdit.Properties).EndInit();
            ((ISupportInitialize)opt_fpalookUpEdit.Properties).EndInit();
            ((ISupportInitialize)te_invitem_salesprefix.Properties).EndInit();
            ((ISupportInitialize)te_invitem_purchprefix.Properties).EndInit();
            ((ISupportInitialize)layoutControlGroup2).EndInit();
            ((ISupportInitialize)lcgBoxSign).EndInit();
            ((ISupportInitialize)layoutControlItem2).EndInit();
            ((ISupportInitialize)layoutControlItem1).EndInit();
            ((ISupportInitialize)layoutControlItem4).EndInit();
            ((ISupportInitialize)BoxDetailsButtonitem).EndInit();
            ((ISupportInitialize)layoutControlItem8).EndInit();
            ((ISupportInitialize)layoutControlGroup4).EndInit();
            ((ISupportInitialize)cust_taxtype).EndInit();
            ((ISupportInitialize)opt_fpa).EndInit();
            ((ISupportInitialize)cust_reducedtax_area).EndInit();
            ((ISupportInitialize)opt_dtax).EndInit();
            ((ISupportInitialize)li_withheldcategory).EndInit();
            ((ISupportInitialize)cust_amka).EndInit();
            ((ISupportInitialize)li_vatexemption).EndInit();
            ((ISupportInitialize)lcg_resources).EndInit();
            ((ISupportInitialize)layoutControlItem18).EndInit();
            ((ISupportInitialize)layoutControlGroup5).EndInit();
            ((ISupportInitialize)lci_mydata_graceperiod).EndInit();
            ((ISupportInitialize)li_mydata_credentials_button).EndInit();
            ((ISupportInitialize)li_mydata_credentials).EndInit();
            ((ISupportInitialize)layoutControlItem3).EndInit();
            ((ISupportInitialize)lcg_inventory).EndInit();
            ((ISupportInitialize)lci_invperiodresolution).EndInit();
            ((ISupportInitialize)lci_invitem_salesprefix).EndInit();
            ((ISupportInitialize)lci_invitem_purchprefix).EndInit();
            ((ISupportInitialize)sli_invitem_codename_prefix).EndInit();
            ((ISupportInitialize)lcg_mydataprovider).EndInit();
            ((ISupportInitialize)lci_prov_sendmethod).EndInit();
            ((ISupportInitialize)lci_prov_credentials).EndInit();
            ((ISupportInitialize)li_prov_credentials_button).EndInit();
            ((ISupportInitialize)lci_providers).EndInit();
            ((ISupportInitialize)lcg_posmanagers).EndInit();
            ((ISupportInitialize)layoutControlItem22).EndInit();
            ((ISupportInitialize)simpleSeparator2).EndInit();
            ((ISupportInitialize)lcg_inv_comments).EndInit();
            VouchersTabPage.ResumeLayout(performLayout: false);
            ((ISupportInitialize)layoutControl1).EndInit();
            ((Control)layoutControl1).ResumeLayout(performLayout: false);
            ((ISupportInitialize)treeListVoucherTypes).EndInit();
            ((ISupportInitialize)repositoryItemLookUpEdit3).EndInit();
            ((ISupportInitialize)be_alterseries).EndInit();
            ((ISupportInitialize)nostart_init_rte).EndInit();
            ((ISupportInitialize)repositoryItemToggleSwitch2).EndInit();
            ((ISupportInitialize)repositoryItemToggleSwitch1).EndInit();
            ((ISupportInitialize)repositoryItemTextEdit3).EndInit();
            ((ISupportInitialize)te_mydataproviders).EndInit();
            ((ISupportInitialize)voucherTypesBindingSource).EndInit();
            ((ISupportInitialize)notsupported_rte).EndInit();
            ((ISupportInitialize)na_vouchertype_rte).EndInit();
            ((ISupportInitialize)layoutControlGroup3).EndInit();
            ((ISupportInitialize)layoutControlItem6).EndInit();
            xtraTabPage1.ResumeLayout(performLayout: false);
            ((ISupportInitialize)treeList1).EndInit();
            ((ISupportInitialize)layoutControl2).EndInit();
            ((Control)layoutControl2).ResumeLayout(performLayout: false);
            ((ISupportInitialize)layoutControlGroup9).EndInit();
            ((ISupportInitialize)tabbedControlGroup3).EndInit();
            ((ISupportInitialize)layoutControlGroup10).EndInit();
            ((ISupportInitialize)layoutControlItem7).EndInit();
            ((ISupportInitialize)layoutControlGroup11).EndInit();
            ((ISupportInitialize)layoutControlItem9).EndInit();
            ((ISupportInitialize)splitterItem2).EndInit();
            ((ISupportInitialize)layoutControlItem10).EndInit();
            ((ISupportInitialize)layoutControlItem11).EndInit();
            ((ISupportInitialize)emptySpaceItem1).EndInit();
            ((ISupportInitialize)tabbedControlGroup4).EndInit();
            ((ISupportInitialize)layoutControlGroup12).EndInit();
            ((ISupportInitialize)emptySpaceItem3).EndInit();
            ((ISupportInitialize)simpleSeparator4).EndInit();
            ((ISupportInitialize)simpleSeparator5).EndInit();
            ((ISupportInitialize)layoutControlGroup13).EndInit();
            ((ISupportInitialize)layoutControlItem21).EndInit();
            base.ResumeLayout(false);
        }
    }
}
