/*
 * Holds report layout settings stored in the ReportSettings table. They record which invoice
 * report and which header report is selected, and subclasses add font, color and line options for
 * header and invoice layouts. Each subclass fills defaults in Init while a sentinel field is still
 * 0, and saves them at once when Code is above -1. LoadChildren turns the flat properties into one
 * ReportStyle per report region when asked on demand. SaveAsSelected merges the stored selection
 * with the attached Report and hands both to ReportsApi.Edit, and GetUsersDefault loads the
 * visible row or falls back to fresh defaults.
 */
using System;
using System.Collections.Generic;

using System.Data;
using System.Data.Common;

using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using alneria.Connectivity;
using DevExpress.XtraPrinting;


using System.Data;
using DevExpress.XtraPrinting;
using alneria.Connectivity;
using tornevo.Core.API;
using tornevo.Core.API.ReportFiles;
using System.Linq.Expressions;
using DataTable = System.Data.DataTable;
using DevExpress.Xpo.DB;
using Amazon.Util;

namespace tornevo.Core.ORM.Model
{
    [ClassAttributes(TableName = "ReportSettings")]
    public class ReportSettings : ORMObjectSave
    {
        /// <summary>
        /// Init is virtual, so this call already runs a subclass override while a subclass
        /// constructor is chaining here. The subclass constructors then call Init again, and the
        /// overrides skip that second call once their sentinel field is set.
        /// </summary>
        public ReportSettings()
        {
            Code = -1;
            Init();
        }

        /// <summary>
        /// The row constructors here do not call Init; the subclass row constructors call it after
        /// the base has loaded the row.
        /// </summary>
        public ReportSettings(Dict row) : base(row, null, true)
        {            
        }

        public ReportSettings(DataRow row)
            : base(row, null, true)
        {
        }

        /// <summary>
        /// Does nothing at this level; subclasses override it to fill defaults.
        /// </summary>
        public virtual void Init()
        {
        }

        

        [ModelAttributes(Field = "reps_code", ApiProvider = APIProviderEnum.View)]
        public override int Code
        {
            get;
            set;
        }

        [ModelAttributes(Field = "reps_visible", ApiProvider = APIProviderEnum.Edit)]
        public override bool Visible
        {
            get;
            set;
        }

        [ModelAttributes(Field = "reps_repo_code_invoice", ApiProvider = APIProviderEnum.RefObject)]
        public int? SelectedInvoiceReportCode         
        { 
            get; 
            set; 
        }

        [ModelAttributes(Field = "reps_repo_code_header", ApiProvider = APIProviderEnum.RefObject)]
        public int? SelectedHeaderReportCode
        {
            get;
            set;
        }        

        /// <summary>
        /// Carries no column mapping here; each subclass overrides it with its own font column.
        /// </summary>
        public virtual int BasicFontFamily        
        {
            get;
            set;
        }

        public Report Report { get; set; }

        
        /// <summary>
        /// Makes Report the selected report of its type and saves it; with no Report attached it
        /// does nothing. A Code of -1 is first replaced by the Code of a settings record fetched
        /// with an empty-string argument, if one comes back. For a positive Code, both selected
        /// codes are reloaded from the stored row so the one not being changed keeps its saved
        /// value. Example: stored invoice 3 and header 5, then saving header report 7, leaves
        /// invoice 3 and header 7. Reports of any other type change neither code. Returns true in
        /// every case.
        /// </summary>
        public bool SaveAsSelected()
        {
            if (this.Report != null)
            {
                if (this.Code == -1)
                {
                    ReportSettings rs = Configuration.conn.ORMObject<ReportSettings>("");
                    if (rs != null)
                        this.Code = rs.Code;
                }

                if (this.Code > 0)
                {
                    ReportSettings rs = Configuration.conn.ORMObject<ReportSettings>(this.Code);
                    if (rs != null)
                    {
                        this.SelectedInvoiceReportCode = rs.SelectedInvoiceReportCode;
                        this.SelectedHeaderReportCode = rs.SelectedHeaderReportCode;
                    }
                }


                if (this.Report.Type == ReportTypeEnum.Invoice) // saving an invoice report as the active one
                    this.SelectedInvoiceReportCode = this.Report.Code;
                else if (this.Report.Type == ReportTypeEnum.Header) // saving an header report as the active one
                    this.SelectedHeaderReportCode = this.Report.Code;

                // Saves the report and these settings in one Edit call, each wrapped in its own
                // Provider.
                ReportsApi.Edit(new Provider<Report>(this.Report), new Provider<ReportSettings>(this)); // save the changes
            }

            return true;
        }

