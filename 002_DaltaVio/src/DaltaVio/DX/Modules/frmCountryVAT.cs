/*
 * Form that hosts a CountryVATView_UI for one country, titled from resource strings.
 */
using DaltaVio.DX.Controls;
using DaltaVio.DX.Forms;
using DevExpress.XtraEditors;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using System;
using System.Windows.Forms;

namespace DaltaVio.DX.Modules
{
    public class frmCountryVAT : frmCommonView<FPA>
    {
        public frmCountryVAT() : base()
        {
            this.Text = Resource1.CountriesVAT_Title;
        }
        public Country Country { get; set; }
        /// <summary>
        /// The view is parented, initialised with the country and titled before the form's Init
        /// receives it.
        /// </summary>
        public frmCountryVAT(Country c) : this()
        {
            Country = c;
            CountryVATView_UI ui = new CountryVATView_UI() { Parent = this};
            ui.Init(c);
            ui.Title = String.Format(Resource1.CountriesVAT_Title_ForCountry, c.DefaultTranslatedText);
            this.LayoutGroupView.Text = " ";
            this.Init(ui);
        }
    }
}
