/*
 * Turns the properties of an ORM object into Spectre.Console prompts and writes the answers back
 * onto the object. The list overload of EditPropertyWithConsole gets the editable properties from
 * ORMObjectUtils and edits them one by one, adding a running "[n/total]" prefix to each label. For
 * each property, DecideControlKind picks a control kind from the widget attribute and the property
 * type, and that kind picks the prompt type. ConfigureRender styles the prompt with a theme from
 * AllThemes and shows it through the shared console output. BindCommon then turns the answer into
 * the property's type and sets the property.
 */
using ConsoleUI.Utils;
using tornevo.Core.API;
using tornevo.Core.API.Utils.Reflection;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;
using Spectre.Console;
using System.Reflection;
using Tlk.API.Utils;

namespace tornevo.Core.Output.Components
{
    public static class AnsiComponentsUtils
    {
        /// <summary>
        /// The values DecideControlKind returns; EditPropertyWithConsole maps each one to a Spectre
        /// prompt or to a "Skipping unsupported" line.
        /// </summary>
        public enum ControlKind
        {
            Unknown,                    // default placeholder

            // String controls
            MemoEdit,                   // attr.Widget==Memoedit
            HyperLinkEdit,              // attr.Widget==LinkEdit
            LabelControl,               // attr.Widget==Label
            ImageComboBoxEdit,          // attr.Widget==ComboBox
            LookUpEdit_CustomLookupText,      // CF LookupText with a string entity

            TextEdit_CustomText,        // CF Text
            MemoEdit_CustomMemo,        // CF Memo

            // Custom Fields Color
            ColorEdit,                  // attr.Widget==ColorEdit

            // Numeric custom fields (Numeric, Money)
            SpinEdit_Integer,           // if property type is int/long/etc
            /// <summary>
            /// Also chosen when a custom field of type Numeric or Money has a non-integer property
            /// type, such as a string.
            /// </summary>
            SpinEdit_DecimalOrMoney,    // if property type is decimal/double/etc. or CF Money

            // Custom Fields Bool
            CheckEdit,                  // bool or CF CheckBox, attr.Widget==CheckEdit

            // Meta Attributes
            RadioGroup,                 // attr.Widget==RadioGroup

            // Arrays
            CheckedComboBox_EnumArray,  // enum array

            // Enums
            ImageComboBox_Enum,         // any <Enum> or nullable <Enum> property type

            // Custom Fields DateTime
            DateEdit,                   // DateTime or CF DateTime/Date

            // Basic Tags    
            TokenEdit,                  // string property with attr.Widget==TokenEdit

            // Default if none above match
            ButtonEdit_Default

       }
    

