/*
 * Currency rows from the "Currencies" table, formatted through a template with {amount} and
 * {symbol} placeholders. The symbol and English name are resolved once from .NET RegionInfo by
 * matching AlphabeticCode, then cached. CurrencyType maps AlphabeticCode to the myDATA enum.
 */
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.ORM.Model.myDATA;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Xml.Serialization;

namespace tornevo.Core.ORM.Model
{
    [ClassAttributes(TableName = "Currencies", IsApiProviderReady = false)]
    public class Currency : ORMObject
    {
        /// <summary>
        /// While false, the region search stops at the first region whose currency matches.
        /// </summary>
        private bool GetAllRegionalInfo = false;
        private (string CurrencySymbol, string CurrencyEnglishName)? symbol = null;
        private List<RegionInfo> regionalInfo = new List<RegionInfo>();

        public Currency() : base() { Code = -1; }
        /// <summary>
        /// Construct Currency based on Dict and then custom attributes
        /// </summary>
        /// <param name="row"></param>
        public Currency(Dict row) : base(row) { }
        /// <summary>
        /// Construct Currency based on DataRow row and custom attributes
        /// </summary>
        /// <param name="row"></param>
        public Currency(DataRow row) : base(row) { }


        public string Name { get; set; }
        public string AlphabeticCode { get; set; }
        public int ISO_4712 { get; set; }

        public string StandardName { get; set; }

        /// <summary>
        /// ToString fills this template; with the default, amount "10" and symbol "€" it gives "10
        /// €".
        /// </summary>
        public string Format { get; set; } = "{amount} {symbol}";

        public string ToString(string amount, bool useAlterSymbol = false)
        {
            // useAlterSymbol switches to the currency's English name in place of its symbol; a
            // null amount becomes an empty string.
            var t = Format.Replace("{symbol}", useAlterSymbol ? this.Symbol.CurrencyEnglishName : this.Symbol.CurrencySymbol);
            t = t.Replace("{amount}", amount ?? "");

            return t;
        }


        public (string CurrencySymbol, string CurrencyEnglishName) Symbol
        {
            get
            {
                // Once symbol is set, later reads return the cached pair without scanning the
                // cultures again.
                if (symbol==null || regionalInfo == null)
                {
                    if (string.IsNullOrEmpty(this.AlphabeticCode))
                    {
                        symbol = ("", "");
                    }
                    foreach (var ci in CultureInfo.GetCultures(CultureTypes.NeutralCultures))
                    {
                        try
                        {
                            // RegionInfo throws ArgumentException for many neutral culture names;
                            // the catch below skips those cultures.
                            var regionalinfo = new RegionInfo(ci.Name);
                            if (regionalinfo.ISOCurrencySymbol.EqNoCase(AlphabeticCode))
                            {
                                regionalInfo.Add(regionalinfo);
                                // Only the first matching region sets the symbol; the region
                                // itself is still recorded in regionalInfo.
                                symbol = symbol ?? (regionalinfo.CurrencySymbol, regionalinfo.CurrencyEnglishName);

                                if (!GetAllRegionalInfo) break;
                            }
                        }
                        catch (ArgumentException) { }
                    }
                    // With no matching region, the code is used as both symbol and name, so "XYZ"
                    // gives ("XYZ", "XYZ").
                    symbol = symbol ?? ((AlphabeticCode, AlphabeticCode));
                }
                return symbol.Value;
            }
        }

        public CurrencyType? CurrencyType
        {
            get
            {
                myDATA.CurrencyType code = myDATA.CurrencyType.EUR;
                // The parse ignores case, and the method returns null when the code names no
                // member of the enum.
                if (Enum.TryParse(this.AlphabeticCode, true, out code))
                    return code;
                return null;
            }
        }


    }


}
