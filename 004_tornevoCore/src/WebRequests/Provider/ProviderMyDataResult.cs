/*
 * Collects provider errors in two typed lists, Errors and HttpErrors, alongside the base Items,
 * and reports all of them as one result. MergeItems takes in another result in one of three ways.
 * An HTTP response's JSON body is parsed for error messages. A failed response without a body has
 * its items sorted by DecideResultItem. Another provider result has its lists copied. After a
 * merge that touches the typed lists, the highest failure code among all errors is stored as the
 * obstruction cause.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using tornevo.Core.API;
using tornevo.Core.API.Utils.Serialization;
using tornevo.Core.ORM.Model;
using tornevo.Core.WebRequests.MyData;
using ErrorResponse = tornevo.Core.API.Result;

namespace tornevo.Core.WebRequests.Provider {
    public class ProviderMyDataResult<Tres> : MyDataResult<Tres>, IProviderResult, ITransmissionFailureItem {
        public List<ProviderResultItem> Errors { get; set; }
        public List<ProviderHttpResultItem> HttpErrors { get; set; }
        /// <summary>
        /// Union drops duplicates by the items' own equality, and a null list counts as empty.
        /// </summary>
        public List<ResultItem> AllErrors { get {
            return (Errors ?? Enumerable.Empty<ResultItem>()).Union(HttpErrors ?? Enumerable.Empty<ResultItem>()).Union(Items ?? Enumerable.Empty<ResultItem>()).ToList();
        } }

        /// <summary>
        /// Any matching first error makes the result unfinished, whatever the base reports.
        /// </summary>
        public override bool Finished { get => base.Finished && GetFirstError == null; }

        public override ResultItem GetFirstError { get => GetFirst(onlyIfNotLogged: false); }

        /// <summary>
        /// Takes the highest TransmissionFailureCode across all errors; a maximum of zero or below
        /// becomes 0, and an empty list gives None. For example, codes 0, 3 and 1 give cause 3.
        /// </summary>
        public ObstructionCauseEnum GetObstructionCause() {
            var tmp = AllErrors;
            return (tmp is not null && tmp?.Any() == true) switch {
                true => ((ObstructionCauseEnum)(tmp.Max(x => x.TransmissionFailureCode) is var num && num > 0 ? num : 0)),
                _ => ObstructionCauseEnum.None,
            };
        }
        public JsonSettings JsonSettings { get; private set; }

        public ProviderMyDataResult(InvRequestKind? requestkind, JsonSettings jsonSettings = null) : base(requestkind) {
            if (jsonSettings != null) JsonSettings = jsonSettings;
        }

        ObstructionCauseEnum? obstructionCause;
        /// <summary>
        /// An explicitly set value wins. Until one is set, every read recomputes the cause from the
        /// current errors.
        /// </summary>
        public ObstructionCauseEnum? ObstructionCause { get => this.obstructionCause ?? GetObstructionCause(); set => this.obstructionCause = value; }

        public override ResultItem GetFirst(ResultItemKindEnum kind = default, bool onlyIfNotLogged = false, MessageVisibility? visibility = null) {
            // The default kind searches all three lists, while any other kind searches only Items.
            // In both cases an item must have exactly that Kind and the given visibility, if one
            // is given. With onlyIfNotLogged, it must also not be logged yet.
            var tmp = kind != default ? this.Items?.Cast<ResultItem>() : this.AllErrors?.Cast<ResultItem>();
            return tmp?.FirstOrDefault(x => x.Kind == kind && (visibility is null || visibility == x.Visibility) && (!onlyIfNotLogged || !x.Logged));
        }

        public override void MergeItems(Result result, MergeStrategyEnum? strategy = null, Type setExcType = null) {
            ErrorResponse errorResponse = default;

            if (result.Handled) { 
                this.Handled = true;
            }

            if (result is HttpResponseResult response_http) {
                if (response_http.Object != null) {
                    var res = JsonUtils.Deserialize<ErrorResponse>(response_http.Object);
                    // Each error in a parsed error body becomes a provider item carrying only its
                    // message. The early return then skips copying the merged result's own errors
                    // and warnings at the end.
                    if (res.Finished && res.Object is not null && res.Object?.Errors?.Any() == true) {
                        errorResponse = res.Object;

                        var new_items = res.Object.Errors.Select(x => new ProviderResultItem { ErrorMessage = x.ErrorMessage }).ToList();

                        if (new_items is not null && new_items.Any()) {
                            if (this.Errors == null) this.Errors = new();
                            foreach (var item in new_items) this.Errors.Add(item);
                            
                            SetObstructionCause();
                        }                            

                        return;
                    }
                } else if (response_http.Object == null && !result.Finished) { 
                    AddErrors(result.Items);
                    return;
                }
            } else if (result is IProviderResult response_myData) {
                if (response_myData.Errors?.Any() == true) {
                    if (this.Errors == null) this.Errors = new();
                    foreach (var item in response_myData.Errors) this.Errors.Add(item);
                }

                if (response_myData.HttpErrors?.Any() == true) {
                    if (this.HttpErrors == null) this.HttpErrors = new();
                    foreach (var item in response_myData.HttpErrors) this.HttpErrors.Add(item);
                }

                // Items are copied only while both typed lists are still empty, each as a fresh
                // copy of its own type; items of other types are skipped.
                if (result.Items?.Any() == true && this.Errors?.Any() != true && this.HttpErrors?.Any() != true) {
                    this.Errors = this.Errors ?? new();
                    this.Errors.AddRange(result.Items.OfType<ProviderResultItem>().Select(x => new ProviderResultItem(x)));
                    this.HttpErrors = this.HttpErrors ?? new();
                    this.HttpErrors.AddRange(result.Items.OfType<ProviderHttpResultItem>().Select(x => new ProviderHttpResultItem(x)));
                }

                SetObstructionCause();
            }

            // This step is reached for results that are not HTTP responses. It is also reached for
            // HTTP responses whose body held no errors, or that finished without a body.
            if (result.Errors?.Any() == true) {
                result.Errors.ToList().ForEach(x => this.Items.Add(x));
            }
            if (result.Warnings?.Any() == true) {
                result.Warnings.ToList().ForEach(x => this.Items.Add(x));
            }
        }

        /// <summary>
        /// Freezes the current computed cause, so later additions leave ObstructionCause unchanged
        /// until this runs again.
        /// </summary>
        void SetObstructionCause() {
            // set maximum obstruction cause from the set result items
            this.ObstructionCause = GetObstructionCause();
        }

        void AddErrors(System.Collections.ObjectModel.ObservableCollection<ResultItem> items) {
            if (this.Errors == null) this.Errors = new();
            if (this.HttpErrors == null) this.HttpErrors = new();

            // ToList classifies every item before any is added, so an unsupported item throws
            // before either list gains entries.
            var tmparr = items.Select(x => DecideResultItem(x)).ToList();

            foreach (var item in tmparr) {
                if (item.Item1 != null) this.Errors.Add(item.Item1);
                else if (item.Item2 != null) this.HttpErrors.Add(item.Item2);
            }

            SetObstructionCause();
        }

        (ProviderResultItem, ProviderHttpResultItem) DecideResultItem(ResultItem ri) {
            // HTTP exception items go to HttpErrors: they are reused if already provider items,
            // and otherwise wrapped with an obstruction cause from _UseMyDATAProvider. Provider
            // items pass through unchanged and request exception items are wrapped. Any other item
            // throws.
            if (ri is IHttpExceptionItem he) { 
                if (he is ProviderHttpResultItem hei) return (null, hei);

                var newhei = new ProviderHttpResultItem(he);

                newhei.SetObstructionCause(tornevo.Core.API.Invoices._UseMyDATAProvider);
                return (null, newhei);
            } else if (ri is ProviderResultItem pei) {
                return (pei, null);
            } else if (ri is ResultRequestExceptionItem rre) {
                return (new ProviderResultItem(rre), null);
            } else throw new Exception();
        }
    }
}
