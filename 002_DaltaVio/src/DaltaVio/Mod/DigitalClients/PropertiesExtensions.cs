using DaltaVio.DX.Controls;
using DaltaVio.DX.Controls.DXLayout;
using DaltaVio.ORM;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraLayout;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils.Reflection;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Reflection;
using Tlk.API.Utils;
using tornevo.Core.API.Utils;

namespace DaltaVio.Mod.DigitalClients
{
    /// <summary>
    /// Static helpers that connect layout items to model properties by matching each item's string
    /// Tag to a property name, ignoring case.
    /// </summary>
    public static class PropertiesExtensions
    {
        /// <summary>
        /// Assigns properties, with attributes to controls within a given object
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, LayoutControlItem> AssignPropertiesToControls<TClass>(
            Dictionary<PropertyInfo, IGroupAttributeA[]> modelProps, 
            TClass targetInstance, 
            LayoutControlGroup[] groups, 
            bool subscribe,
            bool setValues,
            DXErrorProvider dxErrorProvider)
        {
            var buddies = new Dictionary<string, LayoutControlItem>();

            var targetProps = typeof(TClass).GetProperties(BindingFlags.Instance | BindingFlags.Public);

            // Walks every item nested in the given groups; only LayoutControlItems whose Tag is a
            // string take part, all others are skipped.
            foreach (var ctrl in groups.SelectMany(x => x.GetAllItemsRecursive()))
            {

                if (ctrl is LayoutControlItem layoutItem &&
                    layoutItem.Tag is string tagName)
                {
                    // Find matching property in target object
                    var bindProp = targetProps.FirstOrDefault(x =>
                        x.Name.EqNoCase(tagName));

                    // Find attributes
                    var attrs = modelProps.FirstOrDefault(x =>
                        x.Key.Name.EqNoCase(tagName));

                    // An item is skipped only when the described model has no property with that
                    // name; a match in modelProps with no public instance property on TClass still
                    // goes on, with bindProp left null.
                    if (attrs.Key == null)
                    {
                        Log.WriteLineDebug($"Property not found: {tagName} in {typeof(TClass).Name}");
                        continue;
                    }

                    Log.WriteLineDebug($"Property found: {tagName} in {typeof(TClass).Name}");

                    // Apply attribute settings to controls
                    AssignPropertyToControl(attrs.Key, attrs.Value, layoutItem);

                    // Check for duplicate Tag/ Key entries in Buddies
                    tagName = layoutItem.Tag as string;
                    // A repeated Tag is only logged; the later item replaces the earlier one, so
                    // the returned map holds the last item seen for each name.
                    if (buddies.ContainsKey(tagName))
                    {
                        Log.WriteLine($"Duplicate tag found: {tagName}");
                    }

                    // Set into our Buddies
                    buddies[tagName] = layoutItem;

                    // Set initial value 
                    if (setValues) 
                        HandleValue(bindProp, layoutItem, targetInstance);

                    // Subscribe to changing value event
                    if (subscribe)  
                        BindProperty(bindProp, layoutItem, targetInstance, dxErrorProvider);
                }
            }

            // Keys are the Tag strings as written on the items, not the property names.
            return buddies;
        }


