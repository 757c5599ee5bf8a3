/*
 * Translates between ORM integer codes and myDATA list values, all looked up in the shared
 * LOVs_MyData collection by list type. The classification-pair methods resolve a category code and
 * a type code into enum values. The remaining methods filter that collection by list type, by
 * myDATA code or by ORM code.
 */
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using System.Data;
using static tornevo.Core.PersistentData.ObjectLists_MyData;

namespace tornevo.Core.PersistentData
{
    public partial class ObjectLists_MyData
    {
        /// <summary>
        /// Gives null when the category code is null or does not resolve, so a caller never gets a
        /// pair without a category. A type code that does not resolve still yields a pair, with
        /// null as its second item.
        /// </summary>
        internal static Tuple<IncomeClassificationCategoryType, IncomeClassificationValueType?> GetIncomeClassificationPairFromORMCodes(
            int? classCategoryCode, int? classTypeCode)
        {
            if (classCategoryCode == null)            
                 return null;
            var cat_category = GetClassificationMyDataFromORMCode<IncomeClassificationCategoryType>
                (MyDataListTypesEnum.IncomeClassCategory, classCategoryCode);
            if (cat_category == null)                                    
                return null;
            var cat_type = GetClassificationMyDataFromORMCode<IncomeClassificationValueType>
                    (MyDataListTypesEnum.IncomeClassType, classTypeCode);
            return new Tuple<IncomeClassificationCategoryType, IncomeClassificationValueType?>(
                cat_category.Value, cat_type);
        }

        /// <summary>
        /// Same rules as the income version, applied to the expenses category and type lists.
        /// </summary>
        internal static Tuple<ExpensesClassificationCategoryType, ExpensesClassificationTypeClassificationType?>? 
            GetExpensesClassificationPairFromORMCodes(int? classCategoryCode, int? classTypeCode)
        {
            if (classCategoryCode == null)
                return null;
            var cat_category = GetClassificationMyDataFromORMCode<ExpensesClassificationCategoryType>
                (MyDataListTypesEnum.ExpensesClassCategory, classCategoryCode);
            if (cat_category == null)
                return null;
            var cat_type = GetClassificationMyDataFromORMCode<ExpensesClassificationTypeClassificationType>
                    (MyDataListTypesEnum.ExpensesClassType, classTypeCode);
            return new Tuple<ExpensesClassificationCategoryType, ExpensesClassificationTypeClassificationType?>(
                cat_category.Value, cat_type);
        }

        public static IEnumerable<LOVValue_MyData> GetLOVs(MyDataListTypesEnum listtype)
        {
            // Returns a lazily evaluated filter, so each enumeration scans LOVs_MyData again and
            // reflects its current contents.
            return LOVs_MyData.Where(x => x.ListType == listtype);
        }

        /// <summary>
        /// Without useorder the values keep their order in LOVs_MyData; with it they are sorted by
        /// Order.
        /// </summary>
        public static List<LOVValue> GetLOValues(MyDataListTypesEnum listtype,bool useorder=false)
        {
            var lovvalues = GetLOVs(listtype).Select(x => x.LOVValue);
            if (useorder)
                lovvalues = lovvalues.OrderBy(x => x.Order);
            else
                return lovvalues.ToList();
            return lovvalues.ToList();
        }

        public static LOVValue_MyData GetFromMydata(MyDataListTypesEnum listtype, string mydatacode)
        {            
            // A null code returns null without scanning the list; otherwise the first entry
            // matching both list type and code wins.
            if(mydatacode != null)
            {
                return LOVs_MyData.
                        FirstOrDefault(x => x.ListType == listtype && x.MyDataCode == mydatacode);
            }
            return null;
        }

        public static LOVValue_MyData GetFromORM(MyDataListTypesEnum? listtype, int? ormcode)
        {
            if (ormcode.HasValue)
            {
                // A null listtype matches every list, so the result is the first entry with that
                // ORM code in any list.
                var lov = LOVs_MyData.FirstOrDefault(x => (listtype == null ? true : (x.ListType == listtype)) && x.ORMCode == ormcode.Value);
                return lov;
            }
            else
                return null;
        }
    }  
}
