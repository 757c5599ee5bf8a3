/*
 * Provides validation rules, fillers for DevExpress image combo boxes, color and markup builders
 * for item captions, and form sizing and centering. Most combo fillers only add items when the
 * editor's item list is empty, so calling them again on an already filled editor changes nothing;
 * the contact-type, enum and title fillers have no such guard. Captions built with the
 * HighLightTheme color read two static color strings that are only set once an EditorHelper has
 * been constructed or the look-and-feel style has changed. PlaceFormCenter starts from the form's
 * saved size, caps it, enforces a minimum and then centers it on the form's own screen.
 */
using System;
namespace DevExpress.MailClient.Win {
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Data;
	using System.Drawing;
	using System.Linq;
	using DevExpress.Utils;
	using DevExpress.XtraEditors.DXErrorProvider;
	using DevExpress.XtraEditors.Repository;
	using System.Windows.Forms;
	using DevExpress.XtraEditors;
	using DevExpress.XtraEditors.Controls;


	/// <summary>
	/// Passes only when the value differs from every string in the list, so an empty list accepts
	/// anything. The value is cast straight to string, so a non-string value throws.
	/// </summary>
	public class UniqueNameValidationRule : ValidationRule {

		/// <summary>
		/// Holds the caller's list itself, so names the caller adds or removes later are checked by
		/// this rule.
		/// </summary>
		List<string> values;

		public UniqueNameValidationRule(List<string> values) {
			this.values = values;
		}

		public override bool Validate(Control control, object value) {
			string s = (string)value;
			foreach(string x in values)
				if(!ValidationHelper.Validate(s, ConditionOperator.NotEquals, x, null, null, false)) return false;
			return true;
		}
		
	}

	public class ValidationRulesHelper
	{
		/// <summary>
		/// Built on first access and then reused, so every caller gets the same rule object, and
		/// changing its properties affects all editors using it.
		/// </summary>
		public static ConditionValidationRule RuleIsNotBlank
		{
			get
			{
				if (ruleIsNotBlank == null)
				{
					ruleIsNotBlank = new ConditionValidationRule();
					ruleIsNotBlank.ConditionOperator = ConditionOperator.IsNotBlank;
					ruleIsNotBlank.ErrorText = DaltaVio.Properties.Resources.RuleIsNotBlankWarning;
					ruleIsNotBlank.ErrorType = ErrorType.Critical;
				}
				return ruleIsNotBlank;
			}
		}
		static ConditionValidationRule ruleIsNotBlank = null;
	}

	public class EditorHelper
	{
		/// <summary>
		/// Skin-derived RGB strings, shared by all instances; both stay null until the style
		/// handler has run at least once.
		/// </summary>
		static string highlight;
		static string highlighttext;
		/// <summary>
		/// Runs the handler once so the colors are ready immediately. The removal only matches a
		/// handler bound to this same instance, so each new instance adds its own subscription, and
		/// all of them write the same statics.
		/// </summary>
		public EditorHelper() {
			Default_StyleChanged(null, null);
			DevExpress.LookAndFeel.UserLookAndFeel.Default.StyleChanged -= Default_StyleChanged;
			DevExpress.LookAndFeel.UserLookAndFeel.Default.StyleChanged += Default_StyleChanged;
		}

		public DaltaVio.MetaData MetaData { get; set; }

		/// <summary>
		/// Loads every FPA record from the local store, but only when the editor is still empty.
		/// Each item shows the rate as a percentage and stores fpa_code as its value.
		/// </summary>
		public static RepositoryItemImageComboBox CreateItemFPAImageComboBox(RepositoryItemImageComboBox edit)
		{
			if (edit.Items.Count == 0)
			{
				DaltaVio.Dict[] results = DaltaVio.Program.conn.SelectLocalRecords("FPA", "1=1", new DaltaVio.Dict(), null,false, false);
				edit.Items.Clear();
				foreach (DaltaVio.Dict fpaitem in results)
				{
					ImageComboBoxItem item = new ImageComboBoxItem(GetStringByTaskStatus(fpaitem), fpaitem["fpa_code"], 0);
					edit.Items.Add(item);
				}
			}
			return edit;
		}

