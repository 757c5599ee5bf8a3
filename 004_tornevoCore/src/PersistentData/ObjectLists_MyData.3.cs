/*
 * Builds and queries a lazily cached static list of EntityRule records, each tying an entity kind
 * and an invoice type to a RuleEnum condition and an optional value, and converts classification
 * codes of the form "category - type" to enum pairs and ORM codes. The EntityRules getter first
 * gives invoice types base rules, then calls Transform_E3_All once per entity to expand
 * placeholder values in the list. The getter and Transform_E3_All both write the shared
 * entityrules field, and Transform_E3_All also clears the defaultpairforitem cache. The lookups
 * (GetEntityRule, GetRule, GetAllowed*) read through EntityRules, so the first read triggers the
 * build. The display helpers and GetClassificationLOV format list-of-values captions.
 */
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using System;
using System.Collections.Generic;
using System.Linq;
using myDATA = tornevo.Core.ORM.Model.myDATA;

namespace tornevo.Core.PersistentData
{
    public partial class ObjectLists_MyData
    {
        #region E3_ALL Entities Transformation
        /// <summary>
        /// Rebuilt whenever the cached list is null or empty, not only on first access, so clearing
        /// the list elsewhere forces a full rebuild on the next read.
        /// </summary>
        public static List<EntityRule> EntityRules
        {
            get
            {
                if (entityrules is null || entityrules.Count == 0)
                {
                    entityrules = new();
                    // Each AddRemaining call only yields rules for invoice types that have no rule
                    // of any entity yet, so an invoice type keeps whichever rules first reached
                    // it, and later switch branches add nothing for it.
                    foreach (var item in EnumUtils.GetAllValues<InvoiceType>())
                    {
                        switch (item)
                        {
                            // The Concat is enumerated while AddRange inserts, so the second
                            // AddRemaining runs after the first part's rules are already in the
                            // list and sees them.
                            case InvoiceType.Item11:
                                entityrules.AddRange(AddRemaining(RuleEnum.Empty, entityrules, EntityEnum.Classification)
                                    .Concat(AddRemaining(RuleEnum.None, entityrules, EntityEnum.InvoiceVariationType)));
                                break;
                            case InvoiceType.Item13:
                                entityrules.AddRange(AddRemaining(RuleEnum.Empty, entityrules, EntityEnum.InvoiceVariationType));
                                break;
                            default:
                                entityrules.AddRange(AddRemaining(RuleEnum.Empty, entityrules, EntityEnum.InvoiceVariationType)
                                    .Concat(AddRemaining(RuleEnum.Empty, entityrules, EntityEnum.Classification)));
                                break;
                        }
                    }
                    // These calls must follow the base rules, because each one rewrites the rules
                    // of its entity in entityrules; the second argument is the value treated as
                    // the placeholder to expand.
                    Transform_E3_All<myDATA.MyDataListTypesEnum, myDATA.MyDataListTypesEnum>(EntityEnum.MyDataCategory, myDATA.MyDataListTypesEnum.None);
                    Transform_E3_All<myDATA.IncomeClassificationCategoryType, myDATA.IncomeClassificationCategoryType>(EntityEnum.IncomeClassificationCategory, myDATA.IncomeClassificationCategoryType.category1_95);
                    Transform_E3_All<myDATA.IncomeClassificationValueType, myDATA.IncomeClassificationValueType>(EntityEnum.IncomeClassificationType, myDATA.IncomeClassificationValueType.E3_561_007);
                    Transform_E3_All<myDATA.IncomeClassificationCategoryType, myDATA.IncomeClassificationCategoryType>(EntityEnum.IncomeClassificationPair, myDATA.IncomeClassificationCategoryType.category1_95);
                    Transform_E3_All<myDATA.ExpensesClassificationCategoryType, myDATA.ExpensesClassificationCategoryType>(EntityEnum.ExpensesClassificationCategory, myDATA.ExpensesClassificationCategoryType.category2_95);
                    Transform_E3_All<myDATA.ExpensesClassificationCategoryType, myDATA.ExpensesClassificationCategoryType>(EntityEnum.ExpensesClassificationPair, myDATA.ExpensesClassificationCategoryType.category2_95);
                }
                return entityrules;
            }
        }

