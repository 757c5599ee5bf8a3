/*
 * Builds a message panel inside a layout control: a header label filled by Setup, then any further
 * controls stacked below it by AddUserControls. Static helpers create and configure label and memo
 * controls that show text as HTML, optionally in a fixed-width font and with or without wrapping.
 * Each time controls are added, every hosted control is measured within MaxSize and the summed
 * sizes plus paddings become MinimumSize. Set MaxSize and HtmlImages through Setup before adding
 * controls, because the measurements read them.
 */
using DaltaVio.DX.Helpers;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Text;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Layout;
using DevExpress.XtraRichEdit.Services;
using tornevo.Core;
using tornevo.Core.API.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DaltaVio.DX.Controls {
	public partial class ucMessageBox : XtraUserControl {

		public ucMessageBox() {
			InitializeComponent();
			// Removing the designer's empty space item leaves the header as the only item, so
			// later sizing counts only real content.
			layoutControl1.Remove(this.emptySpaceItem1);
			MinSize = new Size(250, 100);
			MaxSize = new Size(750, 500);
			this.Disposed += UcMessageBox_Disposed;
		}

		private void UcMessageBox_Disposed(object sender, EventArgs e) {
		}

		/// <summary>
		/// Centered wrapping is used for labels. The left, top-aligned variant is used for memo and
		/// MyLabelControl text.
		/// </summary>
		private static TextOptions OptionsHtmlString_Center = new TextOptions(HorzAlignment.Default, VertAlignment.Center, WordWrap.Wrap, Trimming.Default);
		private static TextOptions OptionsHtmlString_Left = new TextOptions(HorzAlignment.Near, VertAlignment.Top, WordWrap.Wrap, Trimming.Default);

		/// <summary>
		/// Stacks the controls vertically. Width is the widest measured control plus the largest
		/// Padding.Width values. Height is the sum of the measured heights, paddings and empty
		/// space heights, plus the layout control's own padding and margin. Example: measured sizes
		/// 200x30 and 150x40 give a width of 200 and a height of 70 before padding. The header item
		/// always has a control, so the Max calls never see an empty list.
		/// </summary>
		private void CalculateMinimumSize() {
			var labeltextlayout = layoutControl1
				.Items.OfType<LayoutControlItem>()
				.Where(x => x.Control != null)
				.ToList();
			var controls = labeltextlayout.Select(x => x.Control).ToList();

			var controlsizes = controls.Select(x => GuessControlSize(x)).ToList();
			int padx_1 = labeltextlayout.Sum(x => x.Padding.Height);
			int pady_1 = labeltextlayout.Max(x => x.Padding.Width);

			int width = controlsizes.Max(x => x.Width);
			int height = controlsizes.Sum(x => x.Height);

			var lc = layoutControl1.Items.ToList();

			int padx_2 = lc.Sum(x => x.Padding.Height);
			int pady_2 = lc.Max(x => x.Padding.Width);
			int spacex_2 = lc.Sum(x => x.Spacing.Height);
			int spacey_2 = lc.Max(x => x.Spacing.Width);

			height += lc.OfType<EmptySpaceItem>().Sum(x => x.Size.Height);

			width += pady_2 + pady_1;
			height += padx_2 + padx_1;

			height += layoutControl1.Padding.Vertical + layoutControl1.Margin.Vertical;
			width += layoutControl1.Padding.Horizontal + layoutControl1.Margin.Horizontal;

			// The result is never smaller than MinSize. Width then gets a further 15 pixels.
			minimumsize = new Size(Math.Max(MinSize.Width, width) + 15, Math.Max(MinSize.Height, height));
		}

		Size minimumsize = Size.Empty;
		/// <summary>
		/// Stays Size.Empty until AddUserControls first runs CalculateMinimumSize.
		/// </summary>
		public override Size MinimumSize => minimumsize;

		public IStringImageProvider ImageProvider { get; private set; }
		public object HtmlImages { get; private set; }

		public Size MaxSize { get; private set; }
		public Size MinSize { get; private set; }

		/// <summary>
		/// HtmlImages and the size limits change only when a value is supplied, so earlier values
		/// or the constructor defaults (250x100 and 750x500) remain otherwise.
		/// </summary>
		internal void Setup(string headertext, XtraBaseArgs xtrabaseargs, Size? minsize = null, Size? maxsize = null) {
			li_header.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
			ImageProvider = xtrabaseargs;
			if (xtrabaseargs.HtmlImages != null)
				this.HtmlImages = xtrabaseargs.HtmlImages;
			if (maxsize is Size ms)
				this.MaxSize = ms;
			if (minsize is Size mis)
				this.MinSize = mis;
			// The third positional argument is font_fixedwidth, so the header is drawn in the
			// fixed-width font with wrapping on.
			PrepareLabelControl(l_header, headertext, true);
			l_header.HtmlImages = HtmlImages;
		}

		/// <summary>
		/// Each read of these properties builds a new control instance.
		/// </summary>
		static RichEditControl richeditcontrol => new RichEditControl {
			AutoSizeMode = DevExpress.XtraRichEdit.AutoSizeMode.Both,
		};

		static MemoEdit memoedit => new MemoEdit {
		};

		static MyLabelControl mylabelcontrol => new MyLabelControl {
		};

		internal static Control CreateTextControl(string text, bool font_fixedwidth, bool autowrap = true) {
			var te = memoedit;

			// A GUID name keeps every created control's name distinct.
			te.Name = Guid.NewGuid().ToString();


			PrepareTextControl(te, text, font_fixedwidth, autowrap);
			return te;
		}

		internal static LabelControl CreateLabelControl(string text, bool fixedwidth = false, bool autowrap = true) {
			var lb = new LabelControl();
			PrepareLabelControl(lb, text, fixedwidth, autowrap);
			return lb;
		}

		internal static LabelControl CreateLabelControlNoWrap(string text) {
			return CreateLabelControl(text, false, false);
		}

		internal LabelControl AddLabelControl(string text, bool autowrap = true) {
			var lb = new LabelControl();
			// The label is placed in the layout before PrepareLabelControl sets its text and
			// wrapping.
			AddUserControls(new[] { lb });
			PrepareLabelControl(lb, text, autowrap: autowrap);
			return lb;
		}

		internal LabelControl AddLabelControlNoWrap(string text) {
			return AddLabelControl(text, false);
		}

		static void PrepareLabelControl(LabelControl lb, string text, bool font_fixedwidth = false, bool autowrap = true) {
			lb.Text = text;
			lb.AllowHtmlString = true;
			if (font_fixedwidth) {
				// If no fixed-width font is configured, the label's current font is reused in
				// regular style.
				lb.Appearance.Font = new Font(AppAppearanceCore.FixedWidthFont ?? lb.Appearance.Font, FontStyle.Regular);
				lb.Appearance.Options.UseFont = true;
			}
			if (autowrap) {
				lb.Appearance.TextOptions.Assign(OptionsHtmlString_Center);
				lb.Appearance.Options.UseTextOptions = true;
				// With wrapping on, the label grows only vertically. With wrapping off, it keeps
				// its set size.
				lb.AutoSizeMode = LabelAutoSizeMode.Vertical;
			} else {
				lb.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
				lb.Appearance.Options.UseTextOptions = true;
				lb.AutoSizeMode = LabelAutoSizeMode.None;
			}
		}

		static void PrepareTextControl(RichEditControl te, string text, bool font_fixedwidth = false, bool autowrap = true) {
			// A null text becomes empty. Every kind of line break becomes <br>, because HTML
			// collapses raw newlines.
			text = System.Text.RegularExpressions.Regex.Replace(text ?? "", "\r\n|\r|\n", "<br>");
			te.HtmlText = text;
			te.ActiveViewType = RichEditViewType.Simple;
			var defaultcharproperties = te.Document.DefaultCharacterProperties;
			te.ReadOnly = true;
			// The document defaults get the fixed-width family and the default size whatever
			// font_fixedwidth says.
			defaultcharproperties.FontName = AppAppearanceCore.FixedWidthFont.FontFamily.Name;
			defaultcharproperties.FontSize = AppAppearanceCore.DefaultFontSize;
		}

		static void PrepareTextControl(MemoEdit te, string text, bool font_fixedwidth = false, bool autowrap = true) {
			// Tags are stripped and the memo shows plain text. It is read-only but keeps its
			// normal appearance.
			text = HTMLUtils.StripTags(text);
			te.Text = text;
			te.Properties.AllowHtmlDraw = DefaultBoolean.True;
			te.Properties.ReadOnly = true;
			te.Properties.UseReadOnlyAppearance = false;
			if (font_fixedwidth) {
				te.Properties.Appearance.Font = new Font(AppAppearanceCore.FixedWidthFont.FontFamily, AppAppearanceCore.DefaultFontSize, FontStyle.Regular);
				te.Properties.Appearance.Options.UseFont = true;
			}
			if (autowrap) {
				te.Properties.Appearance.TextOptions.Assign(OptionsHtmlString_Left);
				te.Properties.Appearance.Options.UseTextOptions = true;
			} else {
				te.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
				te.Properties.Appearance.Options.UseTextOptions = true;
				// Unwrapped text lets the layout control size the item to the editor's content.
				te.AutoSizeInLayoutControl = true;
			}

		}

		static void PrepareTextControl(MyLabelControl te, string text, bool font_fixedwidth = false, bool autowrap = true) {
			te.Text = text;
			te.AllowHtmlString = true;
			if (font_fixedwidth) {
				te.Appearance.Font = new Font(AppAppearanceCore.FixedWidthFont.FontFamily, AppAppearanceCore.DefaultFontSize, FontStyle.Regular);
				te.Appearance.Options.UseFont = true;
			}
			if (autowrap) {
				te.Appearance.TextOptions.Assign(OptionsHtmlString_Left);
				te.Appearance.Options.UseTextOptions = true;
			} else {
				te.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
				te.Appearance.Options.UseTextOptions = true;
				te.AutoSizeInLayoutControl = true;
			}
		}

		/// <summary>
		/// Chooses the measuring overload by runtime type. Any other control counts at its current
		/// Size.
		/// </summary>
		private Size GuessControlSize(Control c) {
			if (c is LabelControl lb)
				return GuessControlSize(lb);
			if (c is MemoEdit te)
				return GuessControlSize(te);

			if (c is RichEditControl rich)
				return GuessControlSize(rich);

			return c.Size;
		}

		private Size GuessControlSize(LabelControl lb) {
			lb.HtmlImages = HtmlImages;
			Size bounds;
			using (var gc = new GraphicsCache(lb.CreateGraphics())) {
				// Measuring inside a MaxSize rectangle wraps the text to MaxSize width. The image
				// provider and HtmlImages let inline images count toward the size.
				StringCalculateArgs strinfo = new StringCalculateArgs(gc, lb.Appearance, lb.Appearance.TextOptions, lb.Text, new Rectangle(0, 0, MaxSize.Width, MaxSize.Height), ImageProvider);
				bounds = StringPainter.Default.Calculate(strinfo).Bounds.Size;
			}
			return bounds;
		}

		private Size GuessControlSize(RichEditControl rich) {
			var size = DXRichEditControl.CalcDocumentSize(rich);
			// Both dimensions are capped at MaxSize. Example: a 900x120 document counts as
			// 750x120.
			size = new Size(Math.Min(size.Width, MaxSize.Width), Math.Min(size.Height, MaxSize.Height));
			return size;
		}

		private Size GuessControlSize(MemoEdit te) {
			te.Properties.HtmlImages = HtmlImages;
			var size = te.CalcBestSize();
			size = new Size(Math.Min(size.Width, MaxSize.Width), Math.Min(size.Height, MaxSize.Height));
			return size;
		}

		internal void AddUserControls(Control[] controls) {
			var prev = li_header;
			// Every item is inserted directly below the header. Walking the array backwards
			// therefore leaves the controls in their original order beneath it.
			foreach (var c in Enumerable.Reverse(controls)) {
				var lci = new LayoutControlItem(layoutControl1, c);
				lci.TextVisible = false;
				lci.ContentHorzAlignment = HorzAlignment.Center;
				lci.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
				lci.Move(prev, DevExpress.XtraLayout.Utils.InsertType.Bottom);
			}
			CalculateMinimumSize();
		}
	}
}