        /// <summary>
        /// The checks run in a fixed order and the first match wins, so explicit widgets beat
        /// type-based rules. For example, an int property with Widget == CheckEdit returns
        /// SpinEdit_Integer, because the numeric check comes before the bool check. A float
        /// property matches no type list here and falls through to ButtonEdit_Default.
        /// </summary>
        public static ControlKind DecideControlKind(Type propType, ModelAttributes attr, bool isCustomField, CustomFieldsTypesEnum? cfType, object entity)
        {
            if (attr.Widget == ModelWidgets.Memoedit)
            {
                return ControlKind.MemoEdit;
            }
            if (attr.Widget == ModelWidgets.LinkEdit)
            {
                return ControlKind.HyperLinkEdit;
            }
            if (attr.Widget == ModelWidgets.Label)
            {
                return ControlKind.LabelControl;
            }
            if (attr.Widget == ModelWidgets.ComboBox)
            {
                return ControlKind.ImageComboBoxEdit;
            }

            // Needs all three conditions; a LookupText custom field whose entity is not a string
            // falls through to the later checks.
            if (isCustomField && cfType == CustomFieldsTypesEnum.LookupText && entity is string)
            {
                return ControlKind.LookUpEdit_CustomLookupText;
            }
      
            if (isCustomField && cfType == CustomFieldsTypesEnum.Text)
            {
                return ControlKind.TextEdit_CustomText;
            }
            if (isCustomField && cfType == CustomFieldsTypesEnum.MemoText)
            {
                return ControlKind.MemoEdit_CustomMemo;
            }

            if (attr.Widget == ModelWidgets.ColorEdit)
            {
                return ControlKind.ColorEdit;
            }

            // Numeric CF
            if (propType == typeof(double) ||
                 propType == typeof(double?) ||
                 propType == typeof(decimal) ||
                 propType == typeof(decimal?) ||
                 propType == typeof(int) ||
                 propType == typeof(int?) ||
                 propType == typeof(long) ||
                 propType == typeof(long?)
                 || (isCustomField && (cfType == CustomFieldsTypesEnum.Numeric || cfType == CustomFieldsTypesEnum.Money)))
            {
                // Only int and long, nullable or not, count as integers. Every other match,
                // including a custom field whose property is a string, becomes the decimal/money
                // kind.
                return propType == typeof(int) || propType == typeof(int?) || propType == typeof(long) || propType == typeof(long?)
                    ? ControlKind.SpinEdit_Integer
                    : ControlKind.SpinEdit_DecimalOrMoney;
            }

            // Bool CF
            if (propType == typeof(bool) 
                || propType == typeof(bool?) 
                || attr.Widget == ModelWidgets.CheckEdit
                || (isCustomField && cfType == CustomFieldsTypesEnum.CheckBox))
            {
                return ControlKind.CheckEdit;
            }

            if (attr.Widget == ModelWidgets.RadioGroup)
            {
                return ControlKind.RadioGroup;
            }

            // Tested before the plain enum check, because an enum array is not an enum type
            // itself.
            if (propType.IsArray && propType.GetElementType()?.IsEnum==true)
            {
                return ControlKind.CheckedComboBox_EnumArray;
            }

            // Enum property
            if (propType.IsEnum  || propType.IsNullableEnum())
            {
                return ControlKind.ImageComboBox_Enum;
            }

            if (propType == typeof(DateTime)
                || propType == typeof(DateTime?)
                || (isCustomField && (cfType == CustomFieldsTypesEnum.DateTime 
                                        || cfType == CustomFieldsTypesEnum.Date)))
            {
                return ControlKind.DateEdit;
            }

            // TokenEdit applies only to string properties; a TokenEdit widget on any other type
            // ends in ButtonEdit_Default.
            if (propType == typeof(string) && attr.Widget == ModelWidgets.TokenEdit)
            {
                return ControlKind.TokenEdit;
            }

            return ControlKind.ButtonEdit_Default;

        }
      
        /// <summary>
        /// Edits every property returned by PrepareModelPropertyLists, in list order, and sets each
        /// answer on target right away. inherit, entity and fieldstype go unchanged to
        /// PrepareModelPropertyLists.
        /// </summary>
        public  static void EditPropertyWithConsole<T>(T target, StyleTheme styleTheme, bool inherit = false, string entity = null, FieldTypesEnum fieldstype = FieldTypesEnum.NormalOnly) where T : ORMObject, new()
        {

            // FIELDS LOOP
            var (proplist, commonlist) = ORMObjectUtils.PrepareModelPropertyLists(target, inherit, entity, fieldstype);
            int total = proplist.Count;
            int count=0;

            foreach (var (prop, attr) in proplist)
            {
                count++;
                // In Spectre markup "[[" is an escaped bracket, so the third of ten properties
                // shows as "[3/10]", in gray and bold.
                string num = $"{ColorUtils.Gray($"[[{count}/{total}]]")}".AnsiBold() ;

                CommonAttribute common;
                // A property with no entry in commonlist gets a null CommonAttribute.
                common = commonlist.TryGetValue(prop, out common) ? common : null;
                EditPropertyWithConsole<T>(target, num, prop, attr, common, styleTheme);

            }
        }

