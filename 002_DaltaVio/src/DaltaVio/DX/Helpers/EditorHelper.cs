/*
 * Fills DevExpress image combo box editors with items taken from local FPA records, category
 * records, resource strings and enums, and builds DevExpress markup strings for coloured labels.
 * Most Init and Create methods add items only when the editor's list is empty, so calling them
 * again leaves an existing list as it is. InitContactTypeComboBox and InitItemsFromEnum have no
 * such check and append on each call. ColorEnumToHex turns a ColorEnum into a background and text
 * colour pair, which HTMLText wraps around the text as size, backcolor, color and bold tags.
 */
using DaltaVio.DX.Controls;
using DaltaVio.Properties;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using static DaltaVio.DX.Helpers.EditorHelper;
using static tornevo.Core.Dict;

namespace DaltaVio.DX.Helpers
{
    public class EditorHelper
    {
        public EditorHelper()
        {
        }

        /// <summary>
        /// Read only by the instance HTMLText overload; when it is null the isprinting argument
        /// passed on is false.
        /// </summary>
        public MetaData MetaData { get; set; }

        /// <returns>returns edit passed as parameter with valid RepositoryItemImageComboBox object with valid Items property</returns>

        public static RepositoryItemImageComboBox CreateItemFPAImageComboBox(RepositoryItemImageComboBox edit)
        {
            // The empty check makes the database read happen once per editor, so the Clear inside
            // it runs on a list that is already empty.
            if (edit.Items.Count == 0)
            {
                // The "1=1" filter selects every local FPA record; each one becomes an item whose
                // value is fpa_code and whose text is its percentage.
                var fpa = tornevo.Core.Configuration.conn.SelectLocalRecords("FPA", "1=1", new tornevo.Core.Dict(), null, null, false, false, null, false, -1);
                edit.Items.Clear();

                foreach (var fpaitem in fpa)
                {
                    edit.Items.Add(new ImageComboBoxItem(GetStringByTaskStatus(fpaitem), fpaitem["fpa_code"], 0));
                }
            }

            return edit;
        }

        static string GetStringByTaskStatus(Dict fpaitem)
        {
            // fpa_value must hold a boxed decimal or the cast throws; the % format multiplies by
            // 100 and keeps up to two decimals, so 0.24 gives "24%", 0.055 gives "5.5%" and 0
            // gives "0%".
            return ((decimal)fpaitem["fpa_value"]).ToString("#0.##%");
        }

        /// <returns>returns edit passed as parameter with valid RepositoryItemImageComboBox object with valid Items property</returns>
        public static RepositoryItemImageComboBox CreateItemCategoriesImageComboBox(RepositoryItemImageComboBox edit, Dict[] results)
        {
            if (edit.Items.Count == 0)
            {
                edit.Items.Clear();

                // Each result must carry a string icat_desc and a boxed int icat_code; a null
                // results array throws here, but only when the list is still empty.
                foreach (var d in results)
                {
                    edit.Items.Add(new ImageComboBoxItem((string)((Dict)d)["icat_desc"], (int)((Dict)d)["icat_code"], 0));
                }


            }

            return edit;
        }

        public RepositoryItemImageComboBox CreateInternalImageComboBox(RepositoryItemImageComboBox edit)
        {

            if (edit.Items.Count == 0)
            {
                edit.Items.Clear();
                edit.AllowHtmlDraw = DefaultBoolean.False;
                // The item values are false and true, shown with image indexes 0 and 1.
                edit.Items.Add(new ImageComboBoxItem(Resource1.UserItem, false, 0));
                edit.Items.Add(new ImageComboBoxItem(Resource1.InternalItem, true, 1));
            }

            return edit;
        }

        internal void InitInvoiceManualComboBox(RepositoryItemImageComboBox edit)
        {
            if (edit.Items.Count == 0)
            {
                edit.Items.Clear();
                edit.AllowHtmlDraw = DefaultBoolean.False;
                edit.Items.Add(new ImageComboBoxItem(Resource1.Manual_Invoice.ToUpper2(), true, 0));
                edit.Items.Add(new ImageComboBoxItem(Resource1.Machinable_Invoice.ToUpper2(), false, 1));
            }
        }

