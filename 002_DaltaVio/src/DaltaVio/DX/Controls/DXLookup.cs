/*
 * Configures DevExpress lookup editors. It binds data sources with value and display members,
 * trims or reorders popup columns, and adds a clear button that posts null at once. It also makes
 * popup editors commit the chosen value as soon as the popup closes. The bind helpers
 * (BindLookupEdit, BindLOV, BindEnum) all end in MakeNullableWithButton or
 * PostImmediately_PopupEditor, and both of those commit through ForcePostValue. The MyData helpers
 * build and style a tree-list lookup item, render its text from the list type stored in the item's
 * Tag, and limit a grid row's category choices to categories with an equal decimal value. The
 * nested Invoices class builds the invoice lookup's columns, display text, date filter and data
 * source, and InvokeOnUiThreadIfRequired marshals actions onto a control's UI thread.
 */
using DaltaVio.DX.Controls.DXGrid;
using DevExpress.Data.Filtering;
using DevExpress.Utils.CommonDialogs.Internal;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.ListViews;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.PersistentData;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;

using DevExpress.Utils;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors;

namespace DaltaVio.DX.Controls
{
    /// <summary>
    /// A static class, so the methods declared with this are extension methods on editors and
    /// controls; it also holds one shared CloseUp handler instance that every popup editor reuses.
    /// </summary>
    public static class DXLookup
    {
        /// <summary>
        /// Make the column nullable by setting AllowNullInput = DefaultBoolean.True. 
        /// By default setting AllowNullInput = DefaultBoolean.True, we lose the zero value.
        /// This method adds an 'X' button to clear the cell and set it back to null.
        /// </summary>
        /// <param name="be"></param>
        /// <param name="nulltext"></param>
        /// <param name="showclearbutton"></param>
        public static void MakeNullableWithButton(RepositoryItemButtonEdit be, string nulltext = null, bool showclearbutton = true)
        {
            // Turning on AllowNullInput lets the editor hold null instead of forcing a value; the
            // clear button below is how the user reaches that null state.
            be.AllowNullInput = DefaultBoolean.True;
            // NullText is replaced only when a text is passed, so a null argument keeps whatever
            // NullText the item already had.
            if (nulltext != null)
                be.NullText = nulltext;
            // When a Delete or Close button, or a button whose Tag is the string "clear", already
            // exists, neither a button nor the click handler is added, so repeated calls do not
            // stack buttons or handlers.
            if (showclearbutton)
                if (!be.Buttons.Any(x => x.Kind == ButtonPredefines.Delete || x.Kind == ButtonPredefines.Close || x.Tag as string == "clear"))
                {
                    // The button uses the Close kind because the click handler below reacts to
                    // that kind.
                    be.Buttons.Add(new EditorButton("clear", ButtonPredefines.Close));
                    be.ButtonClick += (sender, e) =>
                    {
                        // The handler checks only the button kind, so a click on any Close-kind
                        // button of this editor posts null; clicks on other buttons pass through
                        // untouched.
                        if (e.Button.Kind == ButtonPredefines.Close)
                        {
                            // The sender is the runtime editor created from this repository item,
                            // not the item itself, which is why ForcePostValue works on a
                            // ButtonEdit.
                            var b = sender as ButtonEdit;
                            // Posting through ForcePostValue writes null to the bound source and
                            // validates at once, instead of waiting for the editor to lose focus.
                            ForcePostValue(b, null);
                        }
                    };
                }
        }

       
        /// <summary>
        /// Prepare the columns definitions of a repository item of type RepositoryItemGridLookupEdit.
        /// Optionally order or specify columns to display (if specificcolumns is not null).
        /// </summary>
        /// <param name="lookupedit"></param>
        /// <param name="specificcolumns"></param>
        public static void PrepareColumns(RepositoryItemGridLookUpEditBase lookupedit, string[]? specificcolumns = null)
        {
            // Builds the popup view's columns from the bound data, so the filtering below has
            // field names to work on.
            lookupedit.PopulateViewColumns();
            var columns = lookupedit.PopupView.Columns;
            // The names are copied to a separate list because columns are removed from the
            // collection during the loop, and enumerating a collection while removing from it
            // would fail.
            var columnlist = columns.Select(x => x.FieldName).ToList();
            // With no list given, every column except the ValueMember is kept: fields Code, Name,
            // Date with ValueMember Code leave Name and Date.
            if (specificcolumns is null || !specificcolumns.Any())
                specificcolumns = columnlist.Where(x => x != lookupedit.ValueMember).ToArray();
            // This overload only removes columns; the kept ones stay in their generated order, so
            // the order of specificcolumns is not applied here.
            foreach (var colname in columnlist.Where(x => !specificcolumns.Contains(x)))
            {
                var col = columns.FirstOrDefault(x => x.FieldName == colname);
                if (col != null)
                    columns.Remove(col);
            }

           
        }



