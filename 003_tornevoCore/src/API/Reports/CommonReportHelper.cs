/*
 * Loads DevExpress report layouts from stored bytes and restyles their controls using per-region
 * styles from MainReportSettings. The single-argument ApplyStyle picks a region from each
 * control's type, text and tag, then calls the region overload, which builds a font and colors
 * from that region's style. Controls that set no font of their own inherit the nearest ancestor's
 * size and style through GetRealFont. HideTextInControls strips given texts and data bindings from
 * matching controls. GetEmptyValues and GetOtherLabelsToHideIfEmpty work out which labels to hide
 * because their backing properties are null or blank.
 */
using DevExpress.DataProcessing.InMemoryDataProcessor;
using DevExpress.XtraPrinting.Native;
using DevExpress.XtraReports.UI;
using Generic_Report;
using tornevo.Core.API.ReportFiles;
using tornevo.Core.API.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;

namespace tornevo.Core.API.Reports
{
    /// <summary>
    /// Class to help generate the reports in a more dynamic/generic way.
    /// </summary>
    public class CommonReportHelper
    {
        /// <summary>
        /// Rebuilds the report from the layout bytes in report.Data; the stream lives only for the
        /// FromStream call.
        /// </summary>
        public static DevExpress.XtraReports.UI.XtraReport CreateXtraReport(ORM.Model.Report report)
        {
            using (MemoryStream stream = new MemoryStream(report.Data))
            {
                return DevExpress.XtraReports.UI.XtraReport.FromStream(stream, true);
            }
        }

        /// <summary>
        /// Must be assigned before ApplyStyle runs, because it is read there without a null check.
        /// </summary>
        protected tornevo.Core.ORM.Model.ReportSettings MainReportSettings { get; set; }

        /// <summary>
        /// Wraps the lowercased region name in braces, so ReportRegions.Labels is looked up as
        /// "{labels}".
        /// </summary>
        protected bool TagContains(object tag, tornevo.Core.ORM.Model.ReportRegions region)
        {
            return TagContains(tag, "{" + region.ToString().ToLower() + "}");
        }

        protected bool TagContains(object tag, string text)
        {
            return TextUtils.TagContains(tag, text);
        }

        /// <summary>
        /// Reports, bands and tables get Basic. A field control gets Labels when its text is
        /// non-empty and either has no "[" or its tag marks it as a label; otherwise it gets
        /// BoundFields. So "Total:" gets Labels, while "[Amount]" or empty text gets BoundFields.
        /// Other control types are left unchanged.
        /// </summary>
        protected void ApplyStyle(DevExpress.XtraReports.UI.XRControl control)
        {
            if (control is XtraReport) ApplyStyle(control, tornevo.Core.ORM.Model.ReportRegions.Basic);
            else if (control is Band) ApplyStyle(control, tornevo.Core.ORM.Model.ReportRegions.Basic);
            else if (control is XRFieldEmbeddableControl) 
            {
                if ((!control.Text.Contains("[") || TagContains(control.Tag, tornevo.Core.ORM.Model.ReportRegions.Labels)) && control.Text != "")
                    ApplyStyle(control, tornevo.Core.ORM.Model.ReportRegions.Labels);
                else
                    ApplyStyle(control, tornevo.Core.ORM.Model.ReportRegions.BoundFields);
                // Runs after the base region so Style_1 and Style_2 override it. Style_2 is
                // matched against the plain enum name, without braces or lowercasing.
                if (TagContains(control.Tag, tornevo.Core.ORM.Model.ReportRegions.Style_1)) ApplyStyle(control, tornevo.Core.ORM.Model.ReportRegions.Style_1);
                if (TagContains(control.Tag, tornevo.Core.ORM.Model.ReportRegions.Style_2.ToString())) ApplyStyle(control, tornevo.Core.ORM.Model.ReportRegions.Style_2);
            } else if (control is XRTable)
            {
                ApplyStyle(control, tornevo.Core.ORM.Model.ReportRegions.Basic);
            }
        }

