/*
 * Wraps an ExpensesClassificationType so one expense classification line can be shown and edited
 * as flat string properties. Each code property returns the enum name, and the matching caption
 * property looks that name up in the myDATA lists. Setting a code property parses the text back
 * into the enum and writes it into the wrapped instance, which is shared by reference and never
 * copied. ValueChanged fires when a parsed value differs from the current one, so a host can react
 * to edits.
 */
using tornevo.Core.PersistentData;
using tornevo.Core.WebRequests.MyData;

namespace tornevo.Core.ORM.Model.myDATA
{
    public class ExpensesClassificationTypeObject
    {
        /// <summary>
        /// Raised with the changed property's name as the sender, not this object, and with
        /// EventArgs.Empty.
        /// </summary>
        public event EventHandler ValueChanged;

        public ExpensesClassificationType ExpensesClassificationType { get; set; }

        public int LineNumber { get; set; }

        public ExpensesClassificationTypeObject(int linenumber, ExpensesClassificationType expensesclass)
        {
            ExpensesClassificationType = expensesclass;
            LineNumber = linenumber;
        }
        /// <summary>
        /// Read-only and derived from the current category code, so it follows every change made
        /// through expensesclass_classificationCategoryCode.
        /// </summary>
        public string expensesclass_classificationCategory
        {
            get
            {
                return Utils.CaptionCode(ObjectLists_MyData.GetFromMydata(MyDataListTypesEnum.ExpensesClassCategory, ExpensesClassificationType.classificationCategory.ToString()));
            }
        }
        public string expensesclass_classificationCategoryCode
        {
            get
            {
                return ExpensesClassificationType.classificationCategory.ToString();
            }


            // Null and unparseable text are ignored silently, leaving the category unchanged with
            // no event.
            set
            {
                if (value != null)
                {
                    ExpensesClassificationCategoryType val = ExpensesClassificationCategoryType.category2_1;
                    // Enum.TryParse without the ignoreCase flag is case-sensitive, so the text
                    // must match the member name's casing, as in "category2_1".
                    if (Enum.TryParse(value, out val))
                    {
                        // The event fires before the assignment, so a handler that reads the
                        // property still sees the old value. For example, going from category2_3
                        // to category2_1 raises the event once; setting category2_1 again raises
                        // nothing.
                        if (val != ExpensesClassificationType.classificationCategory) ValueChanged?.Invoke("expensesclass_classificationCategoryCode", EventArgs.Empty);
                        ExpensesClassificationType.classificationCategory = val;
                    }
                }
            }
        }
        public string expensesclass_classificationType
        {
            get
            {
                return Utils.CaptionCode(ObjectLists_MyData.GetFromMydata(MyDataListTypesEnum.ExpensesClassType, ExpensesClassificationType.classificationType.ToString()));
            }
        }
        public string expensesclass_classificationTypeCode
        {
            get
            {
                return ExpensesClassificationType.classificationType.ToString();
            }

            set
            {
                if (value != null)
                {
                    ExpensesClassificationTypeClassificationType val;
                    if (Enum.TryParse(value, out val))
                    {
                        if (val != ExpensesClassificationType.classificationType) ValueChanged?.Invoke("expensesclass_classificationTypeCode", EventArgs.Empty);
                        ExpensesClassificationType.classificationType = val;
                    }
                }
            }
        }
        /// <summary>
        /// The amount is read-only here, so it can only be changed on the wrapped instance.
        /// </summary>
        public decimal expensesclass_amount => ExpensesClassificationType.amount;
    }
}
