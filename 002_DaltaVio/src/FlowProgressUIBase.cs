using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars.ToastNotifications;
using DevExpress.XtraEditors;
using tornevo.Core;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;

/// <summary>
/// Enhanced base class for process progress dialogs with improved styling and functionality
/// </summary>
public class FlowProgressUIBase : XtraUserControl
{
    #region Protected UI Elements
    protected DaltaVio.XtraOutExtra.DialogPanelControl statusLabel;
    protected ProgressBarControl progressBar;
    protected SimpleButton cancelButton;
    protected SimpleButton startButton;
    protected LabelControl headerLabel;
    protected PanelControl mainPanel;
    protected PanelControl buttonPanel;
    protected HyperlinkLabelControl helpLinkLabel;
    protected PanelControl settingsPanel;
    #endregion

    #region Constructor and Initialization
    /// <summary>
    /// Initializes a new instance of the FlowProgressUIBase class
    /// </summary>
    public FlowProgressUIBase()
    {
        InitializeComponent();
        // InitializeCommonComponents is virtual and called from the constructor, so an override
        // runs before the derived class's constructor body and must not depend on anything that
        // body sets.
        InitializeCommonComponents();
    }

    /// <summary>
    /// Initializes common UI components shared by all derived classes
    /// </summary>
    protected virtual void InitializeCommonComponents()
    {
        statusLabel = new DaltaVio.XtraOutExtra.DialogPanelControl();
        this.Padding = new Padding(10);

        headerLabel = new LabelControl();
        headerLabel.Text = "";
        // With auto-size off, the fixed Height of 30 below applies.
        headerLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
        headerLabel.Dock = DockStyle.Top;
        headerLabel.Height = 30;

        // Main panel
        this.mainPanel = new PanelControl();
        this.mainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        this.mainPanel.Padding = new Padding(15);
        this.mainPanel.Dock = DockStyle.Fill;

        this.progressBar = new ProgressBarControl();
        this.progressBar.Dock = DockStyle.Top;
        this.progressBar.Height = 10;
        this.progressBar.Properties.ShowTitle = false;
        this.progressBar.Properties.PercentView = false;
        // Start and end colours are the same skin colour, so the bar is drawn as one flat colour.
        this.progressBar.Properties.StartColor = DevExpress.LookAndFeel.DXSkinColors.FillColors.Primary;
        this.progressBar.Properties.EndColor = DevExpress.LookAndFeel.DXSkinColors.FillColors.Primary;
        this.progressBar.Properties.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Skin;
        this.progressBar.Margin = new Padding(0, 15, 0, 0);

        statusLabel = new DaltaVio.XtraOutExtra.DialogPanelControl();
        statusLabel.Dock = DockStyle.Top;
        statusLabel.UpdateContent(DialogType.Information, "Waiting for flow to start...");

        // Settings panel
        settingsPanel = new DevExpress.XtraEditors.PanelControl();
        settingsPanel.Dock = DockStyle.Top;
        settingsPanel.Height = 100;
        settingsPanel.Top = 130;
        settingsPanel.AutoSizeMode = AutoSizeMode.GrowOnly;
        settingsPanel.Width = 20;

        this.Padding = new Padding(0, 0, 0, 10);

        mainPanel.Controls.Add(settingsPanel);
        // Link to documentation
        this.helpLinkLabel = new HyperlinkLabelControl();
        this.helpLinkLabel.Dock = DockStyle.Top;
        this.helpLinkLabel.Height = 60;
        this.helpLinkLabel.Top = 270;

        int buttonWidth = 100;
        int buttonGap = 40;
        int buttonHeight = 27;

        // Create a panel at the bottom to place the button
        this.buttonPanel = new PanelControl();

        buttonPanel.Dock = DockStyle.Bottom;
        buttonPanel.Height = buttonHeight;
        buttonPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;

        // Create the start button
        startButton = new SimpleButton();
        startButton.Text = "Έναρξη Ροής";
        startButton.Appearance.BackColor = DevExpress.LookAndFeel.DXSkinColors.FillColors.Primary;
        startButton.Appearance.Options.UseBackColor = true;
        startButton.Size = new Size(buttonWidth, buttonHeight);
        // The Bottom|Right anchor keeps the distance to the panel's right edge, fixed here, when
        // the panel is resized.
        startButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        startButton.Left = (buttonPanel.Width - buttonWidth * 2 - buttonGap);
        // buttonPanel.Height equals buttonHeight, so Top is 27 - 27 = 0 and the button fills the
        // panel's height.
        startButton.Top = buttonPanel.Height - buttonHeight;
        startButton.Click += StartButton_Click;

        // Create the cancel button
        cancelButton = new SimpleButton();
        cancelButton.Text = "Ακύρωση";
        cancelButton.Size = new Size(buttonWidth, buttonHeight);
        cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        cancelButton.Left = buttonPanel.Width - buttonWidth * 2 - buttonGap;
        cancelButton.Top = buttonPanel.Height - buttonHeight;
        cancelButton.Click += CancelButton_Click;
        cancelButton.Enabled = true;

        // Add the button to the button panel
        buttonPanel.Controls.Add(startButton);
        buttonPanel.Controls.Add(cancelButton);

        // Add the button panel to the main panel
        mainPanel.Controls.Add(buttonPanel);

        // Add all main components
        this.Controls.Add(this.mainPanel);
        // WinForms docks the last-added control first, so helpLinkLabel ends up above headerLabel
        // and mainPanel fills the space left over. Changing the order of these Add calls changes
        // the stacking.
        this.Controls.Add(this.headerLabel);
        this.Controls.Add(this.helpLinkLabel);

        // Set size
        this.Size = new Size(650, 400);

        // Handle resize
        this.Resize += FlowProgressUI_Resize;

    }