        /// <summary>
        /// Returns the code of the first font name, or the code of the second name when the first
        /// lookup gives null. If the second lookup also gives null, .Value throws
        /// InvalidOperationException. The counter passed by reference goes up by one per call and
        /// does not change the result.
        /// </summary>
        protected int GetFontFamily(ref int fontlist_index)
        {
            int font_family = ReportFonts.GetCode("Amazon Ember")??ReportFonts.GetCode("Tahoma").Value;
            Console.WriteLine("Font family code: " + font_family);
            fontlist_index++;
            return font_family;
        }

        /// <summary>
        /// Filled by the subclasses' LoadChildren and null until then.
        /// </summary>
        public Dictionary<ReportRegions, ReportStyle> Styles { get; set; }
    }

    
    /// <summary>
    /// Settings for header reports: logo placement, borders and a single basic style.
    /// </summary>
    public class HeaderReportSettings : ReportSettings
    {
        public HeaderReportSettings()
        {
            Code = -1;
            Init();
        }

        public HeaderReportSettings(Dict row) : base(row)
        {
            Init();
        }

        public HeaderReportSettings(DataRow row)
            : base(row)
        {
            Init();
        }

        /// <summary>
        /// Counter shared by all HeaderReportSettings instances, moved on by each default fill.
        /// Static fields are per class, so this one is separate from the invoice class's counter.
        /// </summary>
        private static int fontlist_index;

        /// <summary>
        /// A BasicBackColor of 0 marks settings that have no defaults yet. The fill ends by setting
        /// BasicBackColor to transparent, whose ARGB value is 16777215 (alpha 0; red, green and
        /// blue 255), so the check fails on later calls and the defaults apply once. A row whose
        /// stored back color is 0 also gets the defaults.
        /// </summary>
        public override void Init()
        {
            if (BasicBackColor == 0)
            {
                Borders = true;

                LogoAlignment = ImageAlignment.MiddleCenter;
                LogoSizing = ImageSizeMode.Squeeze;
                LogoLocation = LogoLocationEnum.Left;

                BasicFontFamily = GetFontFamily(ref fontlist_index);
                BasicBorderColor = Color.Black.ToArgb();
                BasicForeColor = Color.Black.ToArgb();
                BasicBackColor = Color.Transparent.ToArgb();

                // Persists the defaults right away for objects that already have a Code. New
                // objects keep -1 and are not saved here.
                if (Code > -1)
                    SaveChanges();
            }
        }

        [ModelAttributes(Field = "reps_logolocation", Order = 5)]
        public LogoLocationEnum LogoLocation { get; set; }

        [ModelAttributes(Field = "reps_logoalignment", Order = 10)]
        public ImageAlignment LogoAlignment { get; set; }

        /// <summary>
        /// No column is mapped, so only Init sets this value and a row never does.
        /// </summary>
        public ImageSizeMode LogoSizing { get; set; }


        [ModelAttributes(Field = "reps_style10_font", _Widget = (int)ModelWidgets.ComboBox, Order = 30)]
        public override int BasicFontFamily
        {
            get;
            set;
        }

        [ModelAttributes(Field = "reps_borders", Order = -1)]
        public bool Borders
        { 
            get; 
            set; 
        } 

        [ModelAttributes(Field = "reps_style10_bordercolor", _Widget = (int)ModelWidgets.ColorEdit, Order = 75)]
        public int  BasicBorderColor
        {
            get;
            set;
        }


        [ModelAttributes(Field = "reps_style10_forecolor", _Widget = (int)ModelWidgets.ColorEdit, Image = "pictureshapefillcolor_16x16", Order = 110)]
        public int  BasicForeColor
        {
            get;
            set;
        }
       
       
        [ModelAttributes(Field = "reps_style10_backcolor", _Widget = (int)ModelWidgets.ColorEdit, Image = "fillbackground_16x16", Order = 120)]
        public int BasicBackColor
        {
            get;
            set;
        }

        /// <summary>
        /// Rebuilds Styles only when ondemand is true. The header layout has just the Basic region;
        /// its font size and bold stay null, and only the colors come from the properties.
        /// </summary>
        public override void LoadChildren(bool ondemand)
        {
            if (ondemand)
            {
                this.Styles = new Dictionary<ReportRegions, ReportStyle>();
                this.Styles.Add(ReportRegions.Basic, new ReportStyle() { FontSize = default(decimal?), FontBold = default(bool?), ForeColor = this.BasicForeColor, BackColor = this.BasicBackColor });

            }
        }

