/*
 * Attaches rich tooltips to WinForms controls, DevExpress layout items and layout groups under one
 * parent control, all shown through a single SuperTip ToolTipController. Register methods store a
 * ToolTipInfo per target in a dictionary and wire mouse or enable events that call ShowTooltip.
 * ShowTooltip looks the target up, applies the disabled-only rule, builds a SuperToolTip and shows
 * it at a screen point. When the parent is a LayoutControl, mouse moves and clicks on it are
 * hit-tested, so the captions of registered items and groups show their tooltips too.
 * currentObject holds the target now shown, so repeat events for it do nothing until HideTooltip
 * clears it, and disposing the parent disposes this object as well.
 */
using DevExpress.Utils;
using DevExpress.XtraLayout;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DaltaVio.DX.Helpers
{
    public class EnhancedToolTipController : IDisposable
    {
        /// <summary>
        /// Owned here: created in the constructor and disposed in Dispose(true); it is also set as
        /// the LayoutControl's tooltip controller when the parent is one.
        /// </summary>
        private readonly ToolTipController toolTipController;
        private readonly Control parentControl;
        /// <summary>
        /// Keys are the registered Control, LayoutControlItem or LayoutControlGroup instances;
        /// registering the same key again replaces its entry.
        /// </summary>
        private readonly Dictionary<object, ToolTipInfo> tooltipMappings;
        /// <summary>
        /// Target of the tooltip now shown, or null; ShowTooltip skips a target equal to it, and
        /// HideTooltip(true) resets it.
        /// </summary>
        private object currentObject;
        private bool isDisposed;
        /// <summary>
        /// Trigger flags used for the parent's own handlers and for registrations that pass no mode
        /// of their own.
        /// </summary>
        private TooltipTriggerMode defaultTriggerMode;

        public object CurrentObject => currentObject;

        public ToolTipController ToolTipController => toolTipController;

        /// <summary>
        /// Changing this affects registrations made afterwards and which parent handlers Dispose
        /// removes, since Dispose tests this field rather than the constructor argument.
        /// </summary>
        public TooltipTriggerMode DefaultTriggerMode
        {
            get { return defaultTriggerMode; }
            set { defaultTriggerMode = value; }
        }

        public EnhancedToolTipController(Control parent, TooltipTriggerMode triggerMode = TooltipTriggerMode.Hover)
        {
            this.parentControl = parent ?? throw new ArgumentNullException(nameof(parent));
            this.tooltipMappings = new Dictionary<object, ToolTipInfo>();
            this.defaultTriggerMode = triggerMode;

            // Initialize ToolTipController
            toolTipController = new ToolTipController();
            toolTipController.ToolTipType = ToolTipType.SuperTip;
            toolTipController.AllowHtmlText = true;
            // Makes the delay before a follow-up hint equal to the first-show delay; AutoPopDelay
            // keeps a hint up for 10000 ms.
            toolTipController.ReshowDelay = toolTipController.InitialDelay;
            toolTipController.AutoPopDelay = 10000;

            // Subscribe to parent control events
            parentControl.Disposed += OnParentDisposed;

            // Flags are tested with HasFlag, so a mode carrying both Click and Hover wires both
            // handlers.
            if (triggerMode.HasFlag(TooltipTriggerMode.Click))
            {
                parentControl.MouseDown += OnParentMouseDown;
            }

            if (triggerMode.HasFlag(TooltipTriggerMode.Hover))
            {
                // Leaving the parent hides any tooltip and clears currentObject, so the next hover
                // can show the same target again.
                parentControl.MouseLeave += OnParentMouseLeave;
            }

            // Handle LayoutControl
            if (parent is LayoutControl layout)
            {
                // Routes hover and click on the layout surface to caption hit-testing; which
                // events are attached depends on defaultTriggerMode, set just above.
                SetupLayoutControlHandling(layout);
                layout.ToolTipController = toolTipController;
            }
        }

        public void RegisterControlTooltip(Control control, string tooltip, string title = null,
                                      Image image = null, bool showOnDisabledOnly = false,
                                      TooltipTriggerMode? triggerMode = null)
        {
            if (control == null)
                throw new ArgumentNullException(nameof(control));
            // Null or empty text is rejected, so every entry stored by this method has text to
            // show.
            if (string.IsNullOrEmpty(tooltip))
                throw new ArgumentException("Tooltip cannot be empty", nameof(tooltip));

            var info = new ToolTipInfo
            {
                Text = tooltip,
                Title = title,
                Image = image,
                ShowOnDisabledOnly = showOnDisabledOnly,
                TriggerMode = triggerMode ?? defaultTriggerMode
            };

            // Indexer assignment, so registering the same control again overwrites its entry,
            // while the event handlers below are added again.
            tooltipMappings[control] = info;

            if (info.TriggerMode.HasFlag(TooltipTriggerMode.Hover))
            {
                control.MouseHover += OnControlMouseHover;
                control.MouseLeave += OnControlMouseLeave;
            }

            if (info.TriggerMode.HasFlag(TooltipTriggerMode.Click))
            {
                control.MouseDown += OnControlMouseClick;
            }

            // Attached whatever the mode, so a control that becomes disabled can show a
            // ShowOnDisabledOnly tooltip without any mouse event.
            control.EnabledChanged += OnControlEnabledChanged;
        }

        public void RegisterLayoutItemTooltip(LayoutControlItem item, string tooltip, string title = null,
                                            Image image = null, bool showOnDisabledOnly = false,
                                            TooltipTriggerMode? triggerMode = null)
        {
            if (item == null)
                throw new ArgumentNullException(nameof(item));
            if (string.IsNullOrEmpty(tooltip))
                throw new ArgumentException("Tooltip cannot be empty", nameof(tooltip));

            var mode = triggerMode ?? defaultTriggerMode;
            var info = new ToolTipInfo
            {
                Text = tooltip,
                Title = title,
                Image = image,
                ShowOnDisabledOnly = showOnDisabledOnly,
                TriggerMode = mode
            };

            tooltipMappings[item] = info;

            // Items with no hosted control are still stored and can be reached through caption
            // hit-testing on the parent layout.
            if (item.Control != null)
            {
                if (mode.HasFlag(TooltipTriggerMode.Hover))
                {
                    // The anonymous handlers close over item and anchor the hint 5,5 pixels inside
                    // the hosted control's client area, converted to screen coordinates.
                    item.Control.MouseHover += (s, e) => ShowTooltipForLayoutItem(item, item.Control.PointToScreen(new Point(5, 5)));
                    item.Control.MouseLeave += (s, e) => HideTooltip(true);
                }

                if (mode.HasFlag(TooltipTriggerMode.Click))
                {
                    item.Control.MouseDown += (s, e) => ShowTooltipForLayoutItem(item, item.Control.PointToScreen(new Point(5, 5)));
                }

                // The check looks up item.Control's own entry, not the item's, so it shows a hint
                // only if the control itself was registered with ShowOnDisabledOnly.
                item.Control.EnabledChanged += (s, e) => CheckAndShowTooltipForDisabledControl(item.Control);
            }
        }

        public void RegisterLayoutGroupTooltip(LayoutControlGroup group, string tooltip, string title = null,
                                             Image image = null, TooltipTriggerMode? triggerMode = null)
        {
            if (group == null)
                throw new ArgumentNullException(nameof(group));
            if (string.IsNullOrEmpty(tooltip))
                throw new ArgumentException("Tooltip cannot be empty", nameof(tooltip));

            var info = new ToolTipInfo
            {
                Text = tooltip,
                Title = title,
                Image = image,
                TriggerMode = triggerMode ?? defaultTriggerMode
            };

            // Groups get no event wiring here and ShowOnDisabledOnly stays false; they appear only
            // through ProcessLayoutItemUnderMouse or ShowTooltipForLayoutGroup.
            tooltipMappings[group] = info;
        }

        /// <summary>
        /// Central display path used by every handler and by the public Show methods; location is
        /// expected in screen coordinates.
        /// </summary>
        public void ShowTooltip(object targetObject, Point location)
        {
            // Stops repeated MouseMove or hover events for the same target from re-showing the
            // hint.
            if (targetObject == null || Equals(targetObject, currentObject))
                return;

            if (!tooltipMappings.TryGetValue(targetObject, out var tooltipInfo))
                return;

            // Disabled-only entries show only while their control is disabled. For a layout item,
            // a missing Control counts as enabled: item.Control null gives Enabled ?? true = true,
            // so the method returns.
            if (targetObject is Control control && tooltipInfo.ShowOnDisabledOnly && control.Enabled)
                return;

            if (targetObject is LayoutControlItem item && tooltipInfo.ShowOnDisabledOnly && (item.Control?.Enabled ?? true))
                return;

            // Set before showing, so a re-entrant event for the same target stops at the first
            // guard.
            currentObject = targetObject;

            var toolTipInfo = new ToolTipControlInfo
            {
                Object = DateTime.Now.Ticks,
                SuperTip = CreateSuperTip(tooltipInfo),
                ToolTipPosition = location
            };

            toolTipController.ShowHint(toolTipInfo);
        }

        public void ShowTooltipForLayoutItem(LayoutControlItem item, Point location)
        {
            if (item == null)
                return;

            ShowTooltip(item, location);
        }

        public void ShowTooltipForLayoutGroup(LayoutControlGroup group, Point location)
        {
            if (group == null)
                return;

            ShowTooltip(group, location);
        }

        /// <summary>
        /// Passing false hides the hint but keeps currentObject, so the same target is still
        /// skipped until another target is shown.
        /// </summary>
        public void HideTooltip(bool clearCurrentObject = true)
        {
            if (clearCurrentObject)
                currentObject = null;

            toolTipController.HideHint();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Finalizer calls pass false and only mark the object disposed; isDisposed makes repeat
        /// calls do nothing, such as one from the parent's Disposed event.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!isDisposed)
            {
                if (disposing)
                {
                    // Detaches per-control handlers before the dictionary is cleared, while the
                    // trigger modes needed to undo them are still stored.
                    UnregisterAllControls();

                    if (parentControl != null)
                    {
                        parentControl.Disposed -= OnParentDisposed;

                        // Removal mirrors the constructor's flag tests but reads the current
                        // defaultTriggerMode.
                        if (defaultTriggerMode.HasFlag(TooltipTriggerMode.Click))
                        {
                            parentControl.MouseDown -= OnParentMouseDown;
                        }

                        if (defaultTriggerMode.HasFlag(TooltipTriggerMode.Hover))
                        {
                            parentControl.MouseLeave -= OnParentMouseLeave;
                        }

                        if (parentControl is LayoutControl layout)
                        {
                            DetachLayoutControlHandling(layout);
                        }
                    }

                    toolTipController?.Dispose();
                }

                isDisposed = true;
            }
        }

        ~EnhancedToolTipController()
        {
            Dispose(false);
        }

        /// <summary>
        /// Only keys that are Controls have handlers removed, using each entry's stored mode to
        /// match what RegisterControlTooltip attached; layout item and group entries are dropped by
        /// Clear.
        /// </summary>
        private void UnregisterAllControls()
        {
            foreach (var kvp in tooltipMappings)
            {
                if (kvp.Key is Control control)
                {
                    var triggerMode = kvp.Value.TriggerMode;

                    if (triggerMode.HasFlag(TooltipTriggerMode.Hover))
                    {
                        control.MouseHover -= OnControlMouseHover;
                        control.MouseLeave -= OnControlMouseLeave;
                    }

                    if (triggerMode.HasFlag(TooltipTriggerMode.Click))
                    {
                        control.MouseDown -= OnControlMouseClick;
                    }

                    control.EnabledChanged -= OnControlEnabledChanged;
                }
            }
            tooltipMappings.Clear();
        }

        private void OnParentDisposed(object sender, EventArgs e)
        {
            Dispose();
        }

        private void OnParentMouseDown(object sender, MouseEventArgs e)
        {
        }

        private void OnParentMouseLeave(object sender, EventArgs e)
        {
            HideTooltip(true);
        }

        /// <summary>
        /// MouseHover fires after the pointer rests on the control; the hint is anchored at client
        /// point 5,5.
        /// </summary>
        private void OnControlMouseHover(object sender, EventArgs e)
        {
            if (sender is Control control)
            {
                ShowTooltip(control, control.PointToScreen(new Point(5, 5)));
            }
        }

        private void OnControlMouseClick(object sender, MouseEventArgs e)
        {
            if (sender is Control control)
            {
                // Uses the click position. For example, a click at client 30,12 on a control whose
                // client origin is at screen 200,100 shows the hint at 230,112.
                ShowTooltip(control, control.PointToScreen(new Point(e.X, e.Y)));
            }
        }

        private void OnControlMouseLeave(object sender, EventArgs e)
        {
            HideTooltip(true);
        }

        private void OnControlEnabledChanged(object sender, EventArgs e)
        {
            if (sender is Control control)
            {
                CheckAndShowTooltipForDisabledControl(control);
            }
        }

        /// <summary>
        /// Shows a hint only when the control is now disabled and its entry is disabled-only;
        /// re-enabling the control does not hide the hint.
        /// </summary>
        private void CheckAndShowTooltipForDisabledControl(Control control)
        {
            if (control == null)
                return;

            if (!control.Enabled && tooltipMappings.TryGetValue(control, out var info) && info.ShowOnDisabledOnly)
            {
                ShowTooltip(control, control.PointToScreen(new Point(5, 5)));
            }
        }

        /// <summary>
        /// Builds a one-item SuperToolTip from the entry's Text and Image, with 10 pixels between
        /// image and text.
        /// </summary>
        private SuperToolTip CreateSuperTip(ToolTipInfo tooltipInfo)
        {
            var superTip = new SuperToolTip();
            var toolTipItem = new ToolTipItem
            {
                Text = tooltipInfo.Text,
                Image = tooltipInfo.Image,
                ImageToTextDistance = 10
            };

            // Allow further customization in derived classes
            CustomizeToolTipItem(toolTipItem);

            superTip.Items.Add(toolTipItem);
            return superTip;
        }

        /// <summary>
        /// Called once per shown hint, after Text, Image and spacing are set and before the item is
        /// added, so an override can adjust those values.
        /// </summary>
        protected virtual void CustomizeToolTipItem(ToolTipItem item)
        {
            // Override in derived classes to customize tooltip appearance
        }

        /// <summary>
        /// Both MouseMove and MouseDown route to the same caption check with no per-entry mode
        /// test, so a registered item or group shows on whichever of these events is wired.
        /// </summary>
        private void SetupLayoutControlHandling(LayoutControl layoutControl)
        {
            if (layoutControl == null)
                return;

            if (defaultTriggerMode.HasFlag(TooltipTriggerMode.Hover))
            {
                layoutControl.MouseMove += OnLayoutControlMouseMove;
            }

            if (defaultTriggerMode.HasFlag(TooltipTriggerMode.Click))
            {
                layoutControl.MouseDown += OnLayoutControlMouseClick;
            }

            layoutControl.ToolTipController = toolTipController;
        }

        private void DetachLayoutControlHandling(LayoutControl layoutControl)
        {
            if (layoutControl == null)
                return;

            if (defaultTriggerMode.HasFlag(TooltipTriggerMode.Hover))
            {
                layoutControl.MouseMove -= OnLayoutControlMouseMove;
            }

            if (defaultTriggerMode.HasFlag(TooltipTriggerMode.Click))
            {
                layoutControl.MouseDown -= OnLayoutControlMouseClick;
            }
        }

        private void OnLayoutControlMouseMove(object sender, MouseEventArgs e)
        {
            var layoutControl = sender as LayoutControl;
            if (layoutControl == null)
                return;

            ProcessLayoutItemUnderMouse(layoutControl, e.Location);
        }

        private void OnLayoutControlMouseClick(object sender, MouseEventArgs e)
        {
            var layoutControl = sender as LayoutControl;
            if (layoutControl == null)
                return;

            ProcessLayoutItemUnderMouse(layoutControl, e.Location);
        }

        /// <summary>
        /// Hit-tests the layout at a client point and ignores EmptySpaceItem cells. A hit on a
        /// registered item or group whose caption strip contains the point shows its tooltip there,
        /// in screen coordinates. Moving off the caption does not hide the hint; hiding comes from
        /// MouseLeave handlers.
        /// </summary>
        private void ProcessLayoutItemUnderMouse(LayoutControl layoutControl, Point location)
        {
            var hitInfo = layoutControl.CalcHitInfo(location);

            // Check if we have a direct LayoutControlItem
            if (hitInfo.Item is LayoutControlItem item && !(item is EmptySpaceItem))
            {
                // Check if mouse is over the caption area
                if (IsMouseOverCaptionArea(item, location))
                {
                    if (tooltipMappings.TryGetValue(item, out var info))
                    {
                        ShowTooltip(item, layoutControl.PointToScreen(location));
                    }
                }
            }
            // Check if it's a group
            else if (hitInfo.IsGroup && hitInfo.Item is LayoutControlGroup group)
            {
                // Passing a LayoutControlGroup selects the group overload, with its 20-pixel
                // caption, over the BaseLayoutItem one.
                if (IsMouseOverCaptionArea(group, location))
                {
                    if (tooltipMappings.TryGetValue(group, out var info))
                    {
                        ShowTooltip(group, layoutControl.PointToScreen(location));
                    }
                }
            }
        }

        /// <summary>
        /// Treats the top 18 pixels of the item's bounds as its caption, edges included, and
        /// returns false when the caption text is hidden. For example, bounds with Top 40, Left 0
        /// and Right 120 match X 0..120 and Y 40..58.
        /// </summary>
        private bool IsMouseOverCaptionArea(BaseLayoutItem item, Point location)
        {
            if (item == null)
                return false;

            var itemBounds = item.Bounds;
            var captionHeight = item.TextVisible ? 18 : 0;

            return item.TextVisible &&
                   location.X >= itemBounds.Left &&
                   location.X <= itemBounds.Right &&
                   location.Y >= itemBounds.Top &&
                   location.Y <= itemBounds.Top + captionHeight;
        }

        /// <summary>
        /// Same test with a 20-pixel strip, so bounds with Top 40 match Y 40..60.
        /// </summary>
        private bool IsMouseOverCaptionArea(LayoutControlGroup group, Point location)
        {
            if (group == null)
                return false;

            var itemBounds = group.Bounds;
            var captionHeight = group.TextVisible ? 20 : 0;

            return group.TextVisible &&
                   location.X >= itemBounds.Left &&
                   location.X <= itemBounds.Right &&
                   location.Y >= itemBounds.Top &&
                   location.Y <= itemBounds.Top + captionHeight;
        }

        /// <summary>
        /// Per-target settings stored in tooltipMappings and read by ShowTooltip and the unregister
        /// pass.
        /// </summary>
        private class ToolTipInfo
        {
            public string Text { get; set; }
            public string Title { get; set; }
            public Image Image { get; set; }
            public bool ShowOnDisabledOnly { get; set; }
            public TooltipTriggerMode TriggerMode { get; set; }
        }
    }
}
