/*
 * Enumerates BT and BG identifiers. A Common attribute pairs each member with a hyphenated label,
 * such as "BT-18-1", and a second string that repeats the member name exactly, such as "_18_1". No
 * member sets a value, so each number is the member's position in declaration order, starting at 0
 * with _1. Inserting, removing or moving a member renumbers every member after it. BG entries are
 * interleaved among the BT entries, and a final None member has no attribute.
 */
using tornevo.Core.ORM.Model.Attributes;
namespace tornevo.Core.ORM.Model.UBL
{
    /// <summary>
    /// The underlying type is the default int, and the numbering has no gaps: every value from 0 up
    /// to that of None belongs to exactly one member.
    /// </summary>
    public enum BT
    {
        /// <summary>
        /// _1 takes 0 and each later member takes one more, so _5, declared right after _3, is 3
        /// rather than 5. The number in a member's name is never its numeric value.
        /// </summary>
        [Common("BT-1", "_1")]
        _1,
        [Common("BT-2", "_2")]
        _2,
        [Common("BT-3", "_3")]
        _3,
        [Common("BT-5", "_5")]
        _5,
        [Common("BT-6", "_6")]
        _6,
        [Common("BT-7", "_7")]
        _7,
        [Common("BT-8", "_8")]
        _8,
        [Common("BT-9", "_9")]
        _9,
        [Common("BT-10", "_10")]
        _10,
        [Common("BT-11", "_11")]
        _11,
        [Common("BT-12", "_12")]
        _12,
        [Common("BT-13", "_13")]
        _13,
        [Common("BT-14", "_14")]
        _14,
        [Common("BT-15", "_15")]
        _15,
        [Common("BT-16", "_16")]
        _16,
        [Common("BT-17", "_17")]
        _17,
        [Common("BT-18", "_18")]
        _18,
        /// <summary>
        /// Sub-numbered labels use a hyphen, as in "BT-18-1", while the member name and second
        /// string use an underscore because a hyphen cannot appear in a C# identifier. _18_1 takes
        /// value 17 and pushes _19 to 18.
        /// </summary>
        [Common("BT-18-1", "_18_1")]
        _18_1,
        [Common("BT-19", "_19")]
        _19,
        [Common("BT-20", "_20")]
        _20,

