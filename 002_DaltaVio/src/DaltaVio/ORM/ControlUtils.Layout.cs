/*
 * Builds a record form inside a layout group from reflected model properties. It reorders the
 * properties so that custom-field slots follow the order of the given definitions, and skips slots
 * with no loaded definition or not in that list. For each remaining property it creates an editor
 * of the chosen control kind, captions and tags it, and places its layout item in a grid of
 * nocolumns items per row. CreateEditor maps a control kind to a DevExpress editor; enum-backed
 * editors take their items from CreateImageComboBoxItemsForEnumAttr. Editors are created without
 * values, and every value change is reported to the owner with the property's name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.Output.Components;
using ColumnDefinition = DevExpress.XtraLayout.ColumnDefinition;
using CoreFieldTypesEnum = tornevo.Core.ORM.FieldTypesEnum;

namespace DaltaVio.ORM
{
    /// <summary>
    /// The layout generator of the record forms made from a model's attributes (ORMObject_UI: the
    /// custom fields of customers, items and invoices, the attachment edit form; the digital
    /// client registry's use-case groups): one editor per property, chosen by
    /// AnsiComponentsUtils.DecideControlKind (the same choice the console editor makes), captioned
    /// by the property's CommonAttribute (or the custom field's name), laid out nocolumns to a row.
    /// Each item's Tag is the property name (what PropertiesExtensions binds by); each editor's Tag
    /// is "[field]" ("[_customNN] cufi_code:N" for custom fields, plus " focused " while it has the
    /// focus), what ORMObject_UI.BindControls and CustomFields_UI read.
    /// </summary>
    public static partial class ControlUtils
    {
        public static void CreateLayoutItemsStatic<T>(this IUIControlChanges owner, LayoutControlGroup lcg, T obj, string entity,
            CoreFieldTypesEnum? fieldstype,
            (Dictionary<PropertyInfo, ModelAttributes> modelpropertyattributes, Dictionary<PropertyInfo, CommonAttribute> commonpropertyattributes) controlattributes,
            CustomField[] customfields, bool clearGroup, ColumnDefinition columnDefinition, List<LayoutItemContainer> groups,
            int internal_col, int nocolumns, bool? captionontop, Action<LayoutControlItem, PropertyInfo> editorshook, bool showonlyicons)
        {
            // With no group or no model attributes nothing is built, and the group is not cleared
            // either.
            if (lcg == null || controlattributes.modelpropertyattributes == null)
                return;
            // Keeps at least one column, which also keeps the modulo below from dividing by zero.
            nocolumns = Math.Max(1, nocolumns);
            var layout = lcg.Owner as LayoutControl;
            // Redraws wait until EndUpdate in the finally block, so an exception midway still ends
            // the update.
            layout?.BeginUpdate();
            try
            {
                if (clearGroup)
                    lcg.Clear();

                var ormobject = obj as ORMObject;
                // Normal properties keep the model's order; custom-field slots follow in the order
                // of the definitions given (Order, then list), unknown slots last.
                var props = controlattributes.modelpropertyattributes.Keys.ToList();
                // Only custom-field slots get a rank. The rank is their definition's index in
                // customfields, or int.MaxValue when there is no loaded definition, no list, or
                // the code is not in the list.
                var customOrder = new Dictionary<PropertyInfo, int>();
                foreach (var p in props)
                {
                    var ma = controlattributes.modelpropertyattributes[p];
                    if (ma != null && ma.IsCustomField)
                    {
                        var def = ormobject?.GetCustomFieldByFieldName(p.Name);
                        int ind = def != null && def.Finished && customfields != null ? Array.FindIndex(customfields, c => c.Code == def.Object.Code) : -1;
                        customOrder[p] = ind < 0 ? int.MaxValue : ind;
                    }
                }
                // OrderBy is stable, so slots of equal rank keep model order. Example:
                // customfields [A, B] and properties p1, c1 (field B), c2 (field A), c3 (no
                // definition) give p1, c2, c1, c3.
                props = props.Where(p => !customOrder.ContainsKey(p))
                    .Concat(customOrder.OrderBy(kv => kv.Value).Select(kv => kv.Key)).ToList();

                LayoutControlItem rowStart = null, previous = null;
                int col = internal_col;
                foreach (var prop in props)
                {
                    // A property whose attribute entry is null is treated as having default
                    // ModelAttributes.
                    var ma = controlattributes.modelpropertyattributes[prop] ?? new ModelAttributes();
                    CommonAttribute common = null;
                    controlattributes.commonpropertyattributes?.TryGetValue(prop, out common);

                    CustomField cf = null;
                    if (ma.IsCustomField)
                    {
                        var def = ormobject?.GetCustomFieldByFieldName(prop.Name);
                        if (def == null || !def.Finished) continue; // a slot with no definition is not shown
                        cf = def.Object;
                        // With a customfields list only the listed fields are shown; a null list
                        // shows every defined field.
                        if (customfields != null && !customfields.Any(c => c.Code == cf.Code)) continue;
                    }

                    var kind = AnsiComponentsUtils.DecideControlKind(prop.PropertyType, ma, cf != null, cf?.cufi_type, entity);
                    var editor = CreateEditor(kind, prop, ma, cf);
                    // The caption is the custom field's name. Otherwise it is the CommonAttribute
                    // short description, then its description, then the model description, then
                    // the property name.
                    string caption = cf != null ? cf.cufi_name
                        : common?.ShortDescription ?? common?.Description ?? (string.IsNullOrEmpty(ma.Description) ? prop.Name : ma.Description);

                    // The binders parse this tag: the field in brackets, plus the code for a
                    // custom field. For example, field 3 with code 12 gives "[_custom3]
                    // cufi_code:12 ".
                    editor.Tag = cf != null
                        ? $"[_custom{ma.Field}] cufi_code:{cf.Code} "
                        : $"[{ma.Field ?? prop.Name}]";
                    editor.Name = "ed_" + prop.Name;
                    if (cf != null)
                    {
                        // CustomFields_UI edits the definition of the field that has the focus.
                        editor.Enter += (s, e) => { if (editor.Tag is string t && !t.Contains(" focused ")) editor.Tag = t + " focused "; };
                        editor.Leave += (s, e) => { if (editor.Tag is string t) editor.Tag = t.Replace(" focused ", " "); };
                    }
                    // Only BaseEdit editors report changes. The lambda captures this loop's prop
                    // and be, so each editor reports its own property.
                    if (editor is BaseEdit be)
                        be.EditValueChanged += (s, e) => owner?.InvokeChange(new UIControl_ChangedEventArgs { BoundProperty = prop.Name, Edit = be });

                    var item = new LayoutControlItem { Name = "lci_" + prop.Name, Text = caption, Tag = prop.Name };
                    if (captionontop == true)
                        item.TextLocation = DevExpress.Utils.Locations.Top;
                    // A field is mandatory through the custom field's required flag or the model's
                    // DataProvision. It gets an asterisk that renders bold because HTML captions
                    // are enabled just below.
                    if (cf?.cufi_required == true || ma.DataProvision == DataProvision.Mandatory)
                        item.Text = caption + " <b>*</b>";
                    item.AllowHtmlStringInCaption = true;

                    // nocolumns items to a row: the first of a row goes under the previous row,
                    // the others to the right of the previous item.
                    bool newRow = col % nocolumns == 0 || ma.NewLine || kind == AnsiComponentsUtils.ControlKind.MemoEdit || kind == AnsiComponentsUtils.ControlKind.MemoEdit_CustomMemo;
                    // Example with nocolumns 2 and three plain fields: the first starts a row (col
                    // becomes 1), the second goes to its right (col 2), and the third starts a row
                    // under the first because 2 % 2 is 0. The first item always starts a row
                    // because previous is null, and that also resets col.
                    if (newRow || previous == null)
                    {
                        // Each new row is inserted under the first item of the row before it.
                        if (rowStart == null) lcg.AddItem(item);
                        else lcg.AddItem(item, rowStart, InsertType.Bottom);
                        rowStart = item;
                        col = 0;
                    }
                    else
                        lcg.AddItem(item, previous, InsertType.Right);
                    // The editor is attached only once the item is already in the group.
                    item.Control = editor;
                    previous = item;
                    col++;
                    // A memo fills its row.
                    if (kind == AnsiComponentsUtils.ControlKind.MemoEdit || kind == AnsiComponentsUtils.ControlKind.MemoEdit_CustomMemo)
                        col = 0;

                    // The hook runs last, after the item is placed and holds its editor, so it can
                    // adjust either one.
                    editorshook?.Invoke(item, prop);
                }
            }
            finally
            {
                layout?.EndUpdate();
            }
        }

        /// <summary>The editor of one control kind (values bound later by the caller).</summary>
        static Control CreateEditor(AnsiComponentsUtils.ControlKind kind, PropertyInfo prop, ModelAttributes ma, CustomField cf)
        {
            // Nullable types are unwrapped, so a nullable enum still gets its values listed.
            var type = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
            switch (kind)
            {
                case AnsiComponentsUtils.ControlKind.MemoEdit:
                case AnsiComponentsUtils.ControlKind.MemoEdit_CustomMemo:
                    return new MemoEdit { Height = 60 };
                case AnsiComponentsUtils.ControlKind.HyperLinkEdit:
                    return new HyperLinkEdit();
                case AnsiComponentsUtils.ControlKind.LabelControl:
                    {
                        // The label kind becomes a read-only TextEdit, not a label control.
                        var t = new TextEdit();
                        t.Properties.ReadOnly = true;
                        return t;
                    }
                case AnsiComponentsUtils.ControlKind.ColorEdit:
                    return new ColorEdit();
                case AnsiComponentsUtils.ControlKind.SpinEdit_Integer:
                    {
                        var s = new SpinEdit();
                        s.Properties.IsFloatValue = false;
                        // Whole numbers: float values are off and the mask has no decimals.
                        s.Properties.EditMask = "n0";
                        return s;
                    }
                case AnsiComponentsUtils.ControlKind.SpinEdit_DecimalOrMoney:
                    {
                        var s = new SpinEdit();
                        s.Properties.IsFloatValue = true;
                        // Decimals follow RoundingDecimals, or two when it is not positive.
                        // RoundingDecimals 4 gives "n4", and 0 gives "n2".
                        s.Properties.EditMask = "n" + (ma.RoundingDecimals > 0 ? ma.RoundingDecimals : 2);
                        return s;
                    }
                case AnsiComponentsUtils.ControlKind.CheckEdit:
                    {
                        var c = new CheckEdit();
                        // The check box has no caption of its own; the layout item's text labels
                        // it.
                        c.Properties.Caption = "";
                        return c;
                    }
                case AnsiComponentsUtils.ControlKind.CheckedComboBox_EnumArray:
                    {
                        var c = new CheckedComboBoxEdit();
                        // For an array type such as E[], the items come from E.
                        var et = type.IsArray ? type.GetElementType() : type;
                        foreach (var item in CreateImageComboBoxItemsForEnumAttr(et))
                            c.Properties.Items.Add(new CheckedListBoxItem(item.Value, item.Description));
                        return c;
                    }
                case AnsiComponentsUtils.ControlKind.ImageComboBox_Enum:
                case AnsiComponentsUtils.ControlKind.ImageComboBoxEdit:
                case AnsiComponentsUtils.ControlKind.RadioGroup:
                    {
                        var c = new ImageComboBoxEdit();
                        // The radio-group kind also gets this combo. Items are filled only for
                        // enum types, so any other type gets an empty combo.
                        if (type.IsEnum)
                            c.Properties.Items.AddRange(CreateImageComboBoxItemsForEnumAttr(type));
                        return c;
                    }
                case AnsiComponentsUtils.ControlKind.DateEdit:
                    {
                        var d = new DateEdit();
                        // Only date-time custom fields also show the time, through the general "g"
                        // format; other dates keep the default format.
                        if (cf?.cufi_type == CustomFieldsTypesEnum.DateTime)
                        {
                            d.Properties.Mask.EditMask = "g";
                            d.Properties.DisplayFormat.FormatString = "g";
                        }
                        return d;
                    }
                case AnsiComponentsUtils.ControlKind.TokenEdit:
                case AnsiComponentsUtils.ControlKind.LookUpEdit_CustomLookupText:
                case AnsiComponentsUtils.ControlKind.TextEdit_CustomText:
                case AnsiComponentsUtils.ControlKind.ButtonEdit_Default:
                // The token, lookup, button and custom text kinds, and any kind not listed, become
                // a plain TextEdit.
                default:
                    return new TextEdit();
            }
        }

        /// <summary>
        /// One combo item per value of the enum: its CommonAttribute short description (else its
        /// Description attribute, else its name), the value itself as the item's value.
        /// </summary>
        public static ImageComboBoxItem[] CreateImageComboBoxItemsForEnumAttr(Type enumType)
        {
            // A null or non-enum type gives an empty array, not an exception.
            if (enumType == null || !enumType.IsEnum)
                return new ImageComboBoxItem[0];
            var items = new List<ImageComboBoxItem>();
            foreach (var value in Enum.GetValues(enumType))
            {
                // The field is looked up by the value's name so that its attributes can give the
                // caption.
                var field = enumType.GetField(value.ToString());
                var common = field?.GetCustomAttributes(false).OfType<CommonAttribute>().FirstOrDefault();
                var descr = common?.ShortDescription ?? common?.Description
                    ?? field?.GetCustomAttributes(false).OfType<DescriptionAttribute>().FirstOrDefault()?.Description;
                // A value with no description, or a blank one, is captioned by its name.
                if (string.IsNullOrWhiteSpace(descr)) descr = value.ToString();
                // Values marked internal stay out of the user's choices.
                if (common != null && common.Visibility == MessageVisibility.Internal) continue;
                // Image index -1 gives the item no image.
                items.Add(new ImageComboBoxItem(descr, value, -1));
            }
            return items.ToArray();
        }
    }
}
