/*
 * Picks the myDATA income and expense classification values for an invoice line. Each choice takes
 * the first match in a fixed order: the item's own pair if it is allowed for the document type,
 * then a default or a narrowed set of allowed pairs, then a hard-coded category. Income
 * classification is written in place on the passed object. Expense classification is built as a
 * new array holding an expense entry and, for taxed documents, a separate VAT entry. The expense
 * amounts are zeroed when the myDATA rule for the invoice type marks the gross total as empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.PersistentData;

namespace tornevo.Core.API{
    
    public partial class Invoices {

        /// <summary>
        /// Overwrites the classification only in two cases. If allowedpairs is empty, it sets
        /// category1_1 with no type. For a Payments document, it takes the first allowed pair and
        /// sets classificationTypeSpecified only when that pair carries a type. For any other
        /// document with a non-empty list, incomeclass is left exactly as it came in.
        /// </summary>
        private static void SetDefaultIncomeClassification(Invoice orminv, InvoiceRowType ir, IncomeClassificationType incomeclass, List<Tuple<IncomeClassificationCategoryType, IncomeClassificationValueType?>> allowedpairs) {
            
            Tuple<IncomeClassificationCategoryType, IncomeClassificationValueType?> defaultpair = null;
            
            // An empty list means the document type restricts nothing, so a fixed category with no
            // type is written.
            if (!allowedpairs.Any()) {
            
                incomeclass.classificationCategory = IncomeClassificationCategoryType.category1_1;
                incomeclass.classificationType = null;
            
            }else {

                if (orminv.DocumentType == DocumentTypeEnum.Payments && allowedpairs.Any()) { //I don't know why, but for payments we need explicitly to say the value...
                
                    defaultpair = allowedpairs.FirstOrDefault();
                
                    incomeclass.classificationCategory = defaultpair.Item1;
                    incomeclass.classificationType     = defaultpair.Item2;

                    incomeclass.classificationTypeSpecified = (incomeclass.classificationType != null);
                
                }
            
            }

        }

        /// <summary>
        /// Item-aware version of the overload above: for Payments, or when nothing is allowed, it
        /// behaves the same way, except that classificationTypeSpecified is never touched.
        /// Otherwise the candidates are narrowed in order: the item's own pair, then pairs sharing
        /// the item's category, then every allowed pair. The first candidate wins.
        /// </summary>
        internal static void SetDefaultIncomeClassification(InvoiceItem ormitem, Invoice orminv,IncomeClassificationType incomeclass, List<Tuple<IncomeClassificationCategoryType, IncomeClassificationValueType?>> allowedpairs) {

            Tuple<IncomeClassificationCategoryType, IncomeClassificationValueType?> defaultouterpair = null;

            if (!allowedpairs.Any()) {
            
                incomeclass.classificationCategory = IncomeClassificationCategoryType.category1_1;
                incomeclass.classificationType     = null;
            
            }else {

                if (orminv.DocumentType == DocumentTypeEnum.Payments && allowedpairs.Any()) { //I don't know why, but for payments we need explicitly to say the value...
                
                    defaultouterpair = allowedpairs.FirstOrDefault();
                
                    incomeclass.classificationCategory = defaultouterpair.Item1;
                    incomeclass.classificationType     = defaultouterpair.Item2;
                
                }else {

                    // Read before the branch below but used only when the item's own pair is
                    // missing or not allowed.
                    var itemclasscateg = ormitem.ItemFK.ClassificationCategory;

                    List<Tuple<IncomeClassificationCategoryType, IncomeClassificationValueType?>> defaultincomeclasspairs = new List<Tuple<IncomeClassificationCategoryType, IncomeClassificationValueType?>>();

                    var itemincomeclasspair = ormitem.ItemFK.IncomeClassPair;
                    // The item's pair counts only if an allowed entry matches both category and
                    // type, so a pair valid for another document type is ignored here.
                    if (itemincomeclasspair != null && allowedpairs.Any(x => x.Item1 == itemincomeclasspair.Item1 && x.Item2 == itemincomeclasspair.Item2)) {

                        defaultincomeclasspairs.Add(itemincomeclasspair);

                    }else {
                    
                        if (itemclasscateg != null) {
                        
                            // Example: allowed [(category1_1, t1), (X, t2), (X, t3)] and an item
                            // with no pair and category X leave [(X, t2), (X, t3)], so (X, t2) is
                            // picked.
                            defaultincomeclasspairs.AddRange(allowedpairs.Where(x => x.Item1 == itemclasscateg.Value));
                        
                        }

                    }

                    // When the item's category matched nothing, or the item has no category, every
                    // allowed pair becomes a candidate. The list is non-empty here, so the
                    // FirstOrDefault below has a pair to read.
                    if (!defaultincomeclasspairs.Any())
                        defaultincomeclasspairs.AddRange(allowedpairs);

                    defaultouterpair = defaultincomeclasspairs.FirstOrDefault();
                    incomeclass.classificationCategory = defaultouterpair.Item1;
                    incomeclass.classificationType = defaultouterpair.Item2;

                }

            }

        }
        
        /**
         * 
         *  Περισσότερες πληροφορίες μπορείτε να δείτε στην ενότητα της 30/10/2023 του Οδηγού: http://welcome.gsis.gr/ODDA/Default.aspx?hj_metafora=1&hj_metafora_image=11&arw=1#
         * 
         */

        private static Result<ExpensesClassificationType[]> CreateExpensesClassification(RecordTypeEnum? recordType, InvoiceItem ormitem, Invoice orminv, MyDATAProviders useMydataProvider) {

            // Builds one or two expense classifications for a single invoice line, returned
            // through a Result whose Object is the array.
            var result = new Result<ExpensesClassificationType[]>();

            var expenses = new List<ExpensesClassificationType>();

            ExpensesClassificationType classification_Expenses = null;
            
            ExpensesClassificationType classification_Vat = null;

            var correlatedInfo = GetmyDATACorrelatedInfo(orminv, false, useMydataProvider);
            // The invoice type used to look up allowed pairs comes from the first correlated
            // record when there is one, otherwise from the invoice's own myDATA type, which must
            // then have a value.
            var invType = correlatedInfo != null && correlatedInfo.Any() ? correlatedInfo.First().invoicetype : orminv.InvoiceTypeMyData.Value;

            var allowedpairs  = ObjectLists_MyData.GetAllowedExpensesClassificationPairs(invType);
            
            bool doCategoryClassification  = true;

            // VAT gets its own entry only for documents not issued by the owner whose tax type is
            // not Without.
            bool isDocWithTax = !orminv.IssuedByOwner() && !(orminv.GetTaxType() == TaxTypeEnum.Without);

            if (doCategoryClassification) {
            
                classification_Expenses = new ExpensesClassificationType();

                // Default pair keyed on the item code and the resolved invoice type, consulted
                // only when the item's own pair is missing or not allowed.
                var defaultpair = ObjectLists_MyData.GetDefaultPairExpenses(ormitem.ItemCode, null, invType);

                var itemexpensesclasspair = ormitem.ItemFK.ExpensesClassPair;

                Tuple<ExpensesClassificationCategoryType, ExpensesClassificationTypeClassificationType?> expensesclasspair = null;
                // Priority: the item's own pair, then the item-code default, then the first
                // allowed pair, then category2_1 with no type. The first two are used only when an
                // allowed entry matches both category and type.
                if (itemexpensesclasspair != null && allowedpairs.Any(x => x.Item1 == itemexpensesclasspair.Item1 && x.Item2 == itemexpensesclasspair.Item2)) {
                
                    expensesclasspair = itemexpensesclasspair;
                
                }else if (defaultpair != null && allowedpairs.Any(x => x.Item1 == defaultpair.CategoryExpenses && x.Item2 == defaultpair.TypeExpenses)) {
                    
                    expensesclasspair = new Tuple<ExpensesClassificationCategoryType, ExpensesClassificationTypeClassificationType?>(defaultpair.CategoryExpenses, defaultpair.TypeExpenses);

                }else if (allowedpairs.Any()) {
                
                    expensesclasspair = new Tuple<ExpensesClassificationCategoryType, ExpensesClassificationTypeClassificationType?>(allowedpairs.FirstOrDefault().Item1, allowedpairs.FirstOrDefault().Item2);
                
                }else{

                    expensesclasspair = new Tuple<ExpensesClassificationCategoryType, ExpensesClassificationTypeClassificationType?> (ExpensesClassificationCategoryType.category2_1, null);

                }

                classification_Expenses.classificationCategory = expensesclasspair.Item1;
                classification_Expenses.classificationType     = expensesclasspair.Item2;

                // The rule is looked up on the invoice's own myDATA type, not on invType from
                // correlated info. An Empty rule forces the amount to zero.
                var rule = ObjectLists_MyData.GetRule(orminv.InvoiceTypeMyData.Value, EntityEnum.TotalGrossValue);
                if (rule == RuleEnum.Empty)
                    classification_Expenses.amount = 0m;
                else {
                    classification_Expenses.amount = ormitem.Net;
                }
                expenses.Add(classification_Expenses);

            }

            if (isDocWithTax) {

                // The VAT entry always uses category2_1 and the first listed VAT classification,
                // whatever was chosen for the expense entry.
                classification_Vat = new ExpensesClassificationType();

                classification_Vat.classificationCategory   = ExpensesClassificationCategoryType.category2_1;
                classification_Vat.classificationType       = ObjectLists_MyData.VATClassifications.FirstOrDefault();

                // Carries the line's net value, like the expense entry, and is zeroed under the
                // same rule.
                var rule = ObjectLists_MyData.GetRule(orminv.InvoiceTypeMyData.Value, EntityEnum.TotalGrossValue);
                if (rule == RuleEnum.Empty)
                    classification_Vat.amount = 0m;
                else
                    classification_Vat.amount = ormitem.Net;
                    
                expenses.Add(classification_Vat);
                    
            }

            // Holds the expense entry, plus the VAT entry for taxed documents.
            result.Object = expenses.ToArray();
            return result;

        }

    }
}
