/*
 * Turns a customer record into the ready-made text fields that a report header binds to, reading
 * every value through a cast of the stored Individual to Customer. Simple getters return single
 * values, and composite getters join them, dropping blank parts so no separators are left
 * dangling. The private _Old* properties build multi-line blocks for a three-column header.
 * _ExtraOnWhichColumn measures the rendered text height to decide which column also carries the
 * tax and registry block. That choice is cached on first use, so later changes to Language or
 * PaperKind do not move the block.
 */
using System;
using System.Linq;
using tornevo.Core.API.Utils;

namespace tornevo.Core.ORM.Model
{
	public class CustomerForHeaderReport : IORMObjectForReport
	{
        /// <summary>
        /// Separator placed between non-empty parts in the joined strings below.
        /// </summary>
        const string bullet_sep = " • ";

        public CultureNamesEnum Language { get; set; }
        public ReportPaperKindEnum PaperKind { get; set; }

        private Individual owner = null;
        /// <summary>
        /// When true, AFM comes from the customer's AFM and no country is added to FullAddress or
        /// Area. When false, VATIN is used and the country is appended.
        /// </summary>
        private bool samecountry = true;

        public CustomerForHeaderReport(Individual customer, bool samecountry, CultureNamesEnum language)
        {
            owner = customer;
            this.Language = language;
            this.samecountry = samecountry;
        }

        public bool IsReady()
        {
            // Callers should check this first. The other getters dereference the cast owner, so a
            // null owner throws, and an owner that is not a Customer fails the cast.
            return owner != null && !string.IsNullOrWhiteSpace(((Customer)owner).Name);
        }

        public string Name
        {
            // Blank when Name equals CommercialTitle, so the name is not printed twice. For
            // example, with no commercial title and Name "Acme", CommercialTitle falls back to
            // "Acme", so Name returns "".
            get { return ((Customer)owner).Name != CommercialTitle ? ((Customer)owner).Name : ""; }
        }

        public string NameWithBullet
        {
            get { return !string.IsNullOrWhiteSpace(Name) ? Name + bullet_sep : ""; }
        }

        public string CommercialTitle
        {
            get { return !string.IsNullOrWhiteSpace(owner.CommercialTitle) ? owner.CommercialTitle : ((Customer)owner).Name; }
        }

        public string Occupation
        {
            get { return ((Customer)owner).Occupation; }
        }

        public string FullAddress
        {
            // Uses the raw Country field rather than the translated one and always inserts the
            // spaces, even between empty parts.
            get { return ((Customer)owner).Address + " " + ((Customer)owner).PostalCode + " " + ((Customer)owner).Area + (samecountry ? "" : " " + ((Customer)owner).Country); }
        }

        public string Address
        {
            get { return ((Customer)owner).Address; }
        }
        
        public string Area
        {
            // Appends the translated country only for a foreign customer whose CountryFK gives a
            // translation.
            get { return ((Customer)owner).Area + ((samecountry || CountryTranslated == null) ? "" : " " + CountryTranslated); }
        }

        private string CountryTranslated
        {
            // Null when there is no linked country record, which makes Area omit the country.
            get { return ((Customer)owner).CountryFK is not null ? ((Customer)owner).CountryFK.GetTranslation(Language) : null; }
        }

        public string PostalCode
        {
            get { return ((Customer)owner).PostalCode; }
        }

        public string AFM
        {
            get { return samecountry ? ((Customer)owner).AFM : owner.VATIN; }
        }

        public string ContactDetailsWithBullet
        {
            get
            {
                // Kept in the order phone, fax, website, email. Blank entries are filtered out,
                // and if all four are blank the result is "".
                string[] texts = new string[] { Phone1, Fax, Website, Email };
                return string.Join(bullet_sep, texts.Where(p => !string.IsNullOrWhiteSpace(p)));
            }
        }