        /// <summary>
        /// Lazy query: the Any check against existing runs when the result is enumerated, not when
        /// AddRemaining is called; every produced rule has a null EntityValue.
        /// </summary>
        private static IEnumerable<EntityRule> AddRemaining(RuleEnum rule, IEnumerable<EntityRule> existing, EntityEnum entity)
             => EnumUtils.GetAllValues<InvoiceType>().Where(x => !existing.Any(y => y.InvoiceType == x)).Select(x => new EntityRule(entity, x, rule, null));

        /// <summary>
        /// Expands placeholder rules of one entity, per invoice type, into explicit pairs. Example
        /// for one invoice type: values (A, X), (B, P), (C, P) with placeholder P give special
        /// values {X} and placeholder keys {B, C}, so (B, X) and (C, X) are added; then both P
        /// rules are removed, leaving (A, X), (B, X), (C, X).
        /// </summary>
        private static void Transform_E3_All<KEnum, TEnum>(EntityEnum entity, TEnum e3_all) where TEnum : struct
        {
            // Clears the cached default pairs so DefaultPairForItem rebuilds them on its next
            // read.
            defaultpairforitem = null;
            // ToList materializes the groups before the loop adds new rules to entityrules, so the
            // added rules are not regrouped.
            foreach (var rule_invoicetype in entityrules.Where(x => x.Entity == entity).GroupBy(y => y.InvoiceType).ToList())
            {
                // Every rule of this entity must hold a boxed (KEnum, TEnum?) tuple; another type
                // in EntityValue makes the cast throw InvalidCastException.
                var e3allvalues
                  = rule_invoicetype.Select(x => ((KEnum, TEnum?))x.EntityValue);

                // Distinct keeps the cross product free of duplicates; rules with a null second
                // item count neither as special values nor as placeholders.
                var special_values = e3allvalues.Select(x => x.Item2).Where(x => x.HasValue && !x.Value.Equals(e3_all)).Distinct().ToList();
                var e3allvalues2 = e3allvalues.Where(x => x.Item2.HasValue && x.Item2.Value.Equals(e3_all)).Select(x => x.Item1).Distinct().ToList();

                foreach (var item2 in special_values)
                    foreach (var item in e3allvalues2)
                    {
                        entityrules.Add(new EntityRule(entity, rule_invoicetype.Key, RuleEnum.None, (item, item2)));

                    }
            }

            // Runs after every group is expanded and removes placeholder rules of this entity for
            // all invoice types at once.
            int i = entityrules.RemoveAll(x => x.Entity == entity && (((((KEnum, TEnum?))x.EntityValue).Item2.HasValue && (((KEnum, TEnum?))x.EntityValue).Item2.Value.Equals(e3_all))));
        }
        #endregion

        /// <summary>
        /// Blank or null input returns (null, null); otherwise each half of the parsed pair is
        /// looked up by its enum name, and a failed parse or lookup leaves that half null.
        /// </summary>
        public static (int?, int?) GetIncomeClassificationORMCodePairFromCode(string myDataCode)
        {
            int? classcateg = null;
            int? classtype = null;
            if (!String.IsNullOrWhiteSpace(myDataCode))
            {
                var pair = GetIncomeClassificationPairFromCode(myDataCode);
                if (pair.Item1.HasValue)
                    classcateg = GetFromMydata(MyDataListTypesEnum.IncomeClassCategory, pair.Item1.Value.ToString())?.ORMCode;
                if (pair.Item2.HasValue)
                    classtype = GetFromMydata(MyDataListTypesEnum.IncomeClassType, pair.Item2.Value.ToString())?.ORMCode;
            }
            return (classcateg, classtype);
        }

        /// <summary>
        /// Same flow as the income variant, using the expenses category and type lists.
        /// </summary>
        public static (int?, int?) GetExpensesClassificationORMCodePairFromCode(string myDataCode)
        {
            int? classcateg = null;
            int? classtype = null;
            if (!String.IsNullOrWhiteSpace(myDataCode))
            {
                var pair = GetExpensesClassificationPairFromCode(myDataCode);
                if (pair.Item1.HasValue)
                    classcateg = GetFromMydata(MyDataListTypesEnum.ExpensesClassCategory, pair.Item1.Value.ToString())?.ORMCode;
                if (pair.Item2.HasValue)
                    classtype = GetFromMydata(MyDataListTypesEnum.ExpensesClassType, pair.Item2.Value.ToString())?.ORMCode;
            }
            return (classcateg, classtype);
        }

