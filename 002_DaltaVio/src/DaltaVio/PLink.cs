/*
 * Lays out one band of a printed invoice as DevExpress bricks on a shared BrickGraphics, picked by
 * the index passed to the constructor. Index -1 draws the company header and the customer and
 * document-info boxes, and -10 stops after the company header. Indexes 1 and 2 draw the
 * customer-debt, FPA heading and totals area, and 4 draws the FPA analysis rows, notes, payments,
 * signature captions and copy label. The constructor stores the invoice, language and graphics,
 * computes the size units in InitSizes, and reads page numbers and a starting top from its
 * trailing arguments. CreateDetail reads the VoucherDetail of the invoice's voucher type to decide
 * which boxes show, then moves the left/top cursor across the page and appends each drawn brick to
 * the public bricks list. Hidden parts are mostly drawn in white rather than skipped, so the box
 * grid keeps its shape across voucher types.
 */
using DaltaVio.Model;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using tornevo.Core;
using tornevo.Core.ORM.Model;
namespace DaltaVio
{
    /// <summary>
    /// Derives from the DevExpress Link, so BeforeCreate and CreateDetail are its overridable
    /// hooks. Each instance owns its cursor, flags and size units, while the fonts, factor,
    /// ExportKind and InvoiceTextRegions are static and shared by every instance.
    /// </summary>
    public class PLink : DevExpress.XtraPrinting.Link
    {
        /// <summary>
        /// Scale applied to every base size in InitSizes, for example 100 becomes 79. It is static
        /// and read by InitSizes from the constructor, so a change only affects instances created
        /// after it.
        /// </summary>
        public static float factor = 0.79F;
        /// <summary>
        /// 82% of the program default size, for example 10pt gives 8.2pt. Static initializers run
        /// once when the class is first used, so later changes to Program.DefaultFont are not
        /// picked up by these fonts.
        /// </summary>
        public static Font RegularFont = new Font(Program.DefaultFont.FontFamily, (float)(Program.DefaultFont.Size * 0.82));
        public static Font BoldFont = new Font(RegularFont, FontStyle.Bold);
        /// <summary>
        /// Built with the same family and 0.82 factor as RegularFont, so both come out the same
        /// size.
        /// </summary>
        public static Font RegularSmallFont = new Font(Program.DefaultFont.FontFamily, (float)(Program.DefaultFont.Size * 0.82));
        /// <summary>
        /// Takes its family from the monospace default but its size from DefaultFont, so it matches
        /// the other fonts' size. Band 4 uses it for the notes box.
        /// </summary>
        public static Font RegularSmallFontMono = new Font(Program.DefaultFontMono.FontFamily, (float)(Program.DefaultFont.Size * 0.82));
        /// <summary>
        /// Shared by all instances. When it is TEXT, band 4 leaves out the two signature captions.
        /// </summary>
        public static ExportKind ExportKind = ExportKind.WINDOW;
        /// <summary>
        /// Horizontal origin of every row. Sections reset left to it before starting a new row at
        /// the page edge.
        /// </summary>
        private static int leftpad = 5;
        /// <summary>
        /// Target of all drawing in this class. It is set in the constructor before any layout
        /// runs.
        /// </summary>
        private DevExpress.XtraPrinting.BrickGraphics graph;
        private Model.Invoice Inv = null;
        /// <summary>
        /// When set, CreateInvoiceHeader takes the logo and the owner from these options instead of
        /// Program.options and the invoice owner.
        /// </summary>
        internal Model.Options TestingHeader = null;
        /// <summary>
        /// Drawing cursor. Each section reads top/left as its start and advances them as it draws,
        /// so the order of draws inside a section fixes the layout.
        /// </summary>
        public int top = 0;
        public int left = PLink.leftpad;
        /// <summary>
        /// Display flags. CreateDetail overwrites all of them from the voucher's VoucherDetail
        /// before any section reads them, so these initial values are only defaults.
        /// </summary>
        private bool showcustomer = true;
        private bool includespayments = true;
        private VoucherGrids maingrid = VoucherGrids.Items;
        private bool iscreditvoucher = false;
        private bool showsalesperson = true;
        private bool showshipto = false;
        private bool showfpaanalysisbox = true;
        /// <summary>
        /// Size units in page units, all zero until InitSizes runs, so drawing before that would
        /// produce zero-sized boxes.
        /// </summary>
        private int wlong = 0;
        private int wlong2 = 0;
        private int wshort = 0;
        private int wmedium = 0;
        private int hshort = 0;
        private int hlong = 0;
        private int imageheight = 0;
        /// <summary>
        /// Page numbers taken from the constructor's optional arguments.
        /// </summary>
        public int totalpages = 0;
        public int currentpage = 0;
        
        /// <summary>
        /// Every brick is appended in drawing order. Code that restyles "the last brick" indexes
        /// bricks.Count-1, so such a restyle must come right after its Add.
        /// </summary>
        public List<Brick> bricks = new List<Brick>();

        private MetaData metadata { get; set; }
        public MetaData Metadata
        {
            get { return metadata; }
            set { metadata = value; }
        }

        public enum InvoiceRegionEnum
        {
            HEADER, HEADER2, GRID, FOOTER, FOOTER2
        }
        /// <summary>
        /// Static and null unless assigned. CreateInvoiceHeader records the header text only when
        /// the dictionary exists and has no HEADER entry yet, so the first header built keeps its
        /// text.
        /// </summary>
        public static Dictionary<InvoiceRegionEnum, string> InvoiceTextRegions { get; set; }
        public ActivityEnum Activity { get; set; }

