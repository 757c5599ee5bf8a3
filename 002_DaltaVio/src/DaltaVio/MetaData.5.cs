/*
 * Validates form controls and binds data sources for the MetaData class. Validate walks a control
 * tree, marks errors on editors, grid columns and tree list columns, and records each marked
 * control in controls_with_issues. The binding helpers run a query into a DataTable, or take an
 * ORM list, set the BindingSource's DataSource, then FullBind and FullBindStatic add key,
 * new-record, visibility and stored filters and may fill a table adapter through reflection.
 * FullBind also keeps the master table name and primary key in instance state. The rest covers
 * UI-thread marshalling, a gallery factory, toolbar enabling and a retrying wrapper for actions
 * that need the internet.
 */
using DaltaVio.DX.Forms;
using DaltaVio.Mod.Registration;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.Gallery;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.Aws;
using tornevo.Core.ORM.Model;
using tornevo.Core.PersistentData;
using tornevo.Core.Registration;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using alneria.Connectivity;
using static tornevo.Core.Registration.UserRegInfo;

namespace DaltaVio
{
  public partial class MetaData : IDisposable
  {
    /// <summary>
    /// Checks the control and then, recursively, its children. An API result item with a matching
    /// field or tag takes priority and returns at once, so neither the mandatory check nor the
    /// children run for that control. Otherwise a "mandatory" tag is checked, and any error from an
    /// earlier pass is cleared.
    /// </summary>
    public void Validate(Control control, Result apiresult = null)
    {
      if (apiresult != null && apiresult.Items.Count > 0)
      {
        // The first item that matches wins. A match can come from the control's first data
        // binding, a grid column, a tree list column (by Tag or Field), or the control's string
        // Tag containing the item's Tag.
        ResultItem result_item = apiresult.Items.FirstOrDefault((ResultItem p) => (control.DataBindings.Count > 0 && control.DataBindings[0].BindingMemberInfo.BindingField == p.Field) || (control is GridControl gridControl && gridControl.MainView is GridView gridView && gridView.Columns.Any((GridColumn c) => c.FieldName == p.Field)) || (control is TreeList treeList && treeList.Columns.Any((TreeListColumn c) => c.FieldName == p.Tag || c.FieldName == p.Field)) || (control.Tag is string tag && p.Tag != null && tag.Contains(p.Tag)));

        if (result_item != null)
        {
          string litext = null;
          GridControl gridControl = control as GridControl;

          if (gridControl != null)
          {
            // The column is looked up by Field only. An item that matched the grid through the
            // control's Tag sets no column error here, but the result is still marked Handled
            // below.
            if (gridControl.MainView is GridView gridView && gridView.Columns.FirstOrDefault(item => item.FieldName == result_item.Field) is GridColumn column)
            {
              litext = column.Caption;
              column.View.SetColumnError(column, string.Format(result_item.Message, litext));
              if (!controls_with_issues.ContainsKey(column.Name)) controls_with_issues.Add(column.Name, column);
            }
          }
          else
          {
            if (control is TreeList treeList)
            {
              // Uses First rather than FirstOrDefault, so this relies on a column whose FieldName
              // equals the item's Tag or Field.
              TreeListColumn tlc = ((IEnumerable<TreeListColumn>)treeList.Columns).First(c => c.FieldName == result_item.Tag || c.FieldName == result_item.Field);

              litext = tlc.Caption;
              treeList.SetColumnError(tlc, string.Format(result_item.Message, litext));
              if (!controls_with_issues.ContainsKey(tlc.Name)) controls_with_issues.Add(tlc.Name, tlc);
            }
            else
            {

              // Scans every layout control for the item that hosts this control. Only the first
              // caption found is kept, because of the null check on litext.
              LayoutControls.ForEach(delegate (LayoutControl l)
              {
                LayoutControlItem lci;

                lci = l.GetItemByControl(control);
                if (lci != null)
                {
                  if (litext == null)
                  {
                    // Cleans the caption for use as {0} in the message: ampersand mnemonics are
                    // dropped and anything from the first '<' is cut off. For example, "&Name
                    // <b>*</b>" becomes "Name".
                    litext = lci.Text.Replace("&", string.Empty).Split('<')[0].Trim();
                  }
                }

              });

              // If no layout item hosts the control, litext stays null and string.Format puts an
              // empty string in place of {0}.
              ErProvider.SetError(control, string.Format(result_item.Message, litext));
              if (!controls_with_issues.ContainsKey(control.Name)) controls_with_issues.Add(control.Name, control);
            }
          }
          // Tells the caller this item was applied to a control.
          apiresult.Handled = true;
          return;
        }
      }

      bool ok = false;
      // A control is mandatory when its Tag text contains "mandatory" anywhere.
      if (control.Tag != null && control.Tag.ToString().Contains("mandatory"))
      {
        bool is_visible = control.Visible;
        // A control can report Visible false only because its layout group or tab is not shown. In
        // that case the layout items decide: it counts as visible when its item and every parent
        // group are set to be shown.
        if (!is_visible && control.Parent is LayoutControl layout_control)
        {
          LayoutControlItem layout_item = layout_control.GetItemByControl(control);
          if (layout_item != null && AllParentsAreSetAsVisible(layout_item))
          {
            is_visible = true;
          }
        }

        // Whitespace-only text counts as empty. Here ok means that an error was just set, so the
        // clearing step below is skipped.
        if (is_visible && string.IsNullOrEmpty(control.Text.Trim()))
        {
          ErProvider.SetError(control, mandatory_field_is_empty);
          if (!controls_with_issues.ContainsKey(control.Name)) controls_with_issues.Add(control.Name, control);
          ok = true;
        }
      }


      // Removes the control from controls_with_issues and clears its error, whether that error
      // came from the mandatory check or from an earlier API result.
      if (!ok)
      {
        if (controls_with_issues.ContainsKey(control.Name))
        {

          if (ErProvider.GetError(control) == mandatory_field_is_empty)
          {
            controls_with_issues.Remove(control.Name);
            ErProvider.SetError(control, null);
          }
          else
          {
            controls_with_issues.Remove(control.Name);
            ErProvider.SetError(control, null);
          }

        }
      }


      if (control.Controls != null)
      {
        foreach (Control c in control.Controls)
        {
          // Children receive the same API result, so an item can still be matched further down the
          // tree.
          Validate(c, apiresult);
        }
      }
    }