		private static string GetStringByTaskStatus(DaltaVio.Dict fpaitem)
		{
			// The % format multiplies by 100, so 0.24 gives "24%" and 0.055 gives "5.5%".
			// fpa_value must be boxed as decimal, or the cast throws.
			return ((decimal)fpaitem["fpa_value"]).ToString("#0.##%");
		}

		/// <summary>
		/// Uses rows supplied by the caller. icat_desc must be a string and icat_code a boxed int.
		/// </summary>
		public static RepositoryItemImageComboBox CreateItemCategoriesImageComboBox(RepositoryItemImageComboBox edit, DaltaVio.Dict[] results)
		{
			if (edit.Items.Count == 0)
			{
				edit.Items.Clear();
				foreach (DaltaVio.Dict cat in results)
				{
					ImageComboBoxItem item = new ImageComboBoxItem((string)cat["icat_desc"], (int)cat["icat_code"], 0);
					edit.Items.Add(item);
				}
			}
			return edit;
		}

		/// <summary>
		/// Value false is the user entry with image 0, and true is the internal entry with image 1.
		/// </summary>
		public RepositoryItemImageComboBox CreateInternalImageComboBox(RepositoryItemImageComboBox edit)
		{
			if (edit.Items.Count == 0)
			{
				edit.Items.Clear();
				edit.AllowHtmlDraw = DefaultBoolean.False;
				edit.Items.Add(new ImageComboBoxItem(DaltaVio.Resource1.UserItem, false, 0));
				edit.Items.Add(new ImageComboBoxItem(DaltaVio.Resource1.InternalItem, true, 1));
			}
			return edit;
		}

		internal void InitInvoiceManualComboBox(RepositoryItemImageComboBox edit)
		{
			if (edit.Items.Count == 0)
			{
				edit.Items.Clear();
				edit.AllowHtmlDraw = DefaultBoolean.False;
				edit.Items.Add(new ImageComboBoxItem(DaltaVio.Utils.ToUpper2(DaltaVio.Resource1.Manual_Invoice), true, 0));
				edit.Items.Add(new ImageComboBoxItem(DaltaVio.Utils.ToUpper2(DaltaVio.Resource1.Machinable_Invoice), false, 1));
			}
		}

		/// <summary>
		/// Sets the shared MetaData.Skin and caches the highlight colors as RGB strings for
		/// ColorEnumToHex.
		/// </summary>
		void Default_StyleChanged(object sender, EventArgs e)
		{
			DaltaVio.MetaData.Skin = DevExpress.Skins.CommonSkins.GetSkin(DevExpress.LookAndFeel.UserLookAndFeel.Default);
			highlighttext = ColorHelper.GetRGBColor(DaltaVio.MetaData.Skin.Colors.GetColor("HighlightText"));
			highlight = ColorHelper.GetRGBColor(DaltaVio.MetaData.Skin.Colors.GetColor("Highlight"));
		}

		/// <summary>
		/// Each tuple holds (back color, main color, alternate color). Normally it returns (back,
		/// main); inverted, it returns (main, alternate). For example, Red gives (null, "#DC143C")
		/// or, inverted, ("#DC143C", "white"). None and any unlisted value use the default
		/// black/white.
		/// </summary>
		public static  KeyValuePair<string, string> ColorEnumToHex(ColorEnum ce, bool invertcolors = false) { // invert for backcolors
			Tuple<string, string, string> pair = null;
			switch (ce)
			{
				case ColorEnum.Red: pair = new Tuple<string, string, string>(null, "#DC143C", "white"); break; // crimson
				case ColorEnum.Blue: pair = new Tuple<string, string, string>(null, "#4169E1", "white"); break; // royalblue
				case ColorEnum.Neutral: pair = new Tuple<string, string, string>(null, "black", "#F0F0F0"); break;
				case ColorEnum.Green: pair = new Tuple<string, string, string>(null, "#2E8B57", "white"); break; // seagreen
				case ColorEnum.Orange: pair = new Tuple<string, string, string>(null, "#FFD700", "black"); break; // gold
				case ColorEnum.LightGray: pair = new Tuple<string, string, string>(null, "#F0F0F0", "white"); break;
				case ColorEnum.DarkOrangeWhite: pair = new Tuple<string, string, string>(null, "#FF8C00", "white"); break; //darkorange
				case ColorEnum.HighLightTheme: pair = new Tuple<string, string, string>(highlight, null, highlighttext); break;
				default: pair = new Tuple<string, string, string>(null, "black", "white"); break;
			}
			if (invertcolors) return new KeyValuePair<string, string>(pair.Item2, pair.Item3);
			else return new KeyValuePair<string, string>(pair.Item1, pair.Item2);

		}

