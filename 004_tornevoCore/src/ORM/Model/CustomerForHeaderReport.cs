/*
 * Turns an Individual into ready-made text fields and a logo for a report header, using the
 * Language and PaperKind set on the object. Most properties read the held owner directly, and
 * samecountry decides whether the country is appended and which VAT number is shown. Logo converts
 * the owner's image to PNG bytes on its first successful read, then caches the bytes and records
 * LogoSize. The _Old column properties build three text blocks and place the tax and registry
 * lines under column A or B, whichever is first to fit the fixed header height, or else under C;
 * that choice is computed once and cached.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
namespace tornevo.Core.ORM.Model
{
    public class CustomerForHeaderReport : IORMObjectForReport
    {
        public CultureNamesEnum Language { get; set; }
        public ReportPaperKindEnum PaperKind {get; set;}

        const string bullet_sep = " • ";

        /// <summary>
        /// Public text properties dereference this without a null check, so callers should test
        /// IsReady first.
        /// </summary>
        Individual owner = null;
        bool samecountry = true;
        public CustomerForHeaderReport(Individual customer, bool samecountry, CultureNamesEnum language)
        {
            owner = customer;
            Language = language;
            this.samecountry = samecountry;
        }
        static readonly string[] taxAuthorityCodePrefixes = new string[] { "ΔΟΥ", "Δ.Ο.Υ.", "Δ.Ο.Υ" };
        public bool IsReady() => owner != null && !string.IsNullOrWhiteSpace(owner.Name);
        /// <summary>
        /// Empty when the name equals CommercialTitle, so the same text is not printed twice;
        /// because CommercialTitle falls back to owner.Name, a customer with no commercial title
        /// gets an empty Name.
        /// </summary>
        public string Name { get => owner.Name != CommercialTitle ? owner.Name : ""; }
        public string NameWithBullet { get => !string.IsNullOrWhiteSpace(Name) ? Name + bullet_sep : ""; }
        public string CommercialTitle { get => !string.IsNullOrWhiteSpace(owner.CommercialTitle) ? owner.CommercialTitle : owner.Name; }
        public string Occupation { get => owner.Occupation; }
        /// <summary>
        /// Uses the raw owner.Country, while Area uses the translated one; in both, the country
        /// only appears for a foreign customer.
        /// </summary>
        public string FullAddress { get => owner.Address + " " + owner.PostalCode + " " + owner.Area + (samecountry ? "" : " " + owner.Country); }
        public string Address { get => owner.Address; }
        /// <summary>
        /// Adds the country translated into Language only for a foreign customer, and only when a
        /// country record with a translation exists.
        /// </summary>
        public string Area { get => owner.Area + ((samecountry || CountryTranslated == null) ? "" : " " + CountryTranslated); }
        string CountryTranslated => owner.CountryFK?.GetTranslation(Language);
        public string PostalCode { get => owner.PostalCode; }
        /// <summary>
        /// Same-country customers show VatNumber, falling back to AFM when it is null; foreign
        /// customers show VATIN.
        /// </summary>
        public string AFM { get => samecountry ? (owner.VatNumber ?? owner.AFM) : owner.VATIN; }
        public string ContactDetailsWithBullet
        {
            get
            {
                // Blank entries are dropped before joining, so Phone1 "1", blank Fax and Website
                // and Email "e" give "1 • e" with no doubled separators.
                string[] arr = new string[]{Phone1, Fax, Website, Email};
                return string.Join(bullet_sep, arr.Where(p => !string.IsNullOrWhiteSpace(p)));
            }
        }
        string GetTaxAuthorityText(bool removePrefix)
        {
            string s = owner.TaxAuthorityText.IsNotEmpty() ? owner.TaxAuthorityText : owner.TaxAuthorityCode;
            // The free-text authority is preferred over the code; with removePrefix, a leading
            // entry from taxAuthorityCodePrefixes is replaced by nothing, and leftover dots and
            // spaces are trimmed from both ends.
            if(s.IsNotEmpty() && removePrefix) s = s.ReplaceAnyFromStart("", taxAuthorityCodePrefixes).Trim(new[] {'.',' '});
            return s;
        }
        public string TaxAuthorityCode { get => GetTaxAuthorityText(true); }
        public string Dash_GenCommRegistry
        {
            get
            {
                string gcmn = GenCommRegistry;
                if (!string.IsNullOrWhiteSpace(gcmn))
                    return " - " + gcmn;
                return "";
            }
        }
        public string Bullet_GenCommRegistry
        {
            get
            {
                string gcmn = GenCommRegistry;
                if (!string.IsNullOrWhiteSpace(gcmn))
                    return bullet_sep + gcmn;
                return "";
            }
        }
        /// <summary>
        /// Returns the translated, upper-cased label and the registry value, or an empty string
        /// when there is none, which lets the dash and bullet variants add their separator only
        /// when needed.
        /// </summary>
        public string GenCommRegistry
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(owner.GenCommRegistry))
                {
                    string p = Core.Translations.Resource(Language, "CustomerGenCommRegistry").ToUpper2();
                    return $"{p}: {owner.GenCommRegistry}";
                }

                return "";
            }
        }
        public string Custom_01 => "";
        public string Custom_02 => "";
        public string CustomListWithDash { get => CustomListWithSep(" - "); }
        public string CustomListWithBullet { get => CustomListWithSep(bullet_sep); }
        string CustomListWithSep(string sep)
        {
            (string label, object value)[] ro = new (string label, object value)[0];
            if(ro != null && ro.Any())
            {
                return string.Join(sep, ro.Select(p => p.label + ": " + p.value.ToDefaultString()));
            }
            else return "";
        }
        public string Country { get => !string.IsNullOrWhiteSpace(owner.CountryText) ? owner.CountryText : owner.Country; }
        public string Phone1 { get => owner.Phone1; }
        public string Fax { get => owner.Fax; }
        public string Email { get => owner.Email; }
        public string Website { get => owner.Website; }
        public string Website3 { get => !string.IsNullOrWhiteSpace(owner.Website) ? "- " + Website : ""; }
        public Size LogoSize { get; set; }
        private byte[] logoBytes = null;
        public byte[] Logo
        {
            get
            {
                Image img;
                // Bytes are cached only once produced; with no logo or a receipt paper kind, null
                // is returned and the check repeats on the next read. Set PaperKind before the
                // first read, and read Logo before LogoSize, which is only filled here.
                if (logoBytes == null && PaperKind != ReportPaperKindEnum.Receipt80mm && PaperKind != ReportPaperKindEnum.Receipt40mm && (img = owner?.LogoOrNull) != null)
                {
                    LogoSize = img.Size;
                    using (var stream = new MemoryStream())
                    {
                        img.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                        logoBytes = stream.ToArray();
                    }
                }

                return logoBytes;
            }
        }
        /// <summary>
        /// Trim removes the leading newline left when Name is empty.
        /// </summary>
        string _OldColumnAShort => (Name + Environment.NewLine + (!string.IsNullOrWhiteSpace(CommercialTitle) ? CommercialTitle + Environment.NewLine : "") + Occupation).Trim();
        string _OldColumnBShort => (Address + Environment.NewLine + PostalCode + " " + Area).Trim();
        public bool ShowFaxLabel => !string.IsNullOrWhiteSpace(Fax);
        /// <summary>
        /// The fax line appears only when there is a fax; the phone and email lines always pass the
        /// blank filter because the " : " text keeps them non-blank.
        /// </summary>
        string _OldColumnCShort => (new string[] { (Translations.Resource(Language, "cust_phone")).ToUpper2() + " : " + Phone1,
                                                    ShowFaxLabel ? (Translations.Resource(Language, "cust_fax")).ToUpper2() + " : " + Fax : null,
                                                    (Translations.Resource(Language, "cust_email")) .ToUpper2() + " : " + Email,
                                                    Website }).Where(x => !string.IsNullOrWhiteSpace(x)).ToTextLines().Trim();
        /// <summary>
        /// Starts with a newline so appending it to a column begins a new line; an empty registry
        /// line is dropped.
        /// </summary>
        string _OldExtra => Environment.NewLine + (new string[] { (Translations.Resource(Language, "cust_afm")).ToUpper2() + " : " + AFM,
                                            (Translations.Resource(Language, "cust_doy")).ToUpper2() + " : " + TaxAuthorityCode,
                                            (GenCommRegistry ?? "").ToUpper2()
             }).Where(x => !string.IsNullOrWhiteSpace(x)).Select(x => x.Trim()).ToTextLines();
        public string LineA_80mm => _OldColumnAShort;
        /// <summary>
        /// Address and extra are flattened to one line each by turning newlines into spaces, then
        /// stacked above the contact block.
        /// </summary>
        public string LineB_80mm => new[] { _OldColumnBShort.Replace(Environment.NewLine, " "), _OldExtra.Replace(Environment.NewLine, " "), _OldColumnCShort }.ToTextLines();
        public string LineC_80mm => "";
        public string _OldColumnA => _OldColumnAShort + (_ExtraOnWhichColumn() == 0 ? _OldExtra : "");
        public string _OldColumnB => _OldColumnBShort + (_ExtraOnWhichColumn() == 1 ? _OldExtra : "");
        public string _OldColumnC => _OldColumnCShort + (_ExtraOnWhichColumn() == 2 ? _OldExtra : "");
        
        /// <summary>
        /// Pixel limits for the measurement; column A is narrower when a logo is shown.
        /// </summary>
        static float _header0_height = 75f;
        static int _columnA_width_with_logo = 170;
        static int _columnB_width = 184;
        static int _columnA_width_without_logo = 197;
        /// <summary>
        /// Returns the pixel height of the text wrapped at columnmaxwidth in the application's
        /// default font, measured with DevExpress printing graphics.
        /// </summary>
        float _MeasureColumnHeight(string text, int columnmaxwidth)
        {
            var g = Core.AppAppearanceCore.DefaultFont;
            var f = DevExpress.XtraPrinting.BrickGraphics.MeasureString(text, (DevExpress.Drawing.DXFont)g, columnmaxwidth, new DevExpress.Drawing.DXStringFormat(), DevExpress.Drawing.DXGraphicsUnit.Pixel);
            return f.Height;
        }
        /// <summary>
        /// -1 means not yet computed; afterwards the column is fixed, so later changes to the owner
        /// or logo do not move the extra lines.
        /// </summary>
        int _extraonwhichcolumn = -1;
        int _ExtraOnWhichColumn()
        {
            if (_extraonwhichcolumn == -1)
            {
                var columnmaxwidth = Logo != null ? _columnA_width_with_logo : _columnA_width_without_logo;
                // A is tried first, then B; C is taken without measuring. If A plus extra measures
                // 90 pixels and B plus extra 60, the result is 1.
                if (_MeasureColumnHeight(_OldColumnAShort + _OldExtra, columnmaxwidth) <= _header0_height) _extraonwhichcolumn = 0;
                else if (_MeasureColumnHeight(_OldColumnBShort + _OldExtra, _columnB_width) <= _header0_height) _extraonwhichcolumn = 1;
                else _extraonwhichcolumn = 2;
            }
            return _extraonwhichcolumn;
        }

    }
}