        /// <summary>
        /// Custom-field values are fixed here (false, null, null), so none of the custom-field
        /// branches of DecideControlKind can match from this caller. Kinds are chosen only from the
        /// widget attribute and the property type.
        /// </summary>
        public static void EditPropertyWithConsole<T>(T target, string labelPrefix, PropertyInfo prop, ModelAttributes attr, CommonAttribute commonAttr, StyleTheme styleTheme) where T : ORMObject, new()
        {
            bool isCustomField = false;
            CustomFieldsTypesEnum? cfType = null;
            string entity = null;

            var controlKind = DecideControlKind(prop.PropertyType, attr, isCustomField, cfType, entity);

            // With TEST_THEMES on, the same property is prompted once for each StyleTheme value,
            // and each answer is bound in turn. Each value must then have a key in AllThemes or
            // the indexer throws.
            var all = TEST_THEMES ? Enum.GetValues<StyleTheme>()
                .SelectToArray(x => AllThemes[x]) : new[] { AllThemes[styleTheme] };


            // Prepare ControlInfo:
            var info = new ControlInfo(prop.GetValue(target), labelPrefix, true, prop, attr, commonAttr);


            IEnumerable<string> enumOptions = null;
            if (controlKind == ControlKind.ImageComboBox_Enum
                || controlKind == ControlKind.CheckedComboBox_EnumArray)
            {
                // A nullable enum is unwrapped so that the names come from the enum type itself.
                var t = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
                enumOptions = Enum.GetNames(t);
            }

            // Usually one pass. When several themes are tested, the last answer is the one left on
            // the property.
            foreach (var styles in all)
            {
                string promptLabel = styles.GetPromptLabel(info);

                switch (controlKind)
                {
                    case ControlKind.LabelControl:
                        AnsiConsole.MarkupLine(promptLabel);
                        break;

                    case ControlKind.MemoEdit:
                    case ControlKind.TextEdit_CustomText:
                    case ControlKind.MemoEdit_CustomMemo:
                    case ControlKind.TokenEdit:
                    case ControlKind.ButtonEdit_Default:
                        {
                            string input = null;
                            string label = promptLabel;

                            // Every text-like kind uses the same plain string prompt; memo, token
                            // and button kinds differ only in name here.
                            TextPrompt<string> p = new TextPrompt<string>(label);
                            input = p.ConfigureRender<string>(info, styles);
                            BindCommon(p, prop, info, target, input, true);
                            break;
                        }

                    case ControlKind.CheckEdit:
                        {
                            bool? input = null;

                            ConfirmationPrompt c = new ConfirmationPrompt(promptLabel);
                            // Asks for bool and passes .Value to BindCommon, which sets the
                            // property with the answer unchanged.
                            input = c.ConfigureRender<bool>(info, styles);

                            BindCommon(c, prop, info, target, input.Value, true);

                            break;
                        }

                    case ControlKind.ImageComboBoxEdit:
                    case ControlKind.LookUpEdit_CustomLookupText:
                    case ControlKind.RadioGroup:
                    case ControlKind.ImageComboBox_Enum:
                        {
                            string input = null;
                            // Choices come only from enumOptions, which is filled only for the
                            // enum kinds; ImageComboBoxEdit, LookUp and RadioGroup get an empty
                            // choice list.
                            SelectionPrompt<string> p = new SelectionPrompt<string>().Title(promptLabel)
                                .AddChoices(enumOptions ?? Array.Empty<string>());

                            input = p.ConfigureRender<string>(info, styles);

                            BindCommon(p, prop, info, target, input, true);

                            break;
                        }
                    case ControlKind.CheckedComboBox_EnumArray:
                        {
                            List<string> input = null;
                            MultiSelectionPrompt<string> p = new MultiSelectionPrompt<string>()
                                .Title(promptLabel)
                                .AddChoices(enumOptions ?? Array.Empty<string>());

                            input = p.ConfigureRender<List<string>>(info, styles);

                            // Bind 
                            BindCommon(p, prop, info, target, input, setValue: false);

                            
                            break;
                        }

                    case ControlKind.SpinEdit_Integer:
                    case ControlKind.SpinEdit_DecimalOrMoney:
                        {
                            object input = null;
                            // Both numeric kinds read an int through TextPrompt<int>; the numeric
                            // validator is added in ConfigureTextPrompt.
                            var p = new TextPrompt<int>(styles.GetPromptLabel(info));
                            int inp = p.ConfigureRender<int>(info, styles);
                            input = BindCommon(p, prop, info, target, inp, true);

                        }
                        break;
                    case ControlKind.ColorEdit:
                    case ControlKind.DateEdit:
                    default:
                        // continue goes on to the next theme; nothing follows the switch, so it
                        // acts like break.
                        AnsiConsole.MarkupLine($"[grey]Skipping unsupported {controlKind} for {info.label}[/]");
                        continue;
                }
            }
        }