        /// <summary>
        /// Prepare the columns definitions of a repository item of type RepositoryItemLookupEdit.
        /// Optionally order or specify columns to display (if specificcolumns is not null).
        /// </summary>
        /// <param name="lookupedit"></param>
        /// <param name="specificcolumns"></param>
        public static void PrepareColumns(this RepositoryItemLookUpEdit lookupedit, string[]? specificcolumns = null, bool orderColumns = true)
        {
            // ForceInitialize before PopulateColumns makes the item ready, so the columns are
            // generated from its current data source.
            lookupedit.ForceInitialize();
            lookupedit.PopulateColumns();
            // The generated columns are copied before the collection is cleared, so the same
            // column objects can be added back.
            var cols = lookupedit.Columns.ToList();
            var columnlist = cols.Select(x => x.FieldName).ToList();
            if (specificcolumns is null || !specificcolumns.Any())
                specificcolumns = columnlist.Where(x => x != lookupedit.ValueMember).ToArray();
            lookupedit.Columns.Clear();

            // With ordering on, the result follows specificcolumns: generated [Code, Name, Date]
            // with [Date, Name] gives Date then Name. Names that match no generated column are
            // skipped silently.
            if (orderColumns)
            {
                foreach (var colname in specificcolumns)
                {
                    var col = cols.FirstOrDefault(x => x.FieldName == colname);
                    if (col != null)
                    {
                        lookupedit.Columns.Add(col);
                    }
                }
            }
            else
            {
                // Without ordering, the generated order is kept: the same input gives Name then
                // Date.
                foreach (var col in cols)
                {
                    if (specificcolumns.Contains(col.FieldName))
                    {
                        lookupedit.Columns.Add(col);
                    }
                }
            }
        }

       
        /// <summary>
        /// Bind a SearchLookUpEdit or LookUpEdit to a datasource
        /// </summary>
        /// <param name="lookupedit"></param>
        /// <param name="datasource"></param>
        public static void BindLookupEdit(this RepositoryItemLookUpEditBase lookupedit, IEnumerable datasource, string value = "Code", string display = "Name", bool addclearbutton = false, bool isnullable = false, string nulltext = null)
        {
            // Binds the given data source itself as is; nothing is copied or filtered here.
            lookupedit.DataSource = datasource;
            // A null display or value falls back to Name and Code, the same as the defaults, so
            // passing null equals omitting the argument.
            lookupedit.DisplayMember = display ?? nameof(LOVValue.Name);
            lookupedit.ValueMember = value ?? nameof(LOVValue.Code);

            // UseDropDownRowsAsMaxCount exists only on the plain lookup item, so other lookup
            // kinds such as search lookups skip it.
            if (lookupedit is RepositoryItemLookUpEdit r)
                r.UseDropDownRowsAsMaxCount = true;
            lookupedit.ShowFooter = false;
            // addclearbutton has effect only when isnullable is true, because the clear button is
            // added inside MakeNullableWithButton.
            if (isnullable)
            {
                MakeNullableWithButton(lookupedit, nulltext, addclearbutton);
            }
        }

        /// <summary>
        /// Each entry becomes an item whose description is the dictionary value, whose edit value
        /// is the key and whose image index is 0; entry 3 to "Paid" gives the text "Paid" stored as
        /// 3. Item order follows dictionary enumeration.
        /// </summary>
        public static ImageComboBoxItem[] CreateImageComboBoxItems(Dictionary<int, string> dict)
        {
            var items = new List<ImageComboBoxItem>();
            foreach (var d in dict)
            {
                items.Add(new ImageComboBoxItem(d.Value, d.Key, 0));
            }
            return items.ToArray();
        }

        /// <summary>
        /// Bind a generic list to a lookupedit/SearchLookUpEdit and optionally provide 
        /// the ability to add a new element in the list in the provided function.
        /// </summary>
        /// <typeparam name="T">ISystemObject</typeparam>
        /// <param name="lookupedit"></param>
        /// <param name="datasource"></param>
        /// <param name="processnewvalue">Gets the text of the new item in the list lookupedit. It should return an object of the same class </param>
        public static void BindLookupEdit<T>(LookUpEditBase lookupedit, IEnumerable<T> datasource,
            Func<string, Result<T>> processnewvalue = null, bool addclearbutton = true, bool isnullable = true, string nulltext = null) where T : ICaption
        {
            if (typeof(T) is IDisabled)
                datasource = datasource.Where(x => !(x as IDisabled).Disabled);

            // The value and display members are "Code" and "Caption", so T
            // must expose Code and Caption properties with those names.
            BindLookupEdit(lookupedit.Properties, (System.Collections.IEnumerable)datasource, "Code", "Caption", addclearbutton, isnullable, nulltext);

            if (processnewvalue is not null)
            {
                // The Standard text style lets the user type free text; text that matches no row
                // is what raises ProcessNewValue.
                lookupedit.Properties.TextEditStyle = TextEditStyles.Standard;
                ProcessNewValueEventHandler eh = (o, args) =>
                {
                    var l = o as LookUpEdit;
                    // The typed text is trimmed, and blank input returns early with Handled left
                    // false, so nothing is added.
                    var text = (args.DisplayValue as string)?.Trim();

                    if (string.IsNullOrWhiteSpace(text))
                        return;

                    // The callback decides whether and how to create the object; this method only
                    // acts on the returned result.
                    var result = processnewvalue(text);


                    // The object is added only when the result is Finished and carries an object;
                    // otherwise Handled stays false and the editor does not take the text as a new
                    // value.
                    if (result.Finished && result.Object is not null)
                    {

                        // The new object is appended in place to the List<T> bound as the data
                        // source, so the popup can show the new row without rebinding.
                        var datasourcelist = l.Properties.DataSource as List<T>;
                        datasourcelist.Add(result.Object);

                        // Handled tells the editor the new value was processed, so it accepts the
                        // typed text as the selection.
                        args.Handled = true;
                    }
                };
                // Each call adds one more ProcessNewValue handler; calling twice on the same
                // editor runs the callback twice.
                lookupedit.ProcessNewValue += eh;
            }
        }

