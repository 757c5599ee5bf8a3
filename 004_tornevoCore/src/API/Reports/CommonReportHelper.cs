/*
 * Applies report-wide style settings to DevExpress report controls. The style region is chosen
 * from the control's kind, text and tag, and a font a control does not set itself is found by
 * walking up its parents. The class also removes given texts from controls and clears their
 * bindings, finds report properties whose values are empty, and loads a report layout from stored
 * bytes. MainReportSettings must be set before ApplyStyle runs, because that method reads its
 * Styles and BasicFontFamily.
 */
using DevExpress.Drawing;
using DevExpress.XtraReports.UI;
using tornevo.Core.ORM.Model;
using tornevo.Core.API.Utils;
using tornevo.Core.DataTypes.Utilities;
using tornevo.Core.DataTypes;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using tornevo.Core.API.ReportFiles;
using System.IO;

namespace tornevo.Core.API.Reports
{
    public class CommonReportHelper
    {
        /// <summary>
        /// While true, a forced user font from ReportFonts.FontList replaces the settings' basic
        /// font family whenever one is present.
        /// </summary>
        private readonly bool ForceUserFont = true;

        // Variables
        protected ReportSettings MainReportSettings { get; set; }

        // Default Font for Control
        private static XRLabel DefaultControl = new XRLabel();
        /// <summary>
        /// This is the font of a fresh XRLabel, and GetRealFont compares against it to tell that a
        /// control has no font of its own.
        /// </summary>
        private static DXFont DefaultFont = DefaultControl.Font;
        protected bool TagContains(object tag, ReportRegions region) => TagContains(tag, "{" + region.ToString().ToLower() + "}");
        protected bool TextContains(string text, string textToFind) => text.ContainsNoCase(textToFind);
        protected bool TagContains(object tag, string textToFind) => TextUtils.TagContains(tag, textToFind);
        protected void ApplyStyle(XRControl control)
        {
            if (control is XtraReport)
                ApplyStyle(control, ReportRegions.Basic);
            else if (control is Band)
                ApplyStyle(control, ReportRegions.Basic);
            else if (control is XRFieldEmbeddableControl)
            {
                // A control counts as a label when its text has no "[" or its tag names the labels
                // region, and its text is not empty; otherwise the bound-field style is used. For
                // example, "Total" gets the label style and "[Amount]" gets the bound-field style.
                if ((!control.Text.Contains("[") || TagContains(control.Tag, ReportRegions.Labels)) && control.Text != "")
                    ApplyStyle(control, ReportRegions.Labels);
                else
                    ApplyStyle(control, ReportRegions.BoundFields);
                // Style_1 and Style_2 are applied after the base region, so their font and colors
                // overwrite those just set.
                if (TagContains(control.Tag, ReportRegions.Style_1))
                    ApplyStyle(control, ReportRegions.Style_1);
                if (TagContains(control.Tag, ReportRegions.Style_2.ToString()))
                    ApplyStyle(control, ReportRegions.Style_2);
            }
            else if (control is XRTable)
                ApplyStyle(control, ReportRegions.Basic);
        }
        protected void ApplyStyle(XRControl control, ReportRegions region)
        {
            // If the settings have no style for a region, the control is left unchanged.
            if (!MainReportSettings.Styles.ContainsKey(region)) return;
            var style = MainReportSettings.Styles[region];
            var realfont = GetRealFont(control);
            var tfm =  MainReportSettings.BasicFontFamily;
            var selectedfontfamilyid = ForceUserFont ? ( ReportFonts.FontList.GetForcedUserFont().HasValue ? ReportFonts.FontList.GetForcedUserFont().GetValueOrDefault().Key : tfm) : tfm;
            var fontfamily = ReportFonts.FontList.GetFamily(selectedfontfamilyid);
            var ffamily = fontfamily;
            
            // A positive style size wins, otherwise the inherited size is kept. A bold flag picks
            // Bold or Regular, otherwise the inherited style is kept; for example, FontSize 0 with
            // FontBold null keeps both.
            var font = new Font(ffamily,
                style.FontSize.HasValue && style.FontSize.Value > 0 ? (float)style.FontSize.Value : realfont.Size,
                style.FontBold.HasValue ? style.FontBold.Value ? FontStyle.Bold : FontStyle.Regular : realfont.Style);
            control.Font = font;
            // Color.Empty.ToArgb() is 0, so a stored 0 is treated the same as no color.
            if (style.ForeColor.HasValue && style.ForeColor.Value != Color.Empty.ToArgb())
                control.ForeColor = Color.FromArgb(style.ForeColor.Value);
            if (style.BackColor.HasValue && style.BackColor.Value != Color.Empty.ToArgb())
                control.BackColor = Color.FromArgb(style.BackColor.Value);
        }
        private Font GetRealFont(XRControl control)
        {
            // The recursion stops at the first control whose font differs from the default, or at
            // the root, which has no parent.
            if (control.Font != DefaultFont || control.Parent == null)
                return (Font)control.Font;
            return GetRealFont(control.Parent);
        }