    /// <summary>
    /// Walks up through parent groups. Every level must have Visibility Always, and a
    /// LayoutControlItem must also have ContentVisible. Reaching the root with no failure returns
    /// true.
    /// </summary>
    private bool AllParentsAreSetAsVisible(BaseLayoutItem item)
    {
      if ((!(item is LayoutControlItem) || (item as LayoutControlItem).ContentVisible) && item.Visibility == LayoutVisibility.Always)
      {
        if (item.Parent != null)
          return AllParentsAreSetAsVisible(item.Parent);
        else
          return true;
      }

      return false;
    }

    /// <summary>
    /// Runs a query and binds the resulting DataTable's DefaultView to the BindingSource. With
    /// onlyfill, no schema is read and the table gets only what Fill creates. With filltable false,
    /// the table has columns but no rows.
    /// </summary>
    public static void SchemaFromQuery(ref BindingSource source, bool filltable, string query, DbParameter[] param = null, bool onlyfill = false)
    {
      ConnBase conn = Configuration.conn;

      // 1. Transformiere die Bezeichner in der Abfrage.
      conn.TransformIdentifiers(ref query);


      // 2. Hole Parameterliste und prüfe Berechtigungen
      List<DbParameter> paramList = param?.ToList() ?? new List<DbParameter>();
      // The permission check may rewrite the query and add to paramList. When it reports a change,
      // the array is rebuilt so the extra parameters reach the command.
      bool paramsChanged = conn.CheckQueryForPermissions(ref query, paramList, true, false);

      if (paramsChanged)
        param = paramList.ToArray();

      using (DbDataAdapter dda = Configuration.conn.QueryScript(query, param, null))
      {
        // 3. Initialisiere das DataTable aus dem DbDataAdapter, ggf. Schema holen
        DataTable dt = new DataTable();


        if (!onlyfill)
        {
          // FillSchema with Mapped creates the columns, keys and null constraints before any rows
          // arrive.
          dda.FillSchema(dt, SchemaType.Mapped);

          DbCommand dc = dda.SelectCommand;
          // Runs the select command a second time with KeyInfo, so the connection can adjust the
          // column types of dt from the reader's metadata.
          using (DbDataReader reader = dc.ExecuteReader(CommandBehavior.KeyInfo))
          {
            DataTable schemaTable = reader.GetSchemaTable();
            Configuration.conn.ConvertColumnsType(dt.Columns, reader);
          }

          SetDefaultEmptyValues(dt);
        }
        if (filltable)
        {
          dda.Fill(dt);
        }

        // Parameters are cleared and the connection closed before the command is disposed. The
        // adapter's own disposal then ends the using block.
        dda.SelectCommand?.Parameters?.Clear();
        conn.CloseConnection(dda.SelectCommand.Connection);
        dda.SelectCommand?.Dispose();

        // 4. Setze die Daten als Datenquelle für die BindingSource
        source.DataSource = dt.DefaultView;
      }
    }