        /// <summary>
        /// Standard code for setting editvalue of datacontrols
        /// </summary>
        /// <param name="editor"></param>
        /// <param name="value"></param>
        private static void ForcePostValue(ButtonEdit editor, object value)
        {
            // The comparison is by reference on object: null to null is skipped, but two
            // separately boxed equal numbers count as different and are posted again.
            if (editor.EditValue != value)
            {
                editor.EditValue = value;
                // Only the first data binding is written, pushing the value to the bound source
                // right away instead of on validation.
                if (editor.DataBindings.Count > 0)
                    editor.DataBindings[0].WriteValue();

                // Marking the editor modified before DoValidate makes validation run its commit
                // path as if the user had edited the value.
                editor.IsModified = true;
                editor.DoValidate();
            }
        }

        /// <summary>
        /// One static delegate instance is shared, so PostImmediately_PopupEditor can remove and
        /// re-add the exact same handler.
        /// </summary>
        private static CloseUpEventHandler closeup = new((object sender, CloseUpEventArgs e) =>
        {
            var editor = sender as PopupBaseEdit;

            // e.Value is the value chosen as the popup closes; posting it at once commits the
            // selection without waiting for focus loss.
            ForcePostValue(editor, e.Value);
        });
        public static void PostImmediately_PopupEditor(RepositoryItemPopupBase popupeditor)
        {
            // Removing before adding keeps exactly one subscription per repository item, however
            // many times this is called.
            popupeditor.CloseUp -= closeup;
            popupeditor.CloseUp += closeup;
        }

        /// <summary>
        /// Set up the repository item for the MyData treelist lookup editor
        /// Supports deep switch for Income Classifications and value fields in custom fields
        /// </summary>
        /// <param name="codefixedwidth"></param>
        /// <param name="valuecolumn"></param>
        /// <param name="number_customfields"></param>
        /// <returns></returns>
        public static RepositoryItemTreeListLookUpEdit CreateMyDataRepositoryItem(bool codefixedwidth, bool valuecolumn, int number_customfields = 0)
        {
            // The name column uses a memo editor, so long category names can wrap; AutoNodeHeight,
            // set during styling, lets rows grow to fit.
            RepositoryItemMemoEdit repositoryItemMemoEdit = new RepositoryItemMemoEdit()
            {
                Name = "ri_memoedit"
            };

            var cat_icode = new TreeListColumn();
            var cat_name = new TreeListColumn()
            {
                ColumnEdit = repositoryItemMemoEdit
            };
            TreeList treelist = new TreeList();
            // Columns must belong to the tree list before styling, because
            // SetupAppearanceMyDataRepositoryItem reaches the control through the code column's
            // TreeList property.
            treelist.Columns.AddRange(new TreeListColumn[] { cat_icode, cat_name });

            // Stays null when valuecolumn is false; the styling method then skips the value column
            // entirely.
            TreeListColumn tlc_value = null;
            if (valuecolumn)
            {
                tlc_value = new TreeListColumn();
                treelist.Columns.Add(tlc_value);
            }
            // The memo editor is registered in the tree list's repository so that the name column
            // can use it.
            treelist.RepositoryItems.AddRange(new RepositoryItem[] { repositoryItemMemoEdit });

            RepositoryItemTreeListLookUpEdit be = new RepositoryItemTreeListLookUpEdit()
            {
                Name = "ri_ttl",
                AutoHeight = false,
                NullText = "",
                TreeList = treelist
            };
            // The display-text handler only produces text when the item's Tag holds a
            // MyDataListTypesEnum, and this method does not set Tag; the caller must set it.
            be.CustomDisplayText += MyDataRepositoryItem_CustomDisplayText;

            // Styling runs after the base columns exist and before the custom-field columns are
            // added.
            SetupAppearanceMyDataRepositoryItem(be, cat_icode, cat_name, tlc_value, codefixedwidth);

            for (int i = 0; i < number_customfields; i++)//for deep switch category, add custom fields, defaulting as invisible
            {
                // A shallow copy: the column already belongs to the tree list, and the deep copy also
                // cloned the tree control and its native drawing objects (freed twice, a crash under Mono).
                var copy = cat_name.Copy(false);
                // The D2 format pads to two digits: i = 0 gives "01", so the copy becomes
                // tlc_customfield01 bound to CustomField01, and i = 9 gives "10".
                var suffix = (i + 1).ToString("D2");
                copy.Name = "tlc_customfield" + suffix;
                copy.FieldName = "CustomField" + suffix;
                // Custom-field columns start hidden; code that shows them must set Visible on the
                // columns taken from the tree list.
                copy.Visible = false;
                treelist.Columns.Add(copy);
            }

            // The tree list stays reachable through the returned item's TreeList property, which
            // CreateMyDataListEditor reuses.
            return be;
        }

