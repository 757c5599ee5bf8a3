/*
 * Persistent print settings stored in the ReportSettings table, with columns mapped by
 * ModelAttributes. The header and invoice subclasses add their own style fields. Each fills
 * defaults in Init when a sentinel field is still zero, and builds the Styles dictionary in
 * LoadChildren. Both read the row with reps_visible = 1 through GetUsersDefault. SaveAsSelected
 * marks the linked Report as selected and sends both objects to ReportsApi.Edit.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using tornevo.Core.API.Utils;

namespace tornevo.Core.ORM.Model
{
	[ClassAttributes(TableName = "ReportSettings")]
	public class ReportSettings : ORMObjectSave
	{
		/// <summary>
		/// Code -1 marks an unsaved object. Init is virtual, so this call already runs a subclass
		/// override from inside the base constructor.
		/// </summary>
		public ReportSettings()
		{
			Code = -1;

			Init();
		}

		/// <summary>
		/// The row constructors of this base class do not call Init. The subclasses call it
		/// themselves after loading.
		/// </summary>
		public ReportSettings(Dict row) : base(row) { }

		public ReportSettings(DataRow row) : base(row) { }

		/// <summary>
		/// Hook for subclasses to apply defaults. It is empty here.
		/// </summary>
		public virtual void Init() { }

        [ModelAttributes(Field = "reps_code", ApiProvider = APIProviderEnum.ReportSettingsApi)]
        public override int Code { get; set; }

        [ModelAttributes(Field = "reps_visible", ApiProvider = APIProviderEnum.Report)]
        public override bool Visible { get; set; }

        /// <summary>
        /// Virtual so each subclass can map it to its own column: reps_style10_font for the header
        /// and reps_style0_font for the invoice.
        /// </summary>
        public virtual int BasicFontFamily { get; set; }

        public Report Report { get; set; }

        /// <summary>
        /// Returns true in every case. It does nothing when no Report is attached.
        /// </summary>
        public bool SaveAsSelected()
        {
            if(this.Report != null)
            {
                this.Report.Selected = true;

                // An unsaved instance takes the Code of the record returned by
                // Configuration.conn.ORMObject, if any, before the edit is sent.
                if (Code == -1)
                {
                    ReportSettings i = Configuration.conn.ORMObject<ReportSettings>();
                    if (i != null)
                    {
                        this.Code = i.Code;
                    }
                }

                // The Report and these settings are passed together in one edit call.
                API.ReportsApi.Edit(new API.Provider<Report>(this.Report), new API.Provider<ReportSettings>(this));
            }

            return true;
        }

        /// <summary>
        /// Filled only by a subclass's LoadChildren when ondemand is true. Otherwise it keeps
        /// whatever value it already had.
        /// </summary>
        public Dictionary<ReportRegions, ReportStyle> Styles { get; set; }
    }

    public class HeaderReportSettings : ReportSettings
    {
        public HeaderReportSettings()
        {
            // Because the base constructor already ran Init through virtual dispatch, this second
            // call finds BasicBackColor set and changes nothing.
            Code = -1;

            Init();
        }

        public HeaderReportSettings(Dict row) : base(row)
        {
            Init();
        }

        public HeaderReportSettings(DataRow row) : base(row)
        {
            Init();
        }

        public override void Init()
        {
            // Zero is treated as "not set". Transparent's ARGB value is non-zero, so once defaults
            // are applied this branch is skipped. A stored back color of exactly 0 would be reset
            // to the defaults.
            if (BasicBackColor == 0)
            {
                Borders = true;
                LogoAlignment = DevExpress.XtraPrinting.ImageAlignment.MiddleCenter;
                LogoSizing = DevExpress.XtraPrinting.ImageSizeMode.Squeeze;
                LogoLocation = LogoLocationEnum.Left;

                BasicFontFamily = API.ReportFiles.ReportFonts.GetCode("Tahoma");
                BasicBorderColor = System.Drawing.Color.Black.ToArgb();
                BasicForeColor = System.Drawing.Color.Black.ToArgb();
                BasicBackColor = System.Drawing.Color.Transparent.ToArgb();

                // Writes the defaults back only for records that already exist (Code above -1),
                // and without saving child objects.
                if (this.Code > -1) SaveChanges(saveChildren: false);
            }
        }

        [ModelAttributes(Field = "reps_logolocation", Order = 5)]
        public LogoLocationEnum LogoLocation { get; set; }

        [ModelAttributes(Field = "reps_logoalignment", Order = 10)]
        public DevExpress.XtraPrinting.ImageAlignment LogoAlignment { get; set; }
        public DevExpress.XtraPrinting.ImageSizeMode LogoSizing { get; set; }

        /// <summary>
        /// Header settings use the reps_style10_* columns, while invoice settings use
        /// reps_style0_*, so both can live in the same table.
        /// </summary>
        [ModelAttributes(Field = "reps_style10_font", Widget = ModelWidgets.FontFamily, Order = 30)]
        public override int BasicFontFamily { get; set; }

        [ModelAttributes(Field = "reps_borders", Order = -1)]
        public bool Borders { get; set; }

        [ModelAttributes(Field = "reps_style10_bordercolor", Widget = ModelWidgets.ColorBox, Order = 75)]
        public int BasicBorderColor { get; set; }

        [ModelAttributes(Field = "reps_style10_forecolor", Widget = ModelWidgets.ColorBox, Image = "pictureshapefillcolor_16x16", Order = 110)]
        public int BasicForeColor { get; set; }

        [ModelAttributes(Field = "reps_style10_backcolor", Widget = ModelWidgets.ColorBox, Image = "fillbackground_16x16", Order = 120)]
        public int BasicBackColor { get; set; }

        /// <summary>
        /// The header defines only the Basic region and leaves its font size and bold as null,
        /// carrying only the colors.
        /// </summary>
        public override void LoadChildren(bool ondemand)
        {
            if (ondemand)
            {
                Styles = new Dictionary<ReportRegions, ReportStyle>();

                Styles.Add(ReportRegions.Basic, new ReportStyle()
                {
                    FontSize = null,
                    FontBold = null,
                    ForeColor = BasicForeColor,
                    BackColor = BasicBackColor,
                });
            }
        }

        internal static HeaderReportSettings GetUsersDefault(bool forcereset = false)
        {
            // forcereset returns fresh defaults without reading the database. Code stays -1, so
            // Init does not save them.
            if (forcereset) return new HeaderReportSettings();

            // Reads the local ReportSettings row marked visible. An empty result (Count 0) falls
            // back to fresh defaults.
            Dict lo = Configuration.conn.SelectLocalRecord("ReportSettings", "reps_visible = 1", null, null, null, false, -1, null);
            return lo.Count > 0 ? new HeaderReportSettings(lo) : new HeaderReportSettings();
        }
    }

    public class InvoiceReportSettings : ReportSettings
    {
        public InvoiceReportSettings()
        {
            Code = -1;

            Init();
        }

        public InvoiceReportSettings(Dict row) : base(row)
        {
            Init();
        }

        public InvoiceReportSettings(DataRow row) : base(row)
        {
            Init();
        }

        public override void Init()
        {
            // BasicFontSize 0 is the "not set" sentinel. The 8.5 default makes it non-zero, so
            // later Init calls leave the values alone.
            if (BasicFontSize == 0)
            {
                VerticalLines = true;
                HorizontalLines = true;
                PageInfoLocation = PageInfoLocationEnum.Bottom;
                FooterOnLastPageOnly = false;

                // Balances are shown by default when the BALANCE_FORMVISIBLE option is non-zero.
                ShowCustomerBalances = Configuration2.options.GetItemValueInt(OptionsItemsEnum.BALANCE_FORMVISIBLE) != 0;

                HideWaterMark = false;

                BasicFontFamily = API.ReportFiles.ReportFonts.GetCode("Tahoma");
                BasicBorderColor = System.Drawing.Color.Black.ToArgb();
                BasicFontSize = 8.5m;
                BasicFontBold = false;
                BasicForeColor = System.Drawing.Color.Black.ToArgb();
                BasicBackColor = System.Drawing.Color.Transparent.ToArgb();

                // Of the nullable style groups, Init sets only Style_1's back color, Style_2's
                // size and bold, and the labels' bold. The rest stay null in fresh settings.
                Style_1BackColor = System.Drawing.Color.Gainsboro.ToArgb();
                Style_2FontSize = 11;
                Style_2FontBold = true;
                LabelFontBold = true;

                // As with the header settings, the defaults are saved only for an existing record,
                // without its children.
                if (this.Code > -1) SaveChanges(saveChildren: false);
            }
        }

        /// <summary>
        /// Builds five regions. Basic always has concrete values, while the other four pass their
        /// nullable fields through as they are, nulls included.
        /// </summary>
        public override void LoadChildren(bool ondemand)
        {
            if (ondemand)
            {
                Styles = new Dictionary<ReportRegions, ReportStyle>();

                Styles.Add(ReportRegions.Basic, new ReportStyle()
                {
                    FontSize = BasicFontSize,
                    FontBold = BasicFontBold,
                    ForeColor = BasicForeColor,
                    BackColor = BasicBackColor,
                });

                Styles.Add(ReportRegions.Labels, new ReportStyle()
                {
                    FontSize = LabelFontSize,
                    FontBold = LabelFontBold,
                    ForeColor = LabelForeColor,
                    BackColor = LabelBackColor,
                });

                Styles.Add(ReportRegions.BoundFields, new ReportStyle()
                {
                    FontSize = BoundFontSize,
                    FontBold = BoundFontBold,
                    ForeColor = BoundForeColor,
                    BackColor = BoundBackColor,
                });

                Styles.Add(ReportRegions.Style_1, new ReportStyle()
                {
                    FontSize = Style_1FontSize,
                    FontBold = Style_1FontBold,
                    ForeColor = Style_1ForeColor,
                    BackColor = Style_1BackColor,
                });

                Styles.Add(ReportRegions.Style_2, new ReportStyle()
                {
                    FontSize = Style_2FontSize,
                    FontBold = Style_2FontBold,
                    ForeColor = Style_2ForeColor,
                    BackColor = Style_2BackColor,
                });
            }
        }

        [ModelAttributes(Field = "reps_verticallines", Order = 10)]
        public bool VerticalLines { get; set; }

        [ModelAttributes(Field = "reps_horizontallines", Order = 20)]
        public bool HorizontalLines { get; set; }

        [ModelAttributes(Field = "reps_pageinfolocation", Order = 30)]
        public PageInfoLocationEnum PageInfoLocation { get; set; }

        public bool FooterOnLastPageOnly { get; set; }

        [ModelAttributes(Field = "reps_showbalances", Order = 50)]
        public bool ShowCustomerBalances { get; set; }

        [ModelAttributes(Field = "reps_hide_watermark", Order = 0)]
        public bool HideWaterMark { get; set; }

        [ModelAttributes(Field = "reps_style0_font", Widget = ModelWidgets.FontFamily, Order = 70)]
        public override int BasicFontFamily { get; set; }

        [ModelAttributes(Field = "reps_style0_bordercolor", Widget = ModelWidgets.ColorBox, Order = 75)]
        public int BasicBorderColor { get; set; }

        /// <summary>
        /// Edited in steps of 0.25 within 3 to 15. The 8.5 default from Init falls inside this
        /// range.
        /// </summary>
        [ModelAttributes(Field = "reps_style0_fontsize", DisplayFormat = "n2", Increment = 0.25, MinNumericValue = 3, MaxNumericValue = 15, GroupName = nameof(InvoiceReportSettingsBasic), Image = "fontsize_16x16", Order = 140)]
        public decimal BasicFontSize { get; set; }

        [ModelAttributes(Field = "reps_style0_fontbold", GroupName = nameof(InvoiceReportSettingsBasic), Image = "bold_16x16", Order = 130)]
        public bool BasicFontBold { get; set; }

        [ModelAttributes(Field = "reps_style0_forecolor", Widget = ModelWidgets.ColorBox, GroupName = nameof(InvoiceReportSettingsBasic), Image = "pictureshapefillcolor_16x16", Order = 110)]
        public int BasicForeColor { get; set; }

        [ModelAttributes(Field = "reps_style0_backcolor", Widget = ModelWidgets.ColorBox, GroupName = nameof(InvoiceReportSettingsBasic), Image = "fillbackground_16x16", Order = 120)]
        public int BasicBackColor { get; set; }

        /// <summary>
        /// The label, bound, Style_1 and Style_2 groups repeat the same four nullable fields on the
        /// reps_style1 to reps_style4 columns.
        /// </summary>
        [ModelAttributes(Field = "reps_style1_fontsize", DisplayFormat = "n2", Increment = 0.25, MinNumericValue = 3, MaxNumericValue = 15, GroupName = nameof(InvoiceReportSettingsLabel), Image = "fontsize_16x16", Order = 240)]
        public decimal? LabelFontSize { get; set; }

        [ModelAttributes(Field = "reps_style1_fontbold", GroupName = nameof(InvoiceReportSettingsLabel), Image = "bold_16x16", Order = 230)]
        public bool? LabelFontBold { get; set; }

        [ModelAttributes(Field = "reps_style1_forecolor", Widget = ModelWidgets.ColorBox, GroupName = nameof(InvoiceReportSettingsLabel), Image = "pictureshapefillcolor_16x16", Order = 210)]
        public int? LabelForeColor { get; set; }

        [ModelAttributes(Field = "reps_style1_backcolor", Widget = ModelWidgets.ColorBox, GroupName = nameof(InvoiceReportSettingsLabel), Image = "fillbackground_16x16", Order = 220)]
        public int? LabelBackColor { get; set; }



        [ModelAttributes(Field = "reps_style2_fontsize", DisplayFormat = "n2", Increment = 0.25, MinNumericValue = 3, MaxNumericValue = 15, GroupName = nameof(InvoiceReportSettingsBound), Image = "fontsize_16x16", Order = 340)]
        public decimal? BoundFontSize { get; set; }

        [ModelAttributes(Field = "reps_style2_fontbold", GroupName = nameof(InvoiceReportSettingsBound), Image = "bold_16x16", Order = 330)]
        public bool? BoundFontBold { get; set; }

        [ModelAttributes(Field = "reps_style2_forecolor", Widget = ModelWidgets.ColorBox, GroupName = nameof(InvoiceReportSettingsBound), Image = "pictureshapefillcolor_16x16", Order = 310)]
        public int? BoundForeColor { get; set; }

        [ModelAttributes(Field = "reps_style2_backcolor", Widget = ModelWidgets.ColorBox, GroupName = nameof(InvoiceReportSettingsBound), Image = "fillbackground_16x16", Order = 320)]
        public int? BoundBackColor { get; set; }


        [ModelAttributes(Field = "reps_style3_fontsize", DisplayFormat = "n2", Increment = 0.25, MinNumericValue = 3, MaxNumericValue = 15, GroupName = nameof(InvoiceReportSettingsStyle_1), Image = "fontsize_16x16", Order = 440)]
        public decimal? Style_1FontSize { get; set; }

        [ModelAttributes(Field = "reps_style3_fontbold", GroupName = nameof(InvoiceReportSettingsStyle_1), Image = "bold_16x16", Order = 430)]
        public bool? Style_1FontBold { get; set; }

        [ModelAttributes(Field = "reps_style3_forecolor", Widget = ModelWidgets.ColorBox, GroupName = nameof(InvoiceReportSettingsStyle_1), Image = "pictureshapefillcolor_16x16", Order = 410)]
        public int? Style_1ForeColor { get; set; }

        [ModelAttributes(Field = "reps_style3_backcolor", Widget = ModelWidgets.ColorBox, GroupName = nameof(InvoiceReportSettingsStyle_1), Image = "fillbackground_16x16", Order = 420)]
        public int? Style_1BackColor { get; set; }



        [ModelAttributes(Field = "reps_style4_fontsize", DisplayFormat = "n2", Increment = 0.25, MinNumericValue = 3, MaxNumericValue = 15, GroupName = nameof(InvoiceReportSettingsStyle_2), Image = "fontsize_16x16", Order = 540)]
        public decimal? Style_2FontSize { get; set; }

        [ModelAttributes(Field = "reps_style4_fontbold", GroupName = nameof(InvoiceReportSettingsStyle_2), Image = "bold_16x16", Order = 530)]
        public bool? Style_2FontBold { get; set; }

        [ModelAttributes(Field = "reps_style4_forecolor", Widget = ModelWidgets.ColorBox, GroupName = nameof(InvoiceReportSettingsStyle_2), Image = "pictureshapefillcolor_16x16", Order = 510)]
        public int? Style_2ForeColor { get; set; }

        [ModelAttributes(Field = "reps_style4_backcolor", Widget = ModelWidgets.ColorBox, GroupName = nameof(InvoiceReportSettingsStyle_2), Image = "fillbackground_16x16", Order = 520)]
        public int? Style_2BackColor { get; set; }

        /// <summary>
        /// Same lookup as the header version. It reads the same table with the same reps_visible =
        /// 1 filter, so both classes load the same visible row.
        /// </summary>
        internal static InvoiceReportSettings GetUsersDefault(bool forcereset = false)
        {
            // A reset returns fresh invoice defaults, with the balance flag taken from the current
            // option value.
            if (forcereset) return new InvoiceReportSettings();

            Dict lo = Configuration.conn.SelectLocalRecord("ReportSettings", "reps_visible = 1", null, null, null, false, -1, null);
            return lo.Count > 0 ? new InvoiceReportSettings(lo) : new InvoiceReportSettings();
        }
    }
}
