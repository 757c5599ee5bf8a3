/*
 * Builds a DevExpress user control with a header label and a collapsible group that holds a
 * picture and a description label. Most public properties read and write those child controls
 * directly. Assigning TimerService creates a circular timer on first use, places it to the right
 * of the header, and resets it again on each TimerChanged event. Setting an image clamps the
 * picture's layout size between fixed bounds.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using tornevo.Core;
using tornevo.Core.API.Utils;
using tornevo.Core.DataTypes.Utilities;
using DevExpress.Utils.Design;
using tornevo.Core.API;

namespace DaltaVio.DX.Controls.Custom;

///  <summary>
///  Displays a header, a collapsible group with a QR code image and its description,
///  and a circular countdown timer placed next to the header.
/// 
///  The timer is driven by an <see cref="ITimerService"/>. When the service's Timer changes,
///  the timer is reset (300 seconds from now when the service has no timer set).
/// 
///  Bindings:
///  - Header: Text of the top label
///  - QRImageHeader: Header text for the Image section
///  - QRImage: Image that is displayed here. The layout size constraints follow the image size
///  - QRImageDescription: Tooltip and header info button text for the image
///  - ImageCollapsed: Flag that is used to collapse the image section
/// 
///   <code>
///   // Create a new instance of QRCodeLinkControl
///   var qrControl = new QRCodeLinkControl();
///   </code>
///  </summary>
[ToolboxItem(true), DesignerCategory("UserControl")]
public class QRCodeLinkControl : MyUserControl
{
    #region Properties

    /// <summary>
    /// Hides the base property so it always reflects the current layout measured with an empty
    /// proposed size.
    /// </summary>
    public new System.Drawing.Size PreferredSize
    {
        get
        {
            return GetPreferredSize(Size.Empty);
        }

    }

    /// <summary>
    /// Update runs first so that pending layout changes are included in the measured size.
    /// </summary>
    public override Size GetPreferredSize(Size proposedSize)
    {
        layoutControl.Update();
        return layoutControl.GetPreferredSize(proposedSize);
    }


    [DefaultValue(""), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public string Header
    {
        get => headerLabel.Text;
        set => headerLabel.Text = value;
    }

    [DefaultValue(""), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public string QRImageHeader
    {
        get => lcg_image.Text;
        set => lcg_image.Text = value;
    }

    [DefaultValue(null), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public Image QRImage
    {
        get => imageControl.Image;
        set
        {
            imageControl.Image = value;

            // A null image clears the picture but leaves the earlier size mode and layout
            // constraints in place.
            if (value == null) return;

            // Set size mode
            imageControl.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;

            // Adjust layout size constraints based on image size
            AdjustLayoutForImage(value.Size);

        }
    }

    [DefaultValue(""), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public string QRImageDescription
    {
        get => imageControl.ToolTip;
        set => SetImageDescription(value);
    }

    /// <summary>
    /// The description goes to the tooltip and to an always-enabled information button in the group
    /// header. The description label is emptied, so the text is shown only through those two.
    /// </summary>
    private void SetImageDescription(string description)
    {
        imageControl.ToolTip = description;
        var option = new ButtonOptions(IconType.information, (ImageType)5, description);
        option.Owner = lcg_image;
        option.Enabled = _ => true;
        DXEditorButton.SetupCustomHeaderOptions(lcg_image, new[] { option });
        descLabel.Text = "";
    }

    [DefaultValue(false), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public bool ImageCollapsed
    {
        get => _imageCollapsed;
        set
        {
            // An unchanged value returns early, and the group's Expanded state is the inverse of
            // the flag.
            if(_imageCollapsed == value) return;
            _imageCollapsed = value;
            lcg_image.Expanded = !value;
        }
    }
    
    public LayoutControl LayoutControl => layoutControl;

    public CircularTimerIcon TimerControl => timer;

    public ITimerService TimerService
    {
        get => _timerService;
        set
        {
            // SetupTimer runs before subscribing. Removing the handler before adding it keeps one
            // handler on a service that is assigned again.
            _timerService = value;
            SetupTimer(_timerService);
            _timerService.TimerChanged -= TimerService_TimerChanged;
            _timerService.TimerChanged += TimerService_TimerChanged;
        }
    }

    #endregion


    
    #region PI

    private void TimerService_TimerChanged(object sender, EventArgs e)
    {
        // Uses the service that raised the event, not the stored field.
        var timerService = sender as ITimerService;
        SetupTimer(timerService);
    }

    #endregion

    #region PO


    /// <summary>
    /// Setup the timer control from the service. There are a few tweaks to layout for this logic.
    /// </summary>
    /// <param name="timerService"></param>
    private void SetupTimer(ITimerService timerService, int? radius = null)
    {
        // A service with no timer makes the countdown start now and last 300 seconds.
        var (start, inSeconds) = timerService.Timer ?? (Configuration.Now, 300);
        // First instantiate
        if (timer == null)
        {
            this.timer = new CircularTimerIcon(inSeconds, radius);
            timer.Location = new Point(10, 10);

            var timerItem = LayoutControl.AddItem("timer", timer, layoutHeaderItem, DevExpress.XtraLayout.Utils.InsertType.Right);
            timerItem.SizeConstraintsType = SizeConstraintsType.Custom;
            var size = new Size(radius ?? 32, radius ?? 32);   
            timerItem.ControlMinSize = size;
            timerItem.ControlMaxSize = size;
        }

        // Configure
        timer.ResetTimer(start, inSeconds);
    }

    private void AdjustLayoutForImage(Size imageSize)
    {
        // Width and height are both clamped to 100 to 300, and a non-positive side falls back to
        // 150 first. For example, a 400 by 80 image gives a height of 100 and a minimum width of
        // 300. A MaxSize width of 0 leaves width unrestricted.
        if (layoutImageItem != null)
        {
            // Set height constraints
            int maxHeight = imageSize.Height > 0 ? imageSize.Height : 150;
            maxHeight = Math.Min(Math.Max(maxHeight, IMAGE_MIN_HEIGHT), IMAGE_MAX_HEIGHT);

            int minWidth = imageSize.Width > 0 ? imageSize.Width : 150;
            minWidth = Math.Min(Math.Max(minWidth, IMAGE_MIN_HEIGHT), IMAGE_MAX_HEIGHT);

            layoutImageItem.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutImageItem.MaxSize = new Size(0, maxHeight);
            layoutImageItem.MinSize = new Size(minWidth, maxHeight);

        }
    }



#endregion


    private DevExpress.XtraLayout.LayoutControl layoutControl;
    private LayoutControlGroup Root;
    private LayoutControlItem layoutHeaderItem;
    private LayoutControlItem layoutImageItem;
    private LayoutControlItem layoutDescItem;
    internal LabelControl headerLabel;
    internal PictureEdit imageControl;
    internal LabelControl descLabel;
    private LayoutControlGroup lcg_image;
    private bool _imageCollapsed = false;

    #region Fields

    /// <summary>
    /// These bounds are applied to image width as well as height.
    /// </summary>
    private const int IMAGE_MIN_HEIGHT = 100; // Minimum Image height
    private const int IMAGE_MAX_HEIGHT = 300; // Maximum image height

    /// <summary>
    /// Stays null until TimerService is first assigned, so TimerControl returns null before that.
    /// </summary>
    private CircularTimerIcon timer = null;
    private ITimerService _timerService = null;
    #endregion

    public QRCodeLinkControl()
    {
        InitializeComponent();

        // Docking is set after InitializeComponent so the control fills its parent.
        this.Dock = DockStyle.Fill;
        
    }

    #region Dispose

    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #endregion

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        layoutControl = new DevExpress.XtraLayout.LayoutControl();
        headerLabel = new DevExpress.XtraEditors.LabelControl();
        imageControl = new DevExpress.XtraEditors.PictureEdit();
        descLabel = new DevExpress.XtraEditors.LabelControl();
        Root = new LayoutControlGroup();
        layoutHeaderItem = new LayoutControlItem();
        lcg_image = new LayoutControlGroup();
        layoutImageItem = new LayoutControlItem();
        layoutDescItem = new LayoutControlItem();
        ((System.ComponentModel.ISupportInitialize)layoutControl).BeginInit();
        layoutControl.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)imageControl.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)Root).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutHeaderItem).BeginInit();
        ((System.ComponentModel.ISupportInitialize)lcg_image).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutImageItem).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutDescItem).BeginInit();
        SuspendLayout();
        // 
        // layoutControl
        // 
        layoutControl.AutoScroll = false;
        layoutControl.Controls.Add(headerLabel);
        layoutControl.Controls.Add(imageControl);
        layoutControl.Controls.Add(descLabel);
        layoutControl.Dock = DockStyle.Fill;
        layoutControl.Location = new Point(0, 0);
        layoutControl.Margin = new Padding(3, 2, 3, 2);
        layoutControl.Name = "layoutControl";
        layoutControl.Root = Root;
        layoutControl.Size = new Size(250, 300);
        layoutControl.TabIndex = 0;
        layoutControl.Text = "layoutControl";
        // 
        // headerLabel
        // 
        headerLabel.Appearance.FontStyleDelta = FontStyle.Bold;
        headerLabel.Appearance.Options.UseFont = true;
        headerLabel.Appearance.Options.UseTextOptions = true;
        headerLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
        headerLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
        headerLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
        headerLabel.Location = new Point(12, 12);
        headerLabel.Margin = new Padding(3, 2, 3, 2);
        headerLabel.Name = "headerLabel";
        headerLabel.Size = new Size(226, 13);
        headerLabel.StyleController = layoutControl;
        headerLabel.TabIndex = 0;
        headerLabel.Text = "Header";
        // 
        // imageControl
        // 
        imageControl.Location = new Point(18, 64);
        imageControl.Margin = new Padding(3, 2, 3, 2);
        imageControl.Name = "imageControl";
        imageControl.Properties.AllowZoom = DevExpress.Utils.DefaultBoolean.False;
        imageControl.Properties.ShowEditMenuItem = DevExpress.Utils.DefaultBoolean.False;
        imageControl.Properties.ShowMenu = false;
        imageControl.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
        imageControl.Size = new Size(214, 193);
        imageControl.StyleController = layoutControl;
        imageControl.TabIndex = 1;
        imageControl.ToolTip = "Click to collapse/expand image";
        // 
        // descLabel
        // 
        descLabel.Appearance.Options.UseTextOptions = true;
        descLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
        descLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
        descLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
        descLabel.Location = new Point(18, 269);
        descLabel.Margin = new Padding(3, 2, 3, 2);
        descLabel.Name = "descLabel";
        descLabel.Size = new Size(214, 13);
        descLabel.StyleController = layoutControl;
        descLabel.TabIndex = 2;
        descLabel.Text = "Description";
        // 
        // Root
        // 
        Root.CustomHeaderButtons.AddRange(new DevExpress.XtraEditors.ButtonPanel.IBaseButton[] { new DevExpress.XtraEditors.ButtonsPanelControl.GroupBoxButton() });
        Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
        Root.GroupBordersVisible = false;
        Root.Items.AddRange(new BaseLayoutItem[] { layoutHeaderItem, lcg_image });
        Root.Name = "Root";
        Root.Size = new Size(250, 300);
        Root.TextVisible = false;
        // 
        // layoutHeaderItem
        // 
        layoutHeaderItem.Control = headerLabel;
        layoutHeaderItem.Location = new Point(0, 0);
        layoutHeaderItem.Name = "layoutHeaderItem";
        layoutHeaderItem.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 6);
        layoutHeaderItem.Size = new Size(230, 21);
        layoutHeaderItem.TextVisible = false;
        // 
        // lcg_image
        // 
        lcg_image.ExpandButtonVisible = true;
        lcg_image.HeaderButtonsLocation = DevExpress.Utils.GroupElementLocation.AfterText;
        lcg_image.Items.AddRange(new BaseLayoutItem[] { layoutImageItem, layoutDescItem });
        lcg_image.Location = new Point(0, 21);
        lcg_image.Name = "lcg_image";
        lcg_image.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
        lcg_image.Size = new Size(230, 259);
        lcg_image.Text = "Header";
        // 
        // layoutImageItem
        // 
        layoutImageItem.Control = imageControl;
        layoutImageItem.Location = new Point(0, 0);
        layoutImageItem.MaxSize = new Size(0, 300);
        layoutImageItem.MinSize = new Size(50, 100);
        layoutImageItem.Name = "layoutImageItem";
        layoutImageItem.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 6);
        layoutImageItem.Size = new Size(218, 201);
        layoutImageItem.SizeConstraintsType = SizeConstraintsType.Custom;
        layoutImageItem.TextVisible = false;
        // 
        // layoutDescItem
        // 
        layoutDescItem.Control = descLabel;
        layoutDescItem.Location = new Point(0, 201);
        layoutDescItem.Name = "layoutDescItem";
        layoutDescItem.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 6, 2);
        layoutDescItem.Size = new Size(218, 21);
        layoutDescItem.TextVisible = false;
        // 
        // QRCodeLinkControl
        // 
        Appearance.Options.UseBackColor = true;
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(layoutControl);
        Margin = new Padding(3, 2, 3, 2);
        Name = "QRCodeLinkControl";
        Size = new Size(250, 300);
        ((System.ComponentModel.ISupportInitialize)layoutControl).EndInit();
        layoutControl.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)imageControl.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)Root).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutHeaderItem).EndInit();
        ((System.ComponentModel.ISupportInitialize)lcg_image).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutImageItem).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutDescItem).EndInit();
        ResumeLayout(false);
    }

    #endregion


}
