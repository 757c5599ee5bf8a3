/*
 * Paged list response whose Results arrive as plain objects. Each Set method turns every result
 * into a typed entry by taking the item's ToString text and parsing it as JSON with Json.NET, so
 * it only works when that text is the item's JSON.
 */
using Newtonsoft.Json;
using tornevo.Core.API;
using tornevo.Core.API.External.POS.WebECR.Model;
using System.Collections.Generic;

namespace tornevo.Core.Model.POS
{
    public class PaginatedListSessionsResponse : IPosResponse
    {
        public virtual int Count { get; set; }
        public virtual string Next { get; set; }
        public virtual string Previous { get; set; }
        public virtual List<object> Results { get; set; }
        /// <summary>
        /// Appends rather than replaces, so a second call adds every result again. A null Results
        /// list throws in the foreach.
        /// </summary>
        public void SetIntentList()
        {
            if (this.IntentList == null)
                this.IntentList = new List<WebECRTransactionIntentForListResponse>();
            foreach (var result in this.Results)
            {
                IntentList.Add(JsonConvert.DeserializeObject<WebECRTransactionIntentForListResponse>(result.ToString()));
            }
        }
        /// <summary>
        /// Same pattern for transaction entries, filling TransactionList independently of
        /// IntentList.
        /// </summary>
        public void SetTransanctionList()
        {
            if (this.TransactionList == null)
                this.TransactionList = new List<WebECRTransactionForListResponse>();
            foreach (var result in this.Results)
            {
                TransactionList.Add(JsonConvert.DeserializeObject<WebECRTransactionForListResponse>(result.ToString()));
            }
        }

        public virtual List<WebECRTransactionIntentForListResponse>? IntentList { get; set; }
        public virtual List<WebECRTransactionForListResponse>? TransactionList { get; set; }
        public virtual string? Message {get; set; }
    }
}