        /// <summary>
        /// OrderByDescending on HasValue puts entries that carry a voucher type first, so with no
        /// vouchertype the first entry for the country is preferred among those with a voucher
        /// type; with a vouchertype the entry must match it exactly.
        /// </summary>
        public static CountryVoucherTypeDetails GetCountryVoucherTypeDetails(CountryTypeExtra countryextra, VoucherTypeCommon? vouchertype)
            => CountryVoucherType.OrderByDescending(x => x.VoucherTypeCommon.HasValue)
                .FirstOrDefault(x => x.CountryTypeExtra == countryextra
                    && (!vouchertype.HasValue || x.VoucherTypeCommon.Value == vouchertype));

        /// <summary>
        /// Built on first read after a reset; Transform_E3_All sets the backing field to null, so
        /// the list is recreated after each EntityRules build.
        /// </summary>
        public static List<PairForItem> DefaultPairForItem
        {
            get
            {
                if (defaultpairforitem is null)
                {
                    defaultpairforitem = new();
                    defaultpairforitem.AddRange(new PairForItem[]
                    {
                        new PairForItem(166, null, InvoiceType.Item31, ExpensesClassificationCategoryType.category2_3, ExpensesClassificationTypeClassificationType.E3_585_009),
                        new PairForItem(null, 250, InvoiceType.Item31, ExpensesClassificationCategoryType.category2_2, ExpensesClassificationTypeClassificationType.E3_202_002)
                    });
                }
                return defaultpairforitem;
            }
        }

        /// <summary>
        /// Plain pass-through to the static myDataCategoryKindList field; the setter replaces the
        /// whole array.
        /// </summary>
        public static (MyDataListTypesEnum listtype, string myDATA_Tag, ExtraAmountBehaviour extraAmountBehaviour)[] MyDataCategoryKindList
        {
            get => myDataCategoryKindList;
            set => myDataCategoryKindList = value;
        }

        #region Classifications - Classification Pair

        /// <summary>
        /// Splits on '-' and reads the first two parts, so the code needs at least one '-' (a null
        /// code throws on Split); text after a second '-' is ignored.
        /// </summary>
        private static Tuple<ClassCategType?, ClassValueType?> GetClassificationPairFromCode<ClassCategType, ClassValueType>(string code)
            where ClassCategType : struct
            where ClassValueType : struct
        {
            ClassCategType? classcateg = null;
            ClassValueType? classtype = null;
            string[] value = code.Split('-');
            // Enum.TryParse also accepts numeric strings, so a number parses even if it names no
            // defined member.
            if (!String.IsNullOrWhiteSpace(value[0]))
                if (Enum.TryParse(value[0], out ClassCategType categ))
                    classcateg = categ;
            // An empty or unparseable type part leaves the type null while the category can still
            // be set.
            if (!String.IsNullOrWhiteSpace(value[1]))
                if (Enum.TryParse(value[1], out ClassValueType type))
                    classtype = type;
                else
                    classtype = null;
            return Tuple.Create<ClassCategType?, ClassValueType?>(classcateg, classtype);
        }

        public static Tuple<IncomeClassificationCategoryType?, IncomeClassificationValueType?> GetIncomeClassificationPairFromCode(string code)
        {
            return GetClassificationPairFromCode<IncomeClassificationCategoryType, IncomeClassificationValueType>(code);
        }

        public static Tuple<ExpensesClassificationCategoryType?, ExpensesClassificationTypeClassificationType?> GetExpensesClassificationPairFromCode(string code)
        {
            return GetClassificationPairFromCode<ExpensesClassificationCategoryType, ExpensesClassificationTypeClassificationType>(code);
        }

        /// <summary>
        /// Example: category "c1" with type "t2" gives "c1 - t2"; with no type, "c1 - " is trimmed
        /// to "c1 -", which parses back with a null type.
        /// </summary>
        private static string ClassificationPairToCode<ClassCategType, ClassValueType>(Tuple<ClassCategType, ClassValueType?> pair)
            where ClassValueType : struct
        {
            string code = pair.Item1.ToString() + (pair.Item2.HasValue ? " - " + pair.Item2.Value.ToString() : " - ");
            return code?.Trim();
        }

        public static string ExpensesClassificationPairToCode(Tuple<ExpensesClassificationCategoryType, ExpensesClassificationTypeClassificationType?> pair)
        {
            return ClassificationPairToCode<ExpensesClassificationCategoryType, ExpensesClassificationTypeClassificationType>(pair);
        }

