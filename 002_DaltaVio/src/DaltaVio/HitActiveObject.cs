/*
 * Describes whatever is under the pointer for tooltip handling. Prepare copies the activity of the
 * MetaData's user form, or None, and then fills in a name, runtime type and SuperToolTip. The
 * cases are checked in order: layout item, the control itself, a BaseControl hit object, a ribbon
 * bar item link, a nav bar hint, then a grid tooltip. Anything else is named "??? " followed by
 * its type name, with a null Type. When a tooltip is found, it is written back onto Tinfo.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using DevExpress.XtraNavBar;
using DevExpress.XtraGrid;
using DevExpress.XtraNavBar.ViewInfo;
using Newtonsoft.Json;
using tornevo.Core;
using DevExpress.XtraSpreadsheet.Model;
using Newtonsoft.Json.Linq;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraLayout;

namespace DaltaVio {
  public class HitActiveObject {
    public Control Control { get; set; }

    public object Object { get; set; }

    public string Name { get; set; }
    public Type Type { get; set; }
    public ToolTipControlInfo Tinfo { get; set; }

    public SuperToolTip ToolTip { get; set; }
    public ActivityEnum Activity { get; set; }
    public LayoutControlItem LayoutItem { get; set; }

    public void Prepare(MetaData m) {
      if (m.UserForm != null)
        Activity = m.UserForm.Activity;
      else
        Activity = ActivityEnum.None;

      // A layout item takes priority over the hit object, and Type is left as it was.
      if (LayoutItem != null) {
        if (Tinfo == null)
          Tinfo = new ToolTipControlInfo(LayoutItem, "");

        ToolTip = Tinfo.SuperTip;
        Name = Control.Name;
      } else if (Object == null || Object == Control) {
        Name = Control.Name;
        Type = Control.GetType();

        if (Control is BaseControl) {
          if (Tinfo == null)
            Tinfo = new ToolTipControlInfo(Control, "");
          ToolTip = (Control as BaseControl).SuperTip;
        } else {
          if (Tinfo == null)
            Tinfo = new ToolTipControlInfo(Control, "");

          ToolTip = Tinfo.SuperTip;
        }
      } else if (Object is BaseControl) {
        Name = (Object as BaseControl).Name;
        Type = Object.GetType();
        if (Tinfo == null)
          Tinfo = new ToolTipControlInfo(Object, "");

        ToolTip = (Object as BaseControl).SuperTip;
      } else if (Object is BarItemLink j && j.Item != null)  { //ribbon menu item controls
        Name = j.Item.Name;
        Type = Object.GetType();
        ToolTip = Tinfo.SuperTip;

      } else {
        if (Object is NavBarHintInfo k) {
          if (k.HintObject is NavBarItemLink f) {
            Name = f.ItemName;
            Type = f.GetType();
            ToolTip = Tinfo.SuperTip;
          } else if (k.HintObject is DevExpress.XtraNavBar.NavBarGroup f2){
            Name = f2.Name;
            Type = f2.GetType();
            ToolTip = Tinfo.SuperTip;
          } else {
          }
        } else if (Object is GridToolTipInfo b) {
          // Name comes from the column or from the cell's column. Type is GridColumn in either
          // case, and ToolTip is not set here.
          if (b.Object is GridColumn c) {
            Name = c.Name;
          } else if (b.Object is CellToolTipInfo d) {
            Name = d.Column.Name;
          }
          Type = typeof(GridColumn);
        } else {
          Name = "??? " + Object.GetType().Name;
          Type = null;
        }
        
      }
      // Only a found tooltip is written back, so an existing SuperTip on Tinfo is not replaced
      // with null.
      if(ToolTip != null)
        Tinfo.SuperTip = ToolTip;
    }
  }
}