        /// <summary>
        /// Converts a prompt answer into the property's value and, if setValue is still true,
        /// writes it to target. The prompt's runtime type chooses the conversion: confirmation and
        /// text answers are kept as they are, and selections are parsed as enum names. A null
        /// result or a false setValue leaves the property untouched, but the value is still
        /// returned.
        /// </summary>
        public static object BindCommon<T>(IPrompt<T> prompt, PropertyInfo prop, ControlInfo info, object target, T input, bool setValue)
        {
            // With no target there is nothing to bind, so the prompt's answer is dropped.
            if (target == null)
                return null;

            // e.g. assignment
            var value = input as object;

            switch (prompt)
            {
                 case ConfirmationPrompt p:
                    break;
                case TextPrompt<T> p:
                    break;
                case SelectionPrompt<string> p:
                     // A property that is not an enum gets null back here, so a selection on a
                     // string property is never assigned.
                     value = BindSelectionPrompt(prop, target, input as string, ref setValue);
                    break;
                case MultiSelectionPrompt<T> p:
                    value = BindMultiSelectionPrompt(prop, target, input as List<string>, ref setValue);
                    break;
            }

            // The single & evaluates both sides, but the outcome is the same as with &&.
            if (value != null & setValue)
            {
                // UpdateValue can replace the value before it is set; if it returns null, or info
                // is null, the parsed value is used.
                value = info?.UpdateValue(prop, value) ?? value;
                prop.SetValue(target, value);
            }
            return value;
        }
        /// <summary>
        /// Parses each selected name into the array's element type; names come from Enum.GetNames,
        /// so they match exactly. The result is an object[] of boxed enum values.
        /// </summary>
        private static object BindMultiSelectionPrompt(PropertyInfo prop, object target, List<string> input, ref bool setValue)
        {
            object[] result = null;

            Type enumType = prop.PropertyType.GetElementType();
            result = input.Select(x => Enum.Parse(enumType, x)).ToArray();

            return result;
        }
        /// <summary>
        /// Handles plain and nullable enum properties by parsing into the underlying enum; any
        /// other property type gives null.
        /// </summary>
        private static object BindSelectionPrompt(PropertyInfo prop, object target, string input, ref bool setValue)
        {
           
            object result = null;
            if (prop.PropertyType.IsEnum || Nullable.GetUnderlyingType(prop.PropertyType)?.IsEnum == true)
            {
                Type enumType = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;

                result = Enum.Parse(enumType, input);
            }


            return result;
        }

   
        /// <summary>
        /// Styles the prompt with no ControlInfo, so no label, default or validation from a
        /// property is applied.
        /// </summary>
        public static IPrompt<T> Configure<T>(this IPrompt<T> prompt, StyleTheme? theme = null)
        {
            return prompt.Configure(null, theme);
        }

        /// <summary>
        /// Styles a prompt without showing it. A null theme falls back to the current theme of the
        /// shared console output.
        /// </summary>
        public static IPrompt<T> Configure<T>(this IPrompt<T> prompt, ControlInfo info, StyleTheme? theme = null)
        {
            IAnsiConsoleStyles styles;
            theme??=@out.Theme;
            styles = GetStylesForTheme(theme.Value);
            var x = prompt.ConfigureCommonPrompt<T>(info, styles);
            return x.prompt;
        }