        public static string IncomeClassificationPairToCode(Tuple<IncomeClassificationCategoryType, IncomeClassificationValueType?> pair)
        {
            return ClassificationPairToCode<IncomeClassificationCategoryType, IncomeClassificationValueType>(pair);
        }

        public static List<Tuple<IncomeClassificationCategoryType, IncomeClassificationValueType?>> GetAllowedIncomeClassificationPairs(InvoiceType invoicetype)
        {
            return GetAllowedClassificationPairs<IncomeClassificationCategoryType, IncomeClassificationValueType?>(EntityEnum.IncomeClassificationPair, invoicetype);
        }

        public static List<Tuple<ExpensesClassificationCategoryType, ExpensesClassificationTypeClassificationType?>> GetAllowedExpensesClassificationPairs(InvoiceType invoicetype)
        {
            return GetAllowedClassificationPairs<ExpensesClassificationCategoryType, ExpensesClassificationTypeClassificationType?>(EntityEnum.ExpensesClassificationPair, invoicetype);
        }

        /// <summary>
        /// Reads EntityRules, so the first call triggers the full build; each matching EntityValue
        /// must be a boxed (ClassCateg, ClassType) tuple, and Condition is not filtered. The result
        /// is sorted by category, then type, by enum order.
        /// </summary>
        private static List<Tuple<ClassCateg, ClassType>> GetAllowedClassificationPairs<ClassCateg, ClassType>(EntityEnum entitypair, InvoiceType invoicetype)
        {
            return EntityRules.Where(x => x.Entity == entitypair
                && x.InvoiceType == invoicetype).Select(x => (((ClassCateg, ClassType))x.EntityValue).ToTuple()).OrderBy(x => x.Item1).ThenBy(x => x.Item2).ToList();
        }

        /// <summary>
        /// Values returned for the pair become None rules, and every other enum value becomes an
        /// Empty rule, for both the category entity and the type entity of this invoice type.
        /// </summary>
        private static void CreateTwoClassificationsFromPair<CategTypeEnum, ValueTypeEnum>(InvoiceType invoicetype, EntityEnum entityclasscateg, EntityEnum entityclasstype)
            where CategTypeEnum : struct
            where ValueTypeEnum : struct
        {
            var classcateg_return = GetClassificationItemsFromPair<CategTypeEnum>(invoicetype, RuleEnum.None);
            var classtype_return = GetClassificationItemsFromPair<ValueTypeEnum>(invoicetype, RuleEnum.None);

            entityrules.AddRange(classcateg_return.Select(x => new EntityRule(entityclasscateg, invoicetype, RuleEnum.None, x)));
            // Except also drops duplicate enum values, so each remaining value gets exactly one
            // Empty rule.
            entityrules.AddRange(Enum.GetValues(typeof(CategTypeEnum)).Cast<CategTypeEnum>().Except(classcateg_return).Select(x => new EntityRule(entityclasscateg, invoicetype, RuleEnum.Empty, x)));

            entityrules.AddRange(classtype_return.Select(x => new EntityRule(entityclasstype, invoicetype, RuleEnum.None, x)));
            entityrules.AddRange(Enum.GetValues(typeof(ValueTypeEnum)).Cast<ValueTypeEnum>().Except(classtype_return).Select(x => new EntityRule(entityclasstype, invoicetype, RuleEnum.Empty, x)));
        }

        private static void AddIncomeClassificationsFromPair(InvoiceType invoicetype)
        => CreateTwoClassificationsFromPair<IncomeClassificationCategoryType, IncomeClassificationValueType>(invoicetype, EntityEnum.IncomeClassificationCategory, EntityEnum.IncomeClassificationType);

        private static void AddExpensesClassificationsFromPair(InvoiceType invoicetype)
        => CreateTwoClassificationsFromPair<ExpensesClassificationCategoryType, ExpensesClassificationTypeClassificationType>(invoicetype, EntityEnum.ExpensesClassificationCategory, EntityEnum.ExpensesClassificationType);
        #endregion

        /// <summary>
        /// Returns the first matching rule in list order, or null when the invoice type has none
        /// for this entity.
        /// </summary>
        public static EntityRule GetEntityRule(InvoiceType invoicetype, EntityEnum entity)
        {
            var x = EntityRules.FirstOrDefault(x => x.InvoiceType == invoicetype
                    && x.Entity == entity);
            return x;
        }