    /// <summary>
    /// Gives every non-nullable, non-identity column that has no default a typed default, so rows
    /// added through the BindingSource do not break AllowDBNull. Only string, DateTime, decimal and
    /// bool are covered. The DateTime default is the time read when this runs, not when a row is
    /// added.
    /// </summary>
    private static void SetDefaultEmptyValues(DataTable dt)
    {
      foreach (DataColumn dc in dt.Columns)
      {
        if (!dc.AutoIncrement && !dc.AllowDBNull && (dc.DefaultValue == null || dc.DefaultValue == DBNull.Value))
        {
          Type dtype = dc.DataType;
          if (dtype == typeof(string))
            dc.DefaultValue = string.Empty;
          else if (dtype == typeof(DateTime))
            dc.DefaultValue = tornevo.Core.Configuration.Now;
          else if (dtype == typeof(decimal))
            dc.DefaultValue = default(decimal);
          else if (dtype == typeof(bool))
            dc.DefaultValue = false;
        }
      }
    }

    /// <summary>
    /// A positive entity_code is put into {0}. For example, "... where id = {0}" with 12 becomes
    /// "... where id = 12". If entity_code is not positive and the query still holds a '{', the
    /// query is not run, and the table from the BindingSource's current DataView is bound again.
    /// </summary>
    public void FullBindQuery(ref BindingSource source, string primary_key, int? entity_code, string query, DbParameter[] param, int tabletype, bool onlyfill = false)
    {
      if (entity_code > 0)
        query = string.Format(query, entity_code);

      if (entity_code > 0 || !query.Contains("{"))
      {
        SchemaFromQuery(ref source, true, query, param, onlyfill);
      }

      DataTable dt = (source.DataSource as DataView)?.Table;

      // With an int after the null, this resolves to the FullBind overload that takes
      // master_primarykey and master_code. That overload passes a null sourcefilter.
      FullBind(ref source, primary_key, entity_code, null, dt, tabletype, null, -1);
    }

    /// <summary>
    /// Same flow as FullBindQuery, but with no instance state. The table is passed as null, so the
    /// _visible filter is skipped, and no stored per-source filter is added.
    /// </summary>
    public static void FullBindQueryStatic(ref BindingSource source, string primary_key, int? entity_code, string query, DbParameter[] param, int tabletype, bool onlyfill = false)
    {
      if (entity_code > 0)
        query = string.Format(query, entity_code);

      if (entity_code > 0 || !query.Contains("{"))
      {
        SchemaFromQuery(ref source, true, query, param, onlyfill);
      }

      FullBindStatic(ref source, primary_key, entity_code, null, null, tabletype);
    }


    public void FullBindORM<T>(ref BindingSource source, string primary_key, int? entity_code, IEnumerable<T> ormlist, int tabletype) where T : ORMObject
    {
      // The list is materialized, so later changes to the enumerable are not seen by the binding.
      source.DataSource = ormlist.ToList();
      FullBind(ref source, primary_key, entity_code, null, null, tabletype);
    }