        /// <summary>
        /// Styles and shows a prompt with no ControlInfo, then returns the answer; a null theme
        /// uses the console's current theme.
        /// </summary>
        public static T ConfigureRender<T>(this IPrompt<T> prompt, StyleTheme? theme = null)
        {
            IAnsiConsoleStyles styles;
            theme ??= @out.Theme;
            styles = GetStylesForTheme(theme.Value);
            var x = prompt.ConfigureRender<T>(null, styles);
            return x;
        }

        public static T ConfigureRender<T>(this IPrompt<T> prompt, ControlInfo info, IAnsiConsoleStyles styles)
        {
            var x = prompt.ConfigureCommonPrompt<T>(info, styles);
            // writeResult, from ConfigureCommonPrompt, tells RenderPrompt whether to echo the
            // chosen answer after the prompt.
            return @out.RenderPrompt<T>(info, x.prompt, x.writeResult, styles);
        }

        /// <summary>
        /// Picks the styling for the prompt's runtime type and decides whether the answer is
        /// echoed. Text and confirmation prompts are never echoed; selection prompts are, unless
        /// info.writeResult is false. A prompt of any other type is returned unstyled and echoed.
        /// </summary>
        private static (IPrompt<T> prompt, bool writeResult) ConfigureCommonPrompt<T>(this IPrompt<T> prompt, ControlInfo info, IAnsiConsoleStyles styles)
        {
            bool writeResult = true;

            switch (prompt)
            {
                // Tested before TextPrompt. A match also means T is bool, since ConfirmationPrompt
                // is an IPrompt<bool>.
                case ConfirmationPrompt p:
                    prompt = p.ConfigureConfirmationPrompt<T>(info, styles);
                    writeResult = false;
                    break;
                case TextPrompt<T> p:
                    prompt = p.ConfigureTextPrompt<T>(info, styles);
                    writeResult = false;
                    break;
                case SelectionPrompt<T> p:
                    prompt = p.ConfigureSelectionPrompt<T>(info, styles);
                    break;
                case MultiSelectionPrompt<T> p:
                    prompt = p.ConfigureMultiSelectionPrompt<T>(info, styles);
                    break;
            }
            if (info?.writeResult==false)
                writeResult = false;
            return (prompt: prompt, writeResult);
        }

        public static async Task<string> ConfigureFileBrowser(string promptText = null, bool selectFile = true)
        {
           
            // Prints the prompt text as markup, then waits for the file browser and returns its
            // result unchanged.
            AnsiConsole.MarkupLine(promptText);

            var res = await ConsoleEx.FileBrowser.GetFileBrowser(null, null, selectFile, null);
            return res;
           
        }

        /// <summary>
        /// Read on every use, so a change to Configuration.ConsoleOut takes effect on the next
        /// prompt.
        /// </summary>
        private static AnsiConsoleOut @out => Configuration.ConsoleOut;
        private static IPrompt<T> ConfigureConfirmationPrompt<T>(this ConfirmationPrompt prompt, ControlInfo info, IAnsiConsoleStyles styles)
        {

            prompt.Yes = 'y';
            prompt.No = 'n';
            // With a case-insensitive comparer, "Y" and "N" are accepted as well as "y" and "n".
            prompt.Comparer = StringComparer.CurrentCultureIgnoreCase;

            prompt.ShowChoices = true;
            prompt.ChoicesStyle = styles.ChoicesStyle;

            // If you want to show the default value style:
            prompt.DefaultValueStyle = styles.DefaultValueStyle;
            prompt.ShowDefaultValue = true;

            bool defaultValue = default;

            // The default is replaced only when the property's current value is a bool. For other
            // values the ConfirmationPrompt's own default stays.
            if (info?.defaultValue is bool def)
            {
                defaultValue = (bool)def;
                prompt.DefaultValue = defaultValue;
            }


            // Reached only when T is bool, so the cast gives the same prompt back.
            return prompt as IPrompt<T>;
        }