        /// <summary>
        /// Handles a binding value, either setting an object value from a control, or setting control value from an instance
        /// </summary>
        /// <typeparam name="TClass"></typeparam>
        /// <param name="bindProp">The property that has a binding</param>
        /// <param name="layoutItem">Containing Control</param>
        /// <param name="targetInstance">The target instance on an object value source, if null, then it is a value target</param>
        public static Result HandleValue<TClass>(PropertyInfo bindProp, LayoutControlItem layoutItem, TClass targetInstance)
        {
            var result = new Result();

            // Because the check below returns an error when targetInstance is null, only the
            // instance-to-control path is reached for a null check; the control-to-instance branch
            // runs only for a non-null value where isSource is already true.
            bool isSource = targetInstance != null;

            try
            {
                // Validate inputs
                if (bindProp == null || (layoutItem is not SimpleLabelItem && layoutItem?.Control == null) || targetInstance == null)
                {
                    result.AddError($"Invalid binding parameters for: {bindProp?.Name ?? "?"}");
                    return result;
                }

                // A label has no editor, so the value is appended to its caption; calling this
                // twice on the same label appends the value a second time, for example "Name: A:
                // A".
                if (layoutItem is SimpleLabelItem simpleLabel)
                {
                    var proxyValue = bindProp.GetValue(targetInstance);
                    var proxyString = ReflectionUtils.ConvertTo<string>(proxyValue);

                    simpleLabel.Text += ": " + proxyString;
                }



                // not all items hold a control (like simple label)
                System.Windows.Forms.Control control = layoutItem.Control as System.Windows.Forms.Control;
                // Items may hold non-Windows-Forms or plain controls; only controls exposing an
                // EditValue property get or set a value, others are left untouched without an
                // error.
                if (control != null)
                {
                    // Get the EditValue property of the editor
                    var ctrlValueProp = control.GetType().GetProperty("EditValue");
                    if (ctrlValueProp != null)
                    {
                        if (isSource)
                        {
                            var proxyValue = bindProp.GetValue(targetInstance);
                            var ctrlValue = ReflectionUtils.ConvertTo<object>(proxyValue);
                            ctrlValueProp.SetValue(control, ctrlValue);
                        }
                        else
                        {
                            var ctrlValue = ctrlValueProp.GetValue(control);
                            var proxyValue = ReflectionUtils.ConvertTo<object>(ctrlValue);
                            bindProp.SetValue(targetInstance, proxyValue);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are gathered into the returned Result instead of being thrown, so the
                // caller must inspect it.
                result.AddException(ex, $"Error handling value for {bindProp.Name}");
            }

            return result;
        }

        /// <summary>
        /// Binds the property value to the control
        /// </summary>
        /// <typeparam name="TBind"></typeparam>
        /// <param name="targetInstance"></param>
        /// <param name="bindProp"></param>
        /// <param name="layoutItem"></param>
        /// <param name="dxErrorProvider"></param>
        public static Result BindProperty<TBind>(PropertyInfo bindProp, LayoutControlItem layoutItem, TBind targetInstance, DXErrorProvider dxErrorProvider)
        {
            // The returned Result only reports failures while subscribing; errors raised later
            // inside the handler are added to this same object after it has been returned.
            var result = new Result();

            try
            {
                // Validate inputs
                if (bindProp == null || layoutItem?.Control == null || targetInstance == null)
                {
                    result.AddError($"Invalid binding parameters");
                    return result;
                }

                var control = layoutItem.Control;
                var controlType = control.GetType();

                // Find the event we need to subscribe to
                var changedEvt = controlType.GetEvent("EditValueChanged");

                // Get the EditValue property of the editor
                var editValueProp = controlType.GetProperty("EditValue");

                // Controls without an EditValueChanged event are skipped without an error.
                if (changedEvt != null)
                {
                    // Create the event handler
                    EventHandler handler = (sender, e) =>
                    {
                        try
                        {
                            // Get the new value from the control
                            var ctrlValue = editValueProp.GetValue(control);
                            object proxyValue = null;

                            // Integer properties are converted to int explicitly so reflection can
                            // assign them; for int? this conversion also runs, so the result for
                            // an empty editor depends on ConvertTo.
                            if (IsInteger(bindProp.PropertyType))
                                proxyValue = ReflectionUtils.ConvertTo<int>(ctrlValue);
                            else
                                proxyValue = ReflectionUtils.ConvertTo<object>(ctrlValue);


                            // Set the value on your bound object
                            bindProp.SetValue(targetInstance, proxyValue);


                            // Clear the error on successful edit
                            DCLClientControlBase.ClearControlError(dxErrorProvider, control);
                        }
                        catch (Exception ex)
                        {
                            // A failed conversion leaves the previous value on the instance and
                            // keeps the control's validation error.
                            result.AddException(ex, $"Error updating property {bindProp.Name}");
                        }
                    };

                    // Subscribe to the event
                    changedEvt.AddEventHandler(control, handler);
                }
            }
            catch (Exception ex)
            {
                result.AddException(ex);
            }

            return result;
        }


        /// <summary>
        /// Nullable&lt;int&gt; is accepted along with int; the IsNullable check adds nothing beyond
        /// the type comparison.
        /// </summary>
        static bool IsInteger(Type _type)
        {
            return _type == typeof(int) || (Tlk.API.Utils.TypeExtensions.IsNullable(_type) && _type == typeof(int?));
        }

        /// <summary>
        /// Converts a key and Group Attributes to a LayoutControlItem decorated control
        /// </summary>
        /// <param name="key"></param>
        /// <param name="attributes"></param>
        /// <returns></returns>
        public static void AssignPropertyToControl(PropertyInfo key, IGroupAttributeA[] attributes, LayoutControlItem layoutItem)
        {
            // The editor is null when the item holds something other than a BaseEdit.
            var editor = layoutItem.Control as BaseEdit;

            // Customize common edit properties
            var attrCommon = attributes.FirstOrDefault(x => x is CommonAttribute) as CommonAttribute;
            // Only the first attribute of each kind is used when several are present.
            var attrProvision = attributes.FirstOrDefault(x => x is ModelPropertyAPIAttribute) as ModelPropertyAPIAttribute;


            if (attrCommon != null)
            {
                // The caption comes from ShortDescription and replaces any text set in the
                // designer.
                layoutItem.Text = attrCommon.ShortDescription;
            }

            // The mandatory marker is applied only for DataProvision.Mandatory; other provisions
            // leave the editor state as it is.
            if (attrProvision != null && attrProvision.Provision == DataProvision.Mandatory)
                MetaData.ApplyMandatoryStateOnly(layoutItem, true);


            // Customizing how we create items is found here
            // https://supportcenter.devexpress.com/ticket/details/t305365/layoutcontrol-how-to-create-a-custom-layoutcontrolitem-that-contains-a-specific-child-editor

            if (key.PropertyType.IsEnum || Tlk.API.Utils.TypeExtensions.IsNullableEnum(key.PropertyType))
            {
                // Enum items are added only to an empty ImageComboBoxEdit, so items added in the
                // designer or by an earlier call are not duplicated.
                var ce = editor as ImageComboBoxEdit;
                if (ce != null && ce.Properties.Items.Count == 0)
                {
                    // For a nullable enum the underlying enum type supplies the items, for example
                    // int? style Nullable<Color> lists the Color values.
                    var enumType = Nullable.GetUnderlyingType(key.PropertyType) ?? key.PropertyType;
                    ce.Properties.Items.AddRange(ControlUtils.CreateImageComboBoxItemsForEnumAttr(enumType));
                }
            }
        }
    }
}