        public static KeyValuePair<string, string> ColorEnumToHex(ColorEnum ce, bool invertcolors = false)
        {
            // Item1 is null in every branch, so without inversion the pair has a null key, meaning
            // no background, and Item2 as the text colour.
            Tuple<string, string, string> result = null;

            switch (ce)
            {
                case ColorEnum.Red:
                    result = new Tuple<string, string, string>(null, "#DC143C", "white");
                    break;
                case ColorEnum.Blue:
                    result = new Tuple<string, string, string>(null, "#4169E1", "white");
                    break;
                case ColorEnum.Neutral:
                    result = new Tuple<string, string, string>(null, "black", "#F0F0F0");
                    break;
                case ColorEnum.Green:
                    result = new Tuple<string, string, string>(null, "#2E8B57", "white");
                    break;
                case ColorEnum.Orange:
                    result = new Tuple<string, string, string>(null, "#FFD700", "black");
                    break;
                case ColorEnum.LightGray:
                    result = new Tuple<string, string, string>(null, "#F0F0F0", "white");
                    break;
                case ColorEnum.DarkOrangeWhite:
                    result = new Tuple<string, string, string>(null, "#FF8C00", "white");
                    break;
                case ColorEnum.Warning:
                    // Warning has a null third element, so with inversion the text colour comes
                    // back null.
                    result = new Tuple<string, string, string>(null, ColorHelper.HtmlWarningColor, null);
                    break;

                case ColorEnum.HighLightTheme:
                    // Background and text come from the active skin's Highlight and HighlightText
                    // colours, and a non-empty skin MaskColor replaces the background.
                    string t = ColorHelper.GetRGBColor(AppAppearance.Skin.Colors[DevExpress.Skins.CommonColors.HighlightText]);
                    string bc = ColorHelper.GetRGBColor(AppAppearance.Skin.Colors[DevExpress.Skins.CommonColors.Highlight]);
                    System.Drawing.Color c = AppAppearance.Skin.MaskColor;
                    if (!c.IsEmpty)
                        bc = ColorHelper.GetRGBColor(c);
                    result = new Tuple<string, string, string>(null, bc, t);
                    break;

                default:
                    result = new Tuple<string, string, string>(null, "black", "white");
                    break;
            }

            // Red without inversion gives (null, "#DC143C"), red text with no background; with
            // inversion it gives ("#DC143C", "white"), white text on a red background.
            if (invertcolors)
                return new KeyValuePair<string, string>(result.Item2, result.Item3);
            else
                return new KeyValuePair<string, string>(result.Item1, result.Item2);

        }

        public string HTMLText(string text, ColorEnum backcolor, bool isbold = false, bool invertcolors = false, int? size = 6, bool baronleft = false)
        {
            // Forwards to the static overload, taking the printing flag from MetaData.
            return HTMLText(MetaData != null && MetaData.IsPrinting,
                text, backcolor, isbold, invertcolors, size, baronleft);
        }