        /// <summary>
        /// With forcereset, the stored row is ignored and fresh defaults come back with Code -1.
        /// Otherwise the ReportSettings row matching reps_visible = 1 is loaded, and an empty
        /// result also gives fresh defaults. A loaded row still runs Init, so missing defaults are
        /// filled in and saved when its Code is above -1.
        /// </summary>
        public static HeaderReportSettings GetUsersDefault(bool forcereset = false)
        {
            if (forcereset)
            {
                return new HeaderReportSettings();
            }

            Dict dbrow = Configuration.conn.SelectLocalRecord("ReportSettings", "reps_visible = 1");

            if (dbrow.Count > 0)
            {
                return new HeaderReportSettings(dbrow);
            }
            else
            {
                return new HeaderReportSettings();
            }
        }



    }

    /// <summary>
    /// Settings for invoice reports: table lines, page info, customer balances, watermark and five
    /// styled regions.
    /// </summary>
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

        public InvoiceReportSettings(DataRow row)
            : base(row)
        {
            Init();
        }

        /// <summary>
        /// Counter for this class only; it is not shared with HeaderReportSettings.
        /// </summary>
        private static int fontlist_index;

        /// <summary>
        /// A BasicFontSize of 0 marks settings that have no defaults. The fill sets it to 8.5, so
        /// the check fails on later calls. Regions other than Basic stay null except for the few
        /// values set here: a Gainsboro back color for Style_1, size 11 bold for Style_2, and bold
        /// labels.
        /// </summary>
        public override void Init()
        {
            if (BasicFontSize == 0)
            {
                VerticalLines = true;
                HorizontalLines = true;

                PageInfoLocation = PageInfoLocationEnum.Bottom;
                FooterOnLastPageOnly = false;

                // A missing option reads as null, and null != 0 is true, so balances are shown
                // unless the option is exactly 0. Example: null gives true, 1 gives true, 0 gives
                // false.
                int? value = Configuration2.options.GetItemValueInt(OptItems.InvoiceCustomerBalance);
                ShowCustomerBalances = value != 0;
                HideWaterMark = false;

                BasicFontFamily = GetFontFamily(ref fontlist_index);
                BasicBorderColor = Color.Black.ToArgb();
                BasicFontSize = (decimal)8.5;
                BasicFontBold = false;
                BasicForeColor = Color.Black.ToArgb();
                BasicBackColor = Color.Transparent.ToArgb();

                Style_1BackColor = Color.Gainsboro.ToArgb();
                Style_2FontSize = 11;
                Style_2FontBold = true;
                LabelFontBold = true;

                if (Code > -1)
                    SaveChanges();
            }
        }

       
        /// <summary>
        /// Builds one ReportStyle per region, five in all. The nullable properties go in as they
        /// are, so unset region values stay null in the style.
        /// </summary>
        public override void LoadChildren(bool ondemand)
        {
            if (ondemand)
            {
                this.Styles = new Dictionary<ReportRegions, ReportStyle>();
                this.Styles.Add(ReportRegions.Basic, new ReportStyle() { FontSize = BasicFontSize, FontBold = BasicFontBold, ForeColor = this.BasicForeColor, BackColor = this.BasicBackColor });
                this.Styles.Add(ReportRegions.Labels, new ReportStyle() { FontSize = LabelFontSize, FontBold = LabelFontBold, ForeColor = this.LabelForeColor, BackColor = this.LabelBackColor });
                this.Styles.Add(ReportRegions.BoundFields, new ReportStyle() { FontSize = BoundFontSize, FontBold = BoundFontBold, ForeColor = this.BoundForeColor, BackColor = this.BoundBackColor });
                this.Styles.Add(ReportRegions.Style_1, new ReportStyle() { FontSize = this.Style_1FontSize, FontBold = this.Style_1FontBold, ForeColor = this.Style_1ForeColor, BackColor = this.Style_1BackColor });
                this.Styles.Add(ReportRegions.Style_2, new ReportStyle() { FontSize = this.Style_2FontSize, FontBold = this.Style_2FontBold, ForeColor = this.Style_2ForeColor, BackColor = this.Style_2BackColor });
            }
        }

        #region Multiple apropos

        [ModelAttributes(Field = "reps_verticallines", Order = 10)]
        public bool VerticalLines
        {
            get;
            set;
        } 