        /// <summary>
        /// Trailing args are optional: args[0] is the current page, args[1] the total pages and
        /// args[2] the starting top. Missing ones leave 0. The graph and sizes are set before the
        /// base calls so the layout has its target and units.
        /// </summary>
        public PLink(MetaData metadata, ActivityEnum activity,int index, DevExpress.XtraPrinting.BrickGraphics g, Model.Invoice inv, Model.Options testingheader = null, params int[] args)
            : base()
        {
            TestingHeader = testingheader;

            Inv = inv;
            Metadata = metadata;
            Activity = activity;

            // The "c" format renders decimals with the current culture's currency pattern. Every
            // money value in the bands goes through this or an identical format.
            finfo_cur = new FormatInfo();
            finfo_cur.FormatType = DevExpress.Utils.FormatType.Numeric;
            finfo_cur.FormatString = "c";

            // Copies the metadata language onto the invoice and onto each non-null related invoice
            // (cancel, credit, initial), so text looked up through any of them uses one language.
            if (inv != null && Metadata != null)
            {
                inv.Language = Metadata.Language;
                if (inv.CancelRelative != null) inv.CancelRelative.Language = inv.Language;
                if (inv.CreditRelative != null) inv.CreditRelative.Language = inv.Language;
                if (inv.InitialOfThis != null) inv.InitialOfThis.Language = inv.Language;
            }
            this.graph = g;
            // Must run before any drawing because every size unit starts at zero.
            InitSizes();
            this.index = index;

            if (args.Length > 0)
                this.currentpage = args[0];

            if (args.Length > 1)
                this.totalpages = args[1];

            if (args.Length > 2)
                this.top = args[2];

            // A call written as base.X runs the Link implementation directly, not the overrides in
            // this class, because C# base access is non-virtual.
            base.BeforeCreate();
            base.CreateDetail(graph);
        }
        FormatInfo finfo_cur;
        int index = 0;
        /// <summary>
        /// Resets the graphics defaults to a white background, black borders, the default font,
        /// centred text and padding of 5 on the left and right with none at top and bottom. Later
        /// sections change alignment, padding and font freely, which is why each block sets them
        /// again before drawing.
        /// </summary>
        protected override void BeforeCreate()
        {
            DevExpress.XtraPrinting.BrickGraphics g = this.graph;
            g.BackColor = Color.White;
            g.BorderColor = Color.Black;
            g.Font = Program.DefaultFont;
            g.DefaultBrickStyle.SetAlignment(DevExpress.Utils.HorzAlignment.Center, DevExpress.Utils.VertAlignment.Center);
            g.DefaultBrickStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0);
        }
        /// <summary>
        /// Draws one row imageheight tall (75 at factor 0.79) with up to four columns: logo, owner
        /// name/title/occupation, address, and phone/fax/email/website. The AFM and DOY lines (f2)
        /// go into the first of the three text columns whose measured height still fits the row.
        /// </summary>
        public void CreateInvoiceHeader()
        {
            // With TestingHeader set, the owner is that options object's Owner taken through an as
            // cast to Individual. Otherwise it is the invoice's owner.
            Model.Individual owner = TestingHeader != null ? TestingHeader.Owner as Model.Individual : Inv.Owner;

            bool hasImage = false;

            byte[] logo1 = TestingHeader != null ? TestingHeader.opt_logo1 : Program.options.opt_logo1;
            // The logo is centred in a wshort by imageheight cell by offsetting half the size
            // difference. An image larger than the cell gets a negative offset and extends left or
            // up. A decoding or drawing failure is swallowed, hasImage stays false, and the first
            // text column then takes the full width.
            if (logo1 != null)
            {
                try
                {
                    System.Drawing.Bitmap imageHeader = DaltaVio.Utils.GetImageFromBytes(logo1);
                    bricks.Add(this.graph.DrawImage(imageHeader,
                        new RectangleF(left + ((wshort - imageHeader.Size.Width) / 2), top + ((imageheight - imageHeader.Size.Height) / 2), imageHeader.Size.Width, imageHeader.Size.Height),
                        DevExpress.XtraPrinting.BorderSide.None, System.Drawing.Color.White));
                    left += wshort;
                    hasImage = true;
                }
                catch { }
            }
            
                this.graph.DefaultBrickStyle.SetAlignment(DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Top);
            
            // h is the shared row height, so every header column is exactly as tall as the logo
            // cell.
            string s = ""; int h = this.imageheight;
            string f1 = owner.Name + Environment.NewLine + (String.IsNullOrWhiteSpace(owner.CommercialTitle) ? "" : owner.CommercialTitle + Environment.NewLine) +
                         owner.Occupation;
                string f2 = Environment.NewLine + Utils.ToUpper2(MetaData.Resource(Metadata.Language, "cust_afm")) + " : " + owner.AFM +
                         Environment.NewLine + Utils.ToUpper2(MetaData.Resource(Metadata.Language, "cust_doy")) + " : " + owner.TaxAuthorityCode;

            // With a logo the first text column is wmedium + 2/3 of wshort (118 + 52 = 170), and
            // without one it is wmedium + wshort (197). In both cases the columns end near the
            // same x: 5 + 79 + 170 + 184 + 158 = 596 with the logo.
            int test_w = this.wmedium + (hasImage ? (this.wshort * 2 / 3) : this.wshort);
            SizeF test_sizef = this.graph.MeasureString(f1 + f2, test_w);

            // If name plus AFM/DOY fits the row height, both go into the first column. Otherwise
            // only the name block does, and f2 moves on to the next column.
            if (test_sizef.Height <= h)
                s = f1 + f2;
            else s = f1;
            
            this.bricks.Add(graph.DrawString(s, Color.Black, new RectangleF(left, top, this.wmedium + (hasImage ? (this.wshort * 2 / 3) : this.wshort), h), BorderSide.None));
            (this.bricks[this.bricks.Count-1] as TextBrick).Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0);
            (this.bricks[this.bricks.Count-1] as TextBrick).Font = PLink.BoldFont;

            left += this.wmedium + (hasImage ? (this.wshort * 2 / 3) : this.wshort);

            string s2 = owner.Address + Environment.NewLine + owner.Area + " " + owner.PostalCode;
            SizeF test_sizef2 = System.Drawing.SizeF.Empty;
            // The second column, wshort*7/3 = 184 wide, is measured only when f2 did not fit the
            // first. The address takes f2 only when the combined text still fits h.
            if (test_sizef.Height > h)
            {
                int test_w2 = this.wshort * 7 / 3;
                test_sizef2 = this.graph.MeasureString(s2 + f2, test_w2);
                if (test_sizef2.Height <= h)
                    s2 = s2 + f2;
            }
            bricks.Add(graph.DrawString(s2, Color.Black, new RectangleF(left, top, this.wshort * 7 / 3, h), BorderSide.None));
            (this.bricks[this.bricks.Count-1] as TextBrick).Font = PLink.BoldFont;
            left += this.wshort * 7 / 3;

            // The contact column has a fixed width of 2*wshort = 158. Trim drops the trailing
            // newline left when the website is empty.
            int imposed = (int)(this.wshort * 2);
            string s3 = Utils.ToUpper2(MetaData.Resource(Metadata.Language, "cust_phone")) + " : " + owner.Phone1 + Environment.NewLine +
             Utils.ToUpper2(MetaData.Resource(Metadata.Language, "cust_fax")) + " : " + owner.Fax + Environment.NewLine +
             Utils.ToUpper2(MetaData.Resource(Metadata.Language, "cust_email")) + " : " + owner.Email + Environment.NewLine + owner.Website;
            s3 = s3.Trim();

            // Last resort: when f2 fit neither earlier column, it is appended to the contact text
            // without measuring. test_sizef2 is non-empty only when the second column was actually
            // measured.
            if (test_sizef.Height > h && test_sizef2 != SizeF.Empty && test_sizef2.Height > h)
                s3 += f2;

            bricks.Add(graph.DrawString(s3, Color.Black, new RectangleF((int)left, (int)top, imposed, h), BorderSide.None));
            (this.bricks[this.bricks.Count-1] as TextBrick).Font = PLink.BoldFont;

