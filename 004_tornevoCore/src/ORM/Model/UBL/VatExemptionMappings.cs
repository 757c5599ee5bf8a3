/*
 * Holds a fixed lookup from integer exemption codes 1 to 31 to VATEX_EU values, with no methods of
 * its own; several codes share a target, so the map cannot be inverted to recover a unique
 * integer.
 */
using System.Collections.Generic;
using tornevo.aws.myDATAProvider.UBL;
using tornevo.Core.API.Utils;

namespace tornevo.Core.ORM.Model.UBL;

public static class VatExemptionMappings
{
    /// <summary>
    /// Keys outside 1..31 are absent, so the indexer throws KeyNotFoundException for them while
    /// TryGetValue returns false; for example, codes 3 and 4 both yield VATEX_EU_143.
    /// </summary>
    public static readonly Dictionary<int, VATEX_EU> VATExemptionReasonsMap = new()
    {
        {1,VATEX_EU.VATEX_EU_132_1F},
        {2,VATEX_EU.VATEX_EU_79_C},
        {3,VATEX_EU.VATEX_EU_143},
        {4,VATEX_EU.VATEX_EU_143},
        {5,VATEX_EU.VATEX_EU_143},
        {6,VATEX_EU.VATEX_EU_143},
        {7,VATEX_EU.VATEX_EU_132},
        {8,VATEX_EU.VATEX_EU_143_1B},
        {9,VATEX_EU.VATEX_EU_143_1C},
        {10,VATEX_EU.VATEX_EU_148},
        {11,VATEX_EU.VATEX_EU_148},
        {12,VATEX_EU.VATEX_EU_148_A},
        {13,VATEX_EU.VATEX_EU_148_A},
        {14,VATEX_EU.VATEX_EU_132},
        {15,VATEX_EU.VATEX_EU_143},
        {16,VATEX_EU.VATEX_EU_143},
        {17,VATEX_EU.VATEX_EU_148},
        {18,VATEX_EU.VATEX_EU_143},
        {19,VATEX_EU.VATEX_EU_143_1K},
        {20,VATEX_EU.VATEX_EU_D},
        {21,VATEX_EU.VATEX_EU_143},
        {22,VATEX_EU.VATEX_EU_F},
        {23,VATEX_EU.VATEX_EU_J},
        {24,VATEX_EU.VATEX_EU_143},
        {25,VATEX_EU.VATEX_EU_143_1B},
        {26,VATEX_EU.VATEX_EU_143},
        {27,VATEX_EU.VATEX_EU_143},
        {28,VATEX_EU.VATEX_EU_143_1B},
        {29,VATEX_EU.VATEX_EU_143},
        {30,VATEX_EU.VATEX_EU_132},
        {31,VATEX_EU.VATEX_EU_143_1C},
    };
}
