/*
 * Fills a DevExpress LookUpEdit with the shared country list, showing translated names and storing
 * country codes. SetupEditor configures columns, cell drawing and a hidden sort column. UpdateData
 * then stores a "suggestions" predicate in Properties.Tag and binds the list. The two event
 * handlers read that predicate back from Properties.Tag: one bolds suggested names, the other
 * builds the sort key for the hidden column. Init runs both steps in that order. Until UpdateData
 * has run, Properties.Tag is null and both handlers do nothing.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using tornevo.Core;
using tornevo.Core.ORM.Model;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using static tornevo.Core.Data;

namespace DaltaVio.DX.Controls
{
    public static class CountryEditor
    {
        /// <summary>
        /// Default predicate: it matches only the country whose Code equals the configured owner
        /// country code, so that country is the one bolded and keyed as suggested.
        /// </summary>
        public static System.Func<Country, bool> OwnerCountry => x => x.Code == Configuration.OptionsOwnerCountryCode;

        /// <summary>
        /// Setup must come first, because UpdateData only swaps the predicate and data source and
        /// adds no columns or handlers.
        /// </summary>
        public static void Init(this LookUpEdit editor, string propertycode, System.Func<Country, bool> suggestions = null)
        {
            editor.SetupEditor(propertycode);
            editor.UpdateData( suggestions );
        }
        public static void SetupEditor(this LookUpEdit editor, string propertycode)
        {
            editor.Properties.DisplayMember = nameof(Country.DefaultTranslatedText);
            // Only columns already present at this point become sortable; the hidden order column
            // is added afterwards and keeps AllowSort False.
            editor.Properties.Columns.ToList().ForEach(x => x.AllowSort = DevExpress.Utils.DefaultBoolean.True);

            editor.Properties.ValueMember = nameof(Country.Code);

            // editor.Tag keeps the property code, while Properties.Tag is used for the suggestions
            // predicate, so the two tags must not be swapped.
            editor.Tag = propertycode;
            editor.AddHiddenOrderColumn();

            //User defined display of bold if required 
            editor.CustomDrawCell -= Lue_CustomDrawCell;
            // Removing the handler before adding it keeps a single subscription when SetupEditor
            // runs more than once on the same editor.
            editor.CustomDrawCell += Lue_CustomDrawCell;
        }

        /// <summary>
        /// Add a hidden column to the editor that will use the Order property of the OrderedCountry class
        /// </summary>
        /// <param name="editor"></param>
        private static void AddHiddenOrderColumn(this LookUpEdit editor)
        {
            // The column binds to the field name "Order", which the bound Country items do not
            // have, so the editor asks GetNotInListValue for each row's value.
            var ordercol = new DevExpress.XtraEditors.Controls.LookUpColumnInfo(nameof( OrderedCountry.Order), nameof(OrderedCountry.Order), 20)
            {
                FormatType = DevExpress.Utils.FormatType.None,
                Visible = false,
                AllowSort = DevExpress.Utils.DefaultBoolean.False,
                SortOrder = DevExpress.Data.ColumnSortOrder.Descending
            };

            editor.Properties.Columns.Add(ordercol);

            // The column's index is looked up when the popup opens, so sorting still targets it if
            // other columns are added or removed later.
            editor.BeforePopup += (o, e) =>
            {
                int orderColIndex = editor.Properties.Columns.IndexOf(ordercol);
                editor.Properties.SortColumnIndex = orderColIndex;
            };


            editor.GetNotInListValue -= Editor_GetNotInListValue;
            editor.GetNotInListValue += Editor_GetNotInListValue;
        }

        /// <summary>
        /// Supplies the hidden column's sort key for each row without checking which field was
        /// requested. It does nothing when no predicate is stored.
        /// </summary>
        private static void Editor_GetNotInListValue(object sender, DevExpress.XtraEditors.Controls.GetNotInListValueEventArgs e)
        {
            // Cast sender as LookUpEdit
            var editor = sender as LookUpEdit;
            var suggestions = editor.Properties.Tag as System.Func<tornevo.Core.ORM.Model.Country, bool>;
            if (suggestions is not null)
            {
                var items = (editor.Properties.DataSource as List<tornevo.Core.ORM.Model.Country>);

                // RecordIndex indexes the bound data source, so DataSource must be the
                // List<Country> set by UpdateData.
                var country = items[e.RecordIndex];

                // The suggestion test wins over EU membership. A suggested country gets "00", a
                // non-suggested EU member such as Malta gets "0Malta", and any other country gets
                // its plain Name.
                if (suggestions(country))
                    e.Value = "00";
                else if (country.InEuropeanUnion)
                    e.Value = "0" + country.Name;
                else
                    e.Value = country.Name;
            }
        }

        public static void UpdateData(this LookUpEdit editor, System.Func<Country, bool> suggestions = null)
        {
            // A null argument falls back to OwnerCountry, so after this call the Tag predicate is
            // never null.
            suggestions = suggestions is not null ? suggestions : OwnerCountry;
            editor.Properties.Tag = suggestions;

            var fullList = Countries;
            editor.Properties.DataSource = fullList;
        }

        /// <summary>
        /// Order is used only for its name via nameof, to define the hidden column's field name.
        /// </summary>
        public class OrderedCountry: Country
        {
            public int Order { get; set; }
        }
 
        private static void Lue_CustomDrawCell(object sender, DevExpress.XtraEditors.Popup.LookUpCustomDrawCellArgs e)
        {

            if (e.Column.FieldName == nameof(Country.InEuropeanUnion))
            {
                // bool.ToString() gives "True", so the comparison is case-insensitive. True cells
                // show the localized YES text and every other value shows blank.
                string txt = e.DisplayText != null && e.DisplayText.ToUpper() == true.ToString().ToUpper() ? Resource1.YES : "";

                e.DisplayText = txt;
            }
            else if (e.Column.FieldName == nameof(Country.DefaultTranslatedText))
            {
                var suggestions = (sender as LookUpEdit).Properties.Tag as System.Func<tornevo.Core.ORM.Model.Country, bool>;
                if (suggestions is not null)
                {
                    // Only the name column is bolded, and only for rows the stored predicate
                    // accepts.
                    if (suggestions(e.Row as Country))
                    {
                        e.Appearance.FontStyleDelta = FontStyle.Bold;
                    }

                }
            }

        }

    }
}