            // The literal 0 converts implicitly to InvoiceRegionEnum.HEADER, its first member, so
            // the added key matches the ContainsKey check. Only the three text columns joined by
            // newlines are recorded, not the logo.
            if (InvoiceTextRegions != null && !InvoiceTextRegions.ContainsKey(InvoiceRegionEnum.HEADER))
                InvoiceTextRegions.Add(0, s + Environment.NewLine + s2 + Environment.NewLine + s3 + Environment.NewLine);

        }
        /// <summary>
        /// Scales the base sizes by factor and truncates through the int cast: 450→355, 300→237,
        /// 100→79, 150→118, and 20→15 for both heights, with imageheight = 5*hlong = 75. The
        /// customer box mixes hlong and hshort in its advances, and these line up because both come
        /// out as 15.
        /// </summary>
        public void InitSizes()
        {
            wlong = wlong = (int)(450 * factor);
            wlong2 = wlong2 = (int)(300 * factor);
            wshort = wshort = (int)(100 * factor);
            wmedium = wmedium = (int)(150 * factor);
            hshort = hshort = (int)(20 * factor);
            hlong = hlong = (int)(20* factor);
            imageheight = hlong * 5;

        }
        /// <summary>
        /// Returns at most length characters and returns shorter strings unchanged, for example
        /// ("ABCDEF", 4) gives "ABCD". source must not be null, and a negative length makes
        /// Substring throw.
        /// </summary>
        public static string Truncate(string source, int length)
        {
            if (source.Length > length)
            {
                source = source.Substring(0, length);
            }
            return source;
        }

        /// <summary>
        /// Every index first loads the voucher settings, then draws the band chosen by index. Any
        /// index other than -1, -10, 1, 2 and 4 draws nothing.
        /// </summary>
        protected override void CreateDetail(DevExpress.XtraPrinting.BrickGraphics graph)
        {

           
            // A missing invoice or a voucher type below 1 falls back to type 500, so
            // GetVoucherDetail always receives a key.
            int voucherType = 0;
            if (Inv == null || Inv.VoucherType < 1)
                voucherType = 500;
            else
                voucherType = Inv.VoucherType;
            VoucherDetail vdt = Program.data.GetVoucherDetail(voucherType);
            this.showcustomer = vdt.ShowCustomer;
            // Any IncludesPayments value other than No counts as including payments.
            this.includespayments = !(vdt.IncludesPayments == IncludesPaymentEnum.No);

            this.maingrid = vdt.MainGrid;

            // A voucher that is the credit voucher of another type gets a plain frame instead of
            // the payments box in band 4.
            this.iscreditvoucher = vdt.IsCreditVoucherOf != null;

            this.showsalesperson = vdt.ShowSalesPerson;
            this.showshipto = vdt.ShowShipTo;

            // Set to true here for every voucher type, independent of the VoucherDetail values
            // read above.
            this.showfpaanalysisbox = true;

            // Full usable width: wlong + 3*wshort = 355 + 237 = 592. It is used for separator
            // lines and for splitting the signature row.
            int w = wlong + wshort * 3;

            // -10 renders just the company header.
            if (index == -1 || index == -10)
            {
                this.CreateInvoiceHeader();
                if (index == -10) return; // test only header

                // After the company header, the cursor returns to the left edge below the 75-tall
                // logo row. A one-row rectangle whose bottom border forms the separator is drawn,
                // then skipped.
                left = PLink.leftpad;
                top += imageheight;
                bricks.Add(graph.DrawRect(new RectangleF(left, top, w, hlong), DevExpress.XtraPrinting.BorderSide.Bottom, Color.White, Color.Black));
                top += hlong;
                // Remembered so the right-hand column of document info starts level with the
                // customer box.
                int top_initial = top;
                    graph.DefaultBrickStyle.SetAlignment(DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Center);
                graph.DefaultBrickStyle.Padding = new PaddingInfo(5, 5, 0, 0);
                graph.Font = PLink.BoldFont;
                // The label cell spans the full wlong with all borders, and the value is drawn
                // over its right part from wshort inward, so one frame encloses both.
                bricks.Add(graph.DrawString(Utils.ToUpper2(MetaData.Resource(Metadata.Language, "invi_type2")), Color.Black, new Rectangle(left, top, wlong, hlong), BorderSide.All));
                graph.Font = PLink.RegularFont;
                bricks.Add(graph.DrawString(DaltaVio.Model.Invoice.GetVoucherTypeName(Inv.VoucherType, Inv.IsSales, Metadata.Language, null), Color.Black, new Rectangle(left + wshort, top, wlong - wshort, hlong), BorderSide.Right | BorderSide.Top | BorderSide.Bottom));
                top += hlong;
                graph.Font = PLink.BoldFont;

                string s = "";
                // A non-zero CustomerIsIndividual selects the first-name label, otherwise the name
                // label. The second line is the customer-code label for sales or for purchases,
                // depending on Activity.
                if (Inv.CustomerIsIndividual != 0)
                    s = Utils.ToUpper2(MetaData.Resource(Metadata.Language, "cust_firstname")) + Environment.NewLine + Utils.ToUpper2(Activity == ActivityEnum.Sales? MetaData.Resource(Metadata.Language, "cust_codeGen") : MetaData.Resource(Metadata.Language, "cust_code_PurchasesGen")) + ":";
                else
                    s = Utils.ToUpper2(MetaData.Resource(Metadata.Language, "cust_name")) + Environment.NewLine + Utils.ToUpper2(Activity == ActivityEnum.Sales ? MetaData.Resource(Metadata.Language, "cust_codeGen") : MetaData.Resource(Metadata.Language, "cust_code_PurchasesGen")) + ":";
                // When the voucher hides the customer, these texts are drawn in white: the borders
                // stay and the text is invisible. Every row of the customer box follows this rule.
                bricks.Add(graph.DrawString(s, showcustomer ? Color.Black : Color.White, new Rectangle(left, top, wlong, hlong * 2), BorderSide.Left | BorderSide.Top));
                graph.Font = PLink.RegularFont;
                // The customer name and occupation are cut to 90 characters and the tax-authority
                // name to 50, to keep them within their cells.
                string s2 = Truncate(Inv.CustomerName, 90);
                bricks.Add(graph.DrawString(s2, showcustomer ? Color.Black : Color.White, new Rectangle(left + wshort, top, wlong - wshort, hlong * 2), BorderSide.Top | BorderSide.Right));

                top += hlong * 2;

                graph.Font = PLink.BoldFont;
                bricks.Add(graph.DrawString(Utils.ToUpper2(MetaData.Resource(Metadata.Language, "cust_occupation")) + ":", showcustomer ? Color.Black : Color.White, new Rectangle(left, top, wshort, hshort * 2), BorderSide.Left));
                graph.Font = PLink.RegularFont;
                string cust_occup = Inv.CustomerOccupation ?? "";
                cust_occup = Truncate(cust_occup, 90);
                bricks.Add(graph.DrawString(cust_occup, showcustomer ? Color.Black : Color.White, new Rectangle(left + wshort, top, wlong - wshort, hshort * 2), BorderSide.Right));

                // Advances hlong + hshort, which equals the 2*hshort occupation cell at the
                // current sizes (15 + 15).
                top += hlong + hshort;

                graph.Font = PLink.BoldFont;
                bricks.Add(graph.DrawString(Utils.ToUpper2(MetaData.Resource(Metadata.Language, "cust_address")) + ":", showcustomer ? Color.Black : Color.White, new Rectangle(left, top, wshort, hshort * 3), BorderSide.Left));
                graph.Font = PLink.RegularFont;
                // A null Billto prints as an empty string.
                bricks.Add(graph.DrawString(
                    Inv.Billto ?? "".Trim(),
                    showcustomer ? Color.Black : Color.White, new Rectangle(left + wshort, top, wlong - wshort, hshort * 3), BorderSide.Right));

                top += hshort * 3;

                graph.Font = PLink.BoldFont;
                bricks.Add(graph.DrawString(Utils.ToUpper2(MetaData.Resource(Metadata.Language, "cust_phone")) + ":", showcustomer ? Color.Black : Color.White, new Rectangle(left, top, wshort, hshort), BorderSide.Left));
                graph.Font = PLink.RegularFont;
                // The three phone fields and the fax, with blank ones dropped and the rest joined
                // by ", ". For example, with only Phone1 and Fax set, the cell shows "Phone1,
                // Fax".
                List<string> cust_phones = new List<string>() { Inv.CustomerPhone1 ?? "", Inv.CustomerPhone2 ?? "", Inv.CustomerPhone3 ?? "", Inv.CustomerFax ?? "" };
                    
                cust_phones = cust_phones.Where(x => !String.IsNullOrWhiteSpace(x)).ToList();
                bricks.Add(graph.DrawString(String.Join(", ", cust_phones.ToArray()), showcustomer ? Color.Black : Color.White, new Rectangle(left + wshort, top,  wlong - wshort, hshort), BorderSide.Right));

                top += hlong;
                graph.Font = PLink.BoldFont;
                // The AFM and DOY labels are stacked in one 2*hshort cell whose bottom border
                // closes the customer box. Their values sit in two hshort rows beside it.
                bricks.Add(graph.DrawString(Utils.ToUpper2(MetaData.Resource(Metadata.Language, "cust_afm")) + "\n" + Utils.ToUpper2(MetaData.Resource(Metadata.Language, "cust_doy")), showcustomer ? Color.Black : Color.White, new Rectangle(left, top, wshort, 2 * hshort), BorderSide.Left | BorderSide.Bottom));
                graph.Font = PLink.RegularFont;
                bricks.Add(graph.DrawString(Inv.CustomerAFM ?? "", showcustomer ? Color.Black : Color.White, new Rectangle(left + wshort, top, wlong - wshort, hshort), BorderSide.Right));
                var name = Inv.CustomerTaxaName ?? "";
                String taxaName = (name.Length > 50) ? name.Substring(0, 50) : name;
                bricks.Add(graph.DrawString(taxaName, showcustomer ? Color.Black : Color.White, new Rectangle(left + wshort, top + hshort, wlong - wshort, hshort), BorderSide.Right));
                // The customer box spans 1+2+2+3+1+2 = 11 rows of 15 below top_initial. The right
                // column restarts at top_initial with left = wlong (355).
                top = top_initial;
                left = wlong;

                graph.DefaultBrickStyle.SetAlignment(DevExpress.Utils.HorzAlignment.Center, DevExpress.Utils.VertAlignment.Center);
                graph.DefaultBrickStyle.Padding = new PaddingInfo(5, 5, 0, 0);
                graph.Font = PLink.BoldFont;
                bricks.Add(graph.DrawString(Utils.ToUpper2(MetaData.Resource(Metadata.Language, "invi_intcode")), Color.Black, new RectangleF(left, top, wshort, hlong), BorderSide.All));
                bricks.Add(graph.DrawString(Utils.ToUpper2(MetaData.Resource(Metadata.Language, "invi_date")), Color.Black, new RectangleF(left + wshort, top, wshort, hlong), BorderSide.All));
                // The time cell is blank when the voucher excludes time or the invoice is manual.
                // Its width of wshort + 5 makes the three cells 3*79 + 5 = 242, the same as wlong2
                // + 5 used by the rows below.
                bricks.Add(graph.DrawString(!vdt.IncludesTime || Inv.Manual? "" : Utils.ToUpper2(MetaData.Resource(Metadata.Language, "invi_time")), Color.Black, new RectangleF(left + wshort * 2, top, wshort + 5, hlong), BorderSide.All));

                left = wlong;
                top += hlong;
                graph.Font = PLink.RegularFont;
                bricks.Add(graph.DrawString(Inv.InternalCode??"", Color.Black, new RectangleF(left, top, wshort, hlong), BorderSide.All));
                bricks.Add(graph.DrawString(Inv.DateString, Color.Black, new RectangleF(left + wshort, top, wshort, hlong), BorderSide.All));
                bricks.Add(graph.DrawString(!vdt.IncludesTime || Inv.Manual ? "" : Inv.TimeString, Color.Black, new RectangleF(left + wshort * 2, top, wshort + 5, hlong), BorderSide.All));

                left = wlong;
                top += hlong;
                graph.Font = PLink.BoldFont;
                bricks.Add(graph.DrawString(Utils.ToUpper2(MetaData.Resource(Metadata.Language, "invi_relative")), Color.Black, new RectangleF(left, top, wlong2 + 5, hlong), BorderSide.All));

                left = wlong;
                top += hlong;
                graph.DefaultBrickStyle.SetAlignment(DevExpress.Utils.HorzAlignment.Center, DevExpress.Utils.VertAlignment.Center);
                graph.DefaultBrickStyle.Padding = new PaddingInfo(5, 5, 0, 0);
                graph.Font = PLink.RegularFont;
                // An empty or whitespace relative-voucher text prints as "-".
                var rel = Inv.RelativeVoucherTypeNameAndIntCode;
                bricks.Add(graph.DrawString(!String.IsNullOrWhiteSpace(rel) ? rel : "-",
                    Color.Black,
                    new RectangleF(left, top, wlong2 + 5, hlong), BorderSide.All));

                left = wlong;
                top += hlong;
                graph.Font = PLink.BoldFont;
                // The ship-to address shows only when it has non-blank text and the voucher allows
                // ship-to. Otherwise an empty bordered box of the same width and seven rows is
                // drawn. Either way the right column ends after 4 + 7 = 11 rows, level with the
                // customer box.
                if (!String.IsNullOrEmpty((Inv.Shipto ?? "").Trim()) && showshipto)
                {
                        graph.DefaultBrickStyle.SetAlignment(DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Center);
                    bricks.Add(graph.DrawString(Utils.ToUpper2(MetaData.Resource(Metadata.Language, "cust_shipaddress")) + ":", Color.Black, new Rectangle(left, top, wshort, hshort * 7), DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom));
                    graph.Font = PLink.RegularFont;
                    bricks.Add(graph.DrawString((Inv.Shipto ?? "").Trim(), Color.Black, new Rectangle(left + wshort, top, wshort * 2 + 5, hshort * 7), BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom));
                }
                else
                {
                    bricks.Add(graph.DrawRect(new RectangleF(left, top, wlong2 + 5, hlong * 7), BorderSide.All, Color.White, Color.Black));
                }

                 left = PLink.leftpad;
                graph.Font = PLink.BoldFont;
                // top is top_initial + 4 rows here, so top + 7*hlong is the common bottom of both
                // columns. The rule spans wlong + wlong2 = 592, the full width w.
                bricks.Add(graph.DrawRect(new RectangleF(left, top + hlong * 7, wlong + wlong2, hlong), BorderSide.Top, Color.White, Color.Black));
            }
            else if (index == 1 || index == 2)
            {
                // For vouchers whose type key is "AP" or "AAP", this band only advances one row
                // and draws nothing.
                if (Program.data.Invoice_Types.GetKeyFromValue(Inv.VoucherType) == "AP" || 
                    Program.data.Invoice_Types.GetKeyFromValue(Inv.VoucherType) == "AAP")
                {
                    top += hlong;
                }
                else
                {
                    if (this.showfpaanalysisbox)
                        bricks.Add(graph.DrawRect(new RectangleF(left, top, w, hlong), BorderSide.Bottom, Color.White, Color.Black));
                    top += hlong;

                    bool isretail = Inv.IsRetailCustomer;
                    // Debt values appear only when the voucher shows the customer, the
                    // HIDE_INVI_CUSTOMER_BALANCE setting is off, and the customer is not retail.
                    // Otherwise the labels and values are drawn in white.
                    bool fromCustomer = this.showcustomer && !Properties.Settings.Default.HIDE_INVI_CUSTOMER_BALANCE;

                    if (fromCustomer || this.showfpaanalysisbox)
                    {
                        graph.DefaultBrickStyle.SetAlignment(DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Center);
                        graph.DefaultBrickStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0);
                        graph.Font = PLink.BoldFont;
                        // In the hidden case, the borders shrink to left/top and left (or
                        // left/bottom for retail customers), so only part of the outer frame stays
                        // visible.
                        bricks.Add(
                            graph.DrawString(Utils.ToUpper2(MetaData.Resource(Metadata.Language, "PrevCustomerDebt")),
                            (fromCustomer && !isretail) ? Color.Black : Color.White, new RectangleF(left, top, wshort + 5, hlong), (fromCustomer && !isretail) ? BorderSide.All : (this.showfpaanalysisbox && (!isretail) ? BorderSide.Left | BorderSide.Top : BorderSide.Left | BorderSide.Top)));
                        bricks.Add(graph.DrawString(Utils.ToUpper2(MetaData.Resource(Metadata.Language, "NewCustomerDebt")),
                            (fromCustomer && !isretail) ? Color.Black : Color.White, new RectangleF(left, top + hlong, wshort + 10, hlong), 
                            (fromCustomer && !isretail) ? BorderSide.All : (this.showfpaanalysisbox && (!isretail) ? BorderSide.Left : BorderSide.Left | BorderSide.Bottom)));

                        left += wshort;
                        graph.DefaultBrickStyle.SetAlignment(DevExpress.Utils.HorzAlignment.Far, DevExpress.Utils.VertAlignment.Center);
                        graph.DefaultBrickStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0);
                        graph.Font = PLink.RegularFont;

                        // Stays 0, and is drawn in white, whenever the debt is hidden.
                        decimal cd1 = 0; //old customer debt 
                        if (fromCustomer && !isretail)
                        {
                            cd1 = Inv.invi_customerdept_prev;
                        }
                        bricks.Add(graph.DrawString(finfo_cur.GetDisplayText(cd1), (fromCustomer && !isretail) ? Color.Black : Color.White,
                            new RectangleF(left, top, wshort, hlong), (fromCustomer && !isretail) ? BorderSide.All : BorderSide.Top | BorderSide.Bottom));
                        if (fromCustomer && !isretail)
                        {
                            // Starts from the previous debt and adds the document's effect. In a
                            // sales debit document that is not cancel/credit, with a main grid
                            // other than PaymentMethods, cd2 = cd1 + TotalAfterDTax −
                            // TotalPaymentsAmount, e.g. 100 + 50 − 20 = 130. For purchases the
                            // payment sign flips, so the same figures give 100 + 70 = 170. Credit
                            // or NegativeDebit turns isdebit off, IsCancelOrCredit toggles it back
                            // and negates the payments, and None leaves cd2 = cd1.
                            decimal cd2 = cd1;//new customer debt
                            if (Inv.TransactionToCustomer != TransactionTypeEnum.None)
                            {
                                bool isdebit = true;
                                if (Inv.TransactionToCustomer == TransactionTypeEnum.Credit || Inv.TransactionToCustomer == TransactionTypeEnum.NegativeDebit)
                                    isdebit = false;

                                if (Inv.IsCancelOrCredit)
                                    isdebit = !isdebit;

                                cd2 += (isdebit ? 1 : -1) * (
                                    Inv.TotalAfterDTax -
                                    ((this.Activity == ActivityEnum.Sales ? 1 : -1) * ((isdebit ? 1 : -1) * (vdt.MainGrid == VoucherGrids.PaymentMethods ? 0 : (Inv.TotalPaymentsAmount * (Inv.IsCancelOrCredit ? -1:1)))))//if mainentry is paymentmethods then totalpayment is already included here, so we add nothing
                                   );
                            }
                            bricks.Add(graph.DrawString(finfo_cur.GetDisplayText(cd2), 
                                Color.Black, new RectangleF(left, top + hlong, wshort, hlong), BorderSide.All));
                        }
                        else
                            bricks.Add(graph.DrawString("", Color.White, new RectangleF(left, top + hlong, wshort, hlong), BorderSide.None));
                    }
                    else
                    {
                        // Moves left by the same wshort as the debt block, so the columns to the
                        // right keep their x positions.
                        left += wshort;
                    }


                    if (this.showfpaanalysisbox)
                    {
                        graph.DefaultBrickStyle.SetAlignment(DevExpress.Utils.HorzAlignment.Center, DevExpress.Utils.VertAlignment.Center);
                        graph.DefaultBrickStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0);
                        // x positions in this band: debt labels at 5, debt values at 84, FPA block
                        // at 163 with three 79-wide columns under one heading, totals labels at
                        // 400 and values at 518, ending at 597 = leftpad + w.
                        left += wshort;
                        graph.Font = PLink.BoldFont;
                        bricks.Add(graph.DrawString(Utils.ToUpper2(MetaData.Resource(Metadata.Language, "FpaDetails")),
                            this.showfpaanalysisbox ? Color.Black : Color.White, new RectangleF(left, top, wshort * 3, hlong), 
                            this.showfpaanalysisbox ? BorderSide.All : BorderSide.All));
                        bricks.Add(graph.DrawString(Utils.ToUpper2(MetaData.Resource(Metadata.Language, "net_total")),
                             this.showfpaanalysisbox ? Color.Black : Color.White, new RectangleF(left, top + hlong, wshort, hlong), 
                             this.showfpaanalysisbox ? BorderSide.All : BorderSide.All));
                        bricks.Add(graph.DrawString(Utils.ToUpper2(MetaData.Resource(Metadata.Language, "invt_tax")), 
                            this.showfpaanalysisbox ? Color.Black : Color.White, new RectangleF(left + wshort, top + hlong, wshort, hlong), 
                            this.showfpaanalysisbox ? BorderSide.All : BorderSide.All));
                        bricks.Add(graph.DrawString(Utils.ToUpper2(MetaData.Resource(Metadata.Language, "total_tax2")),
                            this.showfpaanalysisbox ? Color.Black : Color.White, new Rectangle(left + wshort * 2, top + hlong,
                           wshort, hlong), 
                            this.showfpaanalysisbox ? BorderSide.All : BorderSide.All));
                    }
                    else
                    {
                        left += wshort;
                    }
                    graph.DefaultBrickStyle.SetAlignment(DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Center);
                    left += wshort * 3;
                    graph.Font = PLink.BoldFont;
                    bricks.Add(graph.DrawString(Utils.ToUpper2(MetaData.Resource(Metadata.Language, "total_before_discount")), Color.Black, new RectangleF(left, top, wmedium, hlong), DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top));
                        (this.bricks[this.bricks.Count-1] as TextBrick).Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0);
                        bricks.Add(graph.DrawString(Utils.ToUpper2(MetaData.Resource(Metadata.Language, "total_discount")), Color.Black, new RectangleF(left, top + hlong, wmedium, hlong), DevExpress.XtraPrinting.BorderSide.Left));
                        (this.bricks[this.bricks.Count-1] as TextBrick).Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0);
                        bricks.Add(graph.DrawString(Utils.ToUpper2(MetaData.Resource(Metadata.Language, "total_net")), Color.Black, new RectangleF(left, top + hlong * 2, wmedium, hlong), DevExpress.XtraPrinting.BorderSide.Left));
                        (this.bricks[this.bricks.Count-1] as TextBrick).Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0);
                        bricks.Add(graph.DrawString(Utils.ToUpper2(MetaData.Resource(Metadata.Language, "total_tax")), Color.Black, new RectangleF(left, top + hlong * 3, wmedium, hlong), DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom));
                        (this.bricks[this.bricks.Count-1] as TextBrick).Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0);
                        bricks.Add(graph.DrawString(Utils.ToUpper2(MetaData.Resource(Metadata.Language, "invi_total")), Color.Black, new RectangleF(left, top + hlong * 4, wmedium, hlong), DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom));
                        (this.bricks[this.bricks.Count-1] as TextBrick).Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0);
                        // Rows 6 and 7 appear only when DtaxPerc is positive. The label shows the
                        // rate with three decimals through amountThree, e.g. 2.5 gives "2.500%".
                        if (Inv.DtaxPerc > 0)
                        {
                            bricks.Add(graph.DrawString(Utils.ToUpper2(MetaData.Resource(Metadata.Language, "invi_dtax_amount_print")) + " " + amountThree(Inv.DtaxPerc) + "%", Color.Black, new RectangleF(left, top + hlong * 5, wmedium, hlong), DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom));
                            (this.bricks[this.bricks.Count - 1] as TextBrick).Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0);
                            bricks.Add(graph.DrawString(Utils.ToUpper2(MetaData.Resource(Metadata.Language, "invi_totalafterdtax")), Color.Black, new RectangleF(left, top + hlong * 6, wmedium, hlong), DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom));
                            (this.bricks[this.bricks.Count - 1] as TextBrick).Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0);
                        }
                        left += wmedium;
                        graph.DefaultBrickStyle.SetAlignment(DevExpress.Utils.HorzAlignment.Far, DevExpress.Utils.VertAlignment.Center);
                        graph.Font = PLink.RegularFont;
                        // Values line up row by row with the labels: row 5 shows TotalBeforeDtax
                        // beside the invi_total label, and row 7 shows TotalAfterDTaxWithSign.
                        bricks.Add(graph.DrawString(finfo_cur.GetDisplayText(Inv.TotalBeforeDiscount), Color.Black, new RectangleF(left, top, wshort, hlong), DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right));
                        (this.bricks[this.bricks.Count-1] as TextBrick).Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0);
                        bricks.Add(graph.DrawString(finfo_cur.GetDisplayText(Inv.TotalDiscount), Color.Black, new RectangleF(left, top + hlong, wshort, hlong), DevExpress.XtraPrinting.BorderSide.Right));
                        (this.bricks[this.bricks.Count-1] as TextBrick).Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0);
                        bricks.Add(graph.DrawString(finfo_cur.GetDisplayText(Inv.TotalNet), Color.Black, new RectangleF(left, top + hlong * 2, wshort, hlong), DevExpress.XtraPrinting.BorderSide.Right));
                        (this.bricks[this.bricks.Count-1] as TextBrick).Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0);
                        bricks.Add(graph.DrawString(finfo_cur.GetDisplayText(Inv.TotalTax), Color.Black, new RectangleF(left, top + hlong * 3, wshort, hlong), DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Right));
                        (this.bricks[this.bricks.Count-1] as TextBrick).Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0);
                        bricks.Add(graph.DrawString(finfo_cur.GetDisplayText(Inv.TotalBeforeDtax), Color.Black, new RectangleF(left, top + hlong * 4, wshort, hlong), DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom));
                        (this.bricks[this.bricks.Count-1] as TextBrick).Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0);
                        if (Inv.DtaxPerc > 0)
                        {
                            bricks.Add(graph.DrawString(finfo_cur.GetDisplayText(Inv.TotalDtaxAmount), Color.Black, new RectangleF(left, top + hlong * 5, wshort, hlong), DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom));
                            (this.bricks[this.bricks.Count - 1] as TextBrick).Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0);
                            bricks.Add(graph.DrawString(finfo_cur.GetDisplayText(Inv.TotalAfterDTaxWithSign), Color.Black, new RectangleF(left, top + hlong * 6, wshort, hlong), DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom));
                            (this.bricks[this.bricks.Count - 1] as TextBrick).Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0);
                        }
                        // The quantity box returns to the left edge two rows lower and is 2*wshort
                        // wide and three rows tall. Its text appears only when the voucher
                        // includes quantities.
                        left = PLink.leftpad;
                        top += hlong * 2;
                        graph.DefaultBrickStyle.SetAlignment(DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Center);
                        graph.DefaultBrickStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0);

                        if (!showfpaanalysisbox && vdt.IncludesQuantities)
                        {
                            bricks.Add(graph.DrawString(vdt.IncludesQuantities ? Utils.ToUpper2(MetaData.Resource(Metadata.Language, "TotalQuantity")) + " : " + Inv.TotalQuantity : "", Color.Black, new RectangleF(left, top, wshort * 2, hlong * 3), BorderSide.Left | BorderSide.Top | BorderSide.Right | BorderSide.Bottom));
                        }
                        else if (showfpaanalysisbox)
                        {
                            bricks.Add(graph.DrawString(vdt.IncludesQuantities ? Utils.ToUpper2(MetaData.Resource(Metadata.Language, "TotalQuantity")) + " : " + Inv.TotalQuantity : "", Color.Black, new RectangleF(left, top, wshort * 2, hlong * 3), DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom));
                        }
                        else if (showcustomer)
                            bricks.Add(graph.DrawString("", Color.Black, new RectangleF(left, top, wshort * 2, hlong * 3), this.showfpaanalysisbox ? BorderSide.Top | BorderSide.Left | BorderSide.Bottom : DevExpress.XtraPrinting.BorderSide.Top));
                            (this.bricks[this.bricks.Count-1] as TextBrick).Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0);
                }
            }
            else if (index == 4)
            {
                // The "0.##%" format multiplies by 100 and drops trailing zeros, so 0.24 shows
                // "24%" and 0.065 shows "6.5%".
                FormatInfo perc = new DevExpress.Utils.FormatInfo();
                perc.FormatType = DevExpress.Utils.FormatType.Numeric;
                perc.FormatString = "0.##%";

                FormatInfo fi01 = new DevExpress.Utils.FormatInfo();
                fi01.FormatType = DevExpress.Utils.FormatType.Numeric;
                fi01.FormatString = "c";

                if (showfpaanalysisbox)
                {
                    // Shows at most the first three FPA entries, and missing entries leave blank
                    // cells. A null list draws the same bordered grid with no text.
                    List<T_TaxCredit> anal = Inv.FPAAnalysis;

                    graph.DefaultBrickStyle.SetAlignment(DevExpress.Utils.HorzAlignment.Center, DevExpress.Utils.VertAlignment.Center);
                    graph.DefaultBrickStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0);

                    // left becomes 5 + 158 = 163, the x of the FPA heading in band 1/2. The net,
                    // rate and amount columns sit at 163, 242 and 321, under the net_total,
                    // invt_tax and total_tax2 headings.
                    left += wshort * 2;
                    if (anal != null)
                    {
                        graph.Font = PLink.RegularFont;
                        bricks.Add(graph.DrawString((anal.Count > 0) ? fi01.GetDisplayText(anal[0].NetAmount) : "", showfpaanalysisbox ? Color.Black : Color.White, new RectangleF(left, top, wshort, hlong), BorderSide.Left | BorderSide.Top | BorderSide.Right));
                        bricks.Add(graph.DrawString((anal.Count > 1) ? fi01.GetDisplayText(anal[1].NetAmount) : "", showfpaanalysisbox ? Color.Black : Color.White, new RectangleF(left, top + hlong, wshort, hlong), BorderSide.Left | BorderSide.Right));
                        bricks.Add(graph.DrawString((anal.Count > 2) ? fi01.GetDisplayText(anal[2].NetAmount) : "", showfpaanalysisbox ? Color.Black : Color.White, new RectangleF(left, top + 2 * hlong, wshort, hlong), BorderSide.Left | BorderSide.Right | BorderSide.Bottom));
                        left += wshort;
                        bricks.Add(graph.DrawString((anal.Count > 0) ? perc.GetDisplayText(anal[0].FPAValue) : "", showfpaanalysisbox ? Color.Black : Color.White, new RectangleF(left, top, wshort, hlong), BorderSide.Left | BorderSide.Top | BorderSide.Right));
                        bricks.Add(graph.DrawString((anal.Count > 1) ? perc.GetDisplayText(anal[1].FPAValue) : "", showfpaanalysisbox ? Color.Black : Color.White, new RectangleF(left, top + hlong, wshort, hlong), BorderSide.Left | BorderSide.Right));
                        bricks.Add(graph.DrawString((anal.Count > 2) ? perc.GetDisplayText(anal[2].FPAValue) : "", showfpaanalysisbox ? Color.Black : Color.White, new RectangleF(left, top + 2 * hlong, wshort, hlong), BorderSide.Left | BorderSide.Right | BorderSide.Bottom));
                        left += wshort;
                        bricks.Add(graph.DrawString((anal.Count > 0) ? fi01.GetDisplayText(anal[0].FPAAmount) : "", showfpaanalysisbox ? Color.Black : Color.White, new RectangleF(left, top, wshort, hlong), BorderSide.Left | BorderSide.Top | BorderSide.Right));
                        bricks.Add(graph.DrawString((anal.Count > 1) ? fi01.GetDisplayText(anal[1].FPAAmount) : "", showfpaanalysisbox ? Color.Black : Color.White, new RectangleF(left, top + hlong, wshort, hlong), BorderSide.Left | BorderSide.Right));
                        bricks.Add(graph.DrawString((anal.Count > 2) ? fi01.GetDisplayText(anal[2].FPAAmount) : "", showfpaanalysisbox ? Color.Black : Color.White, new RectangleF(left, top + 2 * hlong, wshort, hlong), BorderSide.Left | BorderSide.Right | BorderSide.Bottom));
                    }
                    else
                    {
                        bricks.Add(graph.DrawString("", Color.Black, new RectangleF(left, top, wshort, hlong), BorderSide.Left | BorderSide.Top | BorderSide.Right));
                        bricks.Add(graph.DrawString("", Color.Black, new RectangleF(left, top + hlong, wshort, hlong), BorderSide.Left | BorderSide.Right));
                        bricks.Add(graph.DrawString("", Color.Black, new RectangleF(left, top + 2 * hlong, wshort, hlong), BorderSide.Left | BorderSide.Right | BorderSide.Bottom));
                        left += wshort;
                        bricks.Add(graph.DrawString("", Color.Black, new RectangleF(left, top, wshort, hlong), BorderSide.Left | BorderSide.Top | BorderSide.Right));
                        bricks.Add(graph.DrawString("", Color.Black, new RectangleF(left, top + hlong, wshort, hlong), BorderSide.Left | BorderSide.Right));
                        bricks.Add(graph.DrawString("", Color.Black, new RectangleF(left, top + 2 * hlong, wshort, hlong), BorderSide.Left | BorderSide.Right | BorderSide.Bottom));
                        left += wshort;
                        bricks.Add(graph.DrawString("", Color.Black, new RectangleF(left, top, wshort, hlong), BorderSide.Left | BorderSide.Top | BorderSide.Right));
                        bricks.Add(graph.DrawString("", Color.Black, new RectangleF(left, top + hlong, wshort, hlong), BorderSide.Left | BorderSide.Right));
                        bricks.Add(graph.DrawString("", Color.Black, new RectangleF(left, top + 2 * hlong, wshort, hlong), BorderSide.Left | BorderSide.Right | BorderSide.Bottom));
                    }
                }

                // Skips three rows, or five when DtaxPerc is positive, then one more spacer row.
                top += hlong * (Inv.DtaxPerc > 0 ? 5 : 3);

                left = PLink.leftpad;
                top += hlong;

                // A null payment list is handled as empty.
                List<DaltaVio.ORM.Model.InvoicePayment> pay = Inv.PaymentAnalysis; if (pay == null) pay = new List<DaltaVio.ORM.Model.InvoicePayment>();

                // Box height in rows: four when there are fewer than three payments, otherwise
                // count + 2, e.g. five payments give seven rows.
                int lines = pay.Count < 3 ? 4 : pay.Count + 2;

                        graph.DefaultBrickStyle.SetAlignment(DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Top);
                        graph.DefaultBrickStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 5, 0);
                graph.Font = PLink.RegularSmallFontMono;

                // The notes box starts at the left edge, is wlong + wshort − 4 = 430 wide and
                // lines rows tall, and uses the monospace font with top padding 5. This DrawString
                // overload is given no border sides.
                bricks.Add(graph.DrawString(Inv.Notes ?? "", new RectangleF(left, top, wlong + wshort - 4, hlong * lines)));

                // The payments box starts at 5 + 434 = 439 and, at 2*wshort = 158 wide, ends at
                // 597 like the totals column.
                left += wlong + wshort;

                graph.Font = PLink.RegularFont;
                // The payments box appears only when the voucher includes payments and is not a
                // credit voucher. Otherwise a plain frame of the same size is drawn.
                if (this.includespayments && !this.iscreditvoucher)
                {
                    bricks.Add(graph.DrawRect(new RectangleF(left, top, wshort * 2, hlong * lines), DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right|BorderSide.Bottom, Color.White, Color.Black));
                    graph.DefaultBrickStyle.SetAlignment(DevExpress.Utils.HorzAlignment.Center, DevExpress.Utils.VertAlignment.Center);
                    graph.DefaultBrickStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0);
                    graph.Font = PLink.BoldFont;
                    bricks.Add(graph.DrawString(Utils.ToUpper2(MetaData.Resource(Metadata.Language, "PaymentsAnalysis")),
                        includespayments ? Color.Black : Color.White, new RectangleF(left, top, wshort * 2, hlong),
                        includespayments ? BorderSide.All : BorderSide.All));
                    top += hlong;
                    // Insets the rows by 2 so their text sits inside the box border.
                    left += 2;
                    top += 2;
                    if (pay.Count > 0)
                    {
                        // Loads the visible payment methods from ListOfValues, keyed by code. Each
                        // method's name then serves as a resource key for its label.
                        Dictionary<int, object> dic = Program.conn.GetLookUp("ListOfValues", "lval_code", "lval_name", "lval_typename = 'paymentmethod' and lval_visible = 1", null, null);
                        foreach (DaltaVio.ORM.Model.InvoicePayment p in pay)
                        {
                            // A payment type missing from the lookup falls back to key 1.
                            int? i = 1;
                            if(dic.ContainsKey(p.ipay_type))
                            i = p.ipay_type;

                            graph.DefaultBrickStyle.SetAlignment(DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Top);
                            graph.DefaultBrickStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0);
                            graph.Font = PLink.BoldFont;
                            bricks.Add(graph.DrawString(Utils.ToUpper2(MetaData.Resource(Metadata.Language, dic[(int)i].ToString())) + ": ", Color.Black, new RectangleF(left, top, wshort, hlong),
                                DevExpress.XtraPrinting.BorderSide.None));
                            graph.DefaultBrickStyle.SetAlignment(DevExpress.Utils.HorzAlignment.Far, DevExpress.Utils.VertAlignment.Top);
                            graph.DefaultBrickStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0);
                            graph.Font = PLink.RegularFont;
                            bricks.Add(graph.DrawString(fi01.GetDisplayText(p.ipay_amount), Color.Black, new RectangleF(left + wshort, top, wshort - 4, hlong),
                                DevExpress.XtraPrinting.BorderSide.None));
                            top += hlong;
                        }
                        // The total row is drawn at −2/−2 to undo the inset, so its full border
                        // lines up with the box edges. Its label uses a left padding of 15.
                        bricks.Add(graph.DrawRect(new RectangleF(left - 2, top - 2, wshort * 2, hlong), DevExpress.XtraPrinting.BorderSide.All, Color.White, Color.Black));
                        graph.DefaultBrickStyle.SetAlignment(DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Top);
                        graph.DefaultBrickStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(15, 5, 0, 0);
                        graph.Font = PLink.BoldFont;
                        bricks.Add(graph.DrawString(Utils.ToUpper2(MetaData.Resource(Metadata.Language, "Total")) + ": ", Color.Black, new RectangleF(left, top, wshort, hlong - 4),
                            DevExpress.XtraPrinting.BorderSide.None));
                        graph.DefaultBrickStyle.SetAlignment(DevExpress.Utils.HorzAlignment.Far, DevExpress.Utils.VertAlignment.Top);
                        graph.DefaultBrickStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0);
                        graph.Font = PLink.RegularFont;
                        bricks.Add(graph.DrawString(fi01.GetDisplayText(Inv.TotalPaymentsAmount), Color.Black, new RectangleF(left + wshort, top, wshort - 4, hlong - 4),
                            DevExpress.XtraPrinting.BorderSide.None));

                        // With fewer than three payments, top ends hlong + 2 + count*hlong + hlong
                        // + (3 − count)*hlong = 5*hlong + 2 below the box top. That matches the
                        // no-payments branch (hlong + 2 + 4*hlong) and the frame-only branch.
                        top += hlong;
                        if (pay.Count < 3)
                            top += hlong * (3 - pay.Count);
                        else
                            top += hlong * (4 - pay.Count);
                    }
                    else
                    {
                        graph.DefaultBrickStyle.SetAlignment(DevExpress.Utils.HorzAlignment.Center, DevExpress.Utils.VertAlignment.Center);
                        graph.DefaultBrickStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0);
                        graph.Font = PLink.RegularFont;
                        if(index!=2)
                        bricks.Add(graph.DrawString(MetaData.Resource(Metadata.Language, "EpiPistosi"), includespayments ? Color.Black : Color.White, new RectangleF(left, top, wshort * 2-4, hlong),
                            DevExpress.XtraPrinting.BorderSide.None));
                        else
                            bricks.Add(graph.DrawString("", Color.Black, new RectangleF(left, top, wshort * 2 - 4, hlong),
                            DevExpress.XtraPrinting.BorderSide.None));
                        top += hlong * 4;
                    }
                }
                else
                {
                    // Two rectangles of the same size, shifted 5 left: the first gives only the
                    // left side a white border, and the second draws the top, bottom and right in
                    // black.
                    bricks.Add(graph.DrawRect(new RectangleF(left - 5, top, wshort * 2 + 5, hlong * lines),
                        BorderSide.Left, Color.White, Color.White));
                    bricks.Add(graph.DrawRect(new RectangleF(left - 5, top, wshort * 2 + 5, hlong * lines),
                        BorderSide.Top | BorderSide.Bottom | BorderSide.Right, Color.White, Color.Black));

                    top += hlong * 5 + 2;
                }

                left = PLink.leftpad;
                // Two captions split the width w into halves of 296, and both are left out for
                // TEXT exports.
                if (ExportKind != ExportKind.TEXT)
                {
                        graph.DefaultBrickStyle.SetAlignment(DevExpress.Utils.HorzAlignment.Center, DevExpress.Utils.VertAlignment.Top);
                    graph.Font = PLink.BoldFont;
                    bricks.Add(graph.DrawString(Utils.ToUpper2(MetaData.Resource(Metadata.Language, "YPOGRAFI")), Color.Black, new RectangleF(left, top, w / 2, hlong),
                        DevExpress.XtraPrinting.BorderSide.None));
                    bricks.Add(graph.DrawString(Utils.ToUpper2(MetaData.Resource(Metadata.Language, "YPOGRAFI2")), Color.Black, new RectangleF(left + w / 2, top, w / 2, hlong),
                        DevExpress.XtraPrinting.BorderSide.None));

                }

                // When a copy marker is set, its enum name is looked up as a resource and drawn
                // one hshort above top at the left edge.
                if (Inv.FirstCopy != VoucherCopiesEnum.None)
                {
                    graph.Font = PLink.BoldFont;
                        graph.DefaultBrickStyle.SetAlignment(DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Top);
                    bricks.Add(graph.DrawString(MetaData.Resource(Metadata.Language, Inv.FirstCopy.ToString()), Color.Black, new RectangleF(left, top - hshort, wlong, hlong),
                        DevExpress.XtraPrinting.BorderSide.None));
                }

                    graph.DefaultBrickStyle.SetAlignment(DevExpress.Utils.HorzAlignment.Center, DevExpress.Utils.VertAlignment.Top);

                // The signature text is drawn in grey on the same raised row, starting a quarter
                // of w in and spanning the remaining three quarters.
                bricks.Add(graph.DrawString(Inv.Signature, Color.Gray, new RectangleF(left + w / 4, top - hshort, w * 3 / 4, hlong),
                    DevExpress.XtraPrinting.BorderSide.None));

                
            
            }//end if index == 4
        }

        /// <summary>
        /// Formats with two decimals in the current culture, e.g. 3.456 gives "3.46".
        /// </summary>
        private string amountTwo(decimal p)
        {
            return p.ToString("0.00");
        }
        /// <summary>
        /// Formats with three decimals in the current culture, e.g. 2.5 gives "2.500". Band 1/2
        /// uses it for the DtaxPerc label.
        /// </summary>
        private string amountThree(decimal p)
        {
            return p.ToString("0.000");
        }

    }

}
