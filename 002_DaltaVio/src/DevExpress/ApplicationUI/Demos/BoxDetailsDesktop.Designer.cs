namespace DevExpress.ApplicationUI.Demos
{
    partial class BoxDetailsDesktop
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BoxDetailsDesktop));
            this.tableLayoutPanel1ConvertedLayout = new DevExpress.XtraLayout.LayoutControl();
            this.sb_efiles = new DevExpress.XtraEditors.SimpleButton();
            this.sb_activate = new DevExpress.XtraEditors.SimpleButton();
            this.sb_zstatusview = new DevExpress.XtraEditors.SimpleButton();
            this.te_folderbackup = new DevExpress.XtraEditors.TextEdit();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.bbiSendFiles = new DevExpress.XtraBars.BarCheckItem();
            this.bbiDontSendFiles = new DevExpress.XtraBars.BarCheckItem();
            this.te_serialno = new DevExpress.XtraEditors.TextEdit();
            this.radio_conntype = new DevExpress.XtraEditors.RadioGroup();
            this.radio_model = new DevExpress.XtraEditors.RadioGroup();
            this.autoconnect_ce = new DevExpress.XtraEditors.CheckEdit();
            this.ddb_createZ = new DevExpress.XtraEditors.DropDownButton();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            this.BoxDetailsButton = new DevExpress.XtraEditors.SimpleButton();
            this.BoxDetailsMemoEdit = new DevExpress.XtraEditors.MemoEdit();
            this.tsBox = new DevExpress.XtraEditors.ToggleSwitch();
            this.lastzradio = new DevExpress.XtraEditors.CheckEdit();
            this.numberzradio = new DevExpress.XtraEditors.CheckEdit();
            this.datezradio = new DevExpress.XtraEditors.CheckEdit();
            this.DateZStartDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.numberZStartTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.numberZEndTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.DateZEndDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.te_ip = new DevExpress.XtraEditors.ButtonEdit();
            this.sb_discover = new DevExpress.XtraEditors.SimpleButton();
            this.sb_attemtpslog = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcg_content = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lci_connection = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lci_serialno = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lci_backupfolder = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcg_ip = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lci_model = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcg_details = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lci_details = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcg_zreport = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.DateZStartDateEdititem = new DevExpress.XtraLayout.LayoutControlItem();
            this.DateZEndDateEdititem = new DevExpress.XtraLayout.LayoutControlItem();
            this.numberZEndTextEdititem = new DevExpress.XtraLayout.LayoutControlItem();
            this.numberZStartTextEdititem = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lci_zstatusview = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutConverter1 = new DevExpress.XtraLayout.Converter.LayoutConverter(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.tableLayoutPanel1ConvertedLayout)).BeginInit();
            this.tableLayoutPanel1ConvertedLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.te_folderbackup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.te_serialno.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radio_conntype.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radio_model.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.autoconnect_ce.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BoxDetailsMemoEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tsBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lastzradio.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numberzradio.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.datezradio.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DateZStartDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DateZStartDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numberZStartTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numberZEndTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DateZEndDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DateZEndDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.te_ip.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcg_content)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_connection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_serialno)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_backupfolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcg_ip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_model)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcg_details)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_details)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcg_zreport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DateZStartDateEdititem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DateZEndDateEdititem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numberZEndTextEdititem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numberZStartTextEdititem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_zstatusview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1ConvertedLayout
            // 
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.sb_efiles);
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.sb_activate);
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.sb_zstatusview);
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.te_folderbackup);
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.te_serialno);
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.radio_conntype);
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.radio_model);
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.autoconnect_ce);
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.ddb_createZ);
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.BoxDetailsButton);
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.BoxDetailsMemoEdit);
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.tsBox);
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.lastzradio);
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.numberzradio);
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.datezradio);
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.DateZStartDateEdit);
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.numberZStartTextEdit);
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.numberZEndTextEdit);
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.DateZEndDateEdit);
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.te_ip);
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.sb_discover);
            this.tableLayoutPanel1ConvertedLayout.Controls.Add(this.sb_attemtpslog);
            resources.ApplyResources(this.tableLayoutPanel1ConvertedLayout, "tableLayoutPanel1ConvertedLayout");
            this.tableLayoutPanel1ConvertedLayout.Name = "tableLayoutPanel1ConvertedLayout";
            this.tableLayoutPanel1ConvertedLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(565, 304, 596, 443);
            this.tableLayoutPanel1ConvertedLayout.Root = this.layoutControlGroup1;
            // 
            // sb_efiles
            // 
            resources.ApplyResources(this.sb_efiles, "sb_efiles");
            this.sb_efiles.Name = "sb_efiles";
            this.sb_efiles.StyleController = this.tableLayoutPanel1ConvertedLayout;
            this.sb_efiles.Click += new System.EventHandler(this.sb_efiles_Click);
            // 
            // sb_activate
            // 
            resources.ApplyResources(this.sb_activate, "sb_activate");
            this.sb_activate.Name = "sb_activate";
            this.sb_activate.StyleController = this.tableLayoutPanel1ConvertedLayout;
            this.sb_activate.Click += new System.EventHandler(this.sb_activate_Click);
            // 
            // sb_zstatusview
            // 
            resources.ApplyResources(this.sb_zstatusview, "sb_zstatusview");
            this.sb_zstatusview.Name = "sb_zstatusview";
            this.sb_zstatusview.StyleController = this.tableLayoutPanel1ConvertedLayout;
            this.sb_zstatusview.Click += new System.EventHandler(this.sb_zstatusview_Click);
            // 
            // te_folderbackup
            // 
            resources.ApplyResources(this.te_folderbackup, "te_folderbackup");
            this.te_folderbackup.MenuManager = this.barManager1;
            this.te_folderbackup.Name = "te_folderbackup";
            this.te_folderbackup.StyleController = this.tableLayoutPanel1ConvertedLayout;
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.bbiSendFiles,
            this.bbiDontSendFiles});
            this.barManager1.MaxItemId = 6;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            this.barDockControlTop.Manager = this.barManager1;
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            this.barDockControlBottom.Manager = this.barManager1;
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            this.barDockControlLeft.Manager = this.barManager1;
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            this.barDockControlRight.Manager = this.barManager1;
            // 
            // bbiSendFiles
            // 
            this.bbiSendFiles.AllowHtmlText = DevExpress.Utils.DefaultBoolean.True;
            resources.ApplyResources(this.bbiSendFiles, "bbiSendFiles");
            this.bbiSendFiles.GroupIndex = 2;
            this.bbiSendFiles.Id = 4;
            this.bbiSendFiles.ImageOptions.ImageUri.Uri = "publish;Size16x16;Office2013";
            this.bbiSendFiles.Name = "bbiSendFiles";
            this.bbiSendFiles.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiSendFiles_CheckedChanged);
            // 
            // bbiDontSendFiles
            // 
            this.bbiDontSendFiles.AllowHtmlText = DevExpress.Utils.DefaultBoolean.True;
            resources.ApplyResources(this.bbiDontSendFiles, "bbiDontSendFiles");
            this.bbiDontSendFiles.GroupIndex = 2;
            this.bbiDontSendFiles.Id = 5;
            this.bbiDontSendFiles.Name = "bbiDontSendFiles";
            this.bbiDontSendFiles.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiDontSendFiles_CheckedChanged);
            // 
            // te_serialno
            // 
            resources.ApplyResources(this.te_serialno, "te_serialno");
            this.te_serialno.MenuManager = this.barManager1;
            this.te_serialno.Name = "te_serialno";
            this.te_serialno.StyleController = this.tableLayoutPanel1ConvertedLayout;
            // 
            // radio_conntype
            // 
            resources.ApplyResources(this.radio_conntype, "radio_conntype");
            this.radio_conntype.MenuManager = this.barManager1;
            this.radio_conntype.Name = "radio_conntype";
            this.radio_conntype.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radio_conntype.Properties.Items"), resources.GetString("radio_conntype.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radio_conntype.Properties.Items2"), resources.GetString("radio_conntype.Properties.Items3"))});
            this.radio_conntype.StyleController = this.tableLayoutPanel1ConvertedLayout;
            this.radio_conntype.SelectedIndexChanged += new System.EventHandler(this.radioGroup1_SelectedIndexChanged_1);
            // 
            // radio_model
            // 
            resources.ApplyResources(this.radio_model, "radio_model");
            this.radio_model.MenuManager = this.barManager1;
            this.radio_model.Name = "radio_model";
            this.radio_model.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radio_model.Properties.Items"), resources.GetString("radio_model.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radio_model.Properties.Items2"), resources.GetString("radio_model.Properties.Items3")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radio_model.Properties.Items4"), resources.GetString("radio_model.Properties.Items5"))});
            this.radio_model.StyleController = this.tableLayoutPanel1ConvertedLayout;
            this.radio_model.SelectedIndexChanged += new System.EventHandler(this.radioGroup1_SelectedIndexChanged);
            // 
            // autoconnect_ce
            // 
            resources.ApplyResources(this.autoconnect_ce, "autoconnect_ce");
            this.autoconnect_ce.MenuManager = this.barManager1;
            this.autoconnect_ce.Name = "autoconnect_ce";
            this.autoconnect_ce.Properties.Caption = resources.GetString("autoconnect_ce.Properties.Caption");
            this.autoconnect_ce.StyleController = this.tableLayoutPanel1ConvertedLayout;
            // 
            // ddb_createZ
            // 
            this.ddb_createZ.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
            this.ddb_createZ.DropDownControl = this.popupMenu1;
            resources.ApplyResources(this.ddb_createZ, "ddb_createZ");
            this.ddb_createZ.Name = "ddb_createZ";
            this.ddb_createZ.StyleController = this.tableLayoutPanel1ConvertedLayout;
            // 
            // popupMenu1
            // 
            this.popupMenu1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiSendFiles),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiDontSendFiles)});
            this.popupMenu1.Manager = this.barManager1;
            this.popupMenu1.Name = "popupMenu1";
            // 
            // BoxDetailsButton
            // 
            resources.ApplyResources(this.BoxDetailsButton, "BoxDetailsButton");
            this.BoxDetailsButton.Name = "BoxDetailsButton";
            this.BoxDetailsButton.StyleController = this.tableLayoutPanel1ConvertedLayout;
            this.BoxDetailsButton.Click += new System.EventHandler(this.BoxDetailsButton_Click);
            // 
            // BoxDetailsMemoEdit
            // 
            resources.ApplyResources(this.BoxDetailsMemoEdit, "BoxDetailsMemoEdit");
            this.BoxDetailsMemoEdit.Name = "BoxDetailsMemoEdit";
            this.BoxDetailsMemoEdit.Properties.LinesCount = 3;
            this.BoxDetailsMemoEdit.Properties.ReadOnly = true;
            this.BoxDetailsMemoEdit.Properties.WordWrap = false;
            this.BoxDetailsMemoEdit.StyleController = this.tableLayoutPanel1ConvertedLayout;
            this.BoxDetailsMemoEdit.Tag = "readonly";
            // 
            // tsBox
            // 
            this.tsBox.AutoSizeInLayoutControl = true;
            resources.ApplyResources(this.tsBox, "tsBox");
            this.tsBox.Name = "tsBox";
            this.tsBox.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.tsBox.Properties.Appearance.BackColor2 = ((System.Drawing.Color)(resources.GetObject("tsBox.Properties.Appearance.BackColor2")));
            this.tsBox.Properties.Appearance.BorderColor = System.Drawing.Color.Transparent;
            this.tsBox.Properties.Appearance.Options.UseBackColor = true;
            this.tsBox.Properties.Appearance.Options.UseBorderColor = true;
            this.tsBox.Properties.OffText = resources.GetString("tsBox.Properties.OffText");
            this.tsBox.Properties.OnText = resources.GetString("tsBox.Properties.OnText");
            this.tsBox.StyleController = this.tableLayoutPanel1ConvertedLayout;
            // 
            // lastzradio
            // 
            resources.ApplyResources(this.lastzradio, "lastzradio");
            this.lastzradio.Name = "lastzradio";
            this.lastzradio.Properties.AutoWidth = true;
            this.lastzradio.Properties.Caption = resources.GetString("lastzradio.Properties.Caption");
            this.lastzradio.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.lastzradio.Properties.RadioGroupIndex = 0;
            this.lastzradio.StyleController = this.tableLayoutPanel1ConvertedLayout;
            this.lastzradio.TabStop = false;
            // 
            // numberzradio
            // 
            resources.ApplyResources(this.numberzradio, "numberzradio");
            this.numberzradio.Name = "numberzradio";
            this.numberzradio.Properties.AutoWidth = true;
            this.numberzradio.Properties.Caption = resources.GetString("numberzradio.Properties.Caption");
            this.numberzradio.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.numberzradio.Properties.RadioGroupIndex = 0;
            this.numberzradio.StyleController = this.tableLayoutPanel1ConvertedLayout;
            this.numberzradio.TabStop = false;
            // 
            // datezradio
            // 
            resources.ApplyResources(this.datezradio, "datezradio");
            this.datezradio.Name = "datezradio";
            this.datezradio.Properties.AutoWidth = true;
            this.datezradio.Properties.Caption = resources.GetString("datezradio.Properties.Caption");
            this.datezradio.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.datezradio.Properties.RadioGroupIndex = 0;
            this.datezradio.StyleController = this.tableLayoutPanel1ConvertedLayout;
            this.datezradio.TabStop = false;
            // 
            // DateZStartDateEdit
            // 
            resources.ApplyResources(this.DateZStartDateEdit, "DateZStartDateEdit");
            this.DateZStartDateEdit.Name = "DateZStartDateEdit";
            this.DateZStartDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("DateZStartDateEdit.Properties.Buttons"))))});
            this.DateZStartDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.DateZStartDateEdit.Properties.DisplayFormat.FormatString = "dd/MM/yyyy";
            this.DateZStartDateEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.DateZStartDateEdit.Properties.EditFormat.FormatString = "dd/MM/yyyy";
            this.DateZStartDateEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.DateZStartDateEdit.Properties.Mask.EditMask = resources.GetString("DateZStartDateEdit.Properties.Mask.EditMask");
            this.DateZStartDateEdit.StyleController = this.tableLayoutPanel1ConvertedLayout;
            // 
            // numberZStartTextEdit
            // 
            resources.ApplyResources(this.numberZStartTextEdit, "numberZStartTextEdit");
            this.numberZStartTextEdit.Name = "numberZStartTextEdit";
            this.numberZStartTextEdit.Properties.Mask.EditMask = resources.GetString("numberZStartTextEdit.Properties.Mask.EditMask");
            this.numberZStartTextEdit.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("numberZStartTextEdit.Properties.Mask.MaskType")));
            this.numberZStartTextEdit.StyleController = this.tableLayoutPanel1ConvertedLayout;
            // 
            // numberZEndTextEdit
            // 
            resources.ApplyResources(this.numberZEndTextEdit, "numberZEndTextEdit");
            this.numberZEndTextEdit.Name = "numberZEndTextEdit";
            this.numberZEndTextEdit.Properties.Mask.EditMask = resources.GetString("numberZEndTextEdit.Properties.Mask.EditMask");
            this.numberZEndTextEdit.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("numberZEndTextEdit.Properties.Mask.MaskType")));
            this.numberZEndTextEdit.StyleController = this.tableLayoutPanel1ConvertedLayout;
            // 
            // DateZEndDateEdit
            // 
            resources.ApplyResources(this.DateZEndDateEdit, "DateZEndDateEdit");
            this.DateZEndDateEdit.Name = "DateZEndDateEdit";
            this.DateZEndDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("DateZEndDateEdit.Properties.Buttons"))))});
            this.DateZEndDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.DateZEndDateEdit.Properties.Mask.EditMask = resources.GetString("DateZEndDateEdit.Properties.Mask.EditMask");
            this.DateZEndDateEdit.StyleController = this.tableLayoutPanel1ConvertedLayout;
            // 
            // te_ip
            // 
            resources.ApplyResources(this.te_ip, "te_ip");
            this.te_ip.Name = "te_ip";
            this.te_ip.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("te_ip.Properties.Buttons"))))});
            this.te_ip.Properties.Mask.EditMask = resources.GetString("te_ip.Properties.Mask.EditMask");
            this.te_ip.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("te_ip.Properties.Mask.MaskType")));
            this.te_ip.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("te_ip.Properties.Mask.UseMaskAsDisplayFormat")));
            this.te_ip.StyleController = this.tableLayoutPanel1ConvertedLayout;
            this.te_ip.EditValueChanged += new System.EventHandler(this.textEdit1_EditValueChanged);
            this.te_ip.Validated += new System.EventHandler(this.textEdit1_Validated);
            // 
            // sb_discover
            // 
            resources.ApplyResources(this.sb_discover, "sb_discover");
            this.sb_discover.Name = "sb_discover";
            this.sb_discover.StyleController = this.tableLayoutPanel1ConvertedLayout;
            this.sb_discover.Click += new System.EventHandler(this.sb_discover_Click);
            // 
            // sb_attemtpslog
            // 
            resources.ApplyResources(this.sb_attemtpslog, "sb_attemtpslog");
            this.sb_attemtpslog.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("sb_attemtpslog.ImageOptions.Image")));
            this.sb_attemtpslog.Name = "sb_attemtpslog";
            this.sb_attemtpslog.StyleController = this.tableLayoutPanel1ConvertedLayout;
            this.sb_attemtpslog.Click += new System.EventHandler(this.sb_attemtpslog_Click);
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem4,
            this.lcg_content});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
            this.layoutControlGroup1.Size = new System.Drawing.Size(495, 530);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.tsBox;
            resources.ApplyResources(this.layoutControlItem4, "layoutControlItem4");
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(485, 22);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(140, 13);
            // 
            // lcg_content
            // 
            this.lcg_content.AllowHtmlStringInCaption = true;
            resources.ApplyResources(this.lcg_content, "lcg_content");
            this.lcg_content.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.lcg_content.ExpandButtonVisible = true;
            this.lcg_content.ExpandOnDoubleClick = true;
            this.lcg_content.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lci_connection,
            this.lcg_details,
            this.lcg_zreport,
            this.emptySpaceItem2});
            this.lcg_content.Location = new System.Drawing.Point(0, 22);
            this.lcg_content.Name = "lcg_content";
            this.lcg_content.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcg_content.Size = new System.Drawing.Size(485, 498);
            // 
            // lci_connection
            // 
            this.lci_connection.AllowHtmlStringInCaption = true;
            this.lci_connection.ExpandButtonVisible = true;
            this.lci_connection.ExpandOnDoubleClick = true;
            this.lci_connection.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lci_serialno,
            this.layoutControlItem8,
            this.lci_backupfolder,
            this.lcg_ip,
            this.layoutControlItem12,
            this.lci_model,
            this.layoutControlItem9,
            this.layoutControlItem10});
            this.lci_connection.Location = new System.Drawing.Point(0, 170);
            this.lci_connection.Name = "lci_connection";
            this.lci_connection.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.lci_connection.Size = new System.Drawing.Size(479, 139);
            this.lci_connection.Tag = "Ρυθμίσεις Σύνδεσης";
            resources.ApplyResources(this.lci_connection, "lci_connection");
            // 
            // lci_serialno
            // 
            this.lci_serialno.Control = this.te_serialno;
            this.lci_serialno.Enabled = false;
            this.lci_serialno.Location = new System.Drawing.Point(0, 84);
            this.lci_serialno.Name = "lci_serialno";
            this.lci_serialno.Size = new System.Drawing.Size(219, 24);
            resources.ApplyResources(this.lci_serialno, "lci_serialno");
            this.lci_serialno.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.lci_serialno.TextSize = new System.Drawing.Size(64, 13);
            this.lci_serialno.TextToControlDistance = 5;
            this.lci_serialno.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.autoconnect_ce;
            this.layoutControlItem8.Location = new System.Drawing.Point(312, 58);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Size = new System.Drawing.Size(157, 26);
            resources.ApplyResources(this.layoutControlItem8, "layoutControlItem8");
            this.layoutControlItem8.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.layoutControlItem8.TextSize = new System.Drawing.Size(124, 13);
            this.layoutControlItem8.TextToControlDistance = 3;
            // 
            // lci_backupfolder
            // 
            this.lci_backupfolder.Control = this.te_folderbackup;
            this.lci_backupfolder.Enabled = false;
            this.lci_backupfolder.Location = new System.Drawing.Point(219, 84);
            this.lci_backupfolder.Name = "lci_backupfolder";
            this.lci_backupfolder.Size = new System.Drawing.Size(250, 24);
            resources.ApplyResources(this.lci_backupfolder, "lci_backupfolder");
            this.lci_backupfolder.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.lci_backupfolder.TextSize = new System.Drawing.Size(79, 13);
            this.lci_backupfolder.TextToControlDistance = 5;
            this.lci_backupfolder.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // lcg_ip
            // 
            this.lcg_ip.Control = this.te_ip;
            this.lcg_ip.Location = new System.Drawing.Point(240, 29);
            this.lcg_ip.Name = "lcg_ip";
            this.lcg_ip.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 4, 4, 0);
            this.lcg_ip.Size = new System.Drawing.Size(229, 29);
            resources.ApplyResources(this.lcg_ip, "lcg_ip");
            this.lcg_ip.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.lcg_ip.TextSize = new System.Drawing.Size(59, 13);
            this.lcg_ip.TextToControlDistance = 2;
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.Control = this.radio_conntype;
            this.layoutControlItem12.Location = new System.Drawing.Point(0, 29);
            this.layoutControlItem12.MaxSize = new System.Drawing.Size(0, 29);
            this.layoutControlItem12.MinSize = new System.Drawing.Size(54, 29);
            this.layoutControlItem12.Name = "layoutControlItem12";
            this.layoutControlItem12.Size = new System.Drawing.Size(240, 29);
            this.layoutControlItem12.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem12.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem12.TextVisible = false;
            // 
            // lci_model
            // 
            this.lci_model.Control = this.radio_model;
            this.lci_model.Location = new System.Drawing.Point(0, 0);
            this.lci_model.MaxSize = new System.Drawing.Size(0, 29);
            this.lci_model.MinSize = new System.Drawing.Size(54, 29);
            this.lci_model.Name = "lci_model";
            this.lci_model.Size = new System.Drawing.Size(469, 29);
            this.lci_model.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lci_model.TextSize = new System.Drawing.Size(0, 0);
            this.lci_model.TextVisible = false;
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.sb_discover;
            resources.ApplyResources(this.layoutControlItem9, "layoutControlItem9");
            this.layoutControlItem9.Location = new System.Drawing.Point(0, 58);
            this.layoutControlItem9.MinSize = new System.Drawing.Size(118, 26);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Size = new System.Drawing.Size(283, 26);
            this.layoutControlItem9.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem9.TextVisible = false;
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.sb_attemtpslog;
            resources.ApplyResources(this.layoutControlItem10, "layoutControlItem10");
            this.layoutControlItem10.Location = new System.Drawing.Point(283, 58);
            this.layoutControlItem10.MaxSize = new System.Drawing.Size(29, 0);
            this.layoutControlItem10.MinSize = new System.Drawing.Size(29, 26);
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.Size = new System.Drawing.Size(29, 26);
            this.layoutControlItem10.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem10.TextVisible = false;
            // 
            // lcg_details
            // 
            this.lcg_details.ExpandButtonVisible = true;
            this.lcg_details.ExpandOnDoubleClick = true;
            this.lcg_details.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem6,
            this.lci_details,
            this.layoutControlItem5});
            this.lcg_details.Location = new System.Drawing.Point(0, 309);
            this.lcg_details.Name = "lcg_details";
            this.lcg_details.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.lcg_details.Size = new System.Drawing.Size(479, 122);
            resources.ApplyResources(this.lcg_details, "lcg_details");
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.BoxDetailsButton;
            resources.ApplyResources(this.layoutControlItem6, "layoutControlItem6");
            this.layoutControlItem6.Location = new System.Drawing.Point(326, 0);
            this.layoutControlItem6.MaxSize = new System.Drawing.Size(0, 65);
            this.layoutControlItem6.MinSize = new System.Drawing.Size(50, 65);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(143, 65);
            this.layoutControlItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // lci_details
            // 
            this.lci_details.Control = this.BoxDetailsMemoEdit;
            resources.ApplyResources(this.lci_details, "lci_details");
            this.lci_details.Location = new System.Drawing.Point(0, 0);
            this.lci_details.MinSize = new System.Drawing.Size(14, 20);
            this.lci_details.Name = "lci_details";
            this.lci_details.Size = new System.Drawing.Size(326, 65);
            this.lci_details.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lci_details.TextLocation = DevExpress.Utils.Locations.Right;
            this.lci_details.TextSize = new System.Drawing.Size(0, 0);
            this.lci_details.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.sb_activate;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 65);
            this.layoutControlItem5.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem5.MinSize = new System.Drawing.Size(107, 26);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(469, 26);
            this.layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            this.layoutControlItem5.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // lcg_zreport
            // 
            this.lcg_zreport.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem3,
            this.layoutControlItem1,
            this.DateZStartDateEdititem,
            this.DateZEndDateEdititem,
            this.numberZEndTextEdititem,
            this.numberZStartTextEdititem,
            this.layoutControlItem2,
            this.lci_zstatusview,
            this.layoutControlItem7,
            this.layoutControlItem11});
            this.lcg_zreport.Location = new System.Drawing.Point(0, 0);
            this.lcg_zreport.Name = "lcg_zreport";
            this.lcg_zreport.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.lcg_zreport.Size = new System.Drawing.Size(479, 170);
            resources.ApplyResources(this.lcg_zreport, "lcg_zreport");
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.lastzradio;
            resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 42);
            this.layoutControlItem3.MaxSize = new System.Drawing.Size(0, 23);
            this.layoutControlItem3.MinSize = new System.Drawing.Size(76, 23);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(469, 23);
            this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem3.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextToControlDistance = 0;
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.datezradio;
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 89);
            this.layoutControlItem1.MaxSize = new System.Drawing.Size(0, 23);
            this.layoutControlItem1.MinSize = new System.Drawing.Size(125, 23);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(184, 24);
            this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            this.layoutControlItem1.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // DateZStartDateEdititem
            // 
            this.DateZStartDateEdititem.Control = this.DateZStartDateEdit;
            resources.ApplyResources(this.DateZStartDateEdititem, "DateZStartDateEdititem");
            this.DateZStartDateEdititem.Location = new System.Drawing.Point(184, 89);
            this.DateZStartDateEdititem.Name = "DateZStartDateEdititem";
            this.DateZStartDateEdititem.Size = new System.Drawing.Size(121, 24);
            this.DateZStartDateEdititem.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.DateZStartDateEdititem.TextSize = new System.Drawing.Size(23, 13);
            this.DateZStartDateEdititem.TextToControlDistance = 5;
            this.DateZStartDateEdititem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // DateZEndDateEdititem
            // 
            this.DateZEndDateEdititem.Control = this.DateZEndDateEdit;
            resources.ApplyResources(this.DateZEndDateEdititem, "DateZEndDateEdititem");
            this.DateZEndDateEdititem.Location = new System.Drawing.Point(305, 89);
            this.DateZEndDateEdititem.Name = "DateZEndDateEdititem";
            this.DateZEndDateEdititem.Size = new System.Drawing.Size(164, 24);
            this.DateZEndDateEdititem.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.DateZEndDateEdititem.TextSize = new System.Drawing.Size(25, 13);
            this.DateZEndDateEdititem.TextToControlDistance = 5;
            this.DateZEndDateEdititem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // numberZEndTextEdititem
            // 
            this.numberZEndTextEdititem.Control = this.numberZEndTextEdit;
            resources.ApplyResources(this.numberZEndTextEdititem, "numberZEndTextEdititem");
            this.numberZEndTextEdititem.Location = new System.Drawing.Point(268, 65);
            this.numberZEndTextEdititem.MaxSize = new System.Drawing.Size(0, 24);
            this.numberZEndTextEdititem.MinSize = new System.Drawing.Size(84, 24);
            this.numberZEndTextEdititem.Name = "numberZEndTextEdititem";
            this.numberZEndTextEdititem.Size = new System.Drawing.Size(201, 24);
            this.numberZEndTextEdititem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.numberZEndTextEdititem.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.numberZEndTextEdititem.TextSize = new System.Drawing.Size(25, 13);
            this.numberZEndTextEdititem.TextToControlDistance = 5;
            // 
            // numberZStartTextEdititem
            // 
            this.numberZStartTextEdititem.Control = this.numberZStartTextEdit;
            resources.ApplyResources(this.numberZStartTextEdititem, "numberZStartTextEdititem");
            this.numberZStartTextEdititem.Location = new System.Drawing.Point(110, 65);
            this.numberZStartTextEdititem.MinSize = new System.Drawing.Size(54, 24);
            this.numberZStartTextEdititem.Name = "numberZStartTextEdititem";
            this.numberZStartTextEdititem.Size = new System.Drawing.Size(158, 24);
            this.numberZStartTextEdititem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.numberZStartTextEdititem.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.numberZStartTextEdititem.TextSize = new System.Drawing.Size(23, 13);
            this.numberZStartTextEdititem.TextToControlDistance = 5;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.numberzradio;
            resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 65);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(73, 23);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(110, 24);
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // lci_zstatusview
            // 
            this.lci_zstatusview.Control = this.sb_zstatusview;
            this.lci_zstatusview.Location = new System.Drawing.Point(0, 113);
            this.lci_zstatusview.MinSize = new System.Drawing.Size(114, 26);
            this.lci_zstatusview.Name = "lci_zstatusview";
            this.lci_zstatusview.Size = new System.Drawing.Size(244, 26);
            this.lci_zstatusview.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lci_zstatusview.TextSize = new System.Drawing.Size(0, 0);
            this.lci_zstatusview.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.ddb_createZ;
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem7.MaxSize = new System.Drawing.Size(0, 42);
            this.layoutControlItem7.MinSize = new System.Drawing.Size(116, 42);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new System.Drawing.Size(469, 42);
            this.layoutControlItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem7.TextVisible = false;
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.Control = this.sb_efiles;
            this.layoutControlItem11.Location = new System.Drawing.Point(244, 113);
            this.layoutControlItem11.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem11.MinSize = new System.Drawing.Size(80, 26);
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.Size = new System.Drawing.Size(225, 26);
            this.layoutControlItem11.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem11.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 431);
            this.emptySpaceItem2.MinSize = new System.Drawing.Size(104, 1);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(479, 40);
            this.emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // BoxDetailsDesktop
            // 
            this.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1ConvertedLayout);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "BoxDetailsDesktop";
            this.Load += new System.EventHandler(this.ZReport_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tableLayoutPanel1ConvertedLayout)).EndInit();
            this.tableLayoutPanel1ConvertedLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.te_folderbackup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.te_serialno.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radio_conntype.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radio_model.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.autoconnect_ce.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BoxDetailsMemoEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tsBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lastzradio.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numberzradio.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.datezradio.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DateZStartDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DateZStartDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numberZStartTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numberZEndTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DateZEndDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DateZEndDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.te_ip.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcg_content)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_connection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_serialno)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_backupfolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcg_ip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_model)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcg_details)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_details)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcg_zreport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DateZStartDateEdititem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DateZEndDateEdititem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numberZEndTextEdititem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numberZStartTextEdititem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_zstatusview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.DateEdit DateZStartDateEdit;
        private DevExpress.XtraEditors.DateEdit DateZEndDateEdit;
        private DevExpress.XtraEditors.TextEdit numberZStartTextEdit;
        private DevExpress.XtraEditors.TextEdit numberZEndTextEdit;
        private DevExpress.XtraLayout.LayoutControl tableLayoutPanel1ConvertedLayout;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.Converter.LayoutConverter layoutConverter1;
        private DevExpress.XtraEditors.CheckEdit lastzradio;
        private DevExpress.XtraEditors.CheckEdit numberzradio;
        private DevExpress.XtraEditors.CheckEdit datezradio;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem numberZEndTextEdititem;
        private DevExpress.XtraLayout.LayoutControlItem DateZStartDateEdititem;
        private DevExpress.XtraLayout.LayoutControlItem numberZStartTextEdititem;
        private DevExpress.XtraLayout.LayoutControlItem DateZEndDateEdititem;
        private DevExpress.XtraEditors.ToggleSwitch tsBox;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraEditors.MemoEdit BoxDetailsMemoEdit;
        private DevExpress.XtraLayout.LayoutControlItem lci_details;
        private DevExpress.XtraEditors.SimpleButton BoxDetailsButton;
        private DevExpress.XtraLayout.LayoutControlGroup lcg_content;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraEditors.DropDownButton ddb_createZ;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraBars.PopupMenu popupMenu1;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarCheckItem bbiSendFiles;
        private DevExpress.XtraBars.BarCheckItem bbiDontSendFiles;
        private DevExpress.XtraEditors.CheckEdit autoconnect_ce;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraEditors.ButtonEdit te_ip;
        private DevExpress.XtraLayout.LayoutControlItem lcg_ip;
        private DevExpress.XtraEditors.SimpleButton sb_discover;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraEditors.SimpleButton sb_attemtpslog;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraEditors.RadioGroup radio_model;
        private DevExpress.XtraLayout.LayoutControlItem lci_model;
        private DevExpress.XtraEditors.RadioGroup radio_conntype;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
        private DevExpress.XtraLayout.LayoutControlGroup lcg_zreport;
        private DevExpress.XtraEditors.TextEdit te_folderbackup;
        private DevExpress.XtraEditors.TextEdit te_serialno;
        private DevExpress.XtraLayout.LayoutControlItem lci_serialno;
        private DevExpress.XtraLayout.LayoutControlItem lci_backupfolder;
        private DevExpress.XtraEditors.SimpleButton sb_zstatusview;
        private DevExpress.XtraLayout.LayoutControlItem lci_zstatusview;
        private DevExpress.XtraLayout.LayoutControlGroup lcg_details;
        private DevExpress.XtraLayout.LayoutControlGroup lci_connection;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraEditors.SimpleButton sb_activate;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraEditors.SimpleButton sb_efiles;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
    }
}
