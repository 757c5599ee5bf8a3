/*
 * Computes payment shares and a myDATA series label for an invoice, checks whether a custom field
 * applies to it, and above all finds the invoices linked to it by cancel, credit or copy
 * transformations. GetRelatives does the relation lookup once per instance, guarded by
 * checkedforrelatives. It first tries the cached invoice list for the stored rel_inv codes. If
 * that fails it falls back to relation rows from GetAllRelativeOfInit and to invoices loaded
 * through GetOtherInvoice, where the temp cache comes before the database. Each relative found is
 * recorded through SetTransformRelations into transformrelations, which PaymentForRelative then
 * reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using tornevo.Core.API;
using tornevo.Core.Monitoring;
using tornevo.Core.PersistentData;
using alneria.Connectivity;

namespace tornevo.Core.ORM.Model
{
    public partial class Invoice : ORMObjectCustomFieldsSave, ISupportCustomFields, ITimeValue
    {
        #region [ Special ]

        /// <summary>
        /// Sums TotalAmountForPayment over recorded CopyChangeType relations of kind
        /// Axeiako_ApodeixhEispraxis whose relative is a payments-only voucher. A relative that has
        /// its own cancelRelative adds 0. Reading this may trigger GetRelatives and therefore a
        /// database query.
        /// </summary>
        public decimal PaymentForRelative 
        {
            get 
            {
                if (!this.checkedforrelatives)
                    GetRelatives();

                return this.transformrelations.Where(x => x.Type == TransformInvoiceEnum.CopyChangeType && x.Type2 == RelationInvoiceEnum.Axeiako_ApodeixhEispraxis && x.Relative != null && x.Relative.VDetail.IncludesPayments == IncludesPaymentEnum.OnlyPayments)
                    .Sum(f => f.Relative?.cancelRelative == null ? f.Relative?.TotalAmountForPayment ?? 0 : 0);
            }
        }

        /// <summary>
        /// Paid share of the invoice, counting direct payments and payment vouchers made from it.
        /// For example, a total of 200 with payments of 50 and PaymentForRelative of 100 gives
        /// (50+100)/200 = 0.75. The ratio is not capped, so paying more than the total gives more
        /// than 1. A zero total counts as fully paid (1), and any voucher that is not an items grid
        /// with payments included gives 0.
        /// </summary>
        public decimal PaidPercentage 
        {
            get 
            {
                if(this.VDetail.MainGrid == VoucherGrids.Items && this.VDetail.IncludesPayments == IncludesPaymentEnum.Yes)
                    return this.TotalAmountForPayment == 0 ? 1 : (this.TotalPaymentsAmount+this.PaymentForRelative) / this.TotalAmountForPayment;
                
                return 0;
            }            
        }

        /// <summary>
        /// Series text for myDATA. Credit invoices get their short voucher name as a prefix, joined
        /// with a hyphen only when the series is not blank. For example, prefix "P" with series "A"
        /// gives "P-A", and "P" with a blank series gives "P". A blank result becomes "0".
        /// </summary>
        public string SeriesMyDATA
        {
            get
            {
                var str = Series;

                string prefix = null;
                if (IsCredit)
                    prefix = VoucherDetail.GetInvoiceShortName(this.VoucherType);

                if (prefix != null && !string.IsNullOrWhiteSpace(str))
                    prefix += "-";

                if (prefix != null)
                    str = prefix + str;

                str = string.IsNullOrWhiteSpace(str) ? "0" : str;

                return str;
            }
        }


        #endregion

        #region Custom Fields

        /// <summary>
        /// Resolved lazily from the "invoices" custom fields by matching the resource name, then
        /// kept in the static field. If no field matches, the field stays null and the search
        /// repeats on the next read.
        /// </summary>
        public static CustomField CustomField_CustomerAmount
        {
            get
            {
                if (customfield_CustomerAmount == null)
                {
                    var customfields = CommonLists.GetCustomFields("invoices");
                    if (customfields.HasAny())
                        customfield_CustomerAmount = customfields.FirstOrDefault(x => x.cufi_name == Resource1.InvoiceEdit_CustomField_CustomerAmount);
                }
                return customfield_CustomerAmount;
            }
        }

        #endregion

        #region IsIncome in VoucherType

        /// <summary>
        /// Both flags come from the voucher type definition, not from data stored on the invoice.
        /// </summary>
        public bool IsIncome { get => this.GetVoucherType().IsIncome; }
        public bool CounterPartIsSales { get => this.GetVoucherType().CounterPartIsSales; }

        #endregion IsIncome in VoucherType

        #region Allowed in VoucherType

        /// <summary>
        /// Decides whether a custom field may be shown for this invoice. Side effect: when
        /// VoucherType is 0 it is filled from row_dict["invi_type"]. An invoice whose type is still
        /// 0 after that accepts no field. A null spec_code or cufi_vouchertype on the field means
        /// no restriction on that point.
        /// </summary>
        public bool IsAllowedCustomField(CustomField customfield)
        {
            if(this.VoucherType == 0)
                this.VoucherType = this.row_dict != null ? (int)this.row_dict["invi_type"] : 0;

            if (this.VoucherType == 0)
                return false;

            if (customfield.spec_code != null && Configuration.options.spec_code != null &&  (int)Configuration.options.spec_code != (int)customfield.spec_code )
                return false;

            // The field's voucher type is compared with the initial voucher code of the voucher
            // detail, not with this invoice's own VoucherType.
            if (customfield.cufi_vouchertype != null && (int)customfield.cufi_vouchertype != (int)this.VDetail.InitVoucher.Code )
                return false;
            return true;
        }

        #endregion Allowed in VoucherType

        #region ObjectDecription

        public string ObjectDesctiption()
        {
            // Short name with trimmed internal code and date, and without a next code, myDATA code
            // or time.
            return GetInvoiceShortName(false, true, true, null, false, false);
        }

        #endregion

        #region Relatives

        /// <summary>
        /// Finds cancel/credit relatives (forCancelOrCredit) and copy relatives (forOther) and
        /// records them as transform relations. Passing false for either flag clears the checked
        /// state, so the lookup runs again even if it ran before. forcesearch skips the cached-list
        /// shortcut and goes to the relation rows.
        /// </summary>
        public void GetRelatives(bool forcesearch = false, bool forCancelOrCredit = true, bool forOther= true)
        {
            if (!forCancelOrCredit || !forOther)
                checkedforrelatives = false;

            if (!checkedforrelatives)
            {
                Invoice fcc = null;
                Invoice fother = null;
                Invoice finit1 = null;
                Invoice finit2 = null;
                List<Invoice> finits = null;

                // The cached invoice lists are kept separately for sales and purchases, so
                // relatives are looked up only on this invoice's side.
                ActivityEnum sales_or_purchase = this.IsSales ? ActivityEnum.Sales : ActivityEnum.Purchases ;



                if (CachedData.Invoices.ContainsKey(sales_or_purchase) && CachedData.Invoices[sales_or_purchase].Any())
                {
                    // A stored code that is missing from the cache, or that is flagged as having
                    // more relatives, is cleared and forces a full search, because one cached code
                    // cannot stand for several relatives.
                    if ((rel_inv ?? 0) > 0)
                    {
                        fcc = CachedData.Invoices[sales_or_purchase].FirstOrDefault(p => p.Code == rel_inv);
                        if (fcc == null || rel_inv_hasmore)
                        {
                            rel_inv = null;
                            fcc = null;
                            forcesearch = true;
                        }
                    }
                    if ((rel_inv_other ?? 0) > 0)
                    {
                        fother = CachedData.Invoices[sales_or_purchase].FirstOrDefault(p => p.Code == rel_inv_other);
                        if (fother == null || rel_inv_hasmore_other)
                        {
                            rel_inv_other = null;
                            fother = null;
                            forcesearch = true;
                        }
                    }

                    // HasMultipleRelation always forces a search, since rel_inv_init holds only
                    // one initial invoice.
                    if ((rel_inv_init ?? 0) > 0 || HasMultipleRelation)
                    {
                        finit1 = CachedData.Invoices[sales_or_purchase].FirstOrDefault(p => p.Code == rel_inv_init);
                        if (finit1 == null || HasMultipleRelation)
                        {
                            rel_inv_init = null;
                            forcesearch = true;
                        }
                    }

                    // A final invoice whose type can be the initial of a transformation that
                    // supports several initials may have several derived invoices, so the cached
                    // single codes are not enough.
                    if(!forcesearch && this.IsFinal && API.VoucherTypes.Transformations.Where(x => x.SupportsMultipleInit).Any(x=>x.InitVT == this.VoucherType))
                        forcesearch = true;
                }

                // Searches only for saved invoices (Code > 0) and only when at least one relative
                // or the allrelatives list is still unknown. When the cache lists are empty,
                // forcesearch keeps the value the caller passed.
                if (forcesearch && Code > 0 && (rel_inv_init == null || finit1 == null || rel_inv == null || rel_inv_other == null || fcc == null || fother == null || allrelatives == null))
                {
                  // Type codes are joined into comma-separated text, and a relation row is
                  // selected when its invr_type_init or invr_type, as text, is contained in that
                  // text.
                  string cancelorcredittypes = string.Join(",", new int[] { (int)TransformInvoiceEnum.Cancel, (int)TransformInvoiceEnum.Credit, (int)TransformInvoiceEnum.CopyChangeType });
                  string othertype = string.Join(",", new int[] { (int)TransformInvoiceEnum.Copy });

                  Dict[] relatives = this.GetAllRelativeOfInit();
                  var relCanceledOrCredit = relatives.Where(x => (x["invr_type_init"] is int) && cancelorcredittypes.Contains(x["invr_type_init"].ToString()) || (x["invr_type"] is int) && cancelorcredittypes.Contains(x["invr_type"].ToString()));
                  var relOther = relatives.Where(x => (x["invr_type_init"] is int) && othertype.Contains(x["invr_type_init"].ToString()) || (x["invr_type"] is int) && othertype.Contains(x["invr_type"].ToString()));

                    // For cancel/credit rows: loads all related invoices into allrelatives, takes
                    // rel_inv from the row marked latest final, and takes rel_inv_init from the
                    // first row that has one.
                    if (forCancelOrCredit && relCanceledOrCredit != null && relCanceledOrCredit.Count() > 0)
                    {
                        foreach (Dict r in relCanceledOrCredit.Where(x => (x["rel_inv"] is int)))
                            this.allrelatives = this.GetOtherInvoices(relCanceledOrCredit.Select(x => (int)x["rel_inv"]).ToArray()).ToArray();

                        Dict latest = relCanceledOrCredit.FirstOrDefault(x => (x["invr_islatestfinal"] is bool) && (bool)x["invr_islatestfinal"]);
                        if (latest != null &&  latest["rel_inv"] is int)
                            this.rel_inv = (int)latest["rel_inv"];

                      Dict twice = relCanceledOrCredit.FirstOrDefault(x => x["rel_inv_init"] is int);

                      if (twice != null)
                      this.rel_inv_init = (int)twice["rel_inv_init"];
                    }

                    // For copy rows: allrelatives_2 pairs each loaded invoice with its invr_type.
                    // Invoices that GetOtherInvoices cannot load are dropped, so only loaded ones
                    // are paired. rel_inv_2 comes from the latest final row.
                    if (forOther && relOther != null)
                    {
                        if (relOther.Where(x => x["rel_inv"] is int).Count() > 0)
                        {
                            var resother = relOther.Where(x => x["rel_inv"] is int).Select(x => new Tuple<TransformInvoiceEnum, int>((TransformInvoiceEnum)(int)x["invr_type"], (int)x["rel_inv"]));
                            this.allrelatives_2 = new List<Tuple<TransformInvoiceEnum, Invoice>>();
                            var invocies = this.GetOtherInvoices(resother.Select(z => z.Item2).ToArray());

                            foreach (var item in invocies)
                            {
                                var m = resother.FirstOrDefault(z => z.Item2 == item.Code);
                                this.allrelatives_2.Add(new Tuple<TransformInvoiceEnum, Invoice>(m.Item1, item));
                            }

                            Dict latest_2 = relOther.FirstOrDefault(x => (x["invr_islatestfinal"] is bool) && (bool)x["invr_islatestfinal"]);
                            if (latest_2 != null && latest_2["rel_inv"] is int)
                                this.rel_inv_2 = (int)latest_2["rel_inv"];
                        }

                        // Copy rows that carry an initial: the first one sets rel_inv_init_2, and
                        // its type fills rel_inv_init_type only when no type is set yet. Every
                        // initial code is kept in rel_inv_init_2_all.
                        var res2 = relOther.Where(x => x["rel_inv_init"] is int);
                        if (res2.Count() > 0)
                        {
                            Dict twice = res2.FirstOrDefault();
                            this.rel_inv_init_2 = (int)twice["rel_inv_init"];

                            if(this.rel_inv_init_type == 0 && twice["invr_type_init"] is int)
                                this.rel_inv_init_type = (TransformInvoiceEnum)(int)twice["invr_type_init"];

                            this.rel_inv_init_2_all = res2.Select(x => (int)x["rel_inv_init"]).ToArray();
                        }
                    }

                    // An invoice already loaded into allrelatives is reused before a separate load
                    // by code.
                    if ((rel_inv ?? 0) > 0)
                    {
                        if(this.allrelatives != null)
                            fcc = this.allrelatives.FirstOrDefault(x => x.Code == this.rel_inv.Value);
                    
                        if (fcc == null)
                            fcc = GetOtherInvoice(rel_inv.Value);
                    }

                    if ((rel_inv_init ?? 0) > 0)
                        finit1 = GetOtherInvoice(rel_inv_init.Value);

                    if ((rel_inv_2 ?? 0) > 0)
                    {
                        if(this.allrelatives_2 != null)
                        {
                            // Debug trace of the code being matched against the copy relatives
                            // loaded above.
                            Log.WriteLineDebug($"[GetRelatives] invi_code={this.Code} rel_inv_2={rel_inv_2.Value} allrelatives_2.Count={this.allrelatives_2.Count} codes=[{string.Join(",", this.allrelatives_2.Select(z => z?.Item2?.Code))}]");
                            var matched_2 = this.allrelatives_2.FirstOrDefault(x => x?.Item2 != null && x.Item2.Code == rel_inv_2.Value);
                            Log.WriteLineDebug("[GetRelatives] matched_2=" + (matched_2 != null ? $"type={matched_2.Item1} code={matched_2.Item2?.Code}" : "null"));
                            fother = matched_2?.Item2;
                        }
                        
                        if (fother == null)
                            fother = GetOtherInvoice(rel_inv_2.Value);
                    }

                    // Each initial of the copy rows is loaded on its own, so every one gets its
                    // own relation record below.
                    if (rel_inv_init_2_all != null && rel_inv_init_2_all.Length > 0)
                    {
                        finits = new List<Invoice>();
                        foreach (int init in rel_inv_init_2_all)
                            finits.Add(GetOtherInvoice(init));
                    }
                }

                // Marked as checked before relations are recorded. A nested GetRelatives or
                // PaymentForRelative on this instance during that step therefore does not start
                // another search.
                this.checkedforrelatives = true;

                // The cancel-or-credit relative is stored as cancelRelative or creditRelative
                // depending on its own flags. PaymentForRelative reads cancelRelative on
                // relatives.
                if (fcc != null)
                {
                    if (fcc.IsCancel)
                        this.cancelRelative = fcc;
                    else if (fcc.IsCredit)
                        this.creditRelative = fcc;

                    SetTransformRelations(this.rel_inv_type, fcc, null);
                }

                if (finit1 != null)
                {
                    this.initialOfThis = finit1;
                    this.SetTransformRelations(this.rel_inv_init_type, null, finit1);
                }

                if(finits != null)
                {
                     this.initialOfThis_2 = finits.ToArray();       
                     foreach(Invoice add in finits)
                            this.SetTransformRelations(this.rel_inv_init_type, null, add);
                }

                // Copy relatives go in with the other-side type. The loop below then adds each
                // allrelatives_2 entry with its own type, and duplicates are skipped in
                // SetTransformRelations.
                if (fother != null)
                    this.SetTransformRelations(this.rel_inv_type_other, fother, null);


                if(this.allrelatives_2 != null && this.allrelatives_2.Count > 0)
                {
                    foreach(var item in this.allrelatives_2)
                        this.SetTransformRelations(item.Item1, item.Item2, null);
                }
            }

            this.checkedforrelatives = true;
        }
    
        /// <summary>
        /// Measurement object from configuration. Every use is null-conditional, so timing and
        /// cache counters are skipped when there is none.
        /// </summary>
        private TaskMeasurement taskmeas => (TaskMeasurement)Configuration.Out.GetMeasurement();

        /// <summary>
        /// Relation rows for this invoice's code, taken from the temp cache unless forceReload is
        /// set. An empty cached result counts as a miss and is queried again. Queried rows are
        /// written back to the temp cache under this code.
        /// </summary>
        private Dict[] GetAllRelativeOfInit(bool forceReload = false)
        {
            Dict[] relatives = null;
            if (forceReload == false)
            {
                relatives = ObjectLists.GetFromTempRelativeInvoices(this.Code);
                if (relatives?.Any() ?? false)
                {
                    taskmeas?.LogIncrementCachedUsed("InvoiceRelations", this.Code);
                    return relatives;
                }
            }

            taskmeas?.StartCustomTimer("InvoiceRelations-CachedMissedExecution", false);
            
            relatives = this.Conn.QueryScriptList(Queries.AllRelativesOfInit(this.Code, null, false, Queries.AllTransformCodes));

            ObjectLists.UpdateTempRelativeInvoice(new KeyValuePair<int, List<Dict>>(this.Code, relatives.ToList()));
            taskmeas?.LogIncrementCachedMissed("InvoiceRelations", this.Code);

            return relatives;
        }

        /// <summary>
        /// A null code array gives an empty list, and invoices that come back null are left out.
        /// </summary>
        private IEnumerable<Invoice> GetOtherInvoices(int[] invoiceCodes, bool forceReload = false)
        {
            return invoiceCodes?.Select(x => this.GetOtherInvoice(x, forceReload))?.Where(x => x != null)?.ToList() ?? new List<Invoice>();
        }

        /// <summary>
        /// Returns an invoice from the temp cache when present and reapplies its cached custom
        /// field values, if any. Otherwise it loads the invoice through the connection and stores
        /// it with UpdateOtherInvoice for later calls.
        /// </summary>
        private Invoice GetOtherInvoice(int invoiceCode, bool forceReload = false)
        {
            Invoice invoice = null;
            if (forceReload == false)
            {
                invoice = ObjectLists.GetFromTempInvoices(invoiceCode);
                if (invoice != null)
                {
                    taskmeas?.LogIncrementCachedUsed("OtherInvoice");

                    var customvals = ObjectLists.GetFromTempInvoiceCustomValues(invoiceCode, invoice.VoucherType);
                    if (customvals?.Any() == true)
                    {
                        taskmeas?.LogIncrementCachedUsed("OtherInvoice-CustomFields");
                        invoice.SetCustomFieldValues(customvals, forcereload: false);
                    }

                    return invoice;
                }
            }

            taskmeas?.StartCustomTimer("OtherInvoice-CachedMissedExecution", false);
            invoice = this.Conn.ORMObject<Invoice>(invoiceCode);
            ObjectLists.UpdateOtherInvoice(invoice);
            taskmeas?.LogIncrementCachedMissed("OtherInvoice", invoiceCode);

            return invoice;
        }
        /// <summary>
        /// Records one relation, with the relative being the invoice found from this one and the
        /// initial being its source. Nothing is recorded when either of the two is not final. type2
        /// is picked by the first matching branch below. A type that matches none, for example
        /// Copy, keeps Cancel.
        /// </summary>
        private void SetTransformRelations(TransformInvoiceEnum type, Invoice relative, Invoice initial)
        {
            if (relative != null && relative.IsFinal == false)
                return;
            if (initial != null && initial.IsFinal == false)
                return;

            RelationInvoiceEnum type2 = RelationInvoiceEnum.Cancel;
            if (type == TransformInvoiceEnum.Cancel)
            {
                type2 = RelationInvoiceEnum.Cancel;
            }
            else if (type == TransformInvoiceEnum.Credit)
            {
                type2 = RelationInvoiceEnum.Credit;
            }
            else if (type == TransformInvoiceEnum.CopyChangeType && relative != null && relative.VDetail.IncludesPayments == IncludesPaymentEnum.OnlyPayments)
            {
                type2 = RelationInvoiceEnum.Axeiako_ApodeixhEispraxis;
            }

           else if (type == TransformInvoiceEnum.CopyChangeType && initial != null && this.VDetail.IncludesPayments == IncludesPaymentEnum.OnlyPayments)
            {
                type2 = RelationInvoiceEnum.Axeiako_ApodeixhEispraxis;
            }
            else if (type == TransformInvoiceEnum.CopyChangeType && this.VoucherType == (int)VoucherTypeEnum.SalesDispatch && relative != null && relative.VoucherType == (int)VoucherTypeEnum.SalesInvoice)
            {
                type2 = RelationInvoiceEnum.DeltioApostolis_Timologio;
            }
            else if (type == TransformInvoiceEnum.CopyChangeType && initial != null && initial.VoucherType == (int)VoucherTypeEnum.SalesDispatch && this.VoucherType == (int)VoucherTypeEnum.SalesInvoice)
            {
                type2 = RelationInvoiceEnum.DeltioApostolis_Timologio;
            }

            // Apo deltio apostolis se antitimo aplh timologisi
            else if (type == TransformInvoiceEnum.CopyChangeType && this.VoucherType == (int)VoucherTypeEnum.SalesDispatch && relative != null && relative.VoucherType == (int)VoucherTypeEnum.ReceiptSales)
            {
                type2 = RelationInvoiceEnum.DeltioApostolis_ALS;
            }
            else if (type == TransformInvoiceEnum.CopyChangeType && initial != null && initial.VoucherType == (int)VoucherTypeEnum.SalesDispatch && this.VoucherType == (int)VoucherTypeEnum.ReceiptSales)
            {
                type2 = RelationInvoiceEnum.DeltioApostolis_ALS;
            }


            // APYTPY RELATION
            else if (type == TransformInvoiceEnum.CopyChangeType && initial != null && (initial.VoucherType == (int)VoucherTypeEnum.ESD_WithoutAccountingEffect || (initial.VoucherType == (int)VoucherTypeEnum.TZF_WithoutAccountingEffect)) && this.VoucherType == (int)VoucherTypeEnum.ESD_Sales)
            {
                type2 = RelationInvoiceEnum.APYTPY_ForosDiamonis;
            }
            else if (type == TransformInvoiceEnum.CopyChangeType && ((this.VoucherType == (int)VoucherTypeEnum.ESD_WithoutAccountingEffect) || (this.VoucherType == (int)VoucherTypeEnum.TZF_WithoutAccountingEffect)) && relative != null && relative.VoucherType == (int)VoucherTypeEnum.ESD_Sales)
            {
                type2 = RelationInvoiceEnum.APYTPY_ForosDiamonis;
            }

           else if (type == TransformInvoiceEnum.CopyChangeType && initial != null && (initial.VoucherType == (int)VoucherTypeEnum.ESD_WithoutAccountingEffect || (initial.VoucherType == (int)VoucherTypeEnum.TZF_WithoutAccountingEffect)) && this.VoucherType == (int)VoucherTypeEnum.ESD_Purchases)
            {
                type2 = RelationInvoiceEnum.APYTPY_ESAETA;
            }
            else if (type == TransformInvoiceEnum.CopyChangeType && ((this.VoucherType == (int)VoucherTypeEnum.ESD_WithoutAccountingEffect) || (this.VoucherType == (int)VoucherTypeEnum.TZF_WithoutAccountingEffect)) && relative != null && relative.VoucherType == (int)VoucherTypeEnum.ESD_Purchases)
            {
                type2 = RelationInvoiceEnum.APYTPY_ESAETA;
            }


            else if (type == TransformInvoiceEnum.CopyChangeType && initial != null && (initial.VoucherType == (int)VoucherTypeEnum.SalesInvoice || initial.VoucherType == (int)VoucherTypeEnum.ReceiptSales) && this.VoucherType == (int)VoucherTypeEnum.SalesDispatchMove)
            {
                type2 = RelationInvoiceEnum.TIMALS_Aplopoiimeno;
            }
            else if (type == TransformInvoiceEnum.CopyChangeType && (this.VoucherType == (int)VoucherTypeEnum.SalesInvoice || this.VoucherType == (int)VoucherTypeEnum.ReceiptSales) && relative != null && relative.VoucherType == (int)VoucherTypeEnum.SalesDispatchMove)
            {
                type2 = RelationInvoiceEnum.TIMALS_Aplopoiimeno;
            }

            // A relation counts as a duplicate when type, type2 and the code of its relative or
            // initial already match an entry.
            bool add = transformrelations.Any(x=> type == x.Type && type2 == x.Type2 && ((relative != null && x.Relative != null && x.Relative.Code == relative.Code) || (initial != null && x.Initial != null && x.Initial.Code == initial.Code)))== false;

            if (add)
            {
                // A relative whose voucher detail has a cancel voucher gets its own relations
                // loaded before it is added. Its cancelRelative is then set, which
                // PaymentForRelative reads.
                if(relative != null && relative.VDetail.HasCancelVoucher != null)
                    relative.GetRelatives(forcesearch:true);

                transformrelations.Add(new tornevo.Core.API.TransformInvoiceRelation(type, type2, relative, initial));
            }
        }
        #endregion


        #region InternalCode to No TIme 

        public string GetInvoiceShortName(bool useforfilename = false, bool trimintcode = true, bool includedate = true, string nextintcode = null, bool includeMyDataCode = false, bool includeTime = false)
        {
            // A passed nextintcode takes the place of the stored internal code, so a name can be
            // built ahead for the next number. A draft has no internal code yet (the invoice form
            // shows a new invoice's myDATA status): it counts as empty.
            string intcode = nextintcode ?? this.InternalCode ?? "";
            // The date is passed only when includedate is set, and DispatchCountry only when the
            // myDATA code is included.
            return GetVoucherType().GetInvoiceShortPreview(includedate ? this.Date : null, this.Series, trimintcode ? TrimIntCode(intcode) : intcode ,useforfilename, includeMyDataCode, includeMyDataCode ? this.DispatchCountry : null,includeTime);
        }

        #endregion

        #region Available GGPS Items

        /// <summary>
        /// Loads child items if they are not loaded yet and fills each missing ItemFK. It then
        /// returns only the items whose item has a GGPS_Id.
        /// </summary>
        public List<InvoiceItem> GetGGPSItems()
        {
            if (this.Items == null)
                LoadChildren(true);

            this.Items.ForEach(x =>
            {
                if (x.ItemFK == null)
                    x.LoadForeignKeyObjects(true);
            });

            return this.Items.Where(x => x.ItemFK.GGPS_Id.HasValue).ToList();
        }

        #endregion Available GGPS Items
    }
}