        /// <summary>
        /// Styles the code, name and optional value columns, and then the tree list that owns the
        /// code column, which must therefore already belong to a tree list. Visible indexes 0, 1
        /// and 2 fix the column order.
        /// </summary>
        public static void SetupAppearanceMyDataRepositoryItem(
            RepositoryItemTreeListLookUpEdit tlue, 
            TreeListColumn tlc_mydatacode, 
            TreeListColumn tlc_name,
            TreeListColumn tlc_value,
            bool codefixedwidth)
        {
            tlc_mydatacode.AppearanceHeader.Options.UseTextOptions = true;
            tlc_mydatacode.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            tlc_mydatacode.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            tlc_mydatacode.Caption = "#";
            tlc_mydatacode.FieldName = nameof(LOVValue_MyData.MyDataCode);
            // Equal min, max and width pin the code column at 30 pixels; the FixedWidth flag from
            // the caller also keeps AutoWidth from stretching it.
            tlc_mydatacode.MaxWidth = 30;
            tlc_mydatacode.MinWidth = 30;
            tlc_mydatacode.Name = "tlc_mydatacode";
            tlc_mydatacode.OptionsColumn.FixedWidth = codefixedwidth;
            // The code column gets no editor in CreateMyDataRepositoryItem, so the check skips it
            // there; any editor a caller attaches gets HTML drawing turned off.
            if (tlc_mydatacode.ColumnEdit != null)
                tlc_mydatacode.ColumnEdit.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.False;
            tlc_mydatacode.Visible = true;
            tlc_mydatacode.VisibleIndex = 0;
            tlc_mydatacode.Width = 30;

            tlc_name.AppearanceHeader.Options.UseTextOptions = true;
            tlc_name.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            tlc_name.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            tlc_name.Caption = "Κατηγορία";
            tlc_name.FieldName = nameof(LOVValue_MyData.Name);
            if (tlc_name.ColumnEdit != null)
            {
                tlc_name.ColumnEdit.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.False;
            }
            tlc_name.MinWidth = 150;
            tlc_name.Name = "tlc_name";
            tlc_name.Visible = true;
            tlc_name.VisibleIndex = 1;
            tlc_name.Width = 279;
            
            if (tlc_value != null)
            {
                tlc_value.AppearanceHeader.Options.UseTextOptions = true;
                tlc_value.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                tlc_value.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
                tlc_value.Caption = "%";
                // With the "p" format a ValueDecimal of 0.24 is shown as 24.00 with a percent
                // sign, following the current culture's percent pattern.
                tlc_value.FieldName = nameof(LOVValue_MyData.ValueDecimal);
                tlc_value.Format.FormatString = "p";
                tlc_value.Format.FormatType = DevExpress.Utils.FormatType.Custom;
                tlc_value.MaxWidth = 80;
                tlc_value.MinWidth = 50;
                tlc_value.Name = "tlc_value";
                if (tlc_value.ColumnEdit != null)
                    tlc_value.ColumnEdit.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.False;
                tlc_value.Visible = true;
                tlc_value.VisibleIndex = 2;
                tlc_value.Width = 61;
            }

            // The tree list is taken from the code column, not passed in, so this method works on
            // whatever tree list that column was added to.
            TreeList treeList = tlc_mydatacode.TreeList;
            treeList.Location = new System.Drawing.Point(0, 0);
            treeList.Name = "treelist1";
            treeList.OptionsView.AutoWidth = true;
            treeList.OptionsView.ShowButtons = false;
            treeList.OptionsView.ShowIndentAsRowStyle = true;
            treeList.OptionsView.ShowIndicator = true;
            // Root lines and expand buttons are hidden, so the hierarchy shows only through
            // indentation drawn as row style.
            treeList.OptionsView.ShowRoot = false;
            treeList.OptionsView.BestFitMode = TreeListBestFitMode.Full;
            treeList.OptionsView.ColumnHeaderAutoHeight = DefaultBoolean.False;
            treeList.OptionsBehavior.AutoNodeHeight = true;

            treeList.Size = new System.Drawing.Size(400, 200);
            treeList.TabIndex = 0;
            // Full best fit with ContentWidth makes the popup width follow the content, within the
            // given minimum popup size.
            tlue.BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.Full;
            tlue.AutoHeight = true;
            tlue.PopupFormMinSize = new System.Drawing.Size(250, 250);
            tlue.PopupFormSize = new System.Drawing.Size(350, 300);
            tlue.PopupWidthMode = DevExpress.XtraEditors.PopupWidthMode.ContentWidth;
        }

