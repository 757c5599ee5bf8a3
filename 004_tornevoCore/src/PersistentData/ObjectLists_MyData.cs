/*
 * Builds and caches the myDATA list of values, where each entry pairs a myDATA code with a local
 * ORM code, a caption and sometimes the source row, and answers lookups against it. LOVs_MyData
 * fills a static field on first read from GetLOV_MyData. That method gathers invoice types from
 * voucher types, tax categories from VAT rates, a fixed payment-method table, two enum-driven
 * lists, user-defined lists and dictionary-driven lists. ResetLOVs_MyData clears the field so the
 * next read rebuilds it. GetUserLOVValues, AddListOfValuesBase and AddOneListOfValueBase turn
 * stored LOVValue rows into LOVValue_MyData entries.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using System;
using System.Collections.Generic;
using System.Linq;

namespace tornevo.Core.PersistentData
{
    public partial class ObjectLists_MyData
    {
        /// <summary>
        /// Expression-bodied, so the dictionary is rebuilt on every read, including each pass of
        /// the invoice-type loop in GetLOV_MyData. Each InvoiceType value maps to the translation
        /// of "invoicetype_mydata_" plus the enum member name.
        /// </summary>
        public static Dictionary<InvoiceType, string> InvoiceTypeCaption =>
            EnumUtils.GetAllValues<InvoiceType>()
            .Select(inv => (inv, TranslateUtils.TryGetTranslation("invoicetype_mydata_" + inv.ToString())))
            .ToDictionary(x => x.Item1, x => x.Item2);

        public static string GetObstructionCauseText(ObstructionCauseEnum? obstructionCause)
        {
            // A null cause, and any cause other than these two, yields an empty string.
            if(obstructionCause== ObstructionCauseEnum.Failure_Provider_IARP)
                return Resource1.Invoices_TransmissionFailure_2;
            else if(obstructionCause==ObstructionCauseEnum.Failure_Client_Provider)
                return Resource1.Invoices_TransmissionFailure_1;
            else return "";
        }
        public static List<LOVValue_MyData> LOVs_MyData
        {
            get
            {
                // The first read builds the list. Later reads return the same list until
                // ResetLOVs_MyData sets the field back to null.
                if (listofvalues == null)
                    listofvalues = GetLOV_MyData();
                return listofvalues;
            }
        }

        public static void ResetLOVs_MyData()
        {
            // The next read of LOVs_MyData rebuilds from the current voucher types, VAT rates and
            // stored value lists.
            listofvalues = null;
        }

        public static LOVValue_MyData GetLOVMyDATAFromName(MyDataListTypesEnum listype, string name)
        {
            // The match ignores case through EqNoCase. Entries with a null name are skipped,
            // because `?.` yields null and `null == true` is false.
            var l= GetLOVs(listype).FirstOrDefault(x => x.GetLOVName()?.EqNoCase(name) == true);
            if (l != null)
                return l;
            else if(listype== MyDataListTypesEnum.ShippingPurpose)
            {
                // When the cached lists have no match, shipping purposes and measurement units are
                // rebuilt straight from the stored rows, so a row added since the cache was built
                // can still be found. Other list types return null here.
                var l2 = GetUserLOVValues<UserLOVValues_ShippingPurpose>(listype).FirstOrDefault(x => x.GetLOVName()?.EqNoCase(name) == true);
                if (l2 != null) return l2;
            }
            else if (listype == MyDataListTypesEnum.MeasurementUnit)
            {
                var l3 = GetUserLOVValues<UserLOVValues_UnitMeasurement>(listype).FirstOrDefault(x => x.GetLOVName()?.EqNoCase(name) == true);
                if (l3 != null) return l3;
            }
                return null;
        }

        internal static ExtraAmountEntity GetCategoryForEntity(MyDataListTypesEnum listtype, string mydatacode)
        {
            // FirstOrDefault returns an all-default element when nothing matches. The property
            // pattern below recognises that element and falls back to ForCustomer.
            var l = myDataCategoryForEntityList.FirstOrDefault(x => x.listtype == listtype && x.myDATA_Tag == mydatacode);
            return l is { listtype: 0, myDATA_Tag: null, extraAmounEntity: 0 } ? ExtraAmountEntity.ForCustomer : l.extraAmounEntity;
        }

        internal static ExtraAmountBehaviour GetCategoryKind(MyDataListTypesEnum listtype, string mydatacode)
        {
            var l = MyDataCategoryKindList.FirstOrDefault(x => x.listtype == listtype && x.myDATA_Tag == mydatacode);
            // Same default-element check as GetCategoryForEntity, with None as the fallback.
            return l is { listtype: 0, myDATA_Tag: null, extraAmountBehaviour: 0 } ? ExtraAmountBehaviour.None : l.extraAmountBehaviour;
        }

        private static List<LOVValue_MyData> GetUserLOVValues<TLOVValue_MyData>(MyDataListTypesEnum listType)
            where TLOVValue_MyData : LOVValue_MyData, new()
        {
            // The attribute on the list type supplies the stored list name and the code that marks
            // the "other" row.
            var listinfo = MyDataListTypeAttribute.GetInfoAttribute(listType);
            var l = new List<LOVValue_MyData>();
            foreach (var cat in ObjectLists.GetListOfValues(listinfo.ListTypeName))
            {
                // Rows with an empty code, or a code different from CodeForOther, become plain
                // LOVValue_MyData. Only the row whose code equals CodeForOther is built as the
                // derived type TLOVValue_MyData.
                if (string.IsNullOrEmpty(cat.MyDataCode) || cat.MyDataCodeInt != listinfo.CodeForOther)
                    l.Add(AddOneListOfValueBase<LOVValue_MyData>(listType, cat));
               else if (cat.MyDataCodeInt == listinfo.CodeForOther)
                {
                    var v=AddOneListOfValueBase<TLOVValue_MyData>(listType, cat);
                    l.Add(v);
                }
            }
            return l;
        }

        private static List<LOVValue_MyData> GetLOV_MyData()
        {
            var list = new List<LOVValue_MyData>();
            try
            {
                // Each voucher type can give up to three tuples: domestic, EU and non-EU invoice
                // type. Union compares tuples by value. So a voucher whose domestic and EU types
                // are the same invoice type adds one entry, not two.
                foreach (var invoicetypes in ObjectLists.VoucherTypes.Where(x=>x.MyDataInvoiceType.HasValue)
                    .Select(x=>new Tuple<InvoiceType?,VoucherType>(x.MyDataInvoiceType, x))            
                    .Union(ObjectLists.VoucherTypes.Where(x => x.MyDataInvoiceTypeInEU.HasValue)
                    .Select(x => new Tuple<InvoiceType?, VoucherType>(x.MyDataInvoiceTypeInEU, x)))
                    .Union(ObjectLists.VoucherTypes.Where(x => x.MyDataInvoiceTypeNonEU.HasValue)
                    .Select(x => new Tuple<InvoiceType?, VoucherType>(x.MyDataInvoiceTypeNonEU, x))))
                {
                    list.Add(new LOVValue_MyData
                    {
                        ListType = MyDataListTypesEnum.InvoiceType,
                        MyDataCode = InvoiceTypeCodeName[invoicetypes.Item1.Value],     // the myDATA code (1.1)
                        Caption = InvoiceTypeCaption[invoicetypes.Item1.Value],
                        ORMCode = invoicetypes.Item2.Code
                    });
                }

                //Φ.Π.Α.

                var fpavalues = new Dictionary<string, Tuple<decimal, FPA>>();
                // A row's normal rate is checked before its reduced rate. Across rows, the first
                // row to claim a category keeps it.
                foreach (var v in ObjectLists.VATRates)
                {
                    //αν επαναλαμβανονται κωδικοι δεν προκαλουμε λαθος αλλα ο σχετικος κωδικος δεν ερχεται στη λιστα
                    if (v.myDataVATCategory.HasValue && !fpavalues.ContainsKey(v.myDataVATCategory.Value.ToString()))
                    {
                        fpavalues.Add(v.myDataVATCategory.Value.ToString(), new Tuple<decimal, FPA>(v.RateValue, v));
                    }
                    if (v.myDataVATCategory_Reduced.HasValue && !fpavalues.ContainsKey(v.myDataVATCategory_Reduced.Value.ToString()))
                    {
                        fpavalues.Add(v.myDataVATCategory_Reduced.Value.ToString(), new Tuple<decimal, FPA>(v.ReducedRateValue, v));
                    }

                }
                // The "%" format multiplies by 100, so a stored 0.24 shows as "24%" and 0.065
                // shows as "6.5%".
                list.AddRange(fpavalues.ToList().Select(x =>
                {
                    var @object = new LOVValue_MyData
                    {
                        ListType = MyDataListTypesEnum.TaxCategory,
                        MyDataCode = x.Key.ToString(),
                        Caption = x.Value.Item1.ToString("#0.##%"),
                        ValueDecimal = x.Value.Item1,
                        ORMCode = x.Value.Item2.Code,
                        ORMObject = x.Value.Item2
                    };
                    // CreateDefaultLOVValue is called on the finished object, after the
                    // initializer has set its fields.
                    @object.LOVValue = @object.CreateDefaultLOVValue();
                    return @object;
                }));
                // Code "8" is added by hand with a zero value and no ORM code or ORM object, so it
                // is not tied to any VAT row.
                var noVatValue = new LOVValue_MyData
                {
                    ListType = MyDataListTypesEnum.TaxCategory,
                    MyDataCode = "8",
                    Caption = Resource1.TaxTypeEnum_Without,
                    ValueDecimal = 0   //ανεπιβαρυντος
                };
                noVatValue.LOVValue = noVatValue.CreateDefaultLOVValue();
                list.Add(noVatValue);


                // Fixed table that maps myDATA payment codes 1 to 8 to local ORM payment codes.
                // Captions are the enum member names passed through S().
                list.AddRange(new[]{
                    new LOVValue_MyData
                        {
                            ListType = MyDataListTypesEnum.PaymentMethod,
                            MyDataCode="1",
                            ORMCode=4,
                            Caption = PaymentTypesEnum.PAYMENT_TYPE_ACCOUNT_DOMESTIC.ToString().S()
                        },
                            new LOVValue_MyData
                        {
                            ListType = MyDataListTypesEnum.PaymentMethod,
                            MyDataCode="2",
                            ORMCode=12,
                            Caption =  PaymentTypesEnum.PAYMENT_TYPE_ACCOUNT_FOREIGN.ToString().S()
                        },
                            new LOVValue_MyData
                        {
                            ListType = MyDataListTypesEnum.PaymentMethod,
                            MyDataCode="3",
                            ORMCode=1,
                            Caption = PaymentTypesEnum.PAYMENT_TYPE_CASH.ToString().S()
                        },
                          new LOVValue_MyData
                        {
                            ListType = MyDataListTypesEnum.PaymentMethod,
                            MyDataCode="4",
                            ORMCode=2,
                            Caption = PaymentTypesEnum.PAYMENT_TYPE_CHECK.ToString().S()
                        },

                          new LOVValue_MyData
                        {
                            ListType = MyDataListTypesEnum.PaymentMethod,
                            MyDataCode="5",
                            ORMCode=10,
                            Caption =  PaymentTypesEnum.PAYMENT_TYPE_ONCREDIT.ToString().S()
                        },
                          new LOVValue_MyData
                        {
                            ListType = MyDataListTypesEnum.PaymentMethod,
                            MyDataCode="6",
                            ORMCode=16,
                            Caption = PaymentTypesEnum.PAYMENT_TYPE_WEBBANKING.ToString().S()
                        },
                            new LOVValue_MyData
                        {
                            ListType = MyDataListTypesEnum.PaymentMethod,
                            MyDataCode="7",
                            ORMCode=3,
                            Caption = PaymentTypesEnum.PAYMENT_TYPE_CREDITCARD.ToString().S()
                        },
                            new LOVValue_MyData
                        {
                            ListType = MyDataListTypesEnum.PaymentMethod,
                            MyDataCode="8",
                            ORMCode=8,
                            Caption = PaymentTypesEnum.PAYMENT_TYPE_IRIS.ToString().S()
                        },
                      });

                
                // One entry per TransmittedByRecipient value; the myDATA code is the integer value
                // as text, and the ORM code is the same integer.
                list.AddRange(((TransmittedByRecipient[])Enum.GetValues(typeof(TransmittedByRecipient))).Select(
                    x => new LOVValue_MyData()
                    {
                        ListType = MyDataListTypesEnum.DocumentDeviationType,
                        MyDataCode = ((int)x).ToString(),
                        ORMCode = (int)x,
                        Caption = TranslateUtils.TranslateEnum( MyDataListTypesEnum.DocumentDeviationType.ToString(), x)
                    }));

                // Unlike the deviation list above, this translation key uses the lower-cased list
                // type name.
                list.AddRange(((SpecialInvoiceCategoryEnum[])Enum.GetValues(typeof(SpecialInvoiceCategoryEnum))).Select(
                    x => new LOVValue_MyData()
                    {
                        ListType = MyDataListTypesEnum.SpecialInvoiceCategory,
                        MyDataCode = ((int)x).ToString(),
                        ORMCode = (int)x,
                        Caption = TranslateUtils.TranslateEnum(MyDataListTypesEnum.SpecialInvoiceCategory.ToString().ToLower(), x)
                    }));

                // User lists go through GetUserLOVValues so that their "other" row gets the
                // derived type.
                foreach (var i in MyDataListWithUserValues)
                {
                    if (i == MyDataListTypesEnum.MeasurementUnit)
                        list.AddRange(GetUserLOVValues<UserLOVValues_UnitMeasurement>(i));

                    else if (i == MyDataListTypesEnum.ShippingPurpose)
                        list.AddRange(GetUserLOVValues<UserLOVValues_ShippingPurpose>(i));
                }

                // Each dictionary entry pairs a list type with the name of its stored list.
                foreach (var lovkvp in MyDataListDict)
                {
                    list.AddRange(AddListOfValuesBase< LOVValue_MyData > (lovkvp));
                }
            }
            catch (Exception ex)
            {
                // The exception is logged, then rethrown with its stack trace kept. No list is
                // returned, so LOVs_MyData leaves its cache null and the next read tries again.
                Log.Exc(ex);
                throw;
            }
            return list;
        }

        private static List<TLOVValue_MyData> AddListOfValuesBase<TLOVValue_MyData>
                (KeyValuePair<MyDataListTypesEnum, string> lovkvp) where 
            TLOVValue_MyData : LOVValue_MyData, new()
        {
            var l = new List<TLOVValue_MyData>();
            // Reads the named list together with its "nonleaf" list, whose name is the same name
            // with "nonleaf" appended. Union drops a row that appears in both.
            foreach (var i in ObjectLists.GetListOfValues(lovkvp.Value)
                .Union(ObjectLists.GetListOfValues(lovkvp.Value+"nonleaf")))
            {
                l.Add(AddOneListOfValueBase<TLOVValue_MyData>(lovkvp.Key, i));
            }
            return l;
        }

        private static TLOVValue_MyData AddOneListOfValueBase<TLOVValue_MyData>
                (MyDataListTypesEnum listtype, LOVValue i) where TLOVValue_MyData : LOVValue_MyData, new()
        {
            // Copies the stored row into a new entry of the requested type. The caption comes from
            // the row's S() text, and ORMCode comes from the row's Code.
            return new TLOVValue_MyData
            {
                ListType = listtype,
                MyDataCode = i.MyDataCode,
                Caption = i.S(),
                ORMCode = i.Code,
                LOVValue = i,
                ValueDecimal = i?.ValueDecimal,
                Items = i != null ? i.Items : 0,
                Order = i.Order
            };
        }

        static T? GetClassificationMyDataFromORMCode<T>(MyDataListTypesEnum listtype, int? ormcode) where T : struct
        {
            // Finds the entry for this list type and ORM code, then takes its myDATA code.
            var v = GetFromORM(listtype, ormcode)?.MyDataCode;
            if (!string.IsNullOrWhiteSpace(v))
            {
                // Enum.TryParse accepts both member names and numeric text. For example, "3"
                // parses to the value 3 even when no member defines it.
                if(Enum.TryParse(v,out T result))
                    return result;
            }

            // Null is returned when no entry is found, when the code is blank, or when parsing
            // fails.
            return null;
        }

    }
}