        public static string HTMLText(bool isprinting, string text, ColorEnum color, bool isbold = false, bool forecolor = false, int? size = 6, bool baronleft = false)
        {
            // In touch mode the bar size is scaled by 1.5 and truncated to an int, so 6 becomes 9;
            // a null size stays null.
            if (baronleft)
            {
                size = DaltaVio.MetaData.IsTouchMode() ? (int?)(size * 1.5) : size;
            }

            var backroundinvert = ColorEnumToHex(color, forecolor);

            // The size tag opens first and closes last. For HTMLText(false, "A", Red, false,
            // false, 6, false) the result is "<size=6><color=#DC143C>A</color></size>". Without
            // the bar, angle brackets in the text are doubled. With baronleft the coloured part is
            // a single space and " " plus the text is appended after all the tags, as it stands:
            // "<size=6><color=#DC143C> </color></size> A".
            var result = String.Format("{7}{0}{1}{2}{3}{4}{5}{6}{8}{9}",
                backroundinvert.Key != null ? "<backcolor=" + backroundinvert.Key + ">" : "",
                "<color=" + backroundinvert.Value + ">",
                isbold ? "<b>" : "",
                baronleft ? " " : text.Replace("<", "<<").Replace(">", ">>"),
                isbold ? "</b>" : "",
                "</color>",
                backroundinvert.Key != null ? "</backcolor>" : "",
                !size.HasValue ? "" : "<size=" + size.Value.ToString() + ">",
                !size.HasValue ? "" : "</size>",
                baronleft ? " " + text : "");


            return result;
        }
        /// <summary>
        /// None and any value without its own case fall to the default pair of black and white.
        /// </summary>
        public enum ColorEnum
        {
            None,
            Red,
            Blue,
            Green,
            Orange,
            Neutral,
            LightGray,
            DarkOrangeWhite,
            HighLightTheme,
            Warning
        }



        public void InitInvoiceStatusFinalDraftComboBox(RepositoryItemImageComboBox edit)
        {
            if (edit.Items.Count == 0)
            {
                edit.Items.Clear();
                edit.AllowHtmlDraw = DefaultBoolean.False;
                // Both items use image index -1; their values are false for draft and true for
                // final.
                edit.Items.Add(new ImageComboBoxItem(Resource1.DraftInvoice, false, -1));
                edit.Items.Add(new ImageComboBoxItem(Resource1.FinalInvoice, true, -1));
            }
        }

        public static void InitPriorityComboBox(RepositoryItemImageComboBox edit)
        {
            if (edit.Items.Count == 0)
            {
                edit.Items.Clear();
                // Priority values are 0, 1 and 2; the medium item is given image index -1, while
                // low and high use 0 and 1.
                edit.Items.AddRange(new ImageComboBoxItem[]
                {
                        new ImageComboBoxItem(Properties.Resources.PriorityLow, 0, 0),
                        new ImageComboBoxItem(Properties.Resources.PriorityMedium, 1, -1),
                        new ImageComboBoxItem(Properties.Resources.PriorityHigh, 2, 1)
                });

            }
        }
        /// <summary>
        /// Each tuple gives the label, the stored value and the bar colour; every label is drawn as
        /// a size 6 coloured bar followed by the text, with the printing flag false.
        /// </summary>
        public static RepositoryItemImageComboBox PrepareImageComboBoxForEnum(RepositoryItemImageComboBox edit,
            Tuple<string, object, ColorEnum>[] info)
        {
            if (edit.Items.Count == 0)
            {
                edit.AllowHtmlDraw = DefaultBoolean.False;

                for (int i = 0; i < info.Length; i++)
                {
                    edit.Items.Add(new ImageComboBoxItem(HTMLText(false,info[i].Item1, info[i].Item3, false, false, 6, true), info[i].Item2, -1));

                }
            }

            return edit;
        }

        public void InitTaxTypeComboBox(RepositoryItemImageComboBox edit)
        {

            if (edit.Items.Count == 0)
            {
                edit.Items.Clear();
                edit.AllowHtmlDraw = DefaultBoolean.False;

                // Uses the instance HTMLText, so the MetaData printing flag is passed on; None
                // keeps the default black and white colours.
                edit.Items.AddRange(new ImageComboBoxItem[]
                {
                        new ImageComboBoxItem(HTMLText(Resource1.Basic.ToUpper2(), ColorEnum.None, false, false, 6, true), TaxTypeEnum.Basic, -1),
                        new ImageComboBoxItem(HTMLText(Resource1.Reduced.ToUpper2(), ColorEnum.Orange, true, false, 6, true), TaxTypeEnum.Reduced,-1),
                        new ImageComboBoxItem(HTMLText(Resource1.TaxTypeNone.ToUpper2(), ColorEnum.Red, true,false,6,true), TaxTypeEnum.None, -1),
                        new ImageComboBoxItem(HTMLText(Resource1.TaxTypeWithout.ToUpper2(), ColorEnum.Red, true,false,6,true), TaxTypeEnum.Without, -1)
                });
            }
        }

