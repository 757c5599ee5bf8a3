/*
 * Report style values, each nullable so that a setting can be left unset.
 */
namespace tornevo.Core.ORM.Model
{
    public class ReportStyle
    {
        public decimal? FontSize { get; set; }
        public bool? FontBold { get; set; }
        public int? ForeColor { get; set; }
        public int? BackColor { get; set; }
    }
}