        /// <summary>
        /// Deep switch for MyData editor (Income classifications and income)
        /// </summary>
        /// <param name="disableediting"></param>
        /// <param name="gridview"></param>
        /// <param name="fieldname_category"></param>
        /// <param name="fieldview"></param>
        /// <param name="listtype"></param>
        public static bool FilterDatasourceSameValue(
            bool disableediting,
            GridView gridview,
            string fieldname_category,
            FieldView fieldview,
            MyDataListTypesEnum listtype)
        {
            // An invalid focused handle makes GetRow return null, which gives a null category code
            // and, in turn, no matching categories.
            int rowhandle = gridview.FocusedRowHandle;
            var row = gridview.GetRow(rowhandle);
            string categorycode = row == null ? null : row.GetPropValue<string>(fieldname_category)?.Object;

            // Loads every category of the list type; the filter below keeps those whose decimal
            // value equals the current row's category.
            var all_categories = ObjectLists_MyData.GetLOValues(listtype);

           
            // The result is null when there are no categories, when the current code is not found,
            // or when its category has no ValueDecimal.
            var categorieswithsamevalue = GetCategoriesWithSameValue(all_categories, categorycode, listtype);

            // Editing is allowed only when editing is not disabled and at least one category
            // matches the value.
            bool iseditable = disableediting
                ? false
                : categorieswithsamevalue != null && categorieswithsamevalue.Any();

            // Two or more matches are needed before ModifyCondition reports Editable; with a
            // single match the field stays immutable, yet the method still returns true.
            bool morethanone = iseditable && categorieswithsamevalue.Count() > 1;

            if (fieldview != null)
            {
                // Each call adds another handler that captures this call's iseditable and
                // morethanone values.
                fieldview.ModifyCondition += (c) => 
                {
                    if (!iseditable)
                        return ConstantState.Immutable;
                    else if (!morethanone)
                        return ConstantState.Immutable;
                    else
                        return ConstantState.Editable;
                };
                

                // The field's repository item is expected to be a tree-list lookup; its data
                // source is replaced by the matching categories.
                var ri_ttl = fieldview.RepositoryItem as RepositoryItemTreeListLookUpEdit;
                // ToList runs the lazy filter once; a null match result clears the data source.
                ri_ttl.DataSource = categorieswithsamevalue != null ? categorieswithsamevalue.ToList() : null;
                // Hiding every button when the field is not editable removes the dropdown and
                // clear buttons, so no other category can be picked.
                foreach (var button in ri_ttl.Buttons.Cast<EditorButton>())
                {
                    button.Visible = iseditable;
                }
            }
            return iseditable ? true : false;
        }

        /// <summary>
        /// Returns the number of categories (except the current one) with the same value/amount.
        /// </summary>
        /// <param name="allcategories"></param>
        /// <param name="categorycode"></param>
        /// <param name="listtype"></param>
        /// <returns></returns>
        public static int CountOtherCategoriesWithSameValue(
            IEnumerable<LOVValue> allcategories,
            string categorycode,
            MyDataListTypesEnum listtype)
        {
            // Example: categories A, B and C all have 0.24 and the current code is A, so the
            // matches are A, B and C and the count excluding A is 2.
            if (allcategories is not null)
            {
                var catsInSameValue = GetCategoriesWithSameValue(allcategories, categorycode, listtype);

                if (catsInSameValue is not null && catsInSameValue.Any())
                    return catsInSameValue.Count(x => x.MyDataCode != categorycode);
            }
            // A null list, an unknown code or a category without a value all give 0.
            return 0;
        }

        public static IEnumerable<LOVValue>? GetCategoriesWithSameValue(IEnumerable<LOVValue> all_categories,
                    string categorycode,
                    MyDataListTypesEnum listtype)
        {
            // Empty input returns null rather than an empty sequence, so callers test both null
            // and Any.
            if (all_categories == null || !all_categories.Any())
                return null;

            // The current category is fetched by list type and code, separately from
            // all_categories.
            var editlov = ObjectLists_MyData.GetFromMydata(listtype, categorycode);


            if (editlov == null || !editlov.ValueDecimal.HasValue)
                return null;

            // Matching is exact decimal equality. The query is lazy and runs again each time a
            // caller enumerates it, for example for both Any and Count.
            var filtered = all_categories.Where(x => x.ValueDecimal.HasValue
                            && x.ValueDecimal.Value == editlov.ValueDecimal.Value);

            return filtered;
        }

        /// <summary>
        /// Resolves the selected row as T and passes it, with the editor, to the action; T is null
        /// when nothing matches.
        /// </summary>
        private static void ValueChangedMethod<T>(object o, Action<LookUpEdit, T> action) where T : class
        {
            LookUpEdit l = o as LookUpEdit;

            var objreal = GetSelectedObject<T>(l);
            action.Invoke(l, objreal);
        }

        /// <summary>
        /// Subscribes a handler that runs the action with the editor and its selected row on every
        /// EditValueChanged.
        /// </summary>
        public static void ValueChanged<T>(this LookUpEdit editor, Action<LookUpEdit, T> action) where T : class
        {
            editor.EditValueChanged -= (object o, EventArgs e) => { ValueChangedMethod(o, action); };
            editor.EditValueChanged += (object o, EventArgs e) => { ValueChangedMethod(o, action); };
        }