        [ModelAttributes(Field = "reps_horizontallines", Order = 20)]
        public bool HorizontalLines
        {
            get;
            set;
        } 

       
        [ModelAttributes(Field = "reps_pageinfolocation", Order = 30)]
        public PageInfoLocationEnum PageInfoLocation
        {
            get; 
            set; 
        } 
        // maybe will never save, so no field

        public bool FooterOnLastPageOnly
        { 
            get;
            set; 
        }

        [ModelAttributes(Field = "reps_showbalances", Order = 50)]
        public bool ShowCustomerBalances
        {
            get;
            set;
        }

        [ModelAttributes(Field = "reps_hide_watermark", Order = 0)]
        public bool HideWaterMark
        { 
            get; 
            set; 
        }

        #endregion

        #region Basic Style

        /// <summary>
        /// Overrides the base property to map it to this class's own font column, which differs
        /// from the header class's column.
        /// </summary>
        [ModelAttributes(Field = "reps_style0_font",   _Widget = (int)ModelWidgets.ComboBox, Order = 70)]
        public override int BasicFontFamily 
        {
            get;
            set;
        }

        [ModelAttributes(Field = "reps_style0_bordercolor", _Widget = (int)ModelWidgets.ColorEdit, Order = 75)]
        public int BasicBorderColor        
        {
            get;
            set;
        } 
        
        /// <summary>
        /// The attribute declares an editor range of 3 to 15 in steps of 0.25, shown with two
        /// decimals; the 8.5 that Init sets lies inside it.
        /// </summary>
        [ModelAttributes(Field = "reps_style0_fontsize", DisplayFormat = "n2", Increment = 0.25, MinNumericValue = 3, MaxNumericValue = 15, GroupName = "InvoiceReportSettingsBasic", Image = "fontsize_16x16", Order = 140)]
        public decimal BasicFontSize
        {
            get;
            set;
        }

        [ModelAttributes(Field = "reps_style0_fontbold",                   GroupName = "InvoiceReportSettingsBasic", Image = "bold_16x16", Order = 130)]
        public bool BasicFontBold
        {
            get;
            set;
        }

        [ModelAttributes(Field = "reps_style0_forecolor", _Widget = (int)ModelWidgets.ColorEdit, GroupName = "InvoiceReportSettingsBasic", Image = "pictureshapefillcolor_16x16", Order = 110)]
        public int  BasicForeColor        
        {
            get;
            set;
        }        

        [ModelAttributes(Field = "reps_style0_backcolor", _Widget = (int)ModelWidgets.ColorEdit, GroupName = "InvoiceReportSettingsBasic", Image = "fillbackground_16x16", Order = 120)]
        public int BasicBackColor        
        {
            get;
            set;
        }

        #endregion

        #region Label Style
        
        /// <summary>
        /// Nullable, unlike the Basic values, so the label region can leave its size unset. The
        /// same holds for the other region properties below.
        /// </summary>
        [ModelAttributes(Field = "reps_style1_fontsize", DisplayFormat = "n2", Increment = 0.25, MinNumericValue = 3, MaxNumericValue = 15, GroupName = "InvoiceReportSettingsLabel", Image = "fontsize_16x16", Order = 240)]
        public decimal? LabelFontSize       
        {
            get;
            set;
        }

        [ModelAttributes(Field = "reps_style1_fontbold",                   GroupName = "InvoiceReportSettingsLabel", Image = "bold_16x16", Order = 230)]
        public bool? LabelFontBold
        {
            get;
            set;
        }

        [ModelAttributes(Field = "reps_style1_forecolor", _Widget = (int)ModelWidgets.ColorEdit, GroupName = "InvoiceReportSettingsLabel", Image = "pictureshapefillcolor_16x16", Order = 210)]
        public int? LabelForeColor
        {
            get;
            set;
        }
              

        [ModelAttributes(Field = "reps_style1_backcolor", _Widget = (int)ModelWidgets.ColorEdit, GroupName = "InvoiceReportSettingsLabel", Image = "fillbackground_16x16", Order = 220)]
        public int? LabelBackColor      
        {
            get;
            set;
        }

        #endregion

        #region Bound Style

        [ModelAttributes(Field = "reps_style2_fontsize", DisplayFormat = "n2", Increment = 0.25, MinNumericValue = 3, MaxNumericValue = 15, GroupName = "InvoiceReportSettingsBound", Image = "fontsize_16x16", Order = 340)]
        public decimal? BoundFontSize       
        {
            get;
            set;
        }

