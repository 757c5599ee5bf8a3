/*
 * Holds either an income or an expenses classification, and construction creates exactly one: the
 * isIncome flag picks which pair is built while the other property stays null. A pair is either
 * marked to take default values through SetDefault or given an explicit category and type, and the
 * typed constructors reject a flag that contradicts the tuple they receive.
 */
using tornevo.Core.ORM.Model.myDATA;
using System;

namespace tornevo.Core.ProviderService
{
    public class ClassificationPairs
    {
        public IncomeClassificationPairValues? IncomePair { get; set; }

        public ExpensesClassificationPair? ExpensesPair { get; set; }

        public ClassificationPairs(bool isIncome, bool setDefault)
        {
            if(isIncome == true)
            {
                IncomePair = new IncomeClassificationPairValues(setDefault);
            }
            else
            {
                ExpensesPair = new ExpensesClassificationPair(setDefault);
            }
        }

        public ClassificationPairs(bool isIncome, 
            (IncomeClassificationCategoryType Item1, IncomeClassificationValueType Item2) incomeValues)
        {
            if(isIncome == true)
            {
                IncomePair = new IncomeClassificationPairValues(incomeValues.Item1, incomeValues.Item2);
            }
            else
            {
                // An income tuple cannot fill an expenses pair, so isIncome false is refused with
                // ArgumentException.
                throw new ArgumentException("Expenses classification values not provided");
            }
        }

        public ClassificationPairs(bool isIncome,
            (ExpensesClassificationCategoryType Item1, ExpensesClassificationTypeClassificationType Item2) expenseValues)
        {
            if (isIncome == false)
            {
                ExpensesPair = new ExpensesClassificationPair(expenseValues.Item1, expenseValues.Item2);
            }
            else
            {
                // Mirror of the income check: an expenses tuple with isIncome true throws.
                throw new ArgumentException("Income classification values not provided");
            }
        }
    }
    public class IncomeClassificationPairValues: ClassificationPairValues
    {
        public bool SetDefault { get; set; }
        /// <summary>
        /// Only the flag is stored; ClassCategory and ClassType keep their enum default values.
        /// </summary>
        public IncomeClassificationPairValues(bool setDefault)
        {
            SetDefault = setDefault;
        }
        public IncomeClassificationPairValues(IncomeClassificationCategoryType classCategory,
                IncomeClassificationValueType classType)
        {
            SetDefault = false;
            ClassCategory = classCategory;
            ClassType = classType;
        }
        public IncomeClassificationCategoryType ClassCategory { get; set; }

        public IncomeClassificationValueType ClassType { get; set; }
    }

    public class ExpensesClassificationPair : ClassificationPairValues
    {
        public bool SetDefault { get; set; }
        /// <summary>
        /// Same pattern as the income pair: the flag-only constructor leaves category and type at
        /// their defaults, and the explicit one sets SetDefault to false.
        /// </summary>
        public ExpensesClassificationPair(bool setDefault)
        {
            SetDefault = setDefault;
        }

        public ExpensesClassificationPair(ExpensesClassificationCategoryType classCategory,
                ExpensesClassificationTypeClassificationType classType)
        {
            SetDefault = false;
            ClassCategory = classCategory;
            ClassType = classType;
        }

        public ExpensesClassificationCategoryType ClassCategory { get; set; }

        public ExpensesClassificationTypeClassificationType ClassType { get; set; }
    }
}
