/*
 * Lists VAT exemption reason codes, each carrying a readable description and the hyphenated code
 * string. Member names replace the hyphens with underscores, as VATEX_EU_132_1F does for
 * "VATEX-EU-132-1F". Values are implicit and run from 0 to 11 in declaration order, so reordering
 * members renumbers them.
 */
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.ORM.Model.UBL
{
	public enum VATEX_EU
	{
		[Common("Exempt based on article 79, point c of Council Directive 2006/112/EC", "VATEX-EU-79-C")]
		VATEX_EU_79_C,

		[Common("Exempt based on article 132 of Council Directive 2006/112/EC", "VATEX-EU-132")]
		VATEX_EU_132,

		[Common("Exempt based on article 132, section 1 (f) of Council Directive 2006/112/EC", "VATEX-EU-132-1F")]
		VATEX_EU_132_1F,

		[Common("Exempt based on article 143 of Council Directive 2006/112/EC", "VATEX-EU-143")]
		VATEX_EU_143,

		[Common("Exempt based on article 143, section 1 (b) of Council Directive 2006/112/EC", "VATEX-EU-143-1B")]
		VATEX_EU_143_1B,

		[Common("Exempt based on article 143, section 1 (c) of Council Directive 2006/112/EC", "VATEX-EU-143-1C")]
		VATEX_EU_143_1C,

		[Common("Exempt based on article 143, section 1 (k) of Council Directive 2006/112/EC", "VATEX-EU-143-1K")]
		VATEX_EU_143_1K,

		[Common("Exempt based on article 148 of Council Directive 2006/112/EC", "VATEX-EU-148")]
		VATEX_EU_148,

		[Common("Exempt based on article 148, section (a) of Council Directive 2006/112/EC", "VATEX-EU-148-A")]
		VATEX_EU_148_A,

		/// <summary>
		/// The last three codes name VAT schemes rather than directive articles and take values 9,
		/// 10 and 11.
		/// </summary>
		[Common("Travel agents VAT scheme", "VATEX-EU-D")]
		VATEX_EU_D,

		[Common("Second hand goods VAT scheme", "VATEX-EU-F")]
		VATEX_EU_F,

		[Common("Collectors items and antiques VAT scheme", "VATEX-EU-J")]
		VATEX_EU_J
	}
}