		/// <summary>
		/// Treats the output as printing only when MetaData is set and reports IsPrinting.
		/// </summary>
		public string HTMLText(string text, ColorEnum backcolor,bool isbold = false,bool invertcolors= false, int? size =6,bool baronleft = false)
		{
			return HTMLText(MetaData != null && MetaData.IsPrinting, text, backcolor, isbold, invertcolors, size, baronleft);
		}
		public static string HTMLText(bool isprinting, string text, ColorEnum color, bool isbold = false, bool forecolor = false, int? size = 6, bool baronleft = false)
		{
			// In touch mode, only captions with a bar on the left grow by half, for example size 6
			// becomes 9.
			if (baronleft && size.HasValue) size = !DaltaVio.MetaData.IsTouchMode() ? size : (int?)((double)size * 1.5);
			var colors = ColorEnumToHex(color, forecolor);
			// The placeholder order is size open, back color, color, bold, body, closing tags,
			// size close, trailing text. For Red with baronleft and size 6 the result is
			// "<size=6><color=#DC143C>   </color></size> Label", a colored three-space bar
			// followed by plain text. Without baronleft, the text itself is colored and its angle
			// brackets are doubled.
			string s = string.Format("{7}{0}{1}{2} {3} {4}{5}{6}{8}{9}",
				colors.Key != null ? "<backcolor=" + colors.Key + ">" : "",
				"<color=" + colors.Value + ">",

				isbold ? "<b>" : "",
				baronleft ? " " : text.Replace("<", "<<").Replace(">", ">>"),

				isbold ? "</b>" : "",
				"</color>",
				colors.Key != null ? "</backcolor>" : "",
				!size.HasValue ? "" : "<size=" + size.Value + ">",
				!size.HasValue ? "" : "</size>",
			   	baronleft ? " " + text : ""
				);

			return s;
		}

		/// <summary>
		/// Image index -1 means neither entry shows an image.
		/// </summary>
		public void InitInvoiceStatusFinalDraftComboBox(RepositoryItemImageComboBox edit)
		{
			if (edit.Items.Count == 0)
			{
				edit.Items.Clear();
				edit.AllowHtmlDraw = DefaultBoolean.False;
				edit.Items.Add(new ImageComboBoxItem(DaltaVio.Resource1.DraftInvoice, false, -1));
				edit.Items.Add(new ImageComboBoxItem(DaltaVio.Resource1.FinalInvoice, true, -1));
			}
		}