        /// <summary>
        /// A missing rule is reported as RuleEnum.None, the same as an explicit None rule.
        /// </summary>
        public static RuleEnum GetRule(InvoiceType invoicetype, EntityEnum entity)
        {
            var x = GetEntityRule(invoicetype, entity);
            if (x != null)
                return x.Condition;
            else
                return RuleEnum.None;
        }


        /// <summary>
        /// Skips Empty rules and keeps list order and duplicates; values that are null or whose
        /// ToString does not parse as T are dropped.
        /// </summary>
        public static T[] GetAllowedEnumValues<T>(EntityEnum entity, InvoiceType invoiceTypeMyData)
                    where T : struct
        {
            var allowed_categories = EntityRules.Where(x => x.Entity == entity && x.InvoiceType == invoiceTypeMyData && x.Condition != RuleEnum.Empty).Select(x =>
            {
                T item;
                if (x.EntityValue != null && Enum.TryParse<T>(x.EntityValue.ToString(), out item))
                    return item;
                else
                    return (T?)null;
            }); ;
            return allowed_categories.Where(x => x != null).Cast<T>().ToArray();
        }

        #region Display
        /// <summary>
        /// lov takes precedence over mylov; the code is passed with the "({0})" format to
        /// CodeCaption.
        /// </summary>
        public static string DisplayCodesOnly(LOVValue lov, LOVValue_MyData mylov = null)
        {
            string txt = null;
            if (lov != null)
                txt = myDATA.Utils.CodeCaption(lov.MyDataCode, null, "({0})");
            else if (mylov != null)
                txt = myDATA.Utils.CodeCaption(mylov.MyDataCode, null, "({0})");
            else
                txt = myDATA.Utils.CodeCaption(lov.MyDataCode, null, "({0})");

            return txt;
        }

        /// <summary>
        /// Same precedence as DisplayCodesOnly, using the name instead of the code.
        /// </summary>
        public static string DisplayCaptionOnly(LOVValue lov, LOVValue_MyData mylov = null)
        {
            string txt = null;
            if (lov != null)
                txt = myDATA.Utils.CaptionCode(null, lov.Name, "({0})");
            else if (mylov != null)
                txt = myDATA.Utils.CaptionCode(null, mylov.Name, "({0})");
            else
                txt = myDATA.Utils.CaptionCode(null, lov.Name, "({0})");

            return txt;
        }

        /// <summary>
        /// Same precedence, passing the whole LOV object to CaptionCode.
        /// </summary>
        public static string DisplayText(LOVValue lov, LOVValue_MyData mylov = null)
        {
            string txt = null;
            if (lov != null)
                txt = myDATA.Utils.CaptionCode(lov);
            else if (mylov != null)
                txt = myDATA.Utils.CaptionCode(mylov);
            else
                txt = myDATA.Utils.CaptionCode(lov);

            return txt;
        } 
        #endregion

        #region Classify Active And Caption Form

        /// <summary>
        /// A null LOV passes null code and caption, which the interpolated strings in the overload
        /// below render as empty text.
        /// </summary>
        public static LOVValue GetClassificationLOV(LOVValue_MyData lov_categ, LOVValue_MyData lov_type, string mydatacode, string parentcode)
        {
            return GetClassificationLOV(lov_categ?.MyDataCode, lov_categ?.Caption, lov_type?.MyDataCode, lov_type?.Caption, mydatacode, parentcode);
        }

        public static LOVValue GetClassificationLOV(string classcateg_mydatacode, string classcateg_caption, string classtype_mydatacode, string classtype_caption, string mydatacode, string parentcode)
        {
            // The category always gets a bold bracketed code, even when that code is null, e.g.
            // "<b>[c1]</b> - Cat".
            string customfield01 = $"<b>[{classcateg_mydatacode}]</b> - {classcateg_caption}";
            // The type's bracketed code is omitted when it is null, so only its caption remains;
            // Name joins both captions, e.g. "Cat - Type".
            string customfield02 = (classtype_mydatacode != null ? $"<b>[{classtype_mydatacode}]</b> - " : "") + $"{classtype_caption}";
            var lov = new LOVValue()
            {
                MyDataCode = mydatacode,
                KeyCode = mydatacode,
                ParentKeyCode = parentcode,
                Name = $"{classcateg_caption} - {classtype_caption}",
                CustomField01 = customfield01,
                CustomField02 = customfield02
            };
            return lov;
        }
        #endregion
    }
}