    public void FullBindLOV(ref BindingSource source, string typename)
    {
      // entity_code 0 adds no key filter and does not start a new row.
      FullBindORM(ref source, "lval_code", 0, ObjectLists.GetListOfValues(typename), T_LIST);
    }

    /// <summary>
    /// Set by FullBind when a T_MASTER table is bound.
    /// </summary>
    public string MasterTable
    {
      get
      {
        return mastertable;
      }
      set
      {
        mastertable = value;
      }
    }

    /// <summary>
    /// For T_MASTER the table name and primary key are stored on the instance. After the static
    /// binding, any filter kept in bindingsourcefilters for this source is joined to the current
    /// filter with "and".
    /// </summary>
    public void FullBind(ref BindingSource source, string primary_key, int? entity_code, System.ComponentModel.Component tableadapter, DataTable table, int tabletype, string sourcefilter, string master_primarykey = null, int master_code = -1)
    {
      if (tabletype == T_MASTER)
      {
        if (table != null)
          mastertable = table.TableName;
        primarykey = primary_key;
      }

      FullBindStatic(ref source, primary_key, entity_code, tableadapter, table, tabletype, selectedcode, sourcefilter, master_primarykey, master_code);

      if (bindingsourcefilters.ContainsKey(source))
        if (string.IsNullOrEmpty(source.Filter)) source.Filter = bindingsourcefilters[source];
        else source.Filter += " and " + bindingsourcefilters[source];
    }