        [ModelAttributes(Field = "reps_style2_fontbold",                   GroupName = "InvoiceReportSettingsBound", Image = "bold_16x16", Order = 330)]
        public bool? BoundFontBold
        {
            get;
            set;
        }

        [ModelAttributes(Field = "reps_style2_forecolor", _Widget = (int)ModelWidgets.ColorEdit, GroupName = "InvoiceReportSettingsBound", Image = "pictureshapefillcolor_16x16", Order = 310)]
        public int? BoundForeColor        
        {
            get;
            set;
        }
      

        [ModelAttributes(Field = "reps_style2_backcolor", _Widget = (int)ModelWidgets.ColorEdit, GroupName = "InvoiceReportSettingsBound", Image = "fillbackground_16x16", Order = 320)]
        public int? BoundBackColor    
        {
            get;
            set;
        }

        #endregion

        # region Style_1

        [ModelAttributes(Field = "reps_style3_fontsize", DisplayFormat = "n2", Increment = 0.25, MinNumericValue = 3, MaxNumericValue = 15, GroupName = "InvoiceReportSettingsStyle_1", Image = "fontsize_16x16", Order = 440)]
        public decimal? Style_1FontSize
        {
            get;
            set;
        }

        [ModelAttributes(Field = "reps_style3_fontbold",                   GroupName = "InvoiceReportSettingsStyle_1", Image = "bold_16x16", Order = 430)]
        public bool? Style_1FontBold
        {
            get;
            set;
        }

        [ModelAttributes(Field = "reps_style3_forecolor", _Widget = (int)ModelWidgets.ColorEdit, GroupName = "InvoiceReportSettingsStyle_1", Image = "pictureshapefillcolor_16x16", Order = 410)]
        public int? Style_1ForeColor
        {
            get;
            set;
        }


        [ModelAttributes(Field = "reps_style3_backcolor", _Widget = (int)ModelWidgets.ColorEdit, GroupName = "InvoiceReportSettingsStyle_1", Image = "fillbackground_16x16", Order = 420)]
        public int? Style_1BackColor
        {
            get;
            set;
        }

        #endregion

        #region Style_2

        [ModelAttributes(Field = "reps_style4_fontsize", DisplayFormat = "n2", Increment = 0.25, MinNumericValue = 3, MaxNumericValue = 15, GroupName = "InvoiceReportSettingsStyle_2", Image = "fontsize_16x16", Order = 540)]
        public decimal? Style_2FontSize
        {
            get;
            set;
        }

        [ModelAttributes(Field = "reps_style4_fontbold",                   GroupName = "InvoiceReportSettingsStyle_2", Image = "bold_16x16", Order = 530)]
        public bool? Style_2FontBold
        {
            get;
            set;
        }

        [ModelAttributes(Field = "reps_style4_forecolor", _Widget = (int)ModelWidgets.ColorEdit, GroupName = "InvoiceReportSettingsStyle_2", Image = "pictureshapefillcolor_16x16", Order = 510)]
        public int? Style_2ForeColor
        {
            get;
            set;
        }


        [ModelAttributes(Field = "reps_style4_backcolor", _Widget = (int)ModelWidgets.ColorEdit, GroupName = "InvoiceReportSettingsStyle_2", Image = "fillbackground_16x16", Order = 520)]
        public int? Style_2BackColor
        {
            get;
            set;
        }

        #endregion

       

        /// <summary>
        /// Reads the same ReportSettings row as the header version, with the same filter and
        /// fallbacks, so both kinds of settings come from one row through different columns.
        /// </summary>
        public static InvoiceReportSettings GetUsersDefault(bool forcereset = false)
        {
            if (forcereset)
            {
                return new InvoiceReportSettings();
            }

            Dict dbrow = Configuration.conn.SelectLocalRecord("ReportSettings", "reps_visible = 1");

            if (dbrow.Count > 0)
            {
                return new InvoiceReportSettings(dbrow);
            }
            else
            {
                return new InvoiceReportSettings();
            }
        }
    }

    /// <summary>
    /// Holds the style of one region. Every member is nullable, and LoadChildren fills them from
    /// the settings properties.
    /// </summary>
    public class ReportStyle
    { 
        public decimal? FontSize { get; set; }
        public bool? FontBold { get; set; }
        public int? ForeColor { get; set; }
        public int? BackColor { get; set; }
    }
}
