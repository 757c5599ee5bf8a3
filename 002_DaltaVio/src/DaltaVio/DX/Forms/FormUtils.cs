/*
 * Extension and helper methods for WinForms and DevExpress screens: converting between bool and
 * DevExpress enums, sizing and centering forms on the right screen, finding top forms and parent
 * controls, running calls on the UI thread, and toggling debug modes. SetDebugMode flips flags in
 * tornevo.Core.Configuration, switches layout customization and then rewrites the form title
 * through SetDebugModeText, so the title tags follow the current flags. ShowDebug and the paint
 * helpers attach Paint and Resize handlers and labels to a control for visual layout checks.
 * OpenUserControlInModal wraps a user control in an owned modal form and passes it to
 * ResultExceptionHandler.Run.
 */
using DaltaVio.DX.Controls.DXLayout;
using DevExpress.Accessibility;
using DevExpress.XtraEditors;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace DaltaVio.DX.Forms
{
    public static partial class FormUtils
    {
        /// <summary>
        /// Title suffixes for the active modes; each starts with a space so it can be appended
        /// directly to a form title, and SetDebugModeText strips all of them before re-adding the
        /// ones that apply.
        /// </summary>
        private static readonly string logqueries_tag = " [DEBUG MODE Queries]";
        private static readonly string safemode_tag = " [SAFE MODE]";
        private static readonly string logother_tag = " [DEBUG MODE Other]";
        private static readonly string testingmode_tag = " [TESTING MODE]";

        /// <summary>
        /// Palette for random hatch colors in ShowDebug and PaintBackground; one color is picked
        /// per call through Crypto.GetRandom.
        /// </summary>
        private static Color[] backColors = new Color[] { Color.LightBlue, Color.LightCoral, Color.LightCyan, Color.LightGoldenrodYellow, Color.LightGreen, Color.LightGray, Color.LightPink, Color.LightSalmon, Color.LightSeaGreen, Color.LightSkyBlue, Color.LightSlateGray, Color.LightSteelBlue, Color.LightYellow };
        /// <summary>
        /// Palette for random border and padding-box pen colors.
        /// </summary>
        private static Color[] foreColors = new Color[] { Color.LightBlue, Color.Black, Color.Red, Color.Brown, Color.Green };

        public static DevExpress.Utils.DefaultBoolean ToDXBoolean(this bool value) => value ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False;
        /// <summary>
        /// True and False map to true and false; DefaultBoolean.Default and any other value give
        /// null.
        /// </summary>
        public static bool? FromDXBoolean(this DevExpress.Utils.DefaultBoolean value)
        {
            if (value == DevExpress.Utils.DefaultBoolean.True)
                return true;
            else if (value == DevExpress.Utils.DefaultBoolean.False)
                return false;
            else
                return default;
        }
        public static DevExpress.XtraBars.BarItemVisibility ToDXVisibility(this bool value) => value ? DevExpress.XtraBars.BarItemVisibility.Always : DevExpress.XtraBars.BarItemVisibility.Never;
        /// <summary>
        /// Only Always maps to true; Never and every other visibility value give false.
        /// </summary>
        public static bool FromDXVisibility(this DevExpress.XtraBars.BarItemVisibility value)
        {
            if (value == DevExpress.XtraBars.BarItemVisibility.Always)
                return true;
            else if (value == DevExpress.XtraBars.BarItemVisibility.Never)
                return false;
            else
                return false;
        }

        /// <summary>
        /// Writes a debug entry describing the form, but only when both Configuration.LogOther and
        /// Log.LogForm are on. The caller, file and line parameters are filled in by the compiler.
        /// With no tag the entry is labelled "locationChanged"; the StartPosition part is empty
        /// when the container is not a Form.
        /// </summary>
        public static void LogFormStatus<T>(this T cc, object? tag = null, [CallerFilePath] string? filepath = null, [CallerMemberName] string? caller = null, [CallerLineNumber] int lineNumber = 0) where T : ContainerControl
        {
            if (!tornevo.Core.Configuration.LogOther || !tornevo.Core.Log.LogForm)
                return;
            tornevo.Core.Log.WriteLineDebug(
              caller + " : " + lineNumber
             , "Form : " + (((Control)cc)?.Name ?? "null!?") + " [" + (cc?.GetType().ToDefaultString()) + "] " + (tag != null ? "(" + tag.ToDefaultString() + ")" : "locationChanged")
            , Environment.NewLine
            , ((Control)cc).Location.ToDefaultString()
            , ((Control)cc).Size.ToDefaultString()
            , ((cc as Form)?.StartPosition.ToDefaultString()) ?? ""
            , "Visible: " + ((Control)cc).Visible.ToDefaultString()
            , Environment.NewLine
            );
        }

        /// <summary>
        /// A null control falls back to the screen under the mouse cursor, so callers without a
        /// parent still get a screen.
        /// </summary>
        public static Screen GetScreenOfControl(this ContainerControl cc)
        {
            if (cc != null)
                return Screen.FromControl(cc);
            return Screen.FromPoint(Cursor.Position);
        }

        /// <summary>
        /// Adds the DevExpress accessibility handler only when Configuration.AllowAutomationUI is
        /// set; each call adds another subscription to the static event.
        /// </summary>
        public static void SetupGlobalFormAutomationUI()
        {
            if (tornevo.Core.Configuration.AllowAutomationUI)
            {
                DXAccessible.QueryAccessibleInfo += AutomationUI.DXAccessible_QueryAccessibleInfo;
            }
        }
        /// <summary>
        /// Applies the application-wide start position taken from _Program.Global_StartPosition.
        /// </summary>
        public static void SetupGlobalFormSettings<T>(this T form) where T : Form
        {
            form.StartPosition = _Program.Global_StartPosition;
        }

        public static void SetupGlobalControlSettings<T>(this T control) where T : Control
        {
        }
        /// <summary>
        /// Returns false until the control has a window handle. The DirectX client is either the
        /// control itself or the one exposed by a provider; a control that is neither gives false.
        /// </summary>
        public static bool CheckDirectXEnabled(this Control testedControl)
        {
            if (!testedControl.IsHandleCreated) return false;
            var dxClient = testedControl as DevExpress.Utils.DirectXPaint.IDirectXClient ??
                           (testedControl as DevExpress.Utils.DirectXPaint.IDirectXClientProvider)?.DirectXClient;
            return dxClient?.DirectXProvider.Enabled ?? false;
        }

        /// <summary>
        /// Default lower bound for PlaceFormCenter when no minSize is passed; it is a public
        /// mutable field, so changing it affects every later call.
        /// </summary>
        public static Size MinWorkingAreaSize = new Size(1361, 738);
		/// <summary>
		/// Sizes and centers a form on the working area of the parent's screen, or on the cursor's
		/// screen when there is no parent, then sets StartPosition to Manual. Example with a
		/// 1920x1040 working area, no saved size, no parent and the default 9/10: size 1728x936,
		/// already above the 1361x738 minimum; X = (1920-1728)/2 = 96 and Y = (1040-936)/2 = 52.
		/// </summary>
		public static void PlaceFormCenter<K>(this K form, Size? maxsize = null, ContainerControl? parent = null, int widthoutof10 = 9, int heightoutof10 = 9, bool forcemaxsize = false, Size? minSize = null, Size? testScreenRes = null) where K : Form, ISavedSize
        {
            var MakeFormSizeSmaller = true;


            var size = form.Size;
            Log.WriteLineDebug("SuspentLayout : " + form.Name, true);
            // Maximized forms are left untouched; minimized ones are restored first so the new
            // size and location take effect.
            if (form.WindowState == FormWindowState.Maximized)
                return;
            if (form.WindowState == FormWindowState.Minimized)
                form.WindowState = FormWindowState.Normal;
            var myScreen = GetScreenOfControl(parent);
            Screen? otherScreen = Screen.AllScreens.FirstOrDefault(s => s != myScreen) ?? myScreen;
            // testScreenRes replaces the real working area with a rectangle at the origin, its
            // height 20 pixels below the given height.
            Rectangle myScreenWorkArea = testScreenRes != null ? new Rectangle(0, 0, testScreenRes.Value.Width, testScreenRes.Value.Height-20) : myScreen.WorkingArea;
            // A non-empty saved size wins over the fractional size; otherwise the size is
            // widthoutof10 and heightoutof10 tenths of the parent's display rectangle or of the
            // working area.
            if (form is ISavedSize iss && !iss.SavedSize.IsEmpty)
                size = iss.SavedSize;
            else if (MakeFormSizeSmaller)
            {
                if (parent != null)
                    size = new Size(parent.DisplayRectangle.Width * widthoutof10 / 10, parent.DisplayRectangle.Height * heightoutof10 / 10);
                else
                    size = new Size(myScreenWorkArea.Width * widthoutof10 / 10, myScreenWorkArea.Height * heightoutof10 / 10);
            }

            int X, Y;
            // This branch starts from the form's current size, not the size worked out above. With
            // forcemaxsize each non-zero maxsize dimension caps at the working area (800 wide on a
            // 1920 area gives 800); without it the result is the larger of the form's dimension
            // and maxsize. A zero dimension keeps the form's current value.
            if (maxsize != null)
            {
                var mwidth = form.Size.Width;
                var mHeight = form.Size.Height;
                if (maxsize.Value.Width != 0)
                    if (forcemaxsize)
                        mwidth = Math.Min(forcemaxsize ? myScreenWorkArea.Width : mwidth, maxsize.Value.Width);
                    else
                        mwidth = Math.Max(forcemaxsize ? myScreenWorkArea.Width : mwidth, maxsize.Value.Width);
                if (maxsize.Value.Height != 0)
                    if (forcemaxsize)
                        mHeight = Math.Min(forcemaxsize ? myScreenWorkArea.Height : mHeight, maxsize.Value.Height);
                    else
                        mHeight = Math.Max(forcemaxsize ? myScreenWorkArea.Height : mHeight, maxsize.Value.Height);
                size = new Size(mwidth, mHeight);
            }
            if (minSize == null)
                minSize = MinWorkingAreaSize;

            // The minimum size is enforced only when forcemaxsize is off, so a forced maximum can
            // end up smaller than MinWorkingAreaSize.
            if (!forcemaxsize)
                size = new Size(Math.Max(minSize.Value.Width, size.Width), Math.Max(minSize.Value.Height, size.Height));

            // X adds the working-area left edge and the parent's Left to the centering offset; Y
            // adds only the parent's Top. Both are floored at 0, and the final clamp below keeps
            // the form inside the working area.
            X = Math.Max(0, myScreenWorkArea.Left + (parent != null ? parent.Left : 0) + (myScreenWorkArea.Width - size.Width) / 2);
            Y = Math.Max(0, (parent != null ? parent.Top : 0) + (myScreenWorkArea.Height - size.Height) / 2);
            form.Size = size;
            // The form goes where X and Y place it, kept within the working area.
            form.StartPosition = FormStartPosition.Manual;
            // Each coordinate is clamped between the working-area start and its far edge minus the
            // form size; a form larger than the area is pinned to the left or top edge.
            form.Location = new Point(Math.Max(myScreenWorkArea.Left, Math.Min(X, myScreenWorkArea.Right - size.Width)), Math.Max(myScreenWorkArea.Top, Math.Min(Y, myScreenWorkArea.Bottom - size.Height)));
        }

        /// <summary>
        /// Picks a form to act as owner for new dialogs: visible forms that are TopMost, owned and
        /// modal, or unowned, ordered TopMost first, then owned modal ones; ties keep
        /// Application.OpenForms order because OrderBy is stable. Returns null when no open form
        /// qualifies.
        /// </summary>
        public static Form? GetTopForm()
        {
            if (Log.LogTopForm)
                Log.WriteLineDebug("GetTopForm begin");

            var forms = Application.OpenForms.OfType<Form>();
            // The negated condition reduces to TopMost, or Modal with an Owner, or no Owner at
            // all.
            var topForms = forms.Where(t => t.Visible && (!(!t.TopMost && (!t.Modal || t.Owner == null)) || t.Owner == null));
            var orderedTopForms = topForms.
                OrderByDescending(t => t.TopMost).
                ThenByDescending(t => t.Modal && t.Owner != null);

            Form firstOrDefault = orderedTopForms.FirstOrDefault();

            if (Log.LogTopForm)
            {
                Log.WriteLineDebug($"GetTopForm orderedTopForms != null {orderedTopForms != null}");
                // Count() enumerates the ordered query again; this only happens when LogTopForm is
                // on.
                Log.WriteLineDebug($"GetTopForm orderedTopForms.Count() {orderedTopForms.Count()}");
                Log.WriteLineDebug($"GetTopForm return firstOrDefault not null {firstOrDefault != null}{firstOrDefault?.Name ?? ""} {(firstOrDefault != null ? firstOrDefault.Text : "")}");
            }

            return firstOrDefault;
        }
        /// <summary>
        /// Returns null when no forms are open. Otherwise the first open form is taken, and every
        /// later TopMost form replaces it, so the result is the last TopMost form in OpenForms
        /// order, or the first form if none is TopMost.
        /// </summary>
        public static Form? GetTopmostFormInZOrder()
        {
            if (Application.OpenForms.Count == 0)
                return null;

            Form? topmostForm = null;

            foreach (Form form in Application.OpenForms)
            {
                if (topmostForm == null || form.TopMost)
                {
                    topmostForm = form;
                }
            }

            return topmostForm;
        }

        /// <summary>
        /// Returns the corners of the bounds of the whole screen showing that form, not the corners
        /// of the form itself.
        /// </summary>
        public static (Point TopLeft, Point TopRight, Point BottomLeft, Point BottomRight) GetCornersOfTopmostFormInZOrder()
        {
            Form? topmostForm = GetTopmostFormInZOrder();
            Screen screen = Screen.FromControl(topmostForm);
            Rectangle screenBounds = screen.Bounds;


            return screenBounds.GetCorners();
        }

        /// <summary>
        /// The right and bottom points lie at X+Width and Y+Height, one pixel past the last covered
        /// pixel, the same as Rectangle.Right and Bottom. A rectangle at (10,20) sized 100x50 gives
        /// (10,20), (110,20), (10,70), (110,70).
        /// </summary>
        public static (Point TopLeft, Point TopRight, Point BottomLeft, Point BottomRight) GetCorners(this Rectangle rectangle)
        {
            Point location = rectangle.Location;
            int width = rectangle.Width;
            int height = rectangle.Height;

            Point topRight = new Point(location.X + width, location.Y);
            Point bottomLeft = new Point(location.X, location.Y + height);
            Point bottomRight = new Point(location.X + width, location.Y + height);

            return (location, topRight, bottomLeft, bottomRight);
        }

        /// <summary>The nearest parent of the given type, or null.</summary>
        public static TParent GetParent<TParent>(this Control child) where TParent : Control
        {
            // The search starts at the parent, so the child itself is never returned even when it
            // is a TParent; a null child gives null.
            for (var p = child?.Parent; p != null; p = p.Parent)
                if (p is TParent t) return t;
            return null;
        }

        public static bool HasParentType<TParent>(this Control child) where TParent : Control => GetParent<TParent>(child) != null;
        /// <summary>
        /// Depth-first recursive search through all nested Controls collections; the parent itself
        /// does not count as its own child.
        /// </summary>
        public static bool IsChildOf(this Control parent, Control child)
        {
            if (parent.Controls.Count > 0)
            {
                foreach (Control c in parent.Controls)
                {
                    if (child == c) return true;

                    if (IsChildOf(c, child)) return true;
                }
            }
            return false;
        }
        public static IEnumerable<T> GetAll<T>(this Control control, bool onlyVisible = true, bool should_include_self = false) where T : Control
        {
            // Descendants come before the direct children in the result; onlyVisible is passed
            // down but never filters. should_include_self adds the control itself (last) when it is a T.
            var controls = control.Controls.Cast<Control>();
            // Nested calls use the default should_include_self of false, so each control is
            // contributed only once, by the level whose Controls collection holds it.
            var all = controls.SelectMany(ctrl => ctrl.GetAll<T>(onlyVisible)).Concat(controls).OfType<T>();
            return should_include_self && control is T self ? all.Concat(new[] { self }) : all;
        }
        /// <summary>
        /// With a null control, or when already on the UI thread, the action runs directly on the
        /// current thread; otherwise Control.Invoke runs it on the UI thread and waits for it.
        /// </summary>
        public static void InvokeIfRequired(this Control control, Action action)
        {
            if (control != null && control.InvokeRequired)
            { control.Invoke(action); }
            else
            { action.Invoke(); }
        }
        /// <summary>
        /// Rewrites the title on the UI thread when called from another thread; a null form is
        /// ignored.
        /// </summary>
        private static void SetDebugModeTitle(this Form? form)
        {
            if (form != null)
            {
                if (form.InvokeRequired)
                {
                    form.Invoke(() => form.Text = SetDebugModeText(form.Text));
                }
                else
                {
                    form.Text = SetDebugModeText(form.Text);
                }
            }
        }

        /// <summary>
        /// Strips every mode tag and then appends the active ones in a fixed order, so repeated
        /// calls never stack tags. Example: "Main [SAFE MODE]" with only LogQueries on becomes
        /// "Main [DEBUG MODE Queries]". Null text becomes an empty string before the tags are
        /// added.
        /// </summary>
        internal static string SetDebugModeText(string text)
        {
            text = text?
                .Replace(logqueries_tag, "")
                .Replace(logother_tag, "")
                .Replace(safemode_tag, "")
                .Replace(testingmode_tag, "")
                ?? "";

            if (Configuration.LogQueries) text += logqueries_tag;
            if (Configuration.LogOther) text += logother_tag;
            if (Configuration.InSafeMode) text += safemode_tag;
            if (Configuration.APIClientTestingEndpoint) text += testingmode_tag;
            return text;
        }
        /// <summary>
        /// A null newvalue is shown as "No Change made"; the same message goes to the log and to an
        /// info popup.
        /// </summary>
        public static void ShowModeChange(string mode, string? newvalue)
        {
            newvalue = newvalue ?? "No Change made";
            var message = mode + " : new value = " + newvalue;
            tornevo.Core.Log.WriteLine(message);
            Configuration.Out.ShowInfo(message);
        }
        /// <summary>
        /// Logs the question, then asks the user; only an OutResult.Yes answer counts as confirmed.
        /// </summary>
        public static bool ConfirmModeChange(string mode, string currentvalue, string newvalue)
        {
            var question = $"{mode} : `{currentvalue}` to `{newvalue}`";
            var caption = "Confirm change";
            Log.WriteLine($"{caption}:: {question}");
            var choice = tornevo.Core.Configuration.Out.ShowQuestion(question, title: caption);
            return choice == tornevo.Core.OutResult.Yes;
        }
        /// <summary>
        /// Each requested flag is toggled independently and logged. LogQueries goes through
        /// SetLogQueries, while LogOther and the testing endpoint are assigned directly. Layout
        /// customization follows only the two logging flags, not testing mode, and the title is
        /// refreshed last so its tags match the new flags.
        /// </summary>
        public static void SetDebugMode(this Form form, bool toggle_logqueries = false, bool toggle_logother = false, bool toggle_testingmode = false)
        {
            var logother = tornevo.Core.Configuration.LogOther;
            if (toggle_logother)
            {
                logother = !logother;
                tornevo.Core.Configuration.LogOther = logother;
                tornevo.Core.Log.WriteLine("DEBUG MODE LogOther : " + (logother ? "ON" : "OFF"));
            }
            var logqueries = tornevo.Core.Configuration.LogQueries;
            if (toggle_logqueries)
            {
                logqueries = !logqueries;
                tornevo.Core.Configuration.SetLogQueries(logqueries);
                tornevo.Core.Log.WriteLine("DEBUG MODE LogQueries : " + (logqueries ? "ON" : "OFF"));
            }

            var testingmode = tornevo.Core.Configuration.APIClientTestingEndpoint;
            if (toggle_testingmode)
            {
                testingmode = !testingmode;
                tornevo.Core.Configuration.APIClientTestingEndpoint = testingmode;
                tornevo.Core.Log.WriteLine("TESTING MODE : " + (testingmode ? "ON" : "OFF"));
            }

            var debugmode = logother || logqueries;
            form?.SetLayoutControlCustomization(debugmode);

            SetDebugModeTitle(form);
        }
        public static bool IsTerminalServerSession()
        {
            return SystemInformation.TerminalServerSession;
        }

        public static Rectangle BlurRegion { get; private set; }

        /// <summary>
        /// Adds a bottom-right size label such as "200x100", then optionally a hatched background,
        /// a border and a dashed padding box. Each call attaches new handlers and labels, so
        /// calling it twice on one control draws everything twice.
        /// </summary>
        public static void ShowDebug(this Control c, bool paintarea = true, bool paintborder = true, bool padding = false)
        {
            Control temp = c;
            AddLabelCorner(temp, $"{c.Size.Width}x{c.Size.Height}", LocationEnum.BottomRight);
            var ___backcolor = Crypto.GetRandom<Color>(backColors);
            if (paintarea)
                PaintBackground(c);
            if (paintborder)
                PaintBorder(c, true);
            if (padding)
                PaintPaddingBox(c, true);
        }

        /// <summary>
        /// The color is picked once, when the handler is attached, so the border keeps the same
        /// color on every repaint. Width-1 and Height-1 are used because DrawRectangle covers one
        /// pixel more than the given size.
        /// </summary>
        private static void PaintBorder(this Control c, bool addLabel, int penWidth = 4, Color? penColor = null)
        {
            penColor = penColor ?? Crypto.GetRandom<Color>(foreColors);
            c.Paint += (s, e) =>
            {
                using (Pen myPen = new Pen(penColor.Value, penWidth))
                {
                    e.Graphics.DrawRectangle(myPen, 0, 0, c.Width - 1, c.Height - 1);
                }
            };
        }
        /// <summary>
        /// Draws a dashed rectangle inset by the control's padding and, when addLabel is set,
        /// labels each side whose padding is above zero with its value.
        /// </summary>
        private static void PaintPaddingBox(this Control c, bool addLabel, int penWidth = 4, Color? penColor = null)
        {
            penColor = penColor ?? Crypto.GetRandom<Color>(foreColors);
            c.Paint += (s, e) =>
            {
                using (Pen myPen = new Pen(penColor.Value, penWidth))
                {
                    myPen.DashStyle = DashStyle.Dash;
                    e.Graphics.DrawRectangle(myPen, c.Padding.Left, c.Padding.Top, c.Width - (c.Padding.Left + c.Padding.Right) - 1, c.Height - (c.Padding.Top + c.Padding.Bottom) - 1);
                }
            };
            if (addLabel)
            {
                if (c.Padding.Top > 0) AddLabelCorner(c, c.Padding.Top.ToString(), LocationEnum.Top);
                if (c.Padding.Left > 0) AddLabelCorner(c, c.Padding.Left.ToString(), LocationEnum.Left);
                if (c.Padding.Right > 0) AddLabelCorner(c, c.Padding.Right.ToString(), LocationEnum.Right);
                if (c.Padding.Bottom > 0) AddLabelCorner(c, c.Padding.Bottom.ToString(), LocationEnum.Bottom);
            }
        }

        /// <summary>
        /// Only the four corner locations get an anchor; side locations get None and depend on the
        /// Resize handler alone.
        /// </summary>
        private static AnchorStyles GetAnchor(LocationEnum corner) => corner switch
        {
            LocationEnum.TopLeft => AnchorStyles.Top | AnchorStyles.Left,
            LocationEnum.TopRight => AnchorStyles.Top | AnchorStyles.Right,
            LocationEnum.BottomLeft => AnchorStyles.Bottom | AnchorStyles.Left,
            LocationEnum.BottomRight => AnchorStyles.Bottom | AnchorStyles.Right,
            _ => AnchorStyles.None
        };

       /// <summary>
       /// The label is placed at the chosen spot inside the client area. A Resize handler then
       /// moves it again on every resize; the handler stays attached for the life of the control.
       /// </summary>
       private static void AddLabelCorner(Control c, string text, LocationEnum corners)
        {
            var label = new LabelControl { Text = text };
            label.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            label.BackColor = Color.FromArgb(80, Color.LightGray);
            label.AutoSize = true;
            label.Anchor = GetAnchor(corners);

            // Calculate the location based on the corners
            var labelPoint = GetCornerPoint(corners, c.ClientSize, label.Size);
            label.Location = labelPoint;

            // Add the label to the control
            c.Controls.Add(label);

            // Reposition the label when the control is resized
            c.Resize += (s, e) => {
                label.Location = GetCornerPoint(corners, c.ClientSize, label.Size);
            };
        }

        /// <summary>
        /// Corners sit 1 pixel in from the edges and side positions are centered along their edge.
        /// Example with a 200x100 client area and a 40x14 label: BottomRight gives (159,85) and Top
        /// gives (80,1).
        /// </summary>
        private static Point GetCornerPoint(LocationEnum corners, Size control, Size label) => corners switch
        {
            LocationEnum.TopLeft => new Point(1, 1),
            LocationEnum.TopRight => new Point(control.Width - label.Width - 1, 1),
            LocationEnum.BottomLeft => new Point(1, control.Height - label.Height - 1),
            LocationEnum.BottomRight => new Point(control.Width - label.Width - 1, control.Height - label.Height - 1),
            LocationEnum.Top => new Point((control.Width - label.Width) / 2, 1),
            LocationEnum.Left => new Point(1, (control.Height - label.Height) / 2),
            LocationEnum.Right => new Point(control.Width - label.Width - 1, (control.Height - label.Height) / 2),
            LocationEnum.Bottom => new Point((control.Width - label.Width) / 2, control.Height - label.Height - 1),
            _ => throw new ArgumentOutOfRangeException(nameof(corners), corners, null)
        };

        /// <summary>
        /// The hatch color is chosen once per call, so repaints keep the same color.
        /// </summary>
        public static void PaintBackground(this Control c, Color? penColor = null)
        {
            penColor = penColor ?? Crypto.GetRandom<Color>(backColors);

            c.Paint += (s, e) =>
            {
                PaintControlBackground(c, e.Graphics, penColor.Value);
            };
        }
        /// <summary>
        /// Draws parallel diagonals from (i,0) to (0,i) every lineDistance pixels. Running i up to
        /// Width+Height lets the lines reach the far corner; a 100x50 control gets 15 lines, for i
        /// = 0 to 140.
        /// </summary>
        private static void PaintControlBackground(this Control c, Graphics graphics, Color penColor, int penWidth = 1, int lineDistance = 10)
        {
            using (Pen myPen = new Pen(penColor, penWidth))
            {
                for (int i = 0; i < c.Width + c.Height; i += lineDistance)
                {
                    graphics.DrawLine(myPen, new Point(i, 0), new Point(0, i));
                }
            }
        }

        /// <summary>
        /// The first four values are corners and are anchored by GetAnchor; the last four are edge
        /// midpoints positioned only by GetCornerPoint.
        /// </summary>
        public enum LocationEnum
        {
            TopLeft,
            TopRight,
            BottomLeft,
            BottomRight,
            Top,
            Left,
            Right,
            Bottom
        }

        #region ModalForm

        /// <summary>
        /// Returns the control itself when it is a Form, otherwise its nearest Form ancestor, or
        /// null when neither exists.
        /// </summary>
        public static Form? GetFormOfControl(Control c)
        {
            Form form = null;
            var f = c as Form;
            if (f != null)
                form = f;
            else
            {
                var f1 = GetParent<Form>(c);
                if (f1 != null)
                    form = f1;
                else return null;
            }
            return form;
        }

        /// <summary>
        /// Creates the modal form from metadata, makes the form returned by GetTopForm its owner
        /// and copies that form's TopMost setting so the dialog is not hidden behind it. The modal
        /// form is put first in the argument list, ahead of args, before the user control is opened
        /// in its MyPanel. The using declarations dispose both the modal form and the owner form
        /// when the method returns.
        /// </summary>
        internal static ResultDialog<TResult> OpenUserControlInModal<TUserControl, TResult>(string formTitle, MetaData metadata, Action<TUserControl>? onClosing = null, params object[] args) where TUserControl : MyUserControl
        {
            var result = new ResultDialog<TResult>();

            using MySimpleForm modalForm = MetaData.CreateModalForm(metadata);
            using Form? parentTopForm = GetTopForm();
            modalForm.Owner = parentTopForm;
            var isTopmost = parentTopForm.TopMost;
            if (isTopmost)
            {
                modalForm.TopMost = true;
            }
            modalForm.FormBorderStyle = FormBorderStyle.FixedSingle;
            modalForm.Text = formTitle;
            var OpenUserControlInModalArgs = (new object[] { modalForm }.Concat(args)).ToArray();

            TUserControl mc = MetaData.OpenUserControlInModal<TUserControl>(modalForm.MyPanel, null, OpenUserControlInModalArgs);

            ResultExceptionHandler.Run<TResult, TUserControl>(formTitle, result, onClosing, mc);

            return result;
        }

        /// <summary>
        /// Falls back to the form's Name when Text is null; a null form gives null.
        /// </summary>
        public static string GetText(this Form form)
        {
            return form?.Text ?? form?.Name;
        }

        /// <summary>
        /// A title made only of whitespace counts as having no text.
        /// </summary>
        public static bool HasText(this Form form) => !string.IsNullOrWhiteSpace(form.Text);
        #endregion
    }
}