        public static T GetSelectedObject<T>(this LookUpEdit lue) where T : class
        {
            // Only int edit values are looked up: EditValue 5 finds the row with key 5, while a
            // string "5" or a long gives null.
            var value = lue.EditValue is int
                ? (int)lue.EditValue
                : new Nullable<int>();

            T obj = null;
            if (value.HasValue)
                obj = lue.Properties.GetDataSourceRowByKeyValue(value) as T;
            return obj;
        }

        public static void MyDataRepositoryItem_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            RepositoryItem ri = null;
            // Accepts either the repository item or a lookup editor, taking the latter's
            // Properties, so one handler serves both.
            if (sender is RepositoryItem)
            {
                ri = sender as RepositoryItem;
            }
            else if (sender is LookUpEditBase)
            {
                ri = (sender as LookUpEditBase).Properties;
            }

            // For any other sender the display text is left unchanged.
            if(ri is null)
            {
                return;
            }
            // The value is turned into a string before the key lookup; when no MyData text
            // applies, DisplayText is set to null.
            e.DisplayText = MyDataRepositoryDisplayText(ri, e?.Value?.ToString());
        }


        public static string MyDataRepositoryDisplayText(RepositoryItem ri, string? value)
        {
            if (ri is null)
                return null;

            // The Tag holds the list type; later code only checks that it is present, not which
            // list type it is.
            MyDataListTypesEnum? mydatalisttype = ri.Tag is MyDataListTypesEnum
                        ? (MyDataListTypesEnum?)ri.Tag
                        : default(MyDataListTypesEnum?);

            string text = null;
            // Only tree-list lookup items produce text; every other item returns null.
            if (ri is RepositoryItemTreeListLookUpEdit ttl)
            {
                if (ttl != null && value != null)
                {
                    if (mydatalisttype is MyDataListTypesEnum)
                    {
                        var rowobj = ttl.GetRowByKeyValue(value);

                        // The same row is passed under two casts, so DisplayText receives
                        // whichever of LOVValue or LOVValue_MyData the row can be cast to, with
                        // null for the other.
                        return ObjectLists_MyData.DisplayText(rowobj as LOVValue, rowobj as LOVValue_MyData);
                    }
                }
            }
            return text;
        }

        public static TreeListLookUpEdit CreateMyDataListEditor(MyDataListTypesEnum mydatalisttype, TreeListLookUpEdit list_editor = null, bool isnullable = true)
        {
            // The repository item is built without a fixed-width code column or a value column,
            // and only its tree list is reused.
            var ri_ttl = CreateMyDataRepositoryItem(false, false);
            if (list_editor == null)
                list_editor = new TreeListLookUpEdit();
            // Reusing the tree list gives the editor the styled code and name columns of the
            // MyData layout.
            list_editor.Properties.TreeList = ri_ttl.TreeList;

            var db = ObjectLists_MyData.GetLOVs(mydatalisttype);
            // The list is materialized because BindLOV takes a List; the null argument is the
            // language parameter, and the null text comes from resources.
            BindLOV(list_editor.Properties, db.ToList(), null, nameof(LOVValue_MyData.ORMCode), nameof(LOVValue_MyData.Caption), isnullable, Resource1.CategoryExtraAmounts_NullText);
            return list_editor;
        }

        public static void BindLOV(RepositoryItemLookUpEditBase lookupedit, List<LOVValue_MyData> lovs, string language = null, string valuemember = nameof(LOVValue_MyData.ORMCode), string displaymember = nameof(LOVValue_MyData.Caption), bool isnullable = false, string nulltext = null)
        {
            lookupedit.DataSource = lovs;
            lookupedit.DisplayMember = displaymember ?? nameof(LOVValue_MyData.Caption);
            lookupedit.ValueMember = valuemember ?? nameof(LOVValue_MyData.ORMCode);
            // Popup closes post their value immediately through the shared closeup handler.
            PostImmediately_PopupEditor(lookupedit);
            if (isnullable)
            {
                // The clear button is added by default here, since MakeNullableWithButton is
                // called without its showclearbutton argument.
                MakeNullableWithButton(lookupedit, nulltext);
            }
        }


        public static void BindEnum<TEnum>(LookUpEdit lue, bool hideCodeColumn = true, bool isnullable = false) where TEnum : struct, Enum
        {
            // Existing columns are cleared, so PrepareColumns regenerates them from the enum
            // pairs.
            lue.Properties.Columns.Clear();
           
            // Routes through the generic BindLookupEdit with no new-value callback, so free-text
            // entry is not enabled; the clear button default of true applies when isnullable is
            // set.
            BindLookupEdit(lue, EnumUtils.GetCodeCaptionPairs<TEnum>(), null, isnullable: isnullable);

            // Caption is always shown; Code is added after it, so with ordering on the columns
            // read Caption then Code.
            var cols = new List<string>() { nameof(CodeCaptionPair.Caption) };
            if (!hideCodeColumn)
                cols.Add(nameof(CodeCaptionPair.Code));
            PrepareColumns(lue.Properties, cols.ToArray());
        }

