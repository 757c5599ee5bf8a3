/*
 * Wraps an IncomeClassificationType so one income classification line can be shown and edited as
 * flat string properties. Code properties expose and accept enum names. Caption properties turn
 * those names into display text through the myDATA IncomeClass lists. Writes go straight into the
 * wrapped instance. ValueChanged reports which code property received a different value.
 */
using tornevo.Core.PersistentData;
using tornevo.Core.WebRequests.MyData;

namespace tornevo.Core.ORM.Model.myDATA
{
    public class IncomeClassificationTypeObject
    {
        /// <summary>
        /// The sender is the property name string, such as "incomeclass_classificationTypeCode", so
        /// handlers must switch on that string.
        /// </summary>
        public event EventHandler ValueChanged;
        public int LineNumber { get; set; }

        public IncomeClassificationType IncomeClassificationType { get; set; }

        public IncomeClassificationTypeObject(int linenumber, IncomeClassificationType incomeclass)
        {
            IncomeClassificationType = incomeclass;
            LineNumber = linenumber;
        }

        /// <summary>
        /// A display-only value that is recomputed on each read from the current category enum
        /// name.
        /// </summary>
        public string incomeclass_classificationCategory
        {
            get
            {
                return Utils.CaptionCode(ObjectLists_MyData.GetFromMydata(MyDataListTypesEnum.IncomeClassCategory, IncomeClassificationType.classificationCategory.ToString()));
            }
        }
        public string incomeclass_classificationCategoryCode
        {
            get
            {
                return IncomeClassificationType.classificationCategory.ToString();
            }


            // A null value or text that does not parse to IncomeClassificationCategoryType is
            // dropped without notice.
            set
            {
                if (value != null)
                {
                    IncomeClassificationCategoryType val = IncomeClassificationCategoryType.category1_1;
                    if (Enum.TryParse(value, out val))
                    {
                        // The notification comes before the store, so listeners still observe the
                        // previous category. Assigning the value it already holds stores it again
                        // but raises no event.
                        if (val != IncomeClassificationType.classificationCategory) ValueChanged?.Invoke("incomeclass_classificationCategoryCode", EventArgs.Empty);
                        IncomeClassificationType.classificationCategory = val;
                    }
                }
            }
        }
        public string incomeclass_classificationType
        {
            get
            {
                return Utils.CaptionCode(ObjectLists_MyData.GetFromMydata(MyDataListTypesEnum.IncomeClassType, IncomeClassificationType.classificationType.ToString()));
            }
        }
        public string incomeclass_classificationTypeCode
        {
            get
            {
                return IncomeClassificationType.classificationType.ToString();
            }

            set
            {
                if (value != null)
                {
                    // TryParse always assigns val, so no initializer is needed before the
                    // comparison below.
                    IncomeClassificationValueType val;
                    if (Enum.TryParse(value, out val))
                    {
                        if (val != IncomeClassificationType.classificationType) ValueChanged?.Invoke("incomeclass_classificationTypeCode", EventArgs.Empty);
                        IncomeClassificationType.classificationType = val;
                    }
                }
            }
        }



        /// <summary>
        /// Exposed read-only, so the amount cannot be edited through this wrapper.
        /// </summary>
        public decimal incomeclass_amount => IncomeClassificationType.amount;
    }
}
