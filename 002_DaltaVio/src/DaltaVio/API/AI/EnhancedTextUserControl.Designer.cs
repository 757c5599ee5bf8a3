using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraLayout;
using DaltaVio.DX.Controls;
using DaltaVio.DX.Controls.DXBars;
using tornevo.Core;
using tornevo.Core.DataTypes.Utilities;

namespace DaltaVio.API.AI;

public class EnhancedTextUserControl : MyUserControl
{
    private string copiedValues;
    private string defaultText;
    private bool autoSetClipboardText;

    #region Properties

    public string InputText { get; private set; }

    #endregion

    public EnhancedTextUserControl()
    {
        InitializeComponent();
    }

    public EnhancedTextUserControl(Form parentform, string copiedValues) : this()
    {
        Metadata = new MetaData(this, parentform, false);
        parentform.FormBorderStyle = FormBorderStyle.Sizable;
        ConfigureForm(null, null, null, copiedValues);
    }


    Form ModalForm => Metadata.ModalForm;

    private void ConfigureForm(string prompt, string title, string defaultText, string copiedValues, Size? memoSize = null)
    {
        Text = title;
        this.copiedValues = copiedValues;
        this.defaultText = defaultText;

        // Check if clipboard contains text and textbox is empty
        autoSetClipboardText = string.IsNullOrEmpty(defaultText) && Clipboard.ContainsText();

        // Set form size based on memoSize if provided, otherwise use default size
        Size = new Size(memoSize.HasValue ? memoSize.Value.Width + 60 : 560,
            memoSize.HasValue ? memoSize.Value.Height + 200 : 420);

        SetupPromptText(prompt);
        SetupEditorProperties(memoSize);
        SetupButtonProperties();
        SetupContextMenu();
        AttachEventHandlers();

        // Enable/disable the Fetch Values button based on copiedValues
        btnFetchValues.Enabled = !string.IsNullOrEmpty(this.copiedValues);
    }

    private void SetupPromptText(string prompt)
    {
        promptLabel.Text = GetExplanatoryText(prompt);
        promptLabel.Height = 80;
    }

    private void SetupEditorProperties(Size? memoSize)
    {
        if (memoSize.HasValue)
        {
            memoEdit.Size = memoSize.Value;
        }

        // Pre-populate the memo edit with defaultText after sizes are set
        if (!string.IsNullOrEmpty(defaultText))
        {
            memoEdit.Text = defaultText;
        }
    }

    private void SetupButtonProperties()
    {
        btnOk.Appearance.BackColor = DevExpress.LookAndFeel.DXSkinColors.FillColors.Primary;
        btnOk.ImageOptions.SvgImage = DXImage.GetVariousSvgImage(14, IconType.Save);
    }

    private void SetupContextMenu()
    {
        memoEdit.Properties.ContextMenuStrip = CreateContextMenu();
    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);