        /// <summary>
        /// Inovke an action on the UI thread where this control was created
        /// </summary>
        /// <param name="control"></param>
        /// <param name="action"></param>
        public static void InvokeOnUiThreadIfRequired(this Control control, Action action, bool async = true)
        {
            // Disposed or disposing controls are skipped silently, with the action not run.
            if (control.Disposing || control.IsDisposed)
                return;

            // When no handle exists yet, one is created first; if that fails, the action is
            // dropped.
            if (!control.IsHandleCreated)
            {
                if (!WaitForHandle(control))
                    return;
            }
            // Async uses BeginInvoke, which queues the action on the UI thread and returns at
            // once; otherwise Invoke blocks until it finishes. On the UI thread itself the action
            // runs inline either way.
            if (async)
            {
                if (control.InvokeRequired)
                    control.BeginInvoke(action);
                else
                    action();
            }
            else
            {
                if (control.InvokeRequired)
                    control.Invoke(action);
                else
                    action();
            }
        }

        public static bool WaitForHandle(Control control)
        {
            if (control.IsHandleCreated)
                return true;

            // Up to three attempts are made to obtain a handle.
            var maxRetries = 3;
            var nRetries = 0;
            while (nRetries < maxRetries)
            {
                // Reading Control.Handle makes WinForms create the window handle on the calling
                // thread if it does not exist yet.
                var h = control.Handle.ToString();

                if (control.IsHandleCreated)
                {
                    break;
                }
                if (nRetries == maxRetries)
                    return false;
                nRetries++;
            }
            // The result reports whether a handle exists after the attempts.
            return control.IsHandleCreated;
        }


        /// <summary>
        /// Sets Caption as display and Code as value by default. HideTextEditor lets the user pick
        /// only from the popup, where filtering matches from the start of the text.
        /// </summary>
        internal static void InitGridLookupEdit(RepositoryItemGridLookUpEditBase gle, string displayMember = "Caption", string valueMember = "Code")
        {
            gle.DisplayMember = displayMember;
            gle.ValueMember = valueMember;
            gle.PopupWidthMode = DevExpress.XtraEditors.PopupWidthMode.UseEditorWidth;
            gle.BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.Full;
            gle.View.OptionsView.ShowColumnHeaders = true;
            gle.PopupFilterMode = DevExpress.XtraEditors.PopupFilterMode.StartsWith;
            gle.NullText = "";
            gle.ValidateOnEnterKey = true;
            gle.TextEditStyle = TextEditStyles.HideTextEditor;
        }
    
        private static GridColumn GridColumnNew(
            string caption,
            string fieldName,
            int visibleIndex = 1,
            DevExpress.Data.UnboundColumnType unboundType = DevExpress.Data.UnboundColumnType.Bound,
            bool readOnly = false,
            bool allowHtml = false,
            DevExpress.XtraGrid.ColumnSortMode sortMode = DevExpress.XtraGrid.ColumnSortMode.Default,
            string name = null)
        {
            // A negative visibleIndex creates a hidden column; the Code column in the invoice
            // setup uses -1 this way.
            var visible = visibleIndex >= 0;
            if (name == null)
                name = $"gridColumn_{Crypto.NextInt(Crypto.random, 0, 2000)}";

            // A missing caption falls back to the field name, then the column name: caption null
            // with field "Date" gives "Date".
            if (caption == null)
                caption = fieldName ?? name;

            // With allowHtml, the column gets a hypertext label editor carrying the status image
            // collection; otherwise it has no column editor.
            var gc = new GridColumn()
            {
                Caption = caption ?? name,
                FieldName = fieldName,
                Name = name,
                Visible = visible,
                VisibleIndex = visibleIndex,
                UnboundType = unboundType,
                SortMode = sortMode,
                ColumnEdit = allowHtml ? new RepositoryItemHypertextLabel()
                {
                    AllowHtmlDraw = DefaultBoolean.False,
                    HtmlImages = DXImage.Status_ImageCollection
                } : null,
            };
           
            gc.OptionsColumn.ReadOnly = readOnly;

            return gc;
        }



        public static class Invoices
        {
            /// <summary>
            /// Sets up the look   up edit columns and custom display text events
            /// </summary>
            /// <param name="lookupEdit"></param>
            /// <param name="columnFilterChanged">Handler for the column filter changes of the popup view.</param>
            /// <param name="allowHtmlText"></param>
            public static void SetupInvoicesLookup(GridLookUpEditBase lookupEdit, EventHandler columnFilterChanged, bool allowHtmlText = false)
            {
                // Only a GridView popup is configured; other view types leave the editor
                // unchanged.
                var s = lookupEdit.Properties;
                if (s.PopupView is DevExpress.XtraGrid.Views.Grid.GridView gv)
                {
                    // BeginInit and EndInit bracket the changes, so the view applies its column
                    // and option changes together.
                    gv.BeginInit();
                    // Invoice Caption is shown and Invoice Code is stored as the edit value.
                    InitGridLookupEdit(s, nameof(Invoice.Caption), nameof(Invoice.Code));
                    SetupInvoiceLookupColumns(s.PopupView);

                    if (columnFilterChanged != null)
                    {
                        // Removing before adding keeps a single subscription when the same handler
                        // is passed again.
                        gv.ColumnFilterChanged -= columnFilterChanged;
                        gv.ColumnFilterChanged += columnFilterChanged;
                    }

                    // Each call adds one more display-text handler; it passes no invoice list, so
                    // invoice codes are resolved from the editor's own rows.
                    lookupEdit.CustomDisplayText += (o, e) => PopulateInvoiceLookupDisplayText(o, e, null);
                    gv.EndInit();
                }
            }


