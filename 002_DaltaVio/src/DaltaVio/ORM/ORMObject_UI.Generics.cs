/*
 * Builds DevExpress layout editors for an ORMObject and binds them to its properties. The
 * constructor stores the target group, the object and a default field type. CreateLayoutItems
 * gathers the model's property lists and any custom fields, then hands all creation to
 * ControlUtils.CreateLayoutItemsStatic. BindControls then walks the group tree and binds each
 * editor to the property whose field name appears in the control's Tag. The static helpers fill
 * string templates, bind the payment-method lookup and rebuild a list grid's custom-field columns
 * in their previous order.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Collections.Concurrent;

using DevExpress.XtraNavBar;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Layout.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraTreeList;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraEditors.Repository;
using alneria.Connectivity;
using ColumnDefinition = DevExpress.XtraLayout.ColumnDefinition;
using DaltaVio.DX.Controls;
using DaltaVio.DX.Modules;

using tornevo.Core;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.ORM.ListViews;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.API.Utils;
using tornevo.Core.PersistentData;

namespace DaltaVio.ORM
{
    /// <summary>
    /// Generic UI helper that builds and binds layout items for an ORMObject.
    /// </summary>
    public class ORMObject_UI<T> : IUIControlChanges where T : ORMObject, new()
    {

        #region Support Properties
        /// <summary>
        /// Root group that BindControls starts from when no group is passed.
        /// </summary>
        private LayoutControlGroup LCGroup { get; set; }
        private T OrmObject { get; set; }
        /// <summary>
        /// Field type used by CreateLayoutItems when its caller passes null.
        /// </summary>
        private FieldTypesEnum FieldsType { get; set; }
        #endregion Support Properties


        #region Support Fields
        private LayoutControl layoutcontrol = null;
        /// <summary>
        /// Passed by value into CreateLayoutItemsStatic, so that call cannot change this field.
        /// </summary>
        private int internal_col = 0;
        private ColumnDefinition columnDefinition = null;
        /// <summary>
        /// Shared with CreateLayoutItemsStatic together with columnDefinition, so later calls reuse
        /// the same list instance.
        /// </summary>
        private List<LayoutItemContainer> groups = new List<LayoutItemContainer>();
        #endregion Support Fields



        #region Constructors
        /// <summary>
        /// With the default Both, CreateLayoutItems covers both field kinds unless the caller asks
        /// otherwise.
        /// </summary>
        internal ORMObject_UI(LayoutControlGroup lcg, T ormobject, FieldTypesEnum fieldstype = FieldTypesEnum.Both)
        {
            this.LCGroup = lcg;
            this.OrmObject = ormobject;
            this.FieldsType = fieldstype;
        }
        /// <summary>
        /// Leaves the group and object unset, so BindControls takes its branch for a missing
        /// object.
        /// </summary>
        public ORMObject_UI()
        {
        }
        #endregion Constructors


        #region CreateLayoutControl
        /// <summary>   Creates the layoutcontrol layout control. </summary>
        /// <param name="entity">    	The entity. </param>
        /// <param name="fieldstype">	The fieldstype. </param>
        /// <param name="nocolumns"> 	The nocolumns. </param>
        /// <param name="inherit">   	True to inherit. </param>
        internal void CreateLayoutItems(string entity, FieldTypesEnum? fieldstype = null, bool? captionontop = false, Action<LayoutControlItem, PropertyInfo> editorshook = null, bool showonlyicons = true, int nocolumns = 2, bool inherit = true)
        {
            // The ??= writes the resolved field type back into the parameter, so the later
            // CreateLayoutItemsStatic call gets the same value as the property-list preparation.
            var controlattributes = ORMObjectUtils.PrepareModelPropertyLists(OrmObject, inherit, entity, fieldstype ??= this.FieldsType);
            // Custom fields are loaded only when an entity name is given and custom fields exist;
            // otherwise null is passed on. The entity is lowercased for the lookup, and results
            // are sorted by Order, then cufi_list.
            var customfields = !TextUtils.IsEmpty(entity) && CommonLists.CustomFields.HasAny(true)
                        ? OrmObject.GetAllowedCustomFieldsForRecord(entity.ToLower()).OrderBy(p => p.Order).ThenBy(p => p.cufi_list).ToArray()
                        : null;

            ControlUtils.CreateLayoutItemsStatic(this, LCGroup, OrmObject, entity, fieldstype, controlattributes, customfields, true,
                                                 columnDefinition, groups,
                                                 internal_col, nocolumns, captionontop, editorshook, showonlyicons);

        }
        #endregion





        #region ReplacePlaceholders
        /// <summary>   Replaces the [PropertyName] placeholders of a template with the property values of an object. </summary>
        /// <param name="obj">      The object whose public properties are used. </param>
        /// <param name="template"> The template. </param>
        /// <returns>   A string. </returns>
        public static string ReplacePlaceholders(object obj, string template)
        {
            // Only public instance properties are used; string.Replace is ordinal and
            // case-sensitive, and placeholders with no matching property stay in the text.
            foreach (var prop in obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                string placeholder = $"[{prop.Name}]";
                var value = prop.GetValue(obj);
                // Example: with Code = 7, "No [Code]" becomes "No 7"; a null property value
                // becomes an empty string.
                template = template.Replace(placeholder, value?.ToString() ?? string.Empty);
            }

            return template;
        }
        #endregion ReplacePlaceholders





        #region BindLOVCaption (CodeCaptionType)
        public static void BindPaymentMethdodsLOVCaption(RepositoryItemLookUpEditBase lookupedit,
                                                         CultureNamesEnum language = CultureNamesEnum._default,
                                                         bool isnullable = false, string nulltext = null)
        {
            List<CodeCaptionPair> codes = new List<CodeCaptionPair>();

            // Code 5 is filtered out, and the remaining items are sorted by code, so the lookup
            // lists them in ascending code order.
            var items = ObjectLists_MyData.GetLOVs(MyDataListTypesEnum.PaymentMethod).Where(x => x.ORMCode != 5)
                                                           .OrderBy(x => x.ORMCode)
                                                           .ToList();

            // User-defined records are skipped, so only the remaining built-in entries reach the
            // lookup.
            foreach (var item in items.Where(p => !p.IsUserRecord()))
            {
                codes.Add(new CodeCaptionPair { Code = item.ORMCode, Caption = item.Caption });
            }

            LOVValue_UI<LOVValue>.BindLOV(lookupedit, codes, nameof(CodeCaptionPair.Code), nameof(CodeCaptionPair.Caption), isnullable, nulltext);
        }
        #endregion



        #region Private utils
        /// <summary>
        /// Height is 15 per line, whatever captionontop is: 3 lines give 45.
        /// </summary>
        private static int SetControlHeight(int numberoflines = 1, bool captionontop = true)
        {
            return (15 * numberoflines);
        }

        #endregion Private utils



        public static void UpdateColumnsForCustomFields(string entity, ListPresenter<T> listPresenter)
        {            
           var cv = listPresenter.gridViewCore;

            // Name, visibility and position are copied out first because the columns themselves
            // are removed next.
            var current_cfs = cv.Columns.Where(p => (p.Tag is string) && (p.Tag as string).Contains("customfield")).Select(p => new { Name = p.Name, Visible = p.Visible, VisibleIndex = p.VisibleIndex }).ToArray();

            foreach (var cf in current_cfs)
            {
                // The index is looked up by name each time because every RemoveAt shifts the later
                // columns.
                var cf_col_index = cv.Columns.IndexOf(cv.Columns.FirstOrDefault(p => p.Name == cf.Name));
                cv.Columns.RemoveAt(cf_col_index);
            }
                        
            var customfields = ORMObject.GetSortedcustomfields_ForEntity(entity);
            if (customfields != null)
            {
                // A custom field is paired with its old column only if that column was visible.
                // Sorting by the old VisibleIndex puts fields that were hidden or new (9999) last.
                // Example: old indexes 4 and 1 sort as 1, 4, then new fields.
                var results = customfields.Select(p => new { Data = p, ColumnPrevious = current_cfs.FirstOrDefault(c => c.Name == p.Code.ToString() && c.Visible) })
                                          .OrderBy(p => (p.ColumnPrevious != null ? p.ColumnPrevious.VisibleIndex : 9999)).ToList();

                //   Re-order and Add Custom-field columns
                for (int i=0; i < results.Count; i++)
                {
                    // The array is built again on every pass; it feeds both column helpers.
                    var cu = customfields.ToArray();
                    var code = results[i].Data.Code.ToString();
                    var fieldview = FieldView_UI.ConfigCommonGridCustomField(code, cu);
                    var columnDef = FieldView_UI.ConfigCommonGridFields(null, code, true, fieldview, cu);
                    //  If Column was previously Visible, Ensure that it is Added at the same position                        
                    if (results[i].ColumnPrevious != null)
                    {
                        // Restoring the old VisibleIndex puts the column back where the user left
                        // it.
                        columnDef.VisibleIndex = results[i].ColumnPrevious.VisibleIndex;
                        columnDef.Visible = true;
                    }
                    else
                    {                       
                        // Fields without a visible previous column are added hidden, with
                        // VisibleIndex -1.
                        columnDef.VisibleIndex = -1;
                        columnDef.Visible = false;
                    }
                    // Columns are inserted at position 0 of the collection; display order comes
                    // from VisibleIndex, not from the collection index.
                    cv.Columns.Insert(0, columnDef);
                }
            }
            // Called after the set of columns changes, including when there are no custom fields
            // and columns were only removed.
            listPresenter.UpdateHiddenColumnsCaption();
        }



        /// <summary>
        /// Nested groups are bound first by recursion, passing the same options, and then the items
        /// of this group are bound.
        /// </summary>
        internal void BindControls(bool read_only = true, bool emptyvalues = false, EventHandler handle_valuechange = null, LayoutControlGroup lcgroup = null)
        {
            var conn = Configuration.conn;
            if (OrmObject != null)
            {
                if (lcgroup == null) lcgroup = LCGroup;
                foreach (var group in lcgroup.Items.OfType<LayoutControlGroup>())
                {
                    BindControls(read_only, emptyvalues, handle_valuechange, group);
                }
                foreach (var i in lcgroup.Items.OfType<LayoutControlItem>())
                {
                    if (i.Control != null && i.Control.Tag is string)
                    {
                        // The control's Tag must contain "[Field]" for a model field or
                        // "[_customField]" for a custom field. Example: Tag "[name]" matches the
                        // attribute whose Field is "name".
                        var ru_info = ORMObject.ModelAttributes[OrmObject.GetType()].FirstOrDefault(p => ((string)i.Control.Tag).Contains($"[{(p.Value.IsCustomField ? "_custom" : "")}{p.Value.Field}]"));
                        // With no match, FirstOrDefault returns a default pair whose Key is null,
                        // and the item is skipped.
                        if (ru_info.Key != null)
                        {
                            if (i.Control is BaseEdit)
                            {
                                BaseEdit be = (i.Control as BaseEdit);
                                if (be != null)
                                {
                                    if (emptyvalues)
                                    {
                                        // emptyvalues clears the editor instead of binding it, but
                                        // read_only still applies below.
                                        be.EditValue = "";
                                    }
                                    else
                                    {
                                        // Formatting is on, and OnPropertyChanged writes each
                                        // change to the object at once rather than on validation.
                                        var b = new Binding("EditValue", OrmObject, ru_info.Key.Name, true, DataSourceUpdateMode.OnPropertyChanged);
                                        // DBNull coming back from the editor is turned into null
                                        // before it is written to the property.
                                        b.Parse += (object sender, ConvertEventArgs e) =>
                                        {
                                            if (e.Value is DBNull)
                                            {
                                                e.Value = null;
                                            }
                                        };

                                        // Existing bindings are cleared so repeated calls do not
                                        // leave two bindings on EditValue.
                                        be.DataBindings.Clear();
                                        be.DataBindings.Add(b);

                                        //  Instruct the editor to limit user input to a maximum number of characters.
                                        var te = be as TextEdit;
                                        if (te != null)
                                        {
                                            // The limit comes from the database metadata for the
                                            // object's table and field; a value of 0 or less
                                            // leaves input unlimited.
                                            var maxLength = conn.GetMaxFieldLength(OrmObject.DBMetaData.Table, ru_info.Value.Field);
                                            if (maxLength > 0) te.Properties.MaxLength = (int)maxLength;
                                        }

                                        // The handler is added on every binding pass.
                                        if (handle_valuechange != null)
                                            be.EditValueChanged += handle_valuechange;

                                        //  Specific additions for problematic editors
                                        ControlUtils.CreateControls(be);
                                    }

                                    if (read_only) be.Properties.ReadOnly = true;
                                }
                            }
                            else
                            {
                                // Controls implementing ICollectionView are left completely
                                // untouched here.
                                if (i.Control is ICollectionView)
                                {
                                    //  Master/Details views take care of their own settings.
                                    continue;
                                }
                                else
                                {
                                    if (i.Control is GridControl)
                                    {
                                        var gc = (i.Control as GridControl);
                                        var gv = (gc.MainView as GridView);

                                        // Auto-population is off, so only the three columns added
                                        // below appear.
                                        gv.OptionsBehavior.AutoPopulateColumns = false;

                                        var value = ru_info.Key.GetValue(OrmObject);
                                        // The property is expected to hold a
                                        // List<CustomFieldValues>; the BindingList wraps that
                                        // list, so grid edits reach the object's list.
                                        gc.DataSource = (value == null) ? null : new BindingList<CustomFieldValues>(value as List<CustomFieldValues>);

                                        //  Only if not ListView (which already have their own cells). This helper is intended to manage ORMObject.List items
                                        //  Setup GridView columns
                                        var attach_edit = new RepositoryItemHyperLinkEdit();
                                        RepositoryItemucAttachmentsEdit.SetupAttachmentEdit(attach_edit);

                                        // Columns show the value, the date-time and the first
                                        // link, which is edited as an attachment hyperlink.
                                        gv.Columns.AddRange(new GridColumn[] { new GridColumn { FieldName = "cufv_value", Visible = true, ColumnEdit = new RepositoryItemTextEdit() },
                                                                               new GridColumn { FieldName = "cufv_datetime", Visible = true },
                                                                               new GridColumn { FieldName = "cufv_link_1", Visible = true, ColumnEdit = attach_edit }
                                                            });

                                        MetaData.EnableEditFormStatic(gv);
                                    }
                                }

                            }
                        }
                    }
                }

            }
            else
            {
                // Without an object, only the text of this group's direct items is cleared; nested
                // groups are not visited.
                if (lcgroup == null) lcgroup = LCGroup;
                for (int row = 0; row < lcgroup.Items.ItemCount; row++)
                {
                    if (lcgroup.Items[row] is LayoutControlItem && (lcgroup.Items[row] as LayoutControlItem).Control != null)
                        (lcgroup.Items[row] as LayoutControlItem).Control.Text = "";
                }
            }
        }


        #region Events
        public void InvokeChange(UIControl_ChangedEventArgs args)
        {
            // The event is raised only when at least one handler is subscribed.
            if (UIControl_Changed != null) UIControl_Changed.Invoke(this, args);
        }
        public event EventHandler<UIControl_ChangedEventArgs> UIControl_Changed;
        #endregion Events

    }
}
