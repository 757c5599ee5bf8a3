/*
 * Holds label and height settings for layout items and writes them onto a LayoutControlItem
 * through Apply. The constructor captures text visibility, location, width, padding and height
 * limits. Static factories such as TextLeft, TextTop and HideText give common presets, and
 * TextAutoSize clears the fixed width on an existing instance. Apply sets label visibility,
 * padding on the label side and text sizing. For items that host a control, it then sets custom
 * minimum and maximum heights that take the label height into account when the label sits above or
 * below.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.Utils;
using DevExpress.XtraLayout.Utils;
using Tlk.API.Utils;

namespace DaltaVio.DX.Controls.DXLayout
{
    public class LayoutItemOptions(bool hidetext = false, 
        Locations textlocation = Locations.Left,
        int? maxheight = null,
        int? minheight = null,
        int? textwidth = null,
        int? textpadding = 5)
    {
        bool TextIsVisible { get; set; } = !hidetext;
        Locations TextLocation { get; set; } = textlocation;
        int? TextWidth { get; set; } = textwidth;
        int? MaxHeight { get; set; } = maxheight;
        int? MinHeight { get; set; } = minheight;
        public int? TextPadding { get; set; } = textpadding;

        /// <summary>
        /// Any location other than Left or Right, Bottom included, counts as stacked with the
        /// control, so the label shares the item's height.
        /// </summary>
        private bool TextIsOnTopAndVisible => TextIsVisible && TextLocation != Locations.Left && TextLocation != Locations.Right;
        /// <summary>
        /// Each access builds a new instance, so chained changes such as TextAutoSize do not affect
        /// other callers.
        /// </summary>
        public static LayoutItemOptions Default => new();

        // optional
        internal void Apply(LayoutGroup group)
        {
        }

        internal void Apply(LayoutControlItem item1)
        {
            item1.TextVisible = TextIsVisible;

            if (TextIsVisible)
            {
                item1.TextLocation = TextLocation;

                // Padding goes on the side facing the label: the first Adjust argument for Left,
                // the second for Right, and the third for any other location.
                if (TextPadding != null)
                    if (TextLocation == Locations.Left)
                        item1.Padding.Adjust(TextPadding, null, null, null);
                    else if (TextLocation == Locations.Right)
                        item1.Padding.Adjust(null, TextPadding, null, null);
                    else
                        item1.Padding.Adjust(null, null, TextPadding, null);

                // A fixed label width applies only to side labels; top or bottom labels and a
                // missing width fall back to auto size.
                if ((TextLocation == Locations.Left || TextLocation == Locations.Right) && TextWidth.HasValue)
                {
                    item1.TextAlignMode = TextAlignModeItem.CustomSize;
                    item1.TextSize = item1.TextSize.Adjust(width: TextWidth.Value);
                }
                else
                {
                    item1.TextAlignMode = TextAlignModeItem.AutoSize;
                }
            }

            // Height limits need a hosted control, so items without one are left unchanged.
            if (MinHeight != null || MaxHeight != null)
            {
                if (item1.Control != null)
                {
                    item1.SizeConstraintsType = SizeConstraintsType.Custom;

                    // the text plays into the height
                    int reductionHeight = TextIsOnTopAndVisible ? item1.TextSize.Height : 0;

                    // AutoHeight is switched off so the editor's height follows the custom size
                    // constraints set below.
                    if (item1.Control is BaseEdit be)
                        be.Properties.AutoHeight = false;

                    if (MinHeight != null)
                    {
                        // Example: MinHeight 60 with a top label 16 high gives the control a
                        // minimum of 44 and the item 60; a side label leaves the control at 60.
                        item1.ControlMinSize = item1.ControlMinSize.Adjust(height: MinHeight.Value - reductionHeight);
                        item1.MinSize = item1.MinSize.Adjust(height: MinHeight.Value);
                    }
                    if (MaxHeight != null)
                    {
                        // The control maximum is MaxHeight plus the label height, e.g. 100 and 16
                        // give 116, while the item maximum stays at 100.
                        int reductionHeight2 = MaxHeight.Value + item1.TextSize.Height;
                        item1.ControlMaxSize = item1.ControlMaxSize.Adjust(height: reductionHeight2);
                        item1.MaxSize = item1.MaxSize.Adjust(height: MaxHeight.Value);
                    }
                }
            }

        }

        internal static LayoutItemOptions TextLeft() => new (hidetext:false, textlocation:Locations.Left);
        internal static LayoutItemOptions TextTop() => new (hidetext: false, textlocation: Locations.Top);

        /// <summary>
        /// Changes and returns this same instance, so it can be chained after a factory call.
        /// </summary>
        internal LayoutItemOptions TextAutoSize()
        {
            TextWidth = null;
            return this;
        }

        internal static LayoutItemOptions HideText() => 
            new (hidetext: true);
    }
}