        // If clipboard contains text and textbox is empty, set it
        if (autoSetClipboardText && memoEdit != null)
        {
            memoEdit.Text = Clipboard.GetText();
            memoEdit.SelectAll(); // Optional: select all text for easy editing
        }
    }

    private string GetExplanatoryText(string prompt)
    {
        return prompt +
               "\nΕισάγετε ή επικολλήστε κείμενο για επεξεργασία. " +
               "Χρησιμοποιήστε το κουμπί \"Fetch Values\" για να προσθέσετε προκαθορισμένες τιμές ή το \"Smart Paste\" για έξυπνη επικόλληση.";
    }

    private void SetLayoutItem(LayoutControlItem item, int colspan, int rowspan, int columnIndex, int rowIndex)
    {
        item.OptionsTableLayoutItem.ColumnSpan = colspan;
        item.OptionsTableLayoutItem.RowSpan = rowspan;
        item.OptionsTableLayoutItem.ColumnIndex = columnIndex;
        item.OptionsTableLayoutItem.RowIndex = rowIndex;
    }

    private void AttachEventHandlers()
    {
        btnOk.Click += BtnOk_Click;
        btnCancel.Click += BtnCancel_Click;
        btnClearAll.Click += BtnClearAll_Click;
        btnFetchValues.Click += BtnFetchValues_Click;
        barBtnCut.ItemClick += BarBtnCut_ItemClick;
        barBtnCopy.ItemClick += BarBtnCopy_ItemClick;
        barBtnPaste.ItemClick += BarBtnPaste_ItemClick;
        barBtnWordWrap.ItemClick += BarBtnWordWrap_ItemClick;
        barBtnSmartPaste.ItemClick += BarBtnSmartPaste_ItemClick;
    }

    private ContextMenuStrip CreateContextMenu()
    {
        var contextMenuStrip = new ContextMenuStrip();
        contextMenuStrip.Items.Add("Cut", null, (s, e) => memoEdit.Cut());
        contextMenuStrip.Items.Add("Copy", null, (s, e) => memoEdit.Copy());
        contextMenuStrip.Items.Add("Paste", null, (s, e) => { memoEdit.Paste(); });
        contextMenuStrip.Items.Add("-");
        contextMenuStrip.Items.Add("Select All", null, (s, e) => memoEdit.SelectAll());
        contextMenuStrip.Items.Add("-");
        contextMenuStrip.Items.Add("Smart Paste", null, (s, e) => { memoEdit.Paste(); });

        // Ensure copiedValues is used in Fetch Values menu item
        if (!string.IsNullOrEmpty(copiedValues))
        {
            contextMenuStrip.Items.Add("-");
            contextMenuStrip.Items.Add("Fetch Values", null, (s, e) =>
            {
                int cursorPos = memoEdit.SelectionStart;
                memoEdit.Text = memoEdit.Text.Insert(cursorPos, copiedValues);
                memoEdit.SelectionStart = cursorPos + copiedValues.Length;
                memoEdit.SelectionLength = 0;
                memoEdit.Focus();
            });
        }

        return contextMenuStrip;
    }


    #region UI Components

    // Declare UI components
    private DevExpress.XtraEditors.MemoEdit memoEdit;
    private DevExpress.XtraEditors.SimpleButton btnOk;
    private DevExpress.XtraEditors.SimpleButton btnCancel;
    private DevExpress.XtraEditors.SimpleButton btnClearAll;
    protected DevExpress.XtraEditors.SimpleButton btnFetchValues;
    private DevExpress.XtraBars.BarManager barManager;
    private DevExpress.XtraBars.Bar toolBar;
    private DevExpress.XtraBars.BarButtonItem barBtnCut;
    private DevExpress.XtraBars.BarButtonItem barBtnCopy;
    private DevExpress.XtraBars.BarButtonItem barBtnPaste;
    private DevExpress.XtraBars.BarButtonItem barBtnWordWrap;
    private DevExpress.XtraBars.BarButtonItem barBtnSmartPaste;
    private DevExpress.XtraEditors.LabelControl promptLabel;
    private DevExpress.XtraLayout.LayoutControl layoutControl;
    private DevExpress.XtraLayout.LayoutControlGroup Root;

    #endregion

    #region Forreal

    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    private DevExpress.XtraBars.BarDockControl barDockControlTop;
    private DevExpress.XtraBars.BarDockControl barDockControlBottom;
    private DevExpress.XtraBars.BarDockControl barDockControlLeft;
    private DevExpress.XtraBars.BarDockControl barDockControlRight;

    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;

    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        memoEdit = new DevExpress.XtraEditors.MemoEdit();
        layoutControl = new DevExpress.XtraLayout.LayoutControl();
        btnClearAll = new DevExpress.XtraEditors.SimpleButton();
        promptLabel = new DevExpress.XtraEditors.LabelControl();
        btnFetchValues = new DevExpress.XtraEditors.SimpleButton();
        btnCancel = new DevExpress.XtraEditors.SimpleButton();
        btnOk = new DevExpress.XtraEditors.SimpleButton();
        Root = new DevExpress.XtraLayout.LayoutControlGroup();
        layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
        layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
        emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
        layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
        layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
        emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
        emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
        layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
        layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
        barManager = new DevExpress.XtraBars.BarManager(components);
        toolBar = new DevExpress.XtraBars.Bar();
        barBtnCut = new DevExpress.XtraBars.BarButtonItem();
        barBtnCopy = new DevExpress.XtraBars.BarButtonItem();
        barBtnPaste = new DevExpress.XtraBars.BarButtonItem();
        barBtnWordWrap = new DevExpress.XtraBars.BarButtonItem();
        barBtnSmartPaste = new DevExpress.XtraBars.BarButtonItem();
        barDockControlTop = new DevExpress.XtraBars.BarDockControl();
        barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
        barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
        barDockControlRight = new DevExpress.XtraBars.BarDockControl();
        ((System.ComponentModel.ISupportInitialize)memoEdit.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControl).BeginInit();
        layoutControl.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)Root).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
        ((System.ComponentModel.ISupportInitialize)emptySpaceItem2).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem4).BeginInit();
        ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).BeginInit();
        ((System.ComponentModel.ISupportInitialize)emptySpaceItem3).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem5).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem6).BeginInit();
        ((System.ComponentModel.ISupportInitialize)barManager).BeginInit();
        SuspendLayout();
        // 
        // memoEdit
        // 
        memoEdit.Location = new System.Drawing.Point(12, 29);
        memoEdit.Name = "memoEdit";
        memoEdit.Properties.AcceptsTab = true;
        memoEdit.Properties.ScrollBars = System.Windows.Forms.ScrollBars.Both;
        memoEdit.Properties.WordWrap = true;
        memoEdit.Size = new System.Drawing.Size(741, 292);
        memoEdit.StyleController = layoutControl;
        memoEdit.TabIndex = 0;
        // 
        // layoutControl
        // 
        layoutControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        layoutControl.Controls.Add(btnClearAll);
        layoutControl.Controls.Add(promptLabel);
        layoutControl.Controls.Add(btnFetchValues);
        layoutControl.Controls.Add(btnCancel);
        layoutControl.Controls.Add(btnOk);
        layoutControl.Controls.Add(memoEdit);
        layoutControl.Location = new System.Drawing.Point(0, 24);
        layoutControl.Name = "layoutControl";
        layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(913, 183, 650, 400);
        layoutControl.Root = Root;
        layoutControl.Size = new System.Drawing.Size(765, 428);
        layoutControl.TabIndex = 0;
        // 
        // btnClearAll
        // 
        btnClearAll.Location = new System.Drawing.Point(169, 360);
        btnClearAll.Name = "btnClearAll";
        btnClearAll.Size = new System.Drawing.Size(99, 22);
        btnClearAll.StyleController = layoutControl;
        btnClearAll.TabIndex = 1;
        btnClearAll.Text = "Clear All";
        // 
        // promptLabel
        // 
        promptLabel.Appearance.Options.UseTextOptions = true;
        promptLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
        promptLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
        promptLabel.Location = new System.Drawing.Point(12, 12);
        promptLabel.Name = "promptLabel";
        promptLabel.Size = new System.Drawing.Size(741, 13);
        promptLabel.StyleController = layoutControl;
        promptLabel.TabIndex = 1;
        promptLabel.Text = "Prompt text";
        // 
        // btnFetchValues
        // 
        btnFetchValues.Location = new System.Drawing.Point(308, 360);
        btnFetchValues.Name = "btnFetchValues";
        btnFetchValues.Size = new System.Drawing.Size(111, 22);
        btnFetchValues.StyleController = layoutControl;
        btnFetchValues.TabIndex = 0;
        btnFetchValues.Text = "Fetch Values";
        // 
        // btnCancel
        // 
        btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        btnCancel.Location = new System.Drawing.Point(459, 360);
        btnCancel.Name = "btnCancel";
        btnCancel.Size = new System.Drawing.Size(135, 22);
        btnCancel.StyleController = layoutControl;
        btnCancel.TabIndex = 2;
        btnCancel.Text = "Cancel";
        // 
        // btnOk
        // 
        btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
        btnOk.Location = new System.Drawing.Point(634, 360);
        btnOk.Name = "btnOk";
        btnOk.Size = new System.Drawing.Size(101, 22);
        btnOk.StyleController = layoutControl;
        btnOk.TabIndex = 3;
        btnOk.Text = "OK";
        // 
        // Root
        // 
        Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
        Root.GroupBordersVisible = false;
        Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem1, layoutControlItem2, emptySpaceItem2, layoutControlItem3, layoutControlItem4, emptySpaceItem1, emptySpaceItem3, layoutControlItem5, layoutControlItem6 });
        Root.Name = "Root";
        Root.Size = new System.Drawing.Size(765, 428);
        // 
        // layoutControlItem1
        // 
        layoutControlItem1.Control = memoEdit;
        layoutControlItem1.Location = new System.Drawing.Point(0, 17);
        layoutControlItem1.MinSize = new System.Drawing.Size(119, 20);
        layoutControlItem1.Name = "layoutControlItem1";
        layoutControlItem1.Size = new System.Drawing.Size(745, 296);
        layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        layoutControlItem1.TextVisible = false;
        // 
        // layoutControlItem2
        // 
        layoutControlItem2.Control = btnOk;
        layoutControlItem2.Location = new System.Drawing.Point(604, 348);
        layoutControlItem2.Name = "layoutControlItem2";
        layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 20, 2, 2);
        layoutControlItem2.Size = new System.Drawing.Size(141, 26);
        layoutControlItem2.TextVisible = false;
        // 
        // emptySpaceItem2
        // 
        emptySpaceItem2.Location = new System.Drawing.Point(0, 374);
        emptySpaceItem2.Name = "emptySpaceItem2";
        emptySpaceItem2.Size = new System.Drawing.Size(745, 34);
        // 
        // layoutControlItem3
        // 
        layoutControlItem3.Control = btnCancel;
        layoutControlItem3.Location = new System.Drawing.Point(429, 348);
        layoutControlItem3.Name = "layoutControlItem3";
        layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 20, 2, 2);
        layoutControlItem3.Size = new System.Drawing.Size(175, 26);
        layoutControlItem3.TextVisible = false;
        // 
        // layoutControlItem4
        // 
        layoutControlItem4.Control = btnFetchValues;
        layoutControlItem4.Location = new System.Drawing.Point(278, 348);
        layoutControlItem4.Name = "layoutControlItem4";
        layoutControlItem4.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 20, 2, 2);
        layoutControlItem4.Size = new System.Drawing.Size(151, 26);
        layoutControlItem4.TextVisible = false;
        // 
        // emptySpaceItem1
        // 
        emptySpaceItem1.Location = new System.Drawing.Point(0, 348);
        emptySpaceItem1.MinSize = new System.Drawing.Size(104, 24);
        emptySpaceItem1.Name = "emptySpaceItem1";
        emptySpaceItem1.Size = new System.Drawing.Size(139, 26);
        emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        // 
        // emptySpaceItem3
        // 
        emptySpaceItem3.Location = new System.Drawing.Point(0, 313);
        emptySpaceItem3.Name = "emptySpaceItem3";
        emptySpaceItem3.Size = new System.Drawing.Size(745, 35);
        // 
        // layoutControlItem5
        // 
        layoutControlItem5.Control = promptLabel;
        layoutControlItem5.Location = new System.Drawing.Point(0, 0);
        layoutControlItem5.Name = "layoutControlItem5";
        layoutControlItem5.Size = new System.Drawing.Size(745, 17);
        layoutControlItem5.TextVisible = false;
        // 
        // layoutControlItem6
        // 
        layoutControlItem6.Control = btnClearAll;
        layoutControlItem6.Location = new System.Drawing.Point(139, 348);
        layoutControlItem6.Name = "layoutControlItem6";
        layoutControlItem6.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 20, 2, 2);
        layoutControlItem6.Size = new System.Drawing.Size(139, 26);
        layoutControlItem6.TextVisible = false;
        // 
        // barManager
        // 
        barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] { toolBar });
        barManager.DockControls.Add(barDockControlTop);
        barManager.DockControls.Add(barDockControlBottom);
        barManager.DockControls.Add(barDockControlLeft);
        barManager.DockControls.Add(barDockControlRight);
        barManager.Form = this;
        barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] { barBtnCut, barBtnCopy, barBtnPaste, barBtnWordWrap, barBtnSmartPaste });
        barManager.MainMenu = toolBar;
        barManager.MaxItemId = 5;
        // 
        // toolBar
        // 
        toolBar.BarName = "Edit Tools";
        toolBar.DockCol = 0;
        toolBar.DockRow = 0;
        toolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
        toolBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] { new DevExpress.XtraBars.LinkPersistInfo(barBtnCut), new DevExpress.XtraBars.LinkPersistInfo(barBtnCopy), new DevExpress.XtraBars.LinkPersistInfo(barBtnPaste), new DevExpress.XtraBars.LinkPersistInfo(barBtnWordWrap), new DevExpress.XtraBars.LinkPersistInfo(barBtnSmartPaste) });
        toolBar.Text = "Edit Tools";
        toolBar.Visible = true;
        // 
        // barBtnCut
        // 
        barBtnCut.Hint = "Cut (Ctrl+X)";
        barBtnCut.Id = 0;
        barBtnCut.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X);
        barBtnCut.Name = "barBtnCut";
        // 
        // barBtnCopy
        // 
        barBtnCopy.Hint = "Copy (Ctrl+C)";
        barBtnCopy.Id = 1;
        barBtnCopy.SetCaptionIcon("Copy", new DevExpress.Utils.DxImageUri("copy;Office2013"));
        barBtnCopy.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C);
        barBtnCopy.Name = "barBtnCopy";
        // 
        // barBtnPaste
        // 
        barBtnPaste.Hint = "Paste (Ctrl+V)";
        barBtnPaste.Id = 2;
        barBtnPaste.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V);
        barBtnPaste.Name = "barBtnPaste";
        // 
        // barBtnWordWrap
        // 
        barBtnWordWrap.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
        barBtnWordWrap.Hint = "Toggle Word Wrap";
        barBtnWordWrap.Id = 3;
        barBtnWordWrap.Name = "barBtnWordWrap";
        // 
        // barBtnSmartPaste
        // 
        barBtnSmartPaste.Hint = "Smart Paste";
        barBtnSmartPaste.Id = 4;
        barBtnSmartPaste.Name = "barBtnSmartPaste";
        // 
        // barDockControlTop
        // 
        barDockControlTop.CausesValidation = false;
        barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
        barDockControlTop.Location = new System.Drawing.Point(10, 10);
        barDockControlTop.Manager = barManager;
        barDockControlTop.Size = new System.Drawing.Size(741, 20);
        // 
        // barDockControlBottom
        // 
        barDockControlBottom.CausesValidation = false;
        barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
        barDockControlBottom.Location = new System.Drawing.Point(10, 439);
        barDockControlBottom.Manager = barManager;
        barDockControlBottom.Size = new System.Drawing.Size(741, 0);
        // 
        // barDockControlLeft
        // 
        barDockControlLeft.CausesValidation = false;
        barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
        barDockControlLeft.Location = new System.Drawing.Point(10, 30);
        barDockControlLeft.Manager = barManager;
        barDockControlLeft.Size = new System.Drawing.Size(0, 409);
        // 
        // barDockControlRight
        // 
        barDockControlRight.CausesValidation = false;
        barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
        barDockControlRight.Location = new System.Drawing.Point(751, 30);
        barDockControlRight.Manager = barManager;
        barDockControlRight.Size = new System.Drawing.Size(0, 409);
        // 
        // EnhancedTextInputForm
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        Controls.Add(layoutControl);
        Controls.Add(barDockControlLeft);
        Controls.Add(barDockControlRight);
        Controls.Add(barDockControlBottom);
        Controls.Add(barDockControlTop);
        MinimumSize = new System.Drawing.Size(400, 350);
        Name = "EnhancedTextInputForm";
        Padding = new System.Windows.Forms.Padding(10);
        Size = new System.Drawing.Size(761, 449);
        ((System.ComponentModel.ISupportInitialize)memoEdit.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControl).EndInit();
        layoutControl.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)Root).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
        ((System.ComponentModel.ISupportInitialize)emptySpaceItem2).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem3).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem4).EndInit();
        ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).EndInit();
        ((System.ComponentModel.ISupportInitialize)emptySpaceItem3).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem5).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem6).EndInit();
        ((System.ComponentModel.ISupportInitialize)barManager).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }

    #endregion

    #region Event Handlers

    private void BtnOk_Click(object s, EventArgs e)
    {
        InputText = memoEdit.Text;
        ModalForm.DialogResult = DialogResult.OK;
        ModalForm.Close();
    }

    private void BtnCancel_Click(object s, EventArgs e)
    {
        ModalForm.DialogResult = DialogResult.Cancel;
        ModalForm.Close();
    }

    private void BtnClearAll_Click(object s, EventArgs e) => memoEdit.Text = string.Empty;

    private void BtnFetchValues_Click(object s, EventArgs e)
    {
        if (!string.IsNullOrEmpty(copiedValues))
        {
            int cursorPos = memoEdit.SelectionStart;
            memoEdit.Text = memoEdit.Text.Insert(cursorPos, copiedValues);
            memoEdit.SelectionStart = cursorPos + copiedValues.Length;
            memoEdit.SelectionLength = 0;
            memoEdit.Focus();
        }
    }

    private void BarBtnCut_ItemClick(object s, DevExpress.XtraBars.ItemClickEventArgs e) => memoEdit.Cut();

    private void BarBtnCopy_ItemClick(object s, DevExpress.XtraBars.ItemClickEventArgs e) => memoEdit.Copy();

    private void BarBtnPaste_ItemClick(object s, DevExpress.XtraBars.ItemClickEventArgs e) => memoEdit.Paste();

    private void BarBtnWordWrap_ItemClick(object s, DevExpress.XtraBars.ItemClickEventArgs e) => memoEdit.Properties.WordWrap = barBtnWordWrap.Down;

    private void BarBtnSmartPaste_ItemClick(object s, DevExpress.XtraBars.ItemClickEventArgs e)
    {
        memoEdit.Paste();
    }

    #endregion
}
