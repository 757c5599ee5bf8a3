/*
 * Shows SuperTip tooltips for DevExpress layout items, layout groups and plain controls registered
 * against one parent, through a ToolTipController it owns. Each Register method stores a
 * TooltipData per target in a dictionary. Items and controls also get hover and click handlers,
 * while groups are reached only through caption hit-testing when the parent is a LayoutControl.
 * ShowTooltip is the single display path: it skips the target already shown, builds a one-item
 * SuperToolTip and shows it at a screen point, and HideTooltip clears the current target.
 */
using DevExpress.Utils;
using DevExpress.XtraLayout;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DaltaVio.DX.Helpers
{
    public class LayoutTooltipManager : IDisposable
    {
        private ToolTipController toolTipController;
        private Control parentControl;
        private object currentObject;
        private bool disposed;

        public object CurrentObject => currentObject;

        /// <summary>
        /// Keyed by the registered item, group or control; registering the same key again replaces
        /// its entry.
        /// </summary>
        private Dictionary<object, TooltipData> tooltips = new Dictionary<object, TooltipData>();

        /// <summary>
        /// defaultTriggerMode only picks which layout-surface events are hooked; each registration
        /// carries its own mode, defaulting to Both.
        /// </summary>
        public LayoutTooltipManager(Control parent, TooltipTriggerMode defaultTriggerMode = TooltipTriggerMode.Both)
        {
            this.parentControl = parent ?? throw new ArgumentNullException(nameof(parent));

            toolTipController = new ToolTipController();
            toolTipController.ToolTipType = ToolTipType.SuperTip;
            toolTipController.AllowHtmlText = true;
            // Makes the reshow delay equal to the initial delay; hints stay up for 10000 ms.
            toolTipController.ReshowDelay = toolTipController.InitialDelay;
            toolTipController.AutoPopDelay = 10000;

            // Setup layout control handling
            if (parent is LayoutControl layout)
            {
                if (defaultTriggerMode.HasFlag(TooltipTriggerMode.Hover))
                {
                    layout.MouseMove += OnLayoutControlMouseMove;
                }
                if (defaultTriggerMode.HasFlag(TooltipTriggerMode.Click))
                {
                    layout.MouseDown += OnLayoutControlMouseDown;
                }

                // Installs the owned controller as the LayoutControl's tooltip controller.
                layout.ToolTipController = toolTipController;
            }

            // The parent's Disposed event disposes this manager; the disposed flag turns later
            // calls into no-ops.
            parentControl.Disposed += (s, e) => Dispose();
        }

        public void RegisterLayoutItemTooltip(LayoutControlItem item, string tooltip, string title = null,
                                            Image image = null, TooltipTriggerMode triggerMode = TooltipTriggerMode.Both)
        {
            if (item == null)
                throw new ArgumentNullException(nameof(item));

            // Text is not checked here, so null or empty text is stored and shown as given.
            var data = new TooltipData
            {
                Text = tooltip,
                Title = title,
                Image = image,
                TriggerMode = triggerMode
            };

            tooltips[item] = data;

            if (item.Control != null)
            {
                if (triggerMode.HasFlag(TooltipTriggerMode.Hover))
                {
                    // Hover anchors the hint at client 5,5 of the hosted control; click uses the
                    // pointer position instead.
                    item.Control.MouseHover += (s, e) => ShowTooltip(item, item.Control.PointToScreen(new Point(5, 5)));
                    item.Control.MouseLeave += (s, e) => HideTooltip();
                }

                if (triggerMode.HasFlag(TooltipTriggerMode.Click))
                {
                    item.Control.MouseDown += (s, e) =>
                        ShowTooltip(item, item.Control.PointToScreen(new Point(e.X, e.Y)));
                }
            }
        }

        public void RegisterLayoutGroupTooltip(LayoutControlGroup group, string tooltip, string title = null,
                                             Image image = null, TooltipTriggerMode triggerMode = TooltipTriggerMode.Both)
        {
            if (group == null)
                throw new ArgumentNullException(nameof(group));

            var data = new TooltipData
            {
                Text = tooltip,
                Title = title,
                Image = image,
                TriggerMode = triggerMode
            };

            tooltips[group] = data;
        }

        public void RegisterControlTooltip(Control control, string tooltip, string title = null,
                                         Image image = null, TooltipTriggerMode triggerMode = TooltipTriggerMode.Both)
        {
            if (control == null)
                throw new ArgumentNullException(nameof(control));

            var data = new TooltipData
            {
                Text = tooltip,
                Title = title,
                Image = image,
                TriggerMode = triggerMode
            };

            tooltips[control] = data;

            if (triggerMode.HasFlag(TooltipTriggerMode.Hover))
            {
                control.MouseHover += (s, e) => ShowTooltip(control, control.PointToScreen(new Point(5, 5)));
                control.MouseLeave += (s, e) => HideTooltip();
            }

            if (triggerMode.HasFlag(TooltipTriggerMode.Click))
            {
                control.MouseDown += (s, e) =>
                    ShowTooltip(control, control.PointToScreen(new Point(e.X, e.Y)));
            }
        }

        /// <summary>
        /// Returns early for null, for the target already shown and for an unregistered target;
        /// unlike the other controller, there is no disabled-only rule here.
        /// </summary>
        public void ShowTooltip(object targetObject, Point location)
        {
            if (targetObject == null || Equals(targetObject, currentObject))
                return;

            if (!tooltips.TryGetValue(targetObject, out var tooltipData))
                return;

            // Recorded before showing, so repeated mouse events for the same target stop at the
            // first check.
            currentObject = targetObject;

            var superTip = new SuperToolTip();
            var toolTipItem = new ToolTipItem
            {
                Text = tooltipData.Text,
                Image = tooltipData.Image,
                ImageToTextDistance = 10
            };

            superTip.Items.Add(toolTipItem);

            // A fresh tick count is used as Object on each call.
            var toolTipInfo = new ToolTipControlInfo
            {
                Object = DateTime.Now.Ticks,
                SuperTip = superTip,
                ToolTipPosition = location
            };

            toolTipController.ShowHint(toolTipInfo);
        }


        public void HideTooltip()
        {
            currentObject = null;
            toolTipController.HideHint();
        }

        private void OnLayoutControlMouseMove(object sender, MouseEventArgs e)
        {
            var layoutControl = sender as LayoutControl;
            if (layoutControl != null)
            {
                ProcessLayoutItemUnderMouse(layoutControl, e.Location, TooltipTriggerMode.Hover);
            }
        }

        private void OnLayoutControlMouseDown(object sender, MouseEventArgs e)
        {
            var layoutControl = sender as LayoutControl;
            if (layoutControl != null)
            {
                ProcessLayoutItemUnderMouse(layoutControl, e.Location, TooltipTriggerMode.Click);
            }
        }

        /// <summary>
        /// Layout-surface events are filtered by the entry's own mode: MouseMove passes Hover, so
        /// an entry registered for Click alone shows only when its caption is clicked.
        /// </summary>
        private void ProcessLayoutItemUnderMouse(LayoutControl layoutControl, Point location,
                                               TooltipTriggerMode currentTriggerMode)
        {
            var hitInfo = layoutControl.CalcHitInfo(location);

            // Handle LayoutControlItem
            if (hitInfo.Item is LayoutControlItem item && !(item is EmptySpaceItem))
            {
                // Check if mouse is over the caption area
                if (IsMouseOverCaptionArea(item, location))
                {
                    if (tooltips.TryGetValue(item, out var data) &&
                        data.TriggerMode.HasFlag(currentTriggerMode))
                    {
                        ShowTooltip(item, layoutControl.PointToScreen(location));
                    }
                }
            }
            // Handle LayoutControlGroup
            else if (hitInfo.IsGroup && hitInfo.Item is LayoutControlGroup group)
            {
                if (IsMouseOverCaptionArea(group, location))
                {
                    if (tooltips.TryGetValue(group, out var data) &&
                        data.TriggerMode.HasFlag(currentTriggerMode))
                    {
                        ShowTooltip(group, layoutControl.PointToScreen(location));
                    }
                }
            }
        }

        /// <summary>
        /// Uses one 20-pixel strip for both items and groups. Rectangle.Contains excludes the right
        /// and bottom edges, so bounds X 0, Y 40, width 120 match X 0..119 and Y 40..59.
        /// </summary>
        private bool IsMouseOverCaptionArea(BaseLayoutItem item, Point location)
        {
            if (item == null || !item.TextVisible)
                return false;

            var captionHeight = 20;
            var itemBounds = item.Bounds;

            // Create a caption rectangle at the top of the item
            var captionRect = new Rectangle(
                itemBounds.X,
                itemBounds.Y,
                itemBounds.Width,
                captionHeight
            );

            return captionRect.Contains(location);
        }

        /// <summary>
        /// Removes both layout handlers without checking which were added; removing a handler that
        /// was never attached has no effect on the event.
        /// </summary>
        public void Dispose()
        {
            if (!disposed)
            {
                if (parentControl is LayoutControl layout)
                {
                    layout.MouseMove -= OnLayoutControlMouseMove;
                    layout.MouseDown -= OnLayoutControlMouseDown;
                }

                toolTipController?.Dispose();
                disposed = true;
            }
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Per-target settings: only Text and Image reach the shown tooltip, and TriggerMode gates
        /// the layout-surface events.
        /// </summary>
        private class TooltipData
        {
            public string Text { get; set; }
            public string Title { get; set; }
            public Image Image { get; set; }
            public TooltipTriggerMode TriggerMode { get; set; }
        }
    }
}
