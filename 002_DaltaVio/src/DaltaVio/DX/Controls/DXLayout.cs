/*
 * Configures DevExpress layout items and shows or hides controls hosted in a LayoutControl.
 * LayoutItemOptions holds the caption's visibility and location, padding, text width and height
 * limits, and Apply writes these onto one LayoutControlItem. DXLayout adjusts padding, toggles
 * customization, finds a control's layout control and item, and inserts new items next to an
 * existing one. Every show and hide helper ends in the four-argument SetVisibility. Without a
 * layout control it sets Control.Visible. With one, it changes the item's content visibility and
 * either keeps the item's space or moves the item to the customization list.
 */
using DaltaVio.DX.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Layout;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Customization;
using DevExpress.XtraLayout.Utils;
using System.Linq;
using System.Windows.Forms;
using Tlk.API.Utils;


namespace DaltaVio.DX.Controls {

  /// <summary>
  /// Instances are mutable: TextAutoSize clears the width on the same instance and returns it, so a
  /// shared instance changes for every later Apply.
  /// </summary>
  public class LayoutItemOptions {
    private bool TextIsVisible { get; set; }

    private DevExpress.Utils.Locations TextLocation { get; set; }

    private int? TextWidth { get; set; }
    private int? MaxHeight { get; set; }
    private int? MinHeight { get; set; }
    /// <summary>
    /// The constructor defaults this to 5, so Default, TextLeft, TextTop and HideText all carry a
    /// padding of 5 unless it is set afterwards.
    /// </summary>
    public int? TextPadding { get; set; }

    public LayoutItemOptions(
      bool hidetext = false,
      DevExpress.Utils.Locations textlocation = DevExpress.Utils.Locations.Left,
      int? maxheight = null,
      int? minheight = null,
      int? textwidth = null,
      int? textpadding = 5) {
      TextIsVisible = !hidetext;
      TextLocation = textlocation;
      MaxHeight = maxheight;
      MinHeight = minheight;
      TextWidth = textwidth;
      TextPadding = textpadding;
    }

    /// <summary>
    /// True when the caption is visible and placed somewhere other than Left or Right, for example
    /// Top or Bottom. Apply then takes the caption height away from the control's minimum height.
    /// </summary>
    private bool TextIsOnTopAndVisible {
      get {
        return TextIsVisible && TextLocation != DevExpress.Utils.Locations.Left && !(TextLocation == DevExpress.Utils.Locations.Right
          );
      }
    }
    public static LayoutItemOptions Default {
      get {
        return new LayoutItemOptions(false,
          DevExpress.Utils.Locations.Left, null, null, null);
      }
    }

    internal void Apply(LayoutGroup group) {
    }