    /// <summary>
    /// Keeps the cancel button 5 px from its parent's right edge each time this control is resized.
    /// The parent check covers a resize that arrives before the button is placed.
    /// </summary>
    private void FlowProgressUI_Resize(object sender, EventArgs e)
    {
        // Position button to the right
        if (cancelButton != null && cancelButton.Parent != null)
        {
            cancelButton.Left = cancelButton.Parent.Width - cancelButton.Width - 5;
        }
    }

    /// <summary>
    /// Start button click handler - to be implemented by derived classes
    /// </summary>
    protected virtual void StartButton_Click(object sender, EventArgs e)
    {
        // Default implementation does nothing
    }

    /// <summary>
    /// Cancel button click handler
    /// </summary>
    protected virtual void CancelButton_Click(object sender, EventArgs e)
    {
        var tag = (this.cancelButton.Tag as string);
        // A derived class can set cancelButton.Tag to "Close" to make this a plain close. The form
        // then closes without asking, and FlowProcessCancel is not called.
        if (tag != null && tag.EqNoCase("Close"))
        {
            // Requires the control to be hosted on a form; ParentForm is null otherwise.
            this.ParentForm.Close();
            return;
        }

        var result = Configuration.Out.ShowWarning("Είστε βέβαιοι ότι θέλετε να ακυρώσετε την τρέχουσα διαδικασία;", 
            choices: OutChoices.YesNo);

        // Only an explicit Yes goes on. Any other answer leaves the process and the status text
        // unchanged.
        if (result == OutResult.Yes)
        {
            // The status is set before FlowProcessCancel so the waiting text is already shown
            // while the override runs. The base override does nothing, so without one only the
            // text changes.
            this.statusLabel.UpdateContent(DialogType.Warning, "Αναμονή προς ακύρωση της διαδικασίας...");
            FlowProcessCancel();
        }
    }

    /// <summary>
    /// Cancel the flow process - to be implemented by derived classes
    /// </summary>
    protected virtual void FlowProcessCancel()
    {
        // Default implementation does nothing
    }

    /// <summary>
    /// Configure progress steps - to be implemented by derived classes
    /// </summary>
    protected virtual void ConfigureStepsFromFlow(bool includeStepProgressBar = false)
    {
        // Default implementation does nothing
    }

    /// <summary>
    /// Update progress step - to be implemented by derived classes
    /// </summary>
    protected virtual void UpdateStepProgress(int stepIndex, int percentDone)
    {
        // Default implementation does nothing
    }

    /// <summary>
    /// Mark step as started - to be implemented by derived classes
    /// </summary>
    protected virtual void MarkStepAsStarted(int stepIndex)
    {
        // Default implementation does nothing
    }

    /// <summary>
    /// Mark step as completed - to be implemented by derived classes
    /// </summary>
    protected virtual void MarkStepAsCompleted(int stepIndex)
    {
        // Default implementation does nothing
    }

    /// <summary>
    /// Mark step as failed - to be implemented by derived classes
    /// </summary>
    protected virtual void MarkStepAsFailed(int stepIndex, string errorMessage)
    {
        // Default implementation does nothing
    }

    /// <summary>
    /// Empty; all layout is built in InitializeCommonComponents.
    /// </summary>
    private void InitializeComponent()
    {
    }
    protected virtual void MarkStepAsCancelled(int stepIndex)
    {
    }
    // Static dictionary to track last execution time and cached value
    private static readonly Dictionary<string, (DateTime time, object value)> _callThrottleCache = new Dictionary<string, (DateTime, object)>();

    /// <summary>
    /// Throttles repeated reports per key. It returns false if the key was last accepted under 2
    /// seconds ago, or if the value equals the last accepted one, however old. Rejected calls do
    /// not update the cache, so the 2-second window counts from the last accepted call. Example: 40
    /// is accepted at 10:00:00. Then 55 at 10:00:01 is dropped, 40 at 10:00:03 is dropped, and 55
    /// at 10:00:03 passes.
    /// </summary>
    protected bool ShouldProcess(string key, object value)
    {
        DateTime now = DateTime.Now;

        // The cache is static, so the same key used by two panels throttles both. A null key
        // throws from Dictionary.
        if (_callThrottleCache.TryGetValue(key, out var cached))
        {
            if ((now - cached.time).TotalSeconds < 2)
                return false;

            // object.Equals treats two nulls as equal, so a repeated null value is dropped too.
            if (object.Equals(cached.value, value))
                return false;
        }

        _callThrottleCache[key] = (now, value);
        // Only accepted values are logged.
        Log.WriteLine($"{key} {value?.ToDefaultString(false, null, false, true)}");
        return true;
    }

    /// <summary>
    /// Wraps statusText in &lt;b&gt; tags, so the control showing the result must render HTML
    /// markup. Example: "done" with prefix "Step 2" gives "Step 2 &lt;b&gt;done&lt;/b&gt;.". A null
    /// prefix uses the default flow wording.
    /// </summary>
    protected string GetStatusMessage(string statusText, string prefixText = null)
    {
        if (prefixText == null)
            prefixText = $"Η εκτέλεση της ροής";
        return $"{prefixText} <b>{statusText}</b>.";
    }



    #endregion
}
