/*
 * Builds a ribbon button whose popup holds two check items, one for each of the CultureNamesEnum
 * values el and en, and lets the user switch the configured language with them. The constructor
 * builds the popup first, which also sets the initial check from Configuration2.Language, then
 * passes it to frmCommon.AddRibbonItem and sets the button caption. Checking an item stores its
 * value in the InvoiceLanguage option when it differs from the current one, refreshes the caption
 * and raises CultureNameChanged.
 */
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.MailClient.Win.Forms;
using tornevo.Core;
using tornevo.Core.ORM.Model;
using DaltaVio.Properties;

namespace DaltaVio.DX.Forms
{
	public class CultureNameBarItemCreator
	{
		public delegate void CultureNameHandler(CultureNamesEnum c);
		public event CultureNameHandler CultureNameChanged;

		public BarButtonItem bbiCultureName { get; set; }
		/// <summary>
		/// These stay null until CreateLanguagesPopup runs, and UpdateCheckedState dereferences
		/// them, so it must not be called before the constructor has built the popup.
		/// </summary>
		private BarCheckItem bbiEL = null;
		private BarCheckItem bbiEN = null;

		public CultureNameBarItemCreator(RibbonControl ribbon, RibbonPageGroup pagegroup = null, BarButtonItem existed_baritem = null)
		{
			bbiCultureName = frmCommon.AddRibbonItem(ribbon, "bbiCultureName", "", "", "language;Office2013",
				null, CreateLanguagesPopup(ribbon.Manager, groupindex: 1), pagegroup, existed_baritem);
			SetLanguageItemCaption();
		}
		private PopupMenu CreateLanguagesPopup(BarManager manager, int groupindex = 1)
		{
			var popmenu = new PopupMenu();
			popmenu.Manager = manager;

			bbiEL = new BarCheckItem();
			// Sharing one GroupIndex makes the two items act as a radio group, and AllowAllUp lets
			// both be cleared at once.
			bbiEL.AllowAllUp = true;
			bbiEL.GroupIndex = groupindex;
			// The Tag carries the enum value that Language_CheckedChanged reads back.
			bbiEL.Name = "bbiEL"; bbiEL.Caption = Resource1.CultureNamesEnum_el; bbiEL.Tag = CultureNamesEnum.el;
			bbiEN = new BarCheckItem();
			bbiEN.AllowAllUp = true;
			bbiEN.GroupIndex = groupindex;
			bbiEN.Name = "bbiEN"; bbiEN.Caption = Resource1.CultureNamesEnum_en; bbiEN.Tag = CultureNamesEnum.en;

			// The initial check is set before the handlers are attached, so it saves nothing and
			// raises no event.
			UpdateCheckedState();

			bbiEL.CheckedChanged += Language_CheckedChanged;
			bbiEN.CheckedChanged += Language_CheckedChanged;

			popmenu.ItemLinks.Add(bbiEL);
			popmenu.ItemLinks.Add(bbiEN);

			return popmenu;
		}
		public void UpdateCheckedState()
		{
			// Any language other than en checks the el item.
			if(Configuration2.Language == CultureNamesEnum.en)
				bbiEN.Checked = true;
			else
				bbiEL.Checked = true;
		}
		private void SetLanguageItemCaption()
		{
			if(bbiCultureName != null)
				bbiCultureName.Caption = Translations.S("CultureNamesEnum_" + Configuration2.Language.ToString());
		}
		/// <summary>
		/// This runs on every change of Checked, including an item being cleared, and uses the
		/// sender's tag in both cases.
		/// </summary>
		private void Language_CheckedChanged(object sender, ItemClickEventArgs e)
		{
			// update active language
			if(sender is BarCheckItem item)
			{
				var newlang = (CultureNamesEnum)(item.Tag);
				if(newlang != Configuration2.Language)
				{
					var opt = Configuration.options.GetItem(OptItems.InvoiceLanguage);
					opt.SetValue(((int)newlang).ToString());
					opt.SaveChanges();
				}

				SetLanguageItemCaption();

				// call event
				CultureNameChanged?.Invoke(newlang);
			}
		}
	}
}
