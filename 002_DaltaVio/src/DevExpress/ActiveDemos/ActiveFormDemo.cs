/*
 * Drives a scripted demo by simulating mouse clicks on navigation-bar items and ribbon buttons of
 * a form. The two public properties hold the nav bar and ribbon used when a caller passes none.
 * The lookup methods find a link by its item name. GetLinkPoint then reads the link's on-screen
 * bounds through non-public view-info properties, using reflection. The resulting point is handed
 * to Actions.MouseClick. Two static strings carry resource messages for a demo that is blocked by
 * another window or canceled by the user.
 */
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using System.Linq;
using DevExpress.XtraWizard;
using DevExpress.XtraNavBar;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraScheduler;
using DevExpress.XtraBars.Navigation;
using TabControl = DevExpress.XtraTab.XtraTabControl;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList;
using System.Drawing;
using DevExpress.XtraLayout;
using DaltaVio;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraScheduler.UI;
using DevExpress.XtraRichEdit.Internal;
using DevExpress.XtraEditors.TextEditController.FilterControlSupport;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraVerticalGrid.Controls;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraGrid.Views;
using DevExpress.XtraBars.Ribbon;
using System.Reflection;

namespace DevExpress.ActiveDemos
{
    public class ActiveFormDemo : ActiveDemo
    {
        /// <summary>
        /// Both messages are read from Resource1 once, when the type is first initialized.
        /// </summary>
        public static string ActiveDemoWarning = Resource1.There_is_unknown_window_above_the_demo__Please_hide_or_close_all_tops_windows_to_run_active_demo;
        public static string ActiveDemoCanceled = Resource1.User_has_canceled_the_active_demo;

        NavBarControl _navBarControl;
        /// <summary>
        /// Default nav bar for PressNavigationLink when its navbarcontrol argument is null.
        /// </summary>
        public NavBarControl navBarControl
        {
            get { return _navBarControl; }
            set { _navBarControl = value; }
        }

        RibbonControl _ribbonControl;
        /// <summary>
        /// Default ribbon for the ribbon methods when their ribbon argument is null.
        /// </summary>
        public RibbonControl ribbonControl
        {
            get { return _ribbonControl; }
            set { _ribbonControl = value; }
        }

        /// <summary>
        /// Clicks the center of the caption of the first link of the matching nav bar item. Nothing
        /// is clicked if no item matches or the item has no links.
        /// </summary>
        public void PressNavigationLink(string navitem, NavBarControl navbarcontrol=null, MouseButtons mb = MouseButtons.Left)
        {
            if (navbarcontrol == null)
                navbarcontrol = navBarControl;
            // This is a linear search by component Name, and List.Find returns the first item with
            // that name.
            NavBarItem itemlink = navbarcontrol.Items.Cast<NavBarItem>().ToList().Find(p => ((DevExpress.XtraNavBar.ComponentCollectionItem)p).Name == navitem);
            if (itemlink != null && itemlink.Links.Count > 0)
                DevExpress.ActiveDemos.Actions.MouseClick(navbarcontrol, GetLinkPoint(itemlink.Links[0]));
        }

        /// <summary>
        /// Keeps the last link in page, then group, order whose item is named "newinvoice". It
        /// clicks that link's center after converting it with LinkPointToScreen into screen
        /// coordinates.
        /// </summary>
        internal BarItem PressRibbonSubLink(string item, Control f, MouseButtons mb = MouseButtons.Left)
        {
            RibbonControl ribbon = null;
            if (ribbon == null)
                ribbon = ribbonControl;
            BarItemLink itemlink = null;
            // Each later match overwrites itemlink, so the last match wins rather than the first.
            ribbon.Pages.Cast<RibbonPage>().ToList().ForEach(p => p.Groups.Cast<RibbonPageGroup>().ToList().ForEach(l => { 
                BarItemLink newlink =  l.ItemLinks.Cast<BarItemLink>().ToList().Find(b => b.Item.Name == "newinvoice");
                if (newlink != null)
                   itemlink = newlink;
                }));
            if (itemlink != null)
            {
                Point linkpoint = this.GetLinkPoint(itemlink);
                DevExpress.ActiveDemos.Actions.MouseClick(itemlink.LinkPointToScreen(linkpoint));
            }
            return itemlink.Item;
        }