        public string TaxAuthorityCode
        {
            // Prefers the tax authority's text and falls back to its code.
            get { return !string.IsNullOrWhiteSpace(((Customer)owner).TaxAuthorityText) ? ((Customer)owner).TaxAuthorityText : ((Customer)owner).TaxAuthorityCode; }
        }

        public string Dash_GenCommRegistry
        {
            get
            {
                string compreg = this.GenCommRegistry;

                // Prefixed only when a registry line exists, so an empty registry leaves no stray
                // " - ".
                if (!string.IsNullOrWhiteSpace(compreg)) return " - " + compreg;
                return "";
            }
        }

        public string Bullet_GenCommRegistry
        {
            get
            {
                string compreg = this.GenCommRegistry;

                if (!string.IsNullOrWhiteSpace(compreg)) return bullet_sep + compreg;
                return "";
            }
        }

        public string GenCommRegistry
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(((Customer)owner).GenCommRegistry))
                {
                    // The label is localized by Language and upper-cased, giving "LABEL: value".
                    // Without a registry number the whole result is "".
                    string compreg = _MetaData.Resource(Language, "CustomerGenCommRegistry").ToUpper2();

                    return compreg + ": " + ((Customer)owner).GenCommRegistry;
                }
                return "";
            }
        }

        public string Custom_01
        {
            get { return ""; }
        }

        public string Custom_02
        {
            get { return ""; }
        }

        public string CustomListWithDash
        {
            get { return CustomListWithSep(" - "); }
        }

        public string CustomListWithBullet
        {
            get { return CustomListWithSep(bullet_sep); }
        }

        private string CustomListWithSep(string sep)
        {
            (string Item1, object Item2)[] customs = new(string Item1, object Item2)[]
            {
            };

            if (customs != null && customs.Any())
            {
                return string.Join(sep, customs.Select(p => p.Item1 + ": " + p.Item2.ToDefaultString()));
            }

            return "";
        }

        public string Country
        {
            // Prefers the country text over the stored country value.
            get { return !string.IsNullOrWhiteSpace(((Customer)owner).CountryText) ? ((Customer)owner).CountryText : ((Customer)owner).Country; }
        }

        public string Phone1
        {
            get { return ((Customer)owner).Phone1; }
        }

        public string Fax
        {
            get { return ((Customer)owner).Fax; }
        }

        public string Email
        {
            get { return ((Customer)owner).Email; }
        }

        public string Website
        {
            get { return ((Customer)owner).Website; }
        }

        public string Website3
        {
            get { return !string.IsNullOrWhiteSpace(((Customer)owner).Website) ? "- " + Website : ""; }
        }

        public System.Drawing.Image Logo
        {
            // Never shows a logo on the ZebraA73292 paper kind. The null check also lets a null
            // owner return null here instead of throwing.
            get { return PaperKind == ReportPaperKindEnum.ZebraA73292 ? null : ((Customer)owner)?.LogoOrNull; }
        }

        private string _OldColumnAShort
        {
            get
            {
                // Trim drops the leading line break when Name is blank. For example, Name "",
                // CommercialTitle "Acme" and Occupation "Retail" give "\nAcme\nRetail", which
                // trims to "Acme\nRetail".
                return (Name + Environment.NewLine + (!string.IsNullOrWhiteSpace(CommercialTitle) ? CommercialTitle + Environment.NewLine : "") + Occupation).Trim();
            }
        }
        private string _OldColumnBShort
        {
            get
            {
                return (Address + Environment.NewLine + PostalCode + " " + Area).Trim();
            }
        }

        public bool ShowFaxLabel
        {
            get
            {
                return !string.IsNullOrWhiteSpace(Fax);
            }
        }

        private string _OldColumnCShort
        {
            get
            {
                // The fax line is included only when a fax exists. The phone and email lines
                // always survive the blank filter because their labels make them non-blank even
                // with no value.
                string[] texts = new string[] { _MetaData.Resource(Language, "cust_phone").ToUpper2() + " : " + Phone1, ShowFaxLabel ? _MetaData.Resource(Language, "cust_fax").ToUpper2() + " : " + Fax : null, _MetaData.Resource(Language, "cust_email").ToUpper2() + " : " + Email, Website };
                return texts.Where(x => !string.IsNullOrWhiteSpace(x)).ToTextLines().Trim();
            }
        }

        private string _OldExtra
        {
            get
            {
                
                // The AFM and tax office lines always survive the filter because of their labels,
                // while the registry line is dropped when empty.
                string[] texts = new string[] { _MetaData.Resource(Language, "cust_afm").ToUpper2() + " : " + AFM, _MetaData.Resource(Language, "cust_doy").ToUpper2() + " : " + TaxAuthorityCode, (GenCommRegistry ?? "").ToUpper2() };
                var extra = texts.Where(x => !string.IsNullOrWhiteSpace(x)).Select(x => x.Trim());
                // The leading line break makes the block start on its own line when appended to a
                // column's text.
                return Environment.NewLine + extra.ToTextLines();
            }
        }

        public string LineA_80mm
        {
            get { return _OldColumnAShort; }
        }

        public string LineB_80mm
        {
            // Flattens the address and extra blocks onto single lines. The extra block's leading
            // line break becomes a leading space.
            get { return new string[] { _OldColumnBShort.Replace(Environment.NewLine, " "), _OldExtra.Replace(Environment.NewLine, " "), _OldColumnCShort }.ToTextLines(); }
        }

        public string LineC_80mm
        {
            get { return ""; }
        }

        /// <summary>
        /// Header height and column widths in pixels, matching the pixel unit used by
        /// _MeasureColumnHeight.
        /// </summary>
        static float _header0_height = 75;

        static int _columnA_width_with_logo = 170;
        static int _columnB_width = 184;
        static int _columnA_width_without_logo = 197;

        public string _OldColumnA
        {
            // The extra block is appended to exactly one of the three columns, the one that
            // _ExtraOnWhichColumn selects.
            get { return _OldColumnAShort + (_ExtraOnWhichColumn() == 0 ? _OldExtra : ""); }
        }

        public string _OldColumnB
        {
            get { return _OldColumnBShort + (_ExtraOnWhichColumn() == 1 ? _OldExtra : ""); }
        }

        public string _OldColumnC
        {
            get { return _OldColumnCShort + (_ExtraOnWhichColumn() == 2 ? _OldExtra : ""); }
        }

        private float _MeasureColumnHeight(string text, int columnmaxwidth)
        {
            // Returns the wrapped height of the text at the given width in the default report
            // font.
            return DevExpress.XtraPrinting.BrickGraphics.MeasureString(text, AppAppearance.DefaultFont, columnmaxwidth, new System.Drawing.StringFormat(), System.Drawing.GraphicsUnit.Pixel).Height;
        }

        /// <summary>
        /// -1 means not computed yet. After the first call the column index stays fixed for this
        /// instance.
        /// </summary>
        int _extraonwhichcolumn = -1;
        private int _ExtraOnWhichColumn()
        {
            if (this._extraonwhichcolumn == -1)
            {
                // Column A is narrower when a logo is shown (170 instead of 197 pixels).
                int columnA_max_width = this.Logo != null
                    ? _columnA_width_with_logo
                    : _columnA_width_without_logo;

                // Tries column A, then column B, against the 75-pixel header height. Column C is
                // chosen without measuring it, so it takes the block whatever its height.
                if (_MeasureColumnHeight(_OldColumnAShort + _OldExtra, columnA_max_width) <= _header0_height)
                {
                    _extraonwhichcolumn = 0;
                }
                else
                if (_MeasureColumnHeight(_OldColumnBShort + _OldExtra, _columnB_width) <= _header0_height)
                {
                    _extraonwhichcolumn = 1;
                }
                else
                {
                    _extraonwhichcolumn = 2;
                }
            }

            return this._extraonwhichcolumn;
        }
    }
}