    /// <summary>
    /// Caption settings apply only when the text is visible. Height limits apply whenever either
    /// limit is set and the item hosts a control.
    /// </summary>
    internal void Apply(LayoutControlItem item1) {
      item1.TextVisible = TextIsVisible;
      if (TextIsVisible) {
        item1.TextLocation = this.TextLocation;
        // Padding goes on the caption's side: left for Left, right for Right, and top for every
        // other location, Bottom included. Adjust replaces the side rather than adding to it, so
        // (2,2,2,2) with Left and 5 becomes (5,2,2,2).
        if (TextPadding != null)
          if (TextLocation == DevExpress.Utils.Locations.Left) {
            item1.Padding = item1.Padding.Adjust(TextPadding);
          } else if (TextLocation == DevExpress.Utils.Locations.Right) {
            item1.Padding = item1.Padding.Adjust(null, TextPadding);
          } else
          {
            item1.Padding = item1.Padding.Adjust(null, null, TextPadding);
          }
        // A fixed text width is used only for side captions. The item switches to AutoSize and
        // passes the width to TextSize.Adjust. Top captions, or side captions with no width, get
        // CustomSize instead.
        if ((TextLocation == DevExpress.Utils.Locations.Left ||
          TextLocation == DevExpress.Utils.Locations.Right) && TextWidth != null) {
          item1.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
          item1.TextSize = item1.TextSize.Adjust(TextWidth.Value);
        } else {
          item1.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
          if (item1.Control is CheckEdit) {
          }
        }
      }

      if (MinHeight != null || MaxHeight != null) {
        if (item1.Control != null) {
          item1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
          // For example, MinHeight 60 with a 15-pixel caption on top gives a control minimum of 45
          // and an item minimum of 60. With a side caption the control minimum is also 60.
          var deltatext = TextIsOnTopAndVisible ? item1.TextSize.Height : 0;
          // Turning AutoHeight off lets the editor take a height other than its automatically
          // computed one.
          if (item1.Control is BaseEdit)
            (item1.Control as BaseEdit).Properties.AutoHeight = false;
          if (MinHeight != null) {
            int delta = MinHeight.Value - deltatext;
            item1.ControlMinSize = item1.ControlMinSize.Adjust(null, delta);
            item1.MinSize = item1.MinSize.Adjust(null, MinHeight.Value);
          }
          if (MaxHeight != null) {
            // Here the caption height is added whatever the location. MaxHeight 100 with a
            // 15-pixel caption gives a control maximum of 115 and an item maximum of 100.
            int delta = MaxHeight.Value + item1.TextSize.Height;
            item1.ControlMaxSize = item1.ControlMaxSize.Adjust(null, delta);
            item1.MaxSize = item1.MaxSize.Adjust(null, MaxHeight.Value);
          }
        }
      }
    }

    internal static LayoutItemOptions TextLeft() {
      return new LayoutItemOptions(false, DevExpress.Utils.Locations.Left, textwidth: null) { };
    }

    internal static LayoutItemOptions TextTop() {
      return new LayoutItemOptions(false, DevExpress.Utils.Locations.Top, textwidth: null) { };
    }

    /// <summary>
    /// Changes this instance rather than a copy, so callers can chain it after TextLeft or TextTop.
    /// </summary>
    internal LayoutItemOptions TextAutoSize() {
      TextWidth = null;
      return this;
    }

    internal static LayoutItemOptions HideText() {
      return new LayoutItemOptions(true)  ;
    }
  }

  public static class DXLayout {

    

    //https://supportcenter.devexpress.com/ticket/details/a1389/settings-for-size-of-layoutcontrol-and-control-in-layoutcontrol-item



    public static DevExpress.XtraLayout.Utils.Padding Adjust(this DevExpress.XtraLayout.Utils.Padding orig,
      int? left = null, int? right = null, int? top = null, int? bottom = null) {
      // Builds a new Padding and keeps each side of orig whose argument is null. Adjust(null, 8)
      // on (1,2,3,4) gives (1,8,3,4).
      return new DevExpress.XtraLayout.Utils.Padding(
      left ?? orig.Left,
      right ?? orig.Right,
      top ?? orig.Top,
      bottom ?? orig.Bottom );
    }

    /// <summary>
    /// Applies to each LayoutControl that GetAll returns for parent, and resets the customization
    /// mode of each to Default.
    /// </summary>
    public static void SetLayoutControlCustomization(this Control parent, bool allow) {
      var layouts = parent.GetAll<LayoutControl>();
      foreach (var layout in layouts) {
        layout.AllowCustomization = allow;
        layout.CustomizationMode = CustomizationModes.Default;
      }
    }

    public static LayoutControl GetLayoutControl(this Control child) {
      return child.GetParent<LayoutControl>();
    }

    public static LayoutControlItem GetLayoutItem(this Control child) {
      // Null when the control has no LayoutControl ancestor or no item in it.
      return child.GetParent<LayoutControl>()?.GetItemByControl(child);
    }

    public static bool IsHidden(this Control c) {
      var lc = c.GetLayoutControl();
      return IsHidden(c, lc);
    }

    /// <summary>
    /// Only LayoutVisibility.Never counts as hidden, which is what SetVisibility sets when it keeps
    /// the space. A control with no item gives false.
    /// </summary>
    public static bool IsHidden(this Control c, LayoutControl lc) {
      var li = lc.GetItemByControl(c);
      return li != null && li.Visibility == LayoutVisibility.Never;
    }

