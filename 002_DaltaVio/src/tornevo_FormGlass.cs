using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;

/// <summary>
/// Provides glass/blur effect functionality for Windows Forms using Windows blur-behind.
/// </summary>
public class _FormGlass
{
    // Track the form we're applying the effect to
    private Form _form;

    // Windows API structures and enums
    internal enum AccentState
    {
        ACCENT_DISABLED = 0,
        ACCENT_ENABLE_BLURBEHIND = 3,
        ACCENT_ENABLE_ACRYLICBLURBEHIND = 4
    }

    internal enum WindowCompositionAttribute
    {
        WCA_ACCENT_POLICY = 19
    }

    /// <summary>
    /// Sequential layout keeps the field order that the native call reads. Reordering or removing
    /// fields breaks SetWindowCompositionAttribute.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct AccentPolicy
    {
        public AccentState AccentState;
        public int AccentFlags;
        public uint GradientColor;
        public int AnimationId;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct WindowCompositionAttributeData
    {
        public WindowCompositionAttribute Attribute;
        public IntPtr Data;
        public int SizeOfData;
    }

    [DllImport("user32.dll")]
    internal static extern int SetWindowCompositionAttribute(IntPtr hwnd, ref WindowCompositionAttributeData data);

    [DllImport("gdi32.dll")]
    static extern IntPtr CreateRoundRectRgn
    (
        int x1,  // Horizontal position of left edge
        int y1,  // Vertical position of upper edge
        int x2,  // Horizontal position of right edge
        int y2,  // Vertical position of lower edge
        int cx,  // Width of ellipse for rounded corners (0 for square corners)
        int cy   // Height of ellipse for rounded corners (0 for square corners)
    );

    public Rectangle BlurRegion { get; private set; }

    /// <summary>
    /// Enables the glass/blur effect for the specified form using Windows blur-behind.
    /// </summary>
    public void EnableGlass(Form form, Rectangle region)
    {
        _form = form;
        BlurRegion = region;

        // Removing before adding means calling EnableGlass again for the same form does not attach
        // the handlers twice.
        this._form.LocationChanged -= Form_Move;
        this._form.LocationChanged += Form_Move;

        this._form.MouseDown -= Form_MouseDown;
        this._form.MouseDown += Form_MouseDown;

        // Set up transparency
        this._form.BackColor = Color.Transparent;

        // Enable the blur effect directly on the form
        EnableBlur();
    }

    /// <summary>
    /// Only left-button presses reapply the blur.
    /// </summary>
    private void Form_MouseDown(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left)
        {
            RefreshBlur();
        }
    }

    private void Form_Move(object sender, EventArgs e)
    {
        RefreshBlur();
    }

    private void RefreshBlur()
    {
        EnableBlur();
        // Force a repaint to update the blur
        _form.Invalidate();
    }

    private void EnableBlur()
    {
        // Create the accent policy for blur effect
        var accentPolicy = new AccentPolicy();
        accentPolicy.AccentState = AccentState.ACCENT_ENABLE_BLURBEHIND;
        accentPolicy.AccentFlags = 2;
        accentPolicy.GradientColor = 0;

        // The native call takes a pointer, so the struct is copied to unmanaged memory. The buffer
        // is freed as soon as the call returns and lives only for that call.
        var accentStructSize = Marshal.SizeOf(accentPolicy);
        var accentPtr = Marshal.AllocHGlobal(accentStructSize);
        Marshal.StructureToPtr(accentPolicy, accentPtr, false);

        var data = new WindowCompositionAttributeData();
        data.Attribute = WindowCompositionAttribute.WCA_ACCENT_POLICY;
        data.SizeOfData = accentStructSize;
        data.Data = accentPtr;

        // Reading Handle creates the window handle if it does not exist yet.
        SetWindowCompositionAttribute(_form.Handle, ref data);
        Marshal.FreeHGlobal(accentPtr);

        // Rectangle.Empty means the whole form, so any clipping region is removed.
        if (BlurRegion != Rectangle.Empty)
        {
            if (_form.Region != null)
            {
                _form.Region.Dispose();
            }

            // CreateRoundRectRgn takes right and bottom coordinates, not width and height.
            // Example: a region at (10, 20) sized 300x100 becomes (10, 20, 310, 120).
            IntPtr region = CreateRoundRectRgn(BlurRegion.X, BlurRegion.Y, BlurRegion.X + BlurRegion.Width, BlurRegion.Y + BlurRegion.Height, 0, 0);
            _form.Region = Region.FromHrgn(region);
        }
        else if (_form.Region != null)
        {
            _form.Region.Dispose();
            _form.Region = null;
        }
    }
}

/// <summary>
/// Panel that applies the Windows blur-behind effect to its own area.
/// </summary>
public class FormGlass : DevExpress.XtraEditors.XtraPanel
{
    // Windows API structures and enums
    internal enum AccentState
    {
        ACCENT_DISABLED = 0,
        ACCENT_ENABLE_BLURBEHIND = 3
    }

    internal enum WindowCompositionAttribute
    {
        WCA_ACCENT_POLICY = 19
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct AccentPolicy
    {
        public AccentState AccentState;
        public int AccentFlags;
        public uint GradientColor;
        public int AnimationId;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct WindowCompositionAttributeData
    {
        public WindowCompositionAttribute Attribute;
        public IntPtr Data;
        public int SizeOfData;
    }

    [DllImport("user32.dll")]
    internal static extern int SetWindowCompositionAttribute(IntPtr hwnd, ref WindowCompositionAttributeData data);

    public FormGlass(Rectangle region)
    {
        // SupportsTransparentBackColor must be enabled before a transparent BackColor is assigned;
        // WinForms rejects it otherwise.
        SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        this.BackColor = System.Drawing.Color.Transparent;
        this.Location = new System.Drawing.Point(region.X, region.Y);
        this.Size = new System.Drawing.Size(region.Width, region.Height);

    }

    protected override void OnHandleCreated(EventArgs e)
    {
        // The blur needs a window handle, so it is applied here. A recreated handle gets it again.
        base.OnHandleCreated(e);
        EnableBlur();
    }

    private void EnableBlur()
    {
        var accentPolicy = new AccentPolicy
        {
            AccentState = AccentState.ACCENT_ENABLE_BLURBEHIND,
            AccentFlags = 2,
            GradientColor = 0
        };

        var accentStructSize = Marshal.SizeOf(accentPolicy);
        var accentPtr = Marshal.AllocHGlobal(accentStructSize);
        Marshal.StructureToPtr(accentPolicy, accentPtr, false);

        var data = new WindowCompositionAttributeData
        {
            Attribute = WindowCompositionAttribute.WCA_ACCENT_POLICY,
            Data = accentPtr,
            SizeOfData = accentStructSize
        };

        // Applied to the panel's own handle, so it covers only the panel's area.
        SetWindowCompositionAttribute(this.Handle, ref data);
        Marshal.FreeHGlobal(accentPtr);
    }
}