    /// <summary>
    /// The entity_code values mean: a positive code filters the master to that key, -1 adds a new
    /// row, and null or 0 leaves the rows unfiltered by key. Extra filters are joined with "and".
    /// </summary>
    private static void FullBindStatic(ref BindingSource source, string primary_key, int? entity_code, Component tableadapter, DataTable table, int tabletype, int selectedcode = 0, string sourcefilter = null, string master_primarykey = null, int master_code = -1)
    {
      if (entity_code != null && entity_code > 0 && tabletype == T_MASTER)
      {
        // For example, primary key "item_code" with code 7 gives the filter "item_code = 7".
        source.Filter = primary_key + " = " + entity_code;
      }

      if (tabletype == T_MASTER && entity_code == -1)
      {
        source.AddNew();
      }


      if (!string.IsNullOrEmpty(sourcefilter))
      {
        if (string.IsNullOrEmpty(source.Filter)) source.Filter = sourcefilter;
        else source.Filter += " and " + sourcefilter;
      }

      // If the table has a matching visibility column, only visible rows are kept. For example,
      // "item_code" becomes "item_visible = 1". This is skipped for new records (-1) and for null
      // codes.
      if (source != null && entity_code != null && entity_code != -1 && table != null && table.Columns.Contains(primary_key.Replace("_code", "_visible")))
      {
        string fltr = primary_key.Replace("_code", "_visible") + " = 1";
        if (source.Filter == null) source.Filter = "";
        if (source.Filter != "")
        {
          source.Filter += " and " + fltr;
        }
        else source.Filter = fltr;
      }

      if (source != null)
      {
        if (tableadapter != null)
        {
          CheckForDisposedObjects(tableadapter, true);
        }

        // Master and detail adapters are filled only when selectedcode is not -1. Other table
        // types are always filled.
        if (tableadapter != null && ((tabletype != T_MASTER && tabletype != T_DETAILS) || selectedcode != -1))
        {
          try
          {
            if ((tabletype == T_DETAILS && master_primarykey != null && master_code > 0) || (tabletype == T_MASTER && primary_key != null && entity_code > -1))
            {
              // Reads the adapter's non-public CommandCollection and extends its first text
              // command with the key condition. For example, details with "ord_code" and master
              // code 5 add "[ord_code] = 5 " after " WHERE " or " AND ". The Contains check stops
              // the same clause being added again on later binds, since the command text stays on
              // the adapter.
              PropertyInfo pi = tableadapter.GetType().GetProperty("CommandCollection", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
              var dbcommand_array = pi.GetValue(tableadapter, null) as DbCommand[];
              if (dbcommand_array != null && dbcommand_array.Length > 0 && dbcommand_array[0].CommandType == CommandType.Text)
              {
                string select_where_clause = "[" + (tabletype == T_DETAILS ? master_primarykey : primary_key) + "] = " + (tabletype == T_DETAILS ? master_code : entity_code) + " ";
                if (!dbcommand_array[0].CommandText.Contains(select_where_clause))
                {
                  dbcommand_array[0].CommandText += (!dbcommand_array[0].CommandText.Contains(" WHERE ") ? " WHERE " : " AND ") + select_where_clause;
                }
              }
            }

            // Fill is found by name and called with the target table. Any failure in this block is
            // logged with the key and not rethrown.
            MethodInfo dynamicMethod = tableadapter.GetType().GetMethod("Fill");
            dynamicMethod.Invoke(tableadapter, new object[] { table });

          }
          catch (Exception e) { Log.Exc(e); Log.WriteLine("table key: " + primary_key); }
        }
      }
    }

    /// <summary>
    /// Reading CommandText on the first command acts as a probe. If it throws, the adapter's
    /// non-public InitCommandCollection is called to build the commands again. With recreate false,
    /// the failure is swallowed.
    /// </summary>
    private static void CheckForDisposedObjects(Component tableadapter, bool recreate = true)
    {
      if (tableadapter == null) return;
      BindingFlags flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;

      Result<DbCommand[]> cmmd_collection = ObjectProperties.GetPropValue<DbCommand[]>(tableadapter, "CommandCollection", flags);
      if (cmmd_collection.Finished && cmmd_collection.Object != null)
      {

        var pcmmd = cmmd_collection.Object;
        DbCommand cmmd = pcmmd.FirstOrDefault();
        if (cmmd != null)
        {
          try
          {
            string s = cmmd.CommandText;
          }
          catch
          {
            if (recreate)
            {
              Log.WriteLine("FIX table adapter: " + tableadapter.GetType().ToString());

              Result<object> result_exec_init = ObjectProperties.ExecuteMethod<object>(tableadapter, "InitCommandCollection", flags);
            }
          }

        }
      }
    }

    public void FullBind(ref BindingSource source, string primary_key, int? entity_code, System.ComponentModel.Component tableadapter, DataTable table, int tabletype, string master_primarykey = null, int master_code = -1)
    {
      FullBind(ref source, primary_key, entity_code, tableadapter, table, tabletype, null, master_primarykey, master_code);
    }

    /// <summary>
    /// A code of -1 adds a new row, a positive code filters to that key, and null, 0 or other
    /// negative values move to the first row. The key is stored in either case.
    /// </summary>
    public void Bind(ref BindingSource source, string primary_key, int? code)
    {
      primarykey = primary_key;
      if (code == -1)
      {
        source.AddNew();
      }
      else
      {
        if (code > 0)
        {
          source.Filter = primary_key + " = " + code;
        }
        else
          source.MoveFirst();
      }
    }

    public static void SafeControlInvoke(Control c, System.Windows.Forms.MethodInvoker mi)
    {
      try
      {
        // Skips disposed controls. Exceptions from the invoked delegate are logged and not
        // rethrown.
        // A control whose window is not made yet is reached through the nearest parent that
        // has one (as Control.Invoke does); with no window at all (the start, before the first
        // form is shown) the delegate runs on the calling thread.
        if (c.IsDisposed) return;
        var ui = MarshalingControl(c);
        // Invoke blocks until the delegate has run on the thread that owns the window.
        if (ui != null && ui.InvokeRequired) ui.Invoke(mi);
        else mi();
      }
      catch (Exception e)
      {
        Log.Exc(e);
      }
    }

    /// <summary>
    /// Unlike SafeControlInvoke, there is no try/catch and no disposed check when a window exists.
    /// The delegate is queued to run later. With no window it runs at once on the caller's thread,
    /// but only if the control is not disposed.
    /// </summary>
    public static void SafeControlBeginInvoke(Control c, System.Windows.Forms.MethodInvoker mi)
    {
      var ui = MarshalingControl(c);
      if (ui != null) ui.BeginInvoke(mi);
      else if (!c.IsDisposed) mi();
    }

    /// <summary>
    /// Returns null when neither the control nor any of its parents has a window handle.
    /// </summary>
    static Control MarshalingControl(Control c)
    {
      while (c != null && !c.IsHandleCreated) c = c.Parent;
      return c;
    }

    public int getClickedRow(GridView view, Point pt)
    {
      // Points that are not over a data row give a hit info with no valid row handle.
      GridHitInfo hi = view.CalcHitInfo(pt);
      return hi.RowHandle;
    }

    /// <summary>
    /// Written by Bind and by FullBind for T_MASTER tables.
    /// </summary>
    public string PrimaryKey
    {
      get
      {
        return primarykey;
      }
      set
      {
        primarykey = value;
      }
    }

    public Dictionary<object, EnabledBarItemCallback> StripButtons
    {
      get
      {
        return stripbuttons;
      }
    }

    /// <summary>
    /// Builds a single-column list with radio-style checks, left-aligned text and images on the
    /// left. One empty group is added so that callers can put items into Groups[0].
    /// </summary>
    public static GalleryDropDown CreateListBoxGallery()
    {
      GalleryDropDown g = new GalleryDropDown();
      g.Gallery.FixedImageSize = false;
      g.Gallery.ShowItemText = true;
      g.Gallery.ColumnCount = 1;
      g.Gallery.CheckDrawMode = CheckDrawMode.ImageAndText;
      g.Gallery.ShowGroupCaption = false;
      g.Gallery.AutoSize = GallerySizeMode.Vertical;
      g.Gallery.SizeMode = GallerySizeMode.None;
      g.Gallery.ShowScrollBar = DevExpress.XtraBars.Ribbon.Gallery.ShowScrollBar.Show;
      g.Gallery.ItemCheckMode = ItemCheckMode.SingleRadio;
      g.Gallery.Appearance.ItemCaptionAppearance.Normal.Options.UseTextOptions = true;
      g.Gallery.Appearance.ItemCaptionAppearance.Normal.TextOptions.HAlignment = HorzAlignment.Near;
      g.Gallery.Appearance.ItemCaptionAppearance.Normal.TextOptions.VAlignment = VertAlignment.Center;
      g.Gallery.Appearance.ItemCaptionAppearance.Hovered.Options.UseTextOptions = true;
      g.Gallery.Appearance.ItemCaptionAppearance.Hovered.TextOptions.HAlignment = HorzAlignment.Near;
      g.Gallery.Appearance.ItemCaptionAppearance.Hovered.TextOptions.VAlignment = VertAlignment.Center;
      g.Gallery.Appearance.ItemCaptionAppearance.Pressed.Options.UseTextOptions = true;
      g.Gallery.Appearance.ItemCaptionAppearance.Pressed.TextOptions.HAlignment = HorzAlignment.Near;
      g.Gallery.Appearance.ItemCaptionAppearance.Pressed.TextOptions.VAlignment = VertAlignment.Center;
      g.Gallery.ItemImageLocation = Locations.Left;
      g.Gallery.Appearance.ItemDescriptionAppearance.Normal.TextOptions.HAlignment = HorzAlignment.Near;
      g.Gallery.Appearance.ItemDescriptionAppearance.Normal.Options.UseTextOptions = true;
      g.Gallery.Appearance.ItemDescriptionAppearance.Hovered.TextOptions.HAlignment = HorzAlignment.Near;
      g.Gallery.Appearance.ItemDescriptionAppearance.Hovered.Options.UseTextOptions = true;
      g.Gallery.Appearance.ItemDescriptionAppearance.Pressed.TextOptions.HAlignment = HorzAlignment.Near;
      g.Gallery.Appearance.ItemDescriptionAppearance.Pressed.Options.UseTextOptions = true;
      g.Gallery.Groups.Add(new GalleryItemGroup());
      return g;
    }

    public void CheckAllToolStripIfEnabled()
    {
      // Only bar items with Visibility Always are updated.
      foreach (FormButton fb in formButtons.FindAll(p => p.control != null && p.control.Visibility == BarItemVisibility.Always))
      {
        // In any read-only mode other than NO, flagged buttons are disabled. Otherwise
        // AlwaysDisabled wins, and methodenabled is not called for those buttons.
        if (fb.DisableIfInReadOnly && UserRegInfo.IsReadOnlyMode != tornevo.Core.Registration.ReadOnlyModeEnum.NO)
          fb.control.Enabled = false;
        else
          fb.control.Enabled = !fb.AlwaysDisabled && fb.methodenabled(fb.control);
      }
    }

    /// <param name="requiresinternet">RequiresInternet==null => use default from MetaData</param>
    /// <returns>InternetActionResult</returns>
    public static InternetActionResult InternetAction(Form parent, Func<object, object> func, object arg = null, string text = null, bool? requiresinternet = true)
    {
      // A null requiresinternet is replaced with the default, so the cases below only see true or
      // false.
      if (text == null) text = Translations.S(DefaultInternetConnectionMessage);
      if (requiresinternet == null) requiresinternet = RequiresInternetWhenNeeded;
      // A failed connection reports REJECT when internet is required, and CANCEL otherwise.
      InternetResultEnum internet_rejected_result = !(requiresinternet == true) ? InternetResultEnum.CANCEL : InternetResultEnum.REJECT;
      try
      {
        var func_result = func(arg);
        InternetActionResult r = new InternetActionResult() { ActionResult = func_result };
        // Only an unfinished Result that carries an AWS response item can turn into a rejection.
        // Any other outcome, including other unfinished results, counts as OK.
        if (func_result is Result)
        {
          var cast_result = func_result as Result;
          if (!cast_result.Finished)
          {
            AwsResponeResultItem aws_response;
            if ((aws_response = cast_result.Items.FirstOrDefault(x => x is AwsResponeResultItem) as AwsResponeResultItem) != null)
            {
              Log.WriteResult(cast_result, null, true);

              if (aws_response.Status != AwsResponseEnum.OK)
                r.InternetResult = internet_rejected_result;
              else
                r.InternetResult = InternetResultEnum.OK;

              return r;
            }
          }
        }
        r.InternetResult = InternetResultEnum.OK;
        return r;
      }
      catch (Exception e)
      {
        // Exceptions are treated as connection failures. When internet is not required, this
        // returns CANCEL without asking the user.
        Log.Exc(e);
        if (requiresinternet == false)
        {
          return new InternetActionResult() { ActionResult = null, InternetResult = internet_rejected_result };
        }
        else
        {
          OutResult or = OutResult.Retry;
          // Asks the user only when a parent form exists. Choosing TryAgain opens the proxy
          // settings and runs the action again with internet required. Any other answer returns
          // REJECT.
          while (parent != null && (or = AskForInternet(parent, text)) == OutResult.TryAgain)
          {
            MetaData.OpenProxyForm();
            return InternetAction(parent, func, arg, text, true);
          }

          return new InternetActionResult() { ActionResult = null, InternetResult = internet_rejected_result };
        }
      }
    }

    public static InternetActionResult<T> InternetActionGen<T>(Form parent, Func<object, Result<T>> func, object arg = null, string text = null, bool? requiresinternet = true)
    {
      // The action's Result is cast with "as". When the action threw, ActionResult is null, so
      // Result is null as well.
      var result = InternetAction(parent, func, arg, text, requiresinternet);

      InternetActionResult<T> re = new InternetActionResult<T>()
      {
        InternetResult = result.InternetResult,
        Result = result.ActionResult as Result<T>
      };

      return re;
    }

    public static void OpenProxyForm()
    {
      // A modal tool window holds the proxy control. The extra 40 pixels of height leave room for
      // the title bar.
      using (DevExpress.XtraEditors.XtraForm f = new XtraForm())
      {
        f.FormBorderStyle = FormBorderStyle.FixedToolWindow;
        ucProxy p = new ucProxy();
        f.Controls.Add(p);

        f.Size = new Size(p.Size.Width, p.Size.Height + 40);
        f.StartPosition = FormStartPosition.CenterScreen;
        f.Text = Resource1.ConnectionSettings;
        Configuration.Out.RestoreApp();
        // Falls back to the main form when there is no top form. The form is disposed once the
        // dialog closes.
        Form parent = FormUtils.GetTopForm() ?? _Program.mainFormNew;

        f.ShowDialog(parent);
      }
    }
  }
}