    internal static void HideAndKeepSpace(LayoutControl lc, Control c) {
      Hide(lc, c, true);
    }


    internal static void HideAndForget(LayoutControl lc, Control c) {
      Hide(lc, c, false);
    }

    internal static void HideAndKeepSpace(this Control c) {
      c.Hide(true);
    }

    internal static void HideAndForget(this Control c) {
      c.Hide(false);
    }

    public static void Hide(this Control c, bool preserve_empty_size) {
      c.SetVisibility(false, preserve_empty_size);
    }

    public static void ShowOrForget(this Control c, bool isvisible) {
      c.SetVisibility(isvisible);
    }


    /// <summary>
    /// Controls are inserted in reverse because each one is placed at the same side of relative_to.
    /// With Bottom and [a, b], b goes in first and a then lands directly below relative_to, giving
    /// relative_to, a, b. No item gets a caption.
    /// </summary>
    internal static LayoutControlItem[] AddControls(this LayoutControl layoutControl1, LayoutControlItem relative_to, InsertType insertype = InsertType.Bottom, params Control[] controls)
    => controls.Reverse().Select(c => layoutControl1.AddControl(c, null, relative_to, insertype)).ToArray();

    /// <summary>
    /// A null text hides the caption. Content is centred horizontally, and SupportHorzAlignment
    /// constraints let that alignment apply. Without relative_to the item is not moved.
    /// </summary>
    internal static LayoutControlItem AddControl(this LayoutControl layoutControl1, Control control, string text, LayoutControlItem relative_to, InsertType insert_type = InsertType.Bottom) {
      var c1 = new LayoutControlItem(layoutControl1, control);
      if (text == null)
        c1.TextVisible = false;
      else c1.Text = text;

      c1.ContentHorzAlignment = HorzAlignment.Center;

      c1.SizeConstraintsType = SizeConstraintsType.SupportHorzAlignment;
      if (relative_to != null)
        c1.Move(relative_to, insert_type);
      return c1;
    }

      public static void Hide(LayoutControl lc, Control c, bool preserve_space_when_hidden) {
      c.SetVisibility(lc, false, preserve_space_when_hidden);
    }

    public static void ShowControl(this Control c) {
      c.SetVisibility(true);
    }
    public static void Show(LayoutControl lc, Control c) {
      c.SetVisibility(lc, true, true);
    }

    /// <summary>
    /// Finds the hosting layout control itself. Calls through this overload default to not keeping
    /// space, while the static overload below defaults to keeping it.
    /// </summary>
    private static void SetVisibility(this Control control, bool isvisible, bool preserve_space_when_hidden = false) {
      var lc = control.GetLayoutControl();
      control.SetVisibility(lc, isvisible, preserve_space_when_hidden);
    }

    public static void SetVisibility(LayoutControl lc, Control control, bool isvisible, bool preserve_space_when_hidden = true) {
      control.SetVisibility(lc, isvisible, preserve_space_when_hidden);
    }

    /// <summary>
    /// When lc is null, only Control.Visible is toggled. Otherwise a control that is not in the
    /// layout throws. Showing sets Always and brings back an item that was hidden to customization.
    /// Hiding either sets Never, keeping the empty slot, or sends the item to the customization
    /// list so its space is given up.
    /// </summary>
    public static void SetVisibility(
      this Control control, LayoutControl lc,
      bool isvisible,
      bool preserve_space_when_hidden) {
      if (lc == null) {
        control.Visible = isvisible;
      } else {
        var lci = lc.GetItemByControl(control);
        if (lci == null)
          throw new System.Exception("Item not found in layout control");
        // Set before the branch, so the content hides even when the item keeps its slot.
        lci.ContentVisible = isvisible;
        if (isvisible) {
          lci.Visibility = LayoutVisibility.Always;
          if (lci.IsHidden)
            lci.RestoreFromCustomization();
        } else {
          if (preserve_space_when_hidden)
            lci.Visibility = LayoutVisibility.Never;
          else
            lci.HideToCustomization();
        }
      }
    }

   
  }
}
