/*
 * Parses business-term labels such as "BT-44" into a tag and a number and maps them to the BT
 * enum. A label that doesn't parse but equals the default tag becomes a BusTermEmpty.
 */
using tornevo.Core.API.Utils;

namespace tornevo.Core.ORM.Model.UBL {
	//https://docs.peppol.eu/poacc/upgrade-3/codelist/CEF-EAS/#code-ext
	//EAS https://www.champti.com/blogen/e-invoicing/peppol-routing-service/
	public static class BTUtils {//https://www.cen.eu/CEN/sectors/tcapproved/Pages/CWA16562.aspx

		/// <summary>
		/// "BT-44" becomes "_44" before it is looked up by name in BT.
		/// </summary>
		public static BT? FromText(string name) => EnumUtils.GetByName<BT>(name.Replace("BT", "").Replace("-", "_"));
	}

	public class BusTermEmpty : BusTerm {
		public BusTermEmpty(string btdefault = "XX") {
			Tag = btdefault;
		}
	}

	public class BusTerm {

		public static BusTerm? FromBT(BT bt) => BusTerm.OneFromText(bt.GetAttrDesc(), "XX");

		public string Fullname => $"{Tag}-{Number}";

		public override string ToString() => Fullname;
		public string ToString2() => Fullname + ": " + Description;

		public static BusTerm[] AllFromText(string text, string btdefault = "XX") {
			var res = new List<BusTerm>();

			if (text != null) {
				var texts = text.Split(",").Select(x => x.Trim());
				res = texts.Select(x => OneFromText(x, btdefault)).ToList();
			}

			return res.ToArray();

		}

		public static BusTerm? OneFromText(string text, string btdefault = "XX") {
			int number = 0;
			// The last dash-separated part must be an integer and the rest becomes the tag, so
			// "BT-X-12" gives Tag "BT-X" and Number 12.
			if (text?.Split("-") is { Length: > 1 } parts && int.TryParse(parts.Last(), out number)) {

				return new BusTerm() { Tag = parts.Take(parts.Length - 1).ToText("-"), Number = number };

			}
			if (text != null && text == btdefault) {
				return new BusTermEmpty();
			}

			return null;
		}
		public string Tag { get; set; }
		public int Number { get; set; }
		public BT? BT => BTUtils.FromText(Fullname);

		public string? Description { get; set; }
		/// <summary>
		/// BT terms sort by number ahead of every other tag, which are offset by 1000.
		/// </summary>
		public int Order => Tag == "BT" ? Number : 1000 + Number;

		BTTag? bttag = null;
		public BTTag? BTTag {
			get {
				// A tag that parses is cached. One that doesn't leaves the field null, and parsing
				// is retried on each read.
				if (bttag == null && Enum.TryParse(Tag, out BTTag bttag1)) {
					bttag = bttag1;
				}

				return bttag;
			}
		}
	}
}