        /// <summary>
        /// BG members keep their prefix in the name, as BG_1, while BT members drop it and start
        /// with an underscore, which keeps a name like _1 a valid identifier. BG_1 is the
        /// twenty-first member, so its value is 20.
        /// </summary>
        [Common("BG-1", "BG_1")]
        BG_1,
        [Common("BT-21", "_21")]
        _21,
        [Common("BT-22", "_22")]
        _22,
        /// <summary>
        /// Each BG entry is followed by a run of BT entries, as BG_2 sits between _22 and _23. That
        /// grouping exists only in declaration order, since no field or attribute links a BT member
        /// to a BG member.
        /// </summary>
        [Common("BG-2", "BG_2")]
        BG_2,
        [Common("BT-23", "_23")]
        _23,
        [Common("BT-24", "_24")]
        _24,
        [Common("BG-3", "BG_3")]
        BG_3,
        [Common("BT-25", "_25")]
        _25,
        [Common("BT-26", "_26")]
        _26,
        [Common("BG-4", "BG_4")]
        BG_4,
        [Common("BT-27", "_27")]
        _27,
        [Common("BT-28", "_28")]
        _28,
        [Common("BT-29", "_29")]
        _29,
        [Common("BT-29-1", "_29_1")]
        _29_1,
        [Common("BT-30", "_30")]
        _30,
        [Common("BT-30-1", "_30_1")]
        _30_1,
        [Common("BT-31", "_31")]
        _31,
        [Common("BT-32", "_32")]
        _32,
        [Common("BT-33", "_33")]
        _33,
        [Common("BT-34", "_34")]
        _34,
        [Common("BT-34-1", "_34_1")]
        _34_1,
        [Common("BG-5", "BG_5")]
        BG_5,
        [Common("BT-38", "_38")]
        _38,
        [Common("BT-39", "_39")]
        _39,
        [Common("BG-6", "BG_6")]
        BG_6,
        [Common("BT-41", "_41")]
        _41,
        [Common("BT-42", "_42")]
        _42,
        [Common("BT-43", "_43")]
        _43,
        [Common("BG-7", "BG_7")]
        BG_7,
        [Common("BT-44", "_44")]
        _44,
        [Common("BT-46", "_46")]
        _46,
        [Common("BT-46-1", "_46_1")]
        _46_1,
        [Common("BT-47", "_47")]
        _47,
        [Common("BT-47-1", "_47_1")]
        _47_1,
        [Common("BT-48", "_48")]
        _48,
        [Common("BT-49", "_49")]
        _49,
        [Common("BT-49-1", "_49_1")]
        _49_1,
        [Common("BG-8", "BG_8")]
        BG_8,
        [Common("BT-53", "_53")]
        _53,
        [Common("BT-54", "_54")]
        _54,
        [Common("BG-9", "BG_9")]
        BG_9,
        [Common("BT-56", "_56")]
        _56,
        [Common("BT-57", "_57")]
        _57,
        [Common("BT-58", "_58")]
        _58,
        [Common("BG-10", "BG_10")]
        BG_10,
        [Common("BT-59", "_59")]
        _59,
        [Common("BT-60", "_60")]
        _60,
        [Common("BT-60-1", "_60_1")]
        _60_1,
        [Common("BT-61", "_61")]
        _61,
        [Common("BT-61-1", "_61_1")]
        _61_1,
        [Common("BG-11", "BG_11")]
        BG_11,
        [Common("BT-62", "_62")]
        _62,
        [Common("BT-63", "_63")]
        _63,
        [Common("BG-12", "BG_12")]
        BG_12,
        [Common("BT-67", "_67")]
        _67,
        [Common("BT-68", "_68")]
        _68,
        [Common("BG-13", "BG_13")]
        BG_13,
        [Common("BT-70", "_70")]
        _70,
        [Common("BT-71", "_71")]
        _71,
        [Common("BT-71-1", "_71_1")]
        _71_1,
        [Common("BT-72", "_72")]
        _72,
        [Common("BG-14", "BG_14")]
        BG_14,
        [Common("BT-73", "_73")]
        _73,
        [Common("BT-74", "_74")]
        _74,
        [Common("BG-15", "BG_15")]
        BG_15,
        [Common("BT-78", "_78")]
        _78,
        [Common("BT-79", "_79")]
        _79,
        [Common("BG-16", "BG_16")]
        BG_16,
        [Common("BT-81", "_81")]
        _81,
        [Common("BT-82", "_82")]
        _82,
        [Common("BT-83", "_83")]
        _83,
        [Common("BG-17", "BG_17")]
        BG_17,
        [Common("BT-84", "_84")]
        _84,
        [Common("BT-85", "_85")]
        _85,
        [Common("BT-86", "_86")]
        _86,
        [Common("BT-86-1", "_86_1")]
        _86_1,
        [Common("BG-18", "BG_18")]
        BG_18,
        [Common("BT-87", "_87")]
        _87,
        [Common("BT-88", "_88")]
        _88,
        [Common("BG-19", "BG_19")]
        BG_19,
        [Common("BT-89", "_89")]
        _89,
        [Common("BT-90", "_90")]
        _90,
        [Common("BT-91", "_91")]
        _91,
        [Common("BG-20", "BG_20")]
        BG_20,
        [Common("BT-92", "_92")]
        _92,
        [Common("BT-93", "_93")]
        _93,
        [Common("BT-94", "_94")]
        _94,
        [Common("BT-95", "_95")]
        _95,
        [Common("BT-96", "_96")]
        _96,
        [Common("BT-97", "_97")]
        _97,
        [Common("BT-98", "_98")]
        _98,
        [Common("BG-21", "BG_21")]
        BG_21,
        [Common("BT-99", "_99")]
        _99,
        [Common("BT-100", "_100")]
        _100,
        [Common("BT-101", "_101")]
        _101,
        [Common("BT-102", "_102")]
        _102,
        [Common("BT-103", "_103")]
        _103,
        [Common("BT-104", "_104")]
        _104,
        [Common("BT-105", "_105")]
        _105,
        [Common("BG-22", "BG_22")]
        BG_22,
        [Common("BT-106", "_106")]
        _106,
        [Common("BT-107", "_107")]
        _107,
        [Common("BT-108", "_108")]
        _108,
        [Common("BT-109", "_109")]
        _109,
        [Common("BT-110", "_110")]
        _110,
        [Common("BT-111", "_111")]
        _111,
        [Common("BT-112", "_112")]
        _112,
        [Common("BT-113", "_113")]
        _113,
        [Common("BT-114", "_114")]
        _114,
        [Common("BT-115", "_115")]
        _115,
        [Common("BG-23", "BG_23")]
        BG_23,
        [Common("BT-116", "_116")]
        _116,
        [Common("BT-117", "_117")]
        _117,
        [Common("BT-118", "_118")]
        _118,
        [Common("BT-119", "_119")]
        _119,
        [Common("BT-120", "_120")]
        _120,
        [Common("BT-121", "_121")]
        _121,
        [Common("BG-24", "BG_24")]
        BG_24,
        [Common("BT-122", "_122")]
        _122,
        [Common("BT-123", "_123")]
        _123,
        [Common("BT-124", "_124")]
        _124,
        [Common("BT-125", "_125")]
        _125,
        /// <summary>
        /// One base number can have two sub-numbers, _125_1 then _125_2, each a separate member
        /// with its own value.
        /// </summary>
        [Common("BT-125-1", "_125_1")]
        _125_1,
        [Common("BT-125-2", "_125_2")]
        _125_2,
        [Common("BG-25", "BG_25")]
        BG_25,
        [Common("BT-126", "_126")]
        _126,
        [Common("BT-127", "_127")]
        _127,
        [Common("BT-128", "_128")]
        _128,
        [Common("BT-128-1", "_128_1")]
        _128_1,
        [Common("BT-129", "_129")]
        _129,
        [Common("BT-130", "_130")]
        _130,
        [Common("BT-131", "_131")]
        _131,
        [Common("BT-132", "_132")]
        _132,
        [Common("BT-133", "_133")]
        _133,
        [Common("BG-26", "BG_26")]
        BG_26,
        [Common("BT-134", "_134")]
        _134,
        [Common("BT-135", "_135")]
        _135,
        [Common("BG-27", "BG_27")]
        BG_27,
        [Common("BT-136", "_136")]
        _136,
        [Common("BT-137", "_137")]
        _137,
        [Common("BT-138", "_138")]
        _138,
        [Common("BT-139", "_139")]
        _139,
        [Common("BT-140", "_140")]
        _140,
        [Common("BG-28", "BG_28")]
        BG_28,
        [Common("BT-141", "_141")]
        _141,
        [Common("BT-142", "_142")]
        _142,
        [Common("BT-143", "_143")]
        _143,
        [Common("BT-144", "_144")]
        _144,
        [Common("BT-145", "_145")]
        _145,
        [Common("BG-29", "BG_29")]
        BG_29,
        [Common("BT-146", "_146")]
        _146,
        [Common("BT-147", "_147")]
        _147,
        [Common("BT-148", "_148")]
        _148,
        [Common("BT-149", "_149")]
        _149,
        [Common("BT-150", "_150")]
        _150,
        [Common("BG-30", "BG_30")]
        BG_30,
        [Common("BT-151", "_151")]
        _151,
        [Common("BT-152", "_152")]
        _152,
        [Common("BG-31", "BG_31")]
        BG_31,
        [Common("BT-153", "_153")]
        _153,
        [Common("BT-154", "_154")]
        _154,
        [Common("BT-155", "_155")]
        _155,
        [Common("BT-156", "_156")]
        _156,
        [Common("BT-157", "_157")]
        _157,
        /// <summary>
        /// Each sub-numbered member directly follows its base member, as _157_1 follows _157 here
        /// and _158_1 and _158_2 follow _158 below.
        /// </summary>
        [Common("BT-157-1", "_157_1")]
        _157_1,
        [Common("BT-158", "_158")]
        _158,
        [Common("BT-158-1", "_158_1")]
        _158_1,
        [Common("BT-158-2", "_158_2")]
        _158_2,
        [Common("BT-159", "_159")]
        _159,
        [Common("BG-32", "BG_32")]
        BG_32,
        [Common("BT-160", "_160")]
        _160,
        [Common("BT-161", "_161")]
        _161,
        /// <summary>
        /// From here on the labels no longer rise in order. Low numbers such as BT-35 and BT-80
        /// come after BT-161, so _35 has value 192 while _38, declared much earlier, has value 42.
        /// </summary>
        [Common("BT-35", "_35")]
        _35,
        [Common("BT-36", "_36")]
        _36,
        /// <summary>
        /// BT-162 sits between BT-36 and BT-37, and BT-163, BT-164 and BT-165 are likewise
        /// interleaved below. Sorting members by value therefore does not sort them by label
        /// number.
        /// </summary>
        [Common("BT-162", "_162")]
        _162,
        [Common("BT-37", "_37")]
        _37,
        [Common("BT-40", "_40")]
        _40,
        [Common("BT-45", "_45")]
        _45,
        [Common("BT-50", "_50")]
        _50,
        [Common("BT-51", "_51")]
        _51,
        [Common("BT-163", "_163")]
        _163,
        [Common("BT-52", "_52")]
        _52,
        [Common("BT-55", "_55")]
        _55,
        [Common("BT-64", "_64")]
        _64,
        [Common("BT-65", "_65")]
        _65,
        [Common("BT-164", "_164")]
        _164,
        [Common("BT-66", "_66")]
        _66,
        [Common("BT-69", "_69")]
        _69,
        [Common("BT-75", "_75")]
        _75,
        [Common("BT-76", "_76")]
        _76,
        [Common("BT-165", "_165")]
        _165,
        [Common("BT-77", "_77")]
        _77,
        [Common("BT-80", "_80")]
        _80,
        /// <summary>
        /// None is the only member without a Common attribute, so reading that attribute from it
        /// finds nothing. As the last member its value is 213, one more than _80, which means
        /// default(BT) is _1, not None.
        /// </summary>
        None
    }

}