        public void HideTextInControls(XtraReport xtrareport, string[] label_list, bool exact_match_only)
        {
            var allxrcontrols = xtrareport.AllControls<XRControl>().Where(x => x.Text != null && !string.IsNullOrWhiteSpace(x.Text));
            var foundControls = new List<(XRControl xrc, string foundtext)>();
            if (label_list != null && label_list.Any())
            {
                foreach (var targettext in label_list)
                {
                    // With exact matching the whole text must be equal; otherwise a substring
                    // match is enough. One control can match several target texts.
                    foundControls.AddRange(
                        allxrcontrols.Where(x => exact_match_only && x.Text == targettext || !exact_match_only && x.Text.Contains(targettext)).Select(x => (x, targettext)));
                }
                foreach (var grp in foundControls.GroupBy(x => x.xrc))
                {
                    foreach (var txt in grp)
                    {
                        // Each matched text is removed in turn. Clearing the bindings afterwards
                        // keeps data binding from filling the text back in.
                        grp.Key.Text = grp.Key.Text.Replace(txt.foundtext, string.Empty);
                    }
                    grp.Key.DataBindings.Clear();
                }
            }
        }
        public string[] GetOtherLabelsToHideIfEmpty(Dictionary<string, string[]> ifemptylist, IORMObjectForReport ormreport)
        {
            // Each key whose property is empty is expanded into its list of labels, and those
            // lists are joined into one array.
            return GetEmptyValues(ifemptylist.Keys.ToArray(), ormreport).SelectMany(x => ifemptylist[x]).ToArray();
        }
        internal string[] GetEmptyValues(string[] propertynames, IORMObjectForReport ormreport)
        {
            var emptyValues = new List<string>();

            foreach (var prop in propertynames)
            {
                // Brackets are removed, so "[Customer.Name]" becomes the path "Customer.Name". The
                // name stored in the result keeps its brackets, so it still matches the dictionary
                // key.
                var propertyPath = prop.Replace("[", "").Replace("]", "").Trim();

                Result<object> result = ObjectProperties.GetPropValue(ormreport, propertyPath);
                // A lookup that does not finish is skipped and is not counted as empty.
                if (result.Finished)
                {
                    var value = result.Object;
                    if (value == null || (value is string str && string.IsNullOrWhiteSpace(str)))
                    {
                        emptyValues.Add(prop);
                    }

                }


            }

            return emptyValues.ToArray();
        }
        public static DevExpress.XtraReports.UI.XtraReport CreateXtraReport(tornevo.Core.ORM.Model.Report report)
        {
            // The report's stored bytes hold the serialized layout, and they are read straight
            // from memory.
            using (MemoryStream ms = new MemoryStream(report.Data))
                return DevExpress.XtraReports.UI.XtraReport.FromStream(ms, true) as DevExpress.XtraReports.UI.XtraReport;
        }

    }
}