        /// <summary>
        /// Clicks the link's center shifted by extrap, relative to the ribbon control. For example,
        /// a center of (40,20) with extrap (5,-3) clicks at (45,17). The default extrap is (0,0).
        /// </summary>
        internal BarItem PressRibbonLink(BarItemLink item, RibbonControl ribbon = null, MouseButtons mb = MouseButtons.Left, Point extrap = new Point())
        {
            if (ribbon == null)
                ribbon = ribbonControl;
            if (item != null)
            {
                Point linkpoint = this.GetLinkPoint(item);
                linkpoint.Offset(extrap);
                DevExpress.ActiveDemos.Actions.MouseClick(ribbon, linkpoint);
            }
            return item.Item;
        }

        /// <summary>
        /// Searches every group of every page for a link whose item Name equals item. It returns
        /// the last match in page, then group, order, or null if there is none.
        /// </summary>
        internal BarItemLink FindRibbonLink(string item, RibbonControl ribbon)
        {
            if (ribbon == null)
                ribbon = ribbonControl;
            BarItemLink itemlink = null;
            ribbon.Pages.Cast<RibbonPage>().ToList().ForEach(p => p.Groups.Cast<RibbonPageGroup>().ToList().ForEach(l =>
            {
                BarItemLink newlink = l.ItemLinks.Cast<BarItemLink>().ToList().Find(b => b.Item.Name == item);
                if (newlink != null)
                    itemlink = newlink;
            }));
            return itemlink;
        }

        // If the target is within a group it will try to find the link and then click it.
        internal BarItem PressRibbonLink(string item, RibbonControl ribbon = null, MouseButtons mb = MouseButtons.Left)
        {
            if (ribbon == null)
                ribbon = ribbonControl;
            BarItemLink itemlink = FindRibbonLink(item, ribbon);
            if (itemlink != null)
            {
                Point linkpoint = this.GetLinkPoint(itemlink);
                DevExpress.ActiveDemos.Actions.MouseClick(ribbon, linkpoint);
            }
            return itemlink.Item;
        }

        /// <summary>
        /// Gets the bounds from the link's non-public LinkViewInfo property. If the value is not a
        /// BarLinkViewInfo, the bounds stay empty and the point is (0,0). For bounds (10,20,60,30),
        /// the result is the center (40,35), or (70,50) when getbottomleft is set, which is the
        /// bottom-right corner.
        /// </summary>
        internal Point GetLinkPoint(BarItemLink link, bool getbottomleft = false)
        {
            Rectangle b = Rectangle.Empty;
            PropertyInfo prop = link.GetType().GetProperty("LinkViewInfo", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetProperty);
            var xxa = prop.GetValue(link, null);
            if (prop != null)
            {
                DevExpress.XtraBars.ViewInfo.BarLinkViewInfo info = prop.GetValue(link, null) as DevExpress.XtraBars.ViewInfo.BarLinkViewInfo;
                if (info != null)
                    b = info.Bounds;
            }
            if (getbottomleft)
                return new Point(b.X + b.Width, b.Y + b.Height);
            else
                return new Point(b.X + (b.Width / 2), b.Y + (b.Height / 2));
        }

        /// <summary>
        /// Reads the nav bar's non-public ViewInfo, asks it for the link's layout info, and returns
        /// the center of the caption rectangle. Integer division truncates, so a width of 75 gives
        /// an offset of 37.
        /// </summary>
        Point GetLinkPoint(NavBarItemLink link)
        {
            NavBarControl control = link.NavBar;
            PropertyInfo prop = control.GetType().GetProperty("ViewInfo", BindingFlags.NonPublic | BindingFlags.Instance);
            DevExpress.XtraNavBar.ViewInfo.NavBarViewInfo info = prop.GetValue(control, null) as DevExpress.XtraNavBar.ViewInfo.NavBarViewInfo;
            DevExpress.XtraNavBar.ViewInfo.NavLinkInfoArgs li = info.GetLinkInfo(link);
            Rectangle lir = li.CaptionRectangle;
            return new Point(lir.X + (lir.Width / 2), lir.Y + (lir.Height / 2));
        }

        /// <summary>
        /// Set navBarControl and ribbonControl before calling methods that fall back to them.
        /// </summary>
        public ActiveFormDemo()
        {

        }
    }
}