        private static IPrompt<T> ConfigureTextPrompt<T>(this TextPrompt<T> prompt, ControlInfo info, IAnsiConsoleStyles styles)
        {
            // Optionally set a prompt style and validation error message
            prompt.PromptStyle = styles.InputPromptStyle;
            prompt.ShowDefaultValue = true;
            prompt.ChoicesStyle = styles.ChoicesStyle;

            prompt.ValidationErrorMessage =
                PromptStyles.AnsiStyle("Input is required", x => x.ErrorStyle, ensureEscape: true);

            T defaultValue = default;
       
            // An optional field accepts an empty answer; otherwise an empty answer shows the
            // "Input is required" message.
            if (info?.optional == true)
                prompt.AllowEmpty();
            // The current value becomes the default only if it is already of type T. For example,
            // a null int? value sets no default.
            if (info?.defaultValue is T def)
            {
                defaultValue = (T)def;
                prompt.DefaultValue((T)def);
            }

            // moved the SpinEdit into TextPrompts using numeric validator.

            Type type = typeof(T);
            // Only numeric types get the range check: each parsed value goes to info.Validate, and
            // a non-null ResultItem becomes the error shown before asking again.
            if (NumericTypeUtils.IsNumeric(type))
            {
                prompt.Validate(i => {
                    if (i is IComparable<T> i1 && info?.Validate(i1) is ResultItem ri)
                        return ValidationResult.Error(ThemedConsole.MarkupError(ri.ErrorMessage, styles));
                  
                    return ValidationResult.Success();
                    
                });
            }

            return prompt;
        }

        private static IPrompt<T> ConfigureSelectionPrompt<T>(this SelectionPrompt<T> prompt, ControlInfo info, IAnsiConsoleStyles styles)
        {
            // Callers here set Title before this runs, so the label from the styles is used only
            // when a prompt arrives with no title.
            prompt.Title ??= styles.GetPromptLabel(info);
            prompt.HighlightStyle = styles.HighlightStyle;
            prompt.PageSize = styles.DefaultPageSize;
            prompt.SearchHighlightStyle = styles.HighlightStyle;
            return prompt;
        }

        private static IPrompt<T> ConfigureMultiSelectionPrompt<T>(this MultiSelectionPrompt<T> prompt, ControlInfo info, IAnsiConsoleStyles styles)
        {

          
            // No title fallback here, unlike ConfigureSelectionPrompt; the caller has to set Title
            // itself.
            prompt.HighlightStyle = styles.HighlightStyle;
            prompt.InstructionsText = styles.MultiSelectionInstructions;
            prompt.PageSize = styles.DefaultPageSize;

            return prompt as IPrompt<T>;
        }




        /// <summary>
        /// Throws KeyNotFoundException for a theme that has no entry in AllThemes.
        /// </summary>
        private static IAnsiConsoleStyles GetStylesForTheme(StyleTheme theme)
             => AllThemes[theme];

        /// <summary>
        /// When true, EditPropertyWithConsole prompts each property once for every theme so that
        /// the styles can be compared.
        /// </summary>
        private static readonly bool TEST_THEMES = false;


        /// <summary>
        /// One shared style instance per theme, reused by every prompt. The public field can be
        /// changed at run time, which changes what GetStylesForTheme returns.
        /// </summary>
        public static Dictionary<StyleTheme, IAnsiConsoleStyles> AllThemes = new Dictionary<StyleTheme, IAnsiConsoleStyles>
        {
            { StyleTheme.ModernDark,       new Output.Components.PromptStyles.ModernDark() },
            { StyleTheme.OceanBlue,        new Output.Components.PromptStyles.OceanBlue() },
            { StyleTheme.Sunset,           new Output.Components.PromptStyles.Sunset() },
            { StyleTheme.GruvboxWarm,      new Output.Components.PromptStyles.GruvboxWarm() },
            { StyleTheme.HighContrast,     new Output.Components.PromptStyles.HighContrast() },
            { StyleTheme.NordicMinimal,    new Output.Components.PromptStyles.NordicMinimal() },
            { StyleTheme.TokyoNight,       new Output.Components.PromptStyles.TokyoNight() },
            { StyleTheme.VibrantContrast,  new Output.Components.PromptStyles.VibrantContrast() },
            { StyleTheme.Orange,  new Output.Components.PromptStyles.Orange() }

        };
    }
}