		/// <summary>
		/// Low uses image 0, Medium has no image and High uses image 1. The stored values are 0, 1
		/// and 2.
		/// </summary>
		public static void InitPriorityComboBox(RepositoryItemImageComboBox edit)
		{
			if (edit.Items.Count == 0)
			{
				edit.Items.Clear();
				edit.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
					new ImageComboBoxItem(DaltaVio.Properties.Resources.PriorityLow, 0, 0),
					new ImageComboBoxItem(DaltaVio.Properties.Resources.PriorityMedium, 1, -1),
					new ImageComboBoxItem(DaltaVio.Properties.Resources.PriorityHigh, 2, 1)});
			}
		}

		/// <summary>
		/// Each tuple gives caption, value and bar color. Captions are always built with a size-6
		/// bar on the left and without the printing flag.
		/// </summary>
		public static RepositoryItemImageComboBox PrepareImageComboBoxForEnum(RepositoryItemImageComboBox edit, Tuple<string, object, ColorEnum>[] info)
		{
			if (edit.Items.Count == 0)
			{
				edit.AllowHtmlDraw = DefaultBoolean.False;
				for(int i=0;i<info.Length;i++)
				{
					edit.Items.Add(new ImageComboBoxItem(HTMLText(false,info[i].Item1,info[i].Item3, false, false, 6, true), info[i].Item2, -1));
				}
			}
			return edit;
		}

        /// <summary>
        /// Basic gets no color, Reduced an orange bold bar and None a red bold bar. The values are
        /// TaxTypeEnum members.
        /// </summary>
        public void InitTaxTypeComboBox(RepositoryItemImageComboBox edit)
        {
            if (edit.Items.Count == 0)
            {
                edit.Items.Clear();
                edit.AllowHtmlDraw = DefaultBoolean.False;
                edit.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
					new ImageComboBoxItem(HTMLText(DaltaVio.Utils.ToUpper2(DaltaVio.Resource1.Basic),ColorEnum.None,false,false,6,true), DaltaVio.TaxTypeEnum.Basic, -1),
					new ImageComboBoxItem(HTMLText(DaltaVio.Utils.ToUpper2(DaltaVio.Resource1.Reduced),ColorEnum.Orange,true,false,6,true), DaltaVio.TaxTypeEnum.Reduced, -1),
					new ImageComboBoxItem(HTMLText(DaltaVio.Utils.ToUpper2(DaltaVio.Resource1.TaxTypeNone),ColorEnum.Red, true,false,6,true), DaltaVio.TaxTypeEnum.None, -1)});
            }
        }
        /// <summary>
        /// Replaces each item's value with its integer by parsing the value's text as a member of
        /// the given enum. For example, TaxTypeEnum.Reduced becomes "Reduced", then its number. Any
        /// text that is not a member name makes Enum.Parse throw.
        /// </summary>
        public static void MakeIntegerKeys(RepositoryItemImageComboBox edit,Type enumenum)
        {
            for (int i = 0; i < edit.Items.Count; i++)
            {
                edit.Items[i].Value = (int)Enum.Parse(enumenum, edit.Items[i].Value.ToString());
            }
        }
        /// <summary>
        /// NO maps to DigitalAgreementTypes.None with image 0, and YES maps to Agreed with image 1.
        /// </summary>
        public void InitDigitalAgreeTypeComboBox(RepositoryItemImageComboBox edit)
        {
            if (edit.Items.Count == 0)
            {
                edit.AllowHtmlDraw = DefaultBoolean.False;
                edit.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
					new ImageComboBoxItem(DaltaVio.Utils.ToUpper2(DaltaVio.Resource1.NO),DaltaVio.Model.DigitalAgreementTypes.None, 0),
					new ImageComboBoxItem(DaltaVio.Utils.ToUpper2(DaltaVio.Resource1.YES), DaltaVio.Model.DigitalAgreementTypes.Agreed, 1)});
            }
        }

		/// <summary>
		/// Has no emptiness check, so a second call adds duplicate entries. The image indexes run 0
		/// to 4 in the order the items are added.
		/// </summary>
		public static void InitContactTypeComboBox(RepositoryItemImageComboBox edit)
		{
			edit.AllowHtmlDraw = DefaultBoolean.False;

			// Individual
			edit.Items.Add(new ImageComboBoxItem(DaltaVio.Utils.ToUpper2(DaltaVio.Resource1.isindividual_corporate),ContactType.Male, 0));
			// Male and Female use the same caption and differ only by value and image.
			edit.Items.Add(new ImageComboBoxItem(DaltaVio.Utils.ToUpper2(DaltaVio.Resource1.isindividual_corporate), ContactType.Female, 1));

			// Company
			edit.Items.Add(new ImageComboBoxItem(DaltaVio.Utils.ToUpper2(DaltaVio.Resource1.iscompany), ContactType.Company, 2));

			// Internal
			edit.Items.Add(new ImageComboBoxItem("", ContactType.Internal, 3));

			// Person
			edit.Items.Add(new ImageComboBoxItem(DaltaVio.Utils.ToUpper2(DaltaVio.Resource1.isindividual_private), ContactType.Private, 4));
		}

		/// <summary>
		/// Looks up each caption under the enum type name joined to the member name, for example
		/// ContactType plus Company gives "ContactTypeCompany". With enum_as_int, the stored value
		/// is the member's integer instead of the enum member. No images are assigned.
		/// </summary>
		public static void InitItemsFromEnum<T>(RepositoryItemImageComboBox edit, bool enum_as_int=false) where T : IConvertible
		{
			edit.AllowHtmlDraw = DefaultBoolean.False;
			Type enm = typeof(T);
			foreach (Object e in Enum.GetValues(enm))
			{
				edit.Items.Add(new ImageComboBoxItem(DaltaVio.Utils.ToUpper2(DaltaVio.MetaData.S(enm.Name+e.ToString(), null)), enum_as_int ? (int)e : e));
			} 
		}

        /// <summary>
        /// Images 0 to 5 are added in the same order the title items reference them, so the two
        /// orders must stay aligned. None has no image, and nothing guards against being called
        /// twice.
        /// </summary>
        public static void InitTitleComboBox(RepositoryItemImageComboBox edit)
        {
            ImageCollection images;
            images = new ImageCollection();
            images.AddImage(DaltaVio.Properties.Resources.Doctor);
            images.AddImage(DaltaVio.Properties.Resources.Miss);
            images.AddImage(DaltaVio.Properties.Resources.Mr);
            images.AddImage(DaltaVio.Properties.Resources.Mrs);
            images.AddImage(DaltaVio.Properties.Resources.Ms);
            images.AddImage(DaltaVio.Properties.Resources.Professor);
            edit.Items.Add(new ImageComboBoxItem(string.Empty, ContactTitle.None, -1));
            edit.Items.Add(new ImageComboBoxItem(GetTitleNameByContactTitle(ContactTitle.Dr), ContactTitle.Dr, 0));
            edit.Items.Add(new ImageComboBoxItem(GetTitleNameByContactTitle(ContactTitle.Miss), ContactTitle.Miss, 1));
            edit.Items.Add(new ImageComboBoxItem(GetTitleNameByContactTitle(ContactTitle.Mr), ContactTitle.Mr, 2));
            edit.Items.Add(new ImageComboBoxItem(GetTitleNameByContactTitle(ContactTitle.Mrs), ContactTitle.Mrs, 3));
            edit.Items.Add(new ImageComboBoxItem(GetTitleNameByContactTitle(ContactTitle.Ms), ContactTitle.Ms, 4));
            edit.Items.Add(new ImageComboBoxItem(GetTitleNameByContactTitle(ContactTitle.Prof), ContactTitle.Prof, 5));
            edit.SmallImages = images;
        }

        /// <summary>
        /// ContactTitle.None and any unlisted value give an empty caption.
        /// </summary>
        public static string GetTitleNameByContactTitle(ContactTitle title)
        {
            switch (title)
            {
                case ContactTitle.Dr:
                    return DaltaVio.Properties.Resources.ContactTitleDr;
                case ContactTitle.Miss:
                    return DaltaVio.Properties.Resources.ContactTitleMiss;
                case ContactTitle.Mr:
                    return DaltaVio.Properties.Resources.ContactTitleMr;
                case ContactTitle.Mrs:
                    return DaltaVio.Properties.Resources.ContactTitleMrs;
                case ContactTitle.Ms:
                    return DaltaVio.Properties.Resources.ContactTitleMs;
                case ContactTitle.Prof:
                    return DaltaVio.Properties.Resources.ContactTitleProf;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Images are indexed in the order added: Today 0 to Custom 5, then Completed 6.
        /// </summary>
        static ImageCollection CreateFlagStatusImageCollection()
        {
            ImageCollection images = new ImageCollection();
            images.AddImage(DaltaVio.Properties.Resources.Today_Flag);
            images.AddImage(DaltaVio.Properties.Resources.Tomorrow_Flag);
            images.AddImage(DaltaVio.Properties.Resources.ThisWeek_Flag);
            images.AddImage(DaltaVio.Properties.Resources.NextWeek_Flag);
            images.AddImage(DaltaVio.Properties.Resources.NoDate_Flag);
            images.AddImage(DaltaVio.Properties.Resources.Custom_Flag);
            images.AddImage(DaltaVio.Properties.Resources.Completed_16x16);
            return images;
        }

        /// <summary>
        /// Sorts customer areas, casts each element to string and removes duplicates before
        /// returning a new list.
        /// </summary>
        internal static List<string> GetCities()
        {
            IEnumerable result = from contact in DataHelper.Customers
                                 orderby contact.Area ascending
                                 select contact.Area;

            result = (from string s in result    //string auflösen
                      select s).Distinct();

            return result.Cast<string>().ToList<string>();
        }

        /// <summary>
        /// Same steps as GetCities, applied to customer countries.
        /// </summary>
        internal static List<string> GetStates()
        {
            IEnumerable result = from contact in DataHelper.Customers
                                 orderby contact.Country ascending
                                 select contact.Country;

            result = (from string s in result    //string auflösen
                      select s).Distinct();

            return result.Cast<string>().ToList<string>();
        }

		/// <summary>
		/// None has no case of its own in ColorEnumToHex and falls to its black/white default.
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
			HighLightTheme
		}
	}

	public class ScreenHelper
	{

		public static Screen GetScreenOfControl(ContainerControl cc)
		{
			return Screen.FromControl(cc);
		}
		/// <summary>
		/// Used as the minimum size when the caller passes no minSize.
		/// </summary>
		public static Size MinWorkingAreaSize = new Size(1361, 738);

		/// <summary>
		/// The control itself must implement ISavedSize, since its saved size is read through a
		/// cast on the control rather than through T.
		/// </summary>
		public static void PlaceFormCenter<T>(ContainerControl cc,Size? maxsize = null,ContainerControl parent = null, int widthoutof10 = 9, int heightoutof10 = 9, bool forcemaxsize = false, Size? minSize = null, Size? testScreenRes= null) where T: DaltaVio.ISavedSize
		{
			if (cc is Form && (cc as Form).WindowState == System.Windows.Forms.FormWindowState.Maximized) return; // do not change pos and size size for maximized forms!

			var myScreen = GetScreenOfControl(cc);
			var validscreen = Screen.AllScreens.FirstOrDefault(s => s != myScreen) ?? myScreen;

			// A test resolution replaces the real working area, with 20 pixels taken off its
			// height.
			var v = testScreenRes.HasValue ? new Rectangle(0,0,testScreenRes.Value.Width, testScreenRes.Value.Height-20) : myScreen.WorkingArea;
			var restored_size = ((cc as DaltaVio.ISavedSize).SavedSize);
			cc.Size = restored_size;
			if (maxsize.HasValue)
			{
				int width = cc.Size.Width;
				int height = cc.Size.Height;
				
				// A zero width or height in maxsize leaves that side uncapped. Without
				// forcemaxsize, the side becomes min(saved, max); with it, min(working area, max).
				// For a saved width of 800, a max of 1200 and an area of 1900, that gives 800
				// normally and 1200 when forced.
				if (maxsize.Value.Width != 0)
					width = Math.Min(!forcemaxsize ? width : v.Width, maxsize.Value.Width);
				if (maxsize.Value.Height != 0)
					height = Math.Min(!forcemaxsize ? height : v.Height, maxsize.Value.Height);
				cc.Size = new Size(width, height);
			}
            if (minSize == null) minSize = MinWorkingAreaSize;
			// Skipped when forcing the maximum, so a forced size may end up below the minimum.
			// Otherwise 800x600 grows to 1361x738.
			if (!forcemaxsize) cc.Size = new Size(Math.Max(minSize.Value.Width, cc.Size.Width),
				Math.Max(minSize.Value.Height, cc.Size.Height));

			// Centers within the area plus any parent offset. For a 1920x1040 area at the origin
			// and a 1361x738 form, Left is 279 and Top is 151. Both are clamped at 0, so an
			// oversized form starts at the edge.
			cc.Left = Math.Max(0, v.Left + (parent != null ? parent.Left : 0) + (v.Width - cc.Size.Width) / 2);
			cc.Top = Math.Max(0, (parent != null ? parent.Top : 0) + (v.Height - cc.Size.Height) / 2);
		}
	}
}