        /// <summary>
        /// A fresh label's font, against which GetRealFont compares to tell that a control has no
        /// font of its own.
        /// </summary>
        private static DevExpress.XtraReports.UI.XRLabel DefaultControl = new DevExpress.XtraReports.UI.XRLabel();
        private static DevExpress.Drawing.DXFont DefaultFont = DefaultControl.Font;
        /// <summary>
        /// Does nothing when no style exists for the region. The family always comes from
        /// BasicFontFamily. A size above zero replaces the inherited size. FontBold true or false
        /// forces Bold or Regular, and null keeps the inherited style, so an inherited 9pt bold
        /// with no size or bold set stays 9pt bold.
        /// </summary>
        protected void ApplyStyle(DevExpress.XtraReports.UI.XRControl control, tornevo.Core.ORM.Model.ReportRegions region)
        {
            if (!MainReportSettings.Styles.ContainsKey(region)) return;
            var style = MainReportSettings.Styles[region];

            var rfont = GetRealFont(control);
            var ffamily = ReportFonts.FontList.GetFamily(MainReportSettings.BasicFontFamily);
            System.Drawing.FontFamily font_type = ffamily;
            var font = new System.Drawing.Font(font_type, style.FontSize != null && style.FontSize.Value > 0 ? (float)style.FontSize.Value : rfont.Size,
                style.FontBold != null ? (style.FontBold.Value == true ? System.Drawing.FontStyle.Bold : System.Drawing.FontStyle.Regular) : rfont.Style);
            control.Font = (DevExpress.Drawing.DXFont)font;

            // A color equal to Color.Empty's ARGB value counts as unset and keeps the control's
            // current color.
            if (style.ForeColor != null && style.ForeColor.Value != Color.Empty.ToArgb())
                control.ForeColor = System.Drawing.Color.FromArgb(style.ForeColor.Value);

            if (style.BackColor != null && style.BackColor.Value != Color.Empty.ToArgb())
                control.BackColor = System.Drawing.Color.FromArgb(style.BackColor.Value);
        }

        /// <summary>
        /// Walks up the parents until a font differing from DefaultFont is found; at the root, that
        /// control's own font is returned.
        /// </summary>
        private System.Drawing.Font GetRealFont(DevExpress.XtraReports.UI.XRControl control)
        {
            if (control.Font != DefaultFont) return (System.Drawing.Font)control.Font;
            if (control.Parent != null) return GetRealFont(control.Parent);
            return (System.Drawing.Font)control.Font;
        }

        /// <summary>
        /// Removes the label/text AND the databindings, because you cannot edit the text, but the text still appears in the text of the control.
        /// </summary>
        /// <param name="xtrareport"></param>
        /// <param name="label_list"></param>
        /// <param name="exact_match_only"></param>
        internal void HideTextInControls(XtraReport xtrareport, string[] label_list, bool exact_match_only)
        {
            // Only controls with non-blank text are candidates.
            var controllist = xtrareport.AllControls<DevExpress.XtraReports.UI.XRControl>().Where(x => x.Text != null && !string.IsNullOrWhiteSpace(x.Text));
            var control_list_found = new List<(DevExpress.XtraReports.UI.XRControl, string)>();
            if (label_list != null && label_list.Any())
            {
                foreach (var text in label_list)
                {
                    // A control matched by several texts appears once per text, paired with that
                    // text.
                    control_list_found.AddRange(controllist.Where(x => exact_match_only && x.Text == text || !exact_match_only && x.Text.Contains(text)).Select(x => (x, text)));
                }

                // Grouping handles each control once: every matched text is removed, then its
                // bindings are cleared, so "Tel: 123" searched with "Tel: " becomes "123".
                foreach (var control in control_list_found.GroupBy(x => x.Item1))
                {
                    foreach (var founds in control)
                    {
                        control.Key.Text = control.Key.Text.Replace(founds.Item2, string.Empty);
                    }
                    control.Key.DataBindings.Clear();
                }
            }
        }


        /// <summary>
        /// Keys are property expressions and values are the labels to hide when that property is
        /// empty; the flattened result may repeat labels.
        /// </summary>
        internal string[] GetOtherLabelsToHideIfEmpty(Dictionary<string, string[]> ifemptylist, ORM.Model.IORMObjectForReport ormreport)
        {
            return GetEmptyValues(ifemptylist.Keys.ToArray(), ormreport).SelectMany(x =>
            {
                return ifemptylist[x];
            }).ToArray();
        }

        internal string[] GetEmptyValues(string[] propertynames, ORM.Model.IORMObjectForReport ormreport)
        {
            var list = new List<string>();
            foreach (var item in propertynames)
            {
                // "[Customer.Name]" is looked up as "Customer.Name", but the original bracketed
                // item is returned so it still matches the dictionary keys.
                var propName = item.Replace("[", "").Replace("]", "").Trim();
                var result = ObjectProperties.GetPropValue(ormreport, propName);
                // Lookups that did not finish are not reported as empty.
                if (result.Finished)
                {
                    var value = result.Object;
                    if (value == null || (value is string && string.IsNullOrWhiteSpace(value as string)))
                    {
                        list.Add(item);
                    }
                }
            }
            return list.ToArray();
        }

    }
}