            private static void SetupInvoiceLookupColumns(ColumnView gv, bool appendColumns = false)
            {
                // SetupInvoicesLookup calls this without appendColumns, so the invoice columns
                // always replace any existing ones there.
                if (!appendColumns)
                    gv.Columns.Clear();

                // The Date column is declared unbound of type String, while Code has index -1, so
                // it is hidden but present and sorted by value.
                gv.Columns.AddRange(new GridColumn[]{
                                DXLookup.GridColumnNew("ΗΜΕΡΟΜΗΝΙΑ", "Date", 0, DevExpress.Data.UnboundColumnType.String),
                                DXLookup.GridColumnNew("ΑΡΙΘΜΟΣ ΠΑΡ", nameof(Invoice.IntCode), 1, DevExpress.Data.UnboundColumnType.Bound),
                                DXLookup.GridColumnNew("ΤΥΠΟΣ ΠΑΡΑΣΤΑΤΙΚΟΥ", nameof(Invoice.VoucherTypeName), 4, DevExpress.Data.UnboundColumnType.Bound),
                                DXLookup.GridColumnNew("ΣΥΝΑΛΛΑΣΣΟΜΕΝΟΣ", nameof(Invoice.CustomerNameAFM), 5, DevExpress.Data.UnboundColumnType.Bound),
                                DXLookup.GridColumnNew("ΣΥΝΟΛΙΚΟ ΠΟΣΟ", nameof(Invoice.TotalAfterDTaxWithSign), 6, DevExpress.Data.UnboundColumnType.Bound),
                                DXLookup.GridColumnNew("ΚΑΤΑΣΤΑΣΗ", nameof(Invoice.MyDataStatusIconCaption), 7, DevExpress.Data.UnboundColumnType.Bound, false, true),
                                DXLookup.GridColumnNew("Code", nameof(Invoice.Code), -1, readOnly: true, sortMode: DevExpress.XtraGrid.ColumnSortMode.Value)
                });
            }

            internal static void PopulateInvoiceLookupDisplayText(object o, CustomDisplayTextEventArgs e, List<Invoice> invoices)
            {
                Invoice inv = null;

                // Three cases: an Invoice object is used directly, a positive int code is looked
                // up, and anything else, including a code of 0 or less, gives empty text.
                if (e.Value is Invoice i)
                {
                    inv = i;
                }
                else if (e.Value is int code)
                {
                    if (code > 0)
                    {
                        // An explicit invoice list takes priority over the editor's rows when
                        // resolving a code.
                        if (invoices != null)
                            inv = invoices.FirstOrDefault(x => x.Code == code);
                        else if (o is GridLookUpEditBase g)
                        {
                            if (g.Properties.GetRowByKeyValue(code) is Invoice selected_inv)
                                inv = selected_inv;
                        }
                    }
                }

                if (inv != null)
                    e.DisplayText = inv.GetInvoiceShortName();
                else
                    e.DisplayText = "";
            }

            internal static void SetDateFilter(GridLookUpEditBase lookupEdit, DateTime minInvoiceDate, string propName = null)
            {
                // With no property name, the filter goes on the Date column.
                var col = ColumnByFieldName(lookupEdit, propName ?? nameof(inv.Date));
                if (col != null)
                {
                    // Filters the popup to invoices dated on or after minInvoiceDate; if the
                    // column is not found, no filter is set.
                    col.FilterInfo = new DevExpress.XtraGrid.Columns.ColumnFilterInfo(CriteriaOperator.FromLambda<Invoice>(x => x.Date >= minInvoiceDate));
                }
            }

            /// <summary>
            /// The null-conditional chain returns null when the editor, its properties or its popup
            /// view is missing.
            /// </summary>
            public static GridColumn ColumnByFieldName(GridLookUpEditBase lookupEdit, string propName) =>
                lookupEdit?.Properties?.PopupView?.Columns.ColumnByFieldName(propName);
            static Invoice inv = new();
            public static void PopulateInvoiceLookup(SearchLookUpEdit lookupEdit, string datecondition, int? customercode, bool isCustomerRequired = true, int[] vouchertypes = null, bool disableIfEmpty = true)
            {
                // A required but missing customer clears the data source; otherwise B2B invoices
                // are loaded using the optional voucher types, the date condition and the
                // customer.
                if (!customercode.HasValue & isCustomerRequired)
                {
                    lookupEdit.Properties.DataSource = null;
                }
                else
                    lookupEdit.Properties.DataSource = ObjectLists.GetInvoices(ActivityEnum.B2B, vouchertypes != null ? vouchertypes.ToList() : null, null, datecondition, customercode);
                // With disableIfEmpty, an empty or cleared data source disables the editor;
                // emptiness is read from the List<Invoice> the data source holds.
                if (disableIfEmpty && (lookupEdit.Properties.DataSource == null || !(lookupEdit.Properties.DataSource as List<Invoice>).Any()))
                    lookupEdit.Enabled = false;
                else
                    lookupEdit.Enabled = true;
            }
        }
    }
}