        /// <summary>
        /// Each item's value is turned into a string and parsed as a member of enumenum, so a
        /// member or its name becomes its int. A string that names no member throws, and the
        /// unboxing cast needs an int-backed enum.
        /// </summary>
        public static void MakeIntegerKeys(RepositoryItemImageComboBox edit, Type enumenum)
        {
            for (int i = 0; i < edit.Items.Count; i++)
            {
                ((DevExpress.XtraEditors.Controls.ComboBoxItem)edit.Items[i]).Value =
                (int)Enum.Parse(enumenum, ((DevExpress.XtraEditors.Controls.ComboBoxItem)edit.Items[i]).Value.ToString());
            }
        }

        public void InitDigitalAgreeTypeComboBox(RepositoryItemImageComboBox edit)
        {


            if (edit.Items.Count == 0)
            {
                edit.AllowHtmlDraw = DefaultBoolean.False;

                // The values are NotifySendMethod.No and Yes, with image indexes 0 and 1.
                edit.Items.AddRange(new ImageComboBoxItem[] {
                        new ImageComboBoxItem(Resource1.NO.ToUpper2(), NotifySendMethod.No, 0),
                        new ImageComboBoxItem(Resource1.YES.ToUpper2(), NotifySendMethod.Yes, 1)
                });
            }

        }




        /// <summary>
        /// Adds five items with image indexes 0 to 4 on every call, without checking for existing
        /// items.
        /// </summary>
        public static void InitContactTypeComboBox(RepositoryItemImageComboBox edit)
        {

            edit.AllowHtmlDraw = DefaultBoolean.False;


            edit.Items.Add(new ImageComboBoxItem(tornevo.Core.API.Resource1.Customer_isindividual_corporate.ToUpper2(),
                ContactType.Individual, 0));

            edit.Items.Add(new ImageComboBoxItem(tornevo.Core.API.Resource1.Customer_isindividual_corporate.ToUpper2(),
                ContactType.IndividualCorporate, 1));

            edit.Items.Add(new ImageComboBoxItem(tornevo.Core.API.Resource1.Customer_iscompany.ToUpper2(),
                ContactType.Company, 2));


            edit.Items.Add(new ImageComboBoxItem(Resource1.ProfSports, ContactType.Company, 3));

            edit.Items.Add(new ImageComboBoxItem(tornevo.Core.API.Resource1.Customer_isindividual_private.ToUpper2(),
                ContactType.Private, 4));
        }


        public static void InitItemsFromEnum<T>(RepositoryItemImageComboBox edit, bool enum_as_int = false)
            where T : IConvertible
        {
            edit.AllowHtmlDraw = DefaultBoolean.False;

            var t = typeof(T);

            foreach (var v in Enum.GetValues(t))
            {
                // Each item's text is the translation looked up by the enum type name joined to
                // the member name, so member Bar of enum Foo uses the key "FooBar". With
                // enum_as_int the value is unboxed to int, which needs an int-backed enum.
                edit.Items.Add(new ImageComboBoxItem(Translations.S(t.Name + v.ToString()).ToUpper2(), enum_as_int ? (int)v : v));

            }
        }

        /// <summary>
        /// Maps each known title to its resource string; any other value returns an empty string.
        /// </summary>
        public static string GetTitleNameByContactTitle(ContactTitle title)
        {
            switch (title)
            {
                case ContactTitle.Dr:
                    return Properties.Resources.ContactTitleDr;
                case ContactTitle.Miss:
                    return Properties.Resources.ContactTitleMiss;
                case ContactTitle.Mr:
                    return Properties.Resources.ContactTitleMr;
                case ContactTitle.Mrs:
                    return Properties.Resources.ContactTitleMrs;
                case ContactTitle.Ms:
                    return Properties.Resources.ContactTitleMs;
                case ContactTitle.Prof:
                    return Properties.Resources.ContactTitleProf;
                default:
                    return string.Empty;
            }
        }
    }
}
