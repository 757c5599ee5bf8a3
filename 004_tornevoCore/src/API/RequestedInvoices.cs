/*
 * Reconciles invoice and cancellation documents received from myDATA or a provider with the
 * locally stored signing records and invoices. Each received document is looked up among signing
 * records by request kind and mark. If a record exists, its stored request text can be replaced
 * when updates are allowed. If none exists, the document is matched to a local invoice, either by
 * external system id or by uid, date, series, type and internal code, and a signing request is
 * saved through Invoices.SaveRequest. The statistics counters and the recent-invoice cache are
 * instance state, so they carry over between calls on the same object.
 */
using System.Data;
using System.Linq;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.PersistentData;
using tornevo.Core.WebRequests.MyData;
using tornevo.Core.WebRequests.Parochos;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static tornevo.Core.ORM.Model.InvoiceSigning;
using Diag = System.Diagnostics;

namespace tornevo.Core.API;

/// <summary>
/// K is the key type of the signing result. T is the response type created for each saved record;
/// its new() constraint lets the code build it with an object initializer.
/// </summary>
public class RequestedInvoices<K, T> where T : ResponseType, new()
{
    /// <summary>
    /// Passed to Invoices.SaveRequest on every save. For ParochosGR, its Object is cast to
    /// ParochosResponse and the first response in it becomes the saved response.
    /// </summary>
    public ISigningResult<K> Result { get; set; }
    public MyDATAProviders UseMydataProvider { get; }
    /// <summary>
    /// Default permissions, used whenever a call passes no AllowedChanges of its own.
    /// </summary>
    public AllowedChanges AllowedChanges { get; }

    /// <summary>
    /// Shared by every processing method of this instance. The counters keep growing across calls
    /// unless Reset is invoked.
    /// </summary>
    InvoiceStatistics _statistics = new InvoiceStatistics();
    /// <summary>
    /// Filled on the first ParochosGR external id lookup with sales invoices from the last month,
    /// then reused for the life of the instance.
    /// </summary>
    List<Invoice> LatestInvoices = null;

    public RequestedInvoices(ISigningResult<K> result, MyDATAProviders myDATAProviders, AllowedChanges allowedChanges)
    {
        Result = result;
        UseMydataProvider = myDATAProviders;
        AllowedChanges = allowedChanges;
    }
    
    /// <summary>
    /// Uses the given permissions, or the instance default when none are given. For the IAPR
    /// provider with non-null invoices, it then saves one more local request record with no
    /// invoice, response or document and an invoice mark of 0. It returns the list created at its
    /// start.
    /// </summary>
    public ResultList<DataChange<InvoiceSigning>> LoadRequestedInvoices(InvRequestKind invrequestkind, Tagged<AadeBookInvoiceType> invoicedocs, Tagged<CancelledInvoiceType> cancelleddocs, AllowedChanges? allowedChanges = null)
    {
        ResultList<DataChange<InvoiceSigning>> errors = new ResultList<DataChange<InvoiceSigning>>();
        
        var result = ProcessInvoices(invrequestkind, invoicedocs, allowedChanges ?? AllowedChanges);

        // *at the moment* we can get trasmission failures only for invoices and not for the cancellations
        // cancellation are not transmitted at all
        if (invoicedocs != null && UseMydataProvider == MyDATAProviders.Provider_IAPR)
        {
            SaveInvoiceRequest(invrequestkind, null, null, null, new SigningMydataParameters
            {
                Uid = null,
                InvoiceMark = 0,
                CancellationMark = null,
                CancelledInvoiceMark = null,
                PaymentMethodMark = null,
                IsLocalRequest = true
            });
        }
        
        return errors;
    }
    
    private ResultList<DataChange<InvoiceSigning>> ProcessInvoices(InvRequestKind invrequestkind, Tagged<AadeBookInvoiceType> invoicedocs, AllowedChanges? allowedChanges = null)
    {
        ResultList<DataChange<InvoiceSigning>> result = new ResultList<DataChange<InvoiceSigning>>();
        // A null collection adds a single error and counts nothing in the statistics.
        if (invoicedocs == null)
        {
            result.AddError("No invoices to process.");
            return result;
        }
        // After this line allowedChanges is never null, because the fallback property is a
        // non-nullable enum, so the .Value calls below are sound.
        allowedChanges = allowedChanges ?? AllowedChanges;         
        // Signing records are stored under the kind of the matching outgoing or incoming request,
        // not under the request kind itself; see GetInvoiceKind.
        var kind = GetInvoiceKind(UseMydataProvider, invrequestkind);
        // Highest mark first: marks 5, 9 and 7 are handled in the order 9, 7, 5.
        var orderedinvoicedocs = invoicedocs.OrderByDescending(x => x.Item.mark).ToList();
        
        foreach (var _invdoc in orderedinvoicedocs)
        {
            _statistics.TotalReceivedCount++;
            // The mark becomes a string because signing records keep it in the text column
            // insi_sign.
            var exists = MatchInvoiceSigningRecord(kind, _invdoc.Item.mark.ToString());
            if (exists != null)
            {
                result.Add(HandleExistingSigningRecord(exists, _invdoc, allowedChanges.Value));
            }
            else
            {
                result.Add(HandleMissingSigningRecord(_invdoc, kind, allowedChanges.Value));
            }
        }
        return result;
    }
    
    private void ProcessCancellations(InvRequestKind invrequestkind, Tagged<CancelledInvoiceType> cancelleddocs, AllowedChanges allowedChanges)
    {
        // A null collection is silently skipped, unlike ProcessInvoices, which reports an error.
        if (cancelleddocs == null) return; // no cancellations to process

        var kind = GetCancellationKind(invrequestkind);

        // Same descending order as invoices, keyed on cancellationMark.
        var orderedcancelleddocs = cancelleddocs.OrderByDescending(x => x.Item.cancellationMark).ToList();
        foreach (var (item1, tag) in orderedcancelleddocs)
        {
            var (canceldoc, _) = (item1, tag);
            _statistics.TotalReceivedCount++;
            // An existing record is found by the cancellation's own mark; a missing one is then
            // searched by the cancelled invoice's mark.
            var exists = MatchInvoiceSigningRecord(kind, canceldoc.cancellationMark.ToString());
            if (exists != null)
            {
                HandleExistingCancellationRecord(exists, canceldoc, allowedChanges);
            }
            else
            {
                HandleMissingCancellationRecord(canceldoc, kind, allowedChanges);
            }
        }
    }
    
    /// <summary>
    /// Plain counters that record how each received document was classified while processing runs.
    /// </summary>
    private class InvoiceStatistics
    {
        public int TotalReceivedCount { get; set; }
        public int ExistsCount { get; set; }
        public int MissingCount { get; set; }
        public int ReplacedCount { get; set; }
        public int MatchedMoreThanOne { get; set; }
        public int MatchedWithUid { get; set; }
        public int MatchedWithoutUid { get; set; }
        public int Unmatched { get; set; }
    
        public void Reset()
        {
            TotalReceivedCount = 0;
            ExistsCount = 0;
            MissingCount = 0;
            ReplacedCount = 0;
            MatchedMoreThanOne = 0;
            MatchedWithUid = 0;
            MatchedWithoutUid = 0;
            Unmatched = 0;
        }
    }
    
    /// <summary>
    /// For ParochosGR, RequestTrasmittedDocs maps to myDATAParochos_SendInvoices and any other kind
    /// to myDATAParochos_RequestTrasmittedDocs. For other providers, myDATA_RequestTrasmittedDocs
    /// maps to myDATA_SendInvoices and everything else, including null, to
    /// myDATA_RequestDocsFormOthers.
    /// </summary>
    private InvRequestKind GetInvoiceKind(MyDATAProviders myDATAProviders, InvRequestKind? requestKind) => myDATAProviders == MyDATAProviders.Provider_ParochosGR ? requestKind == InvRequestKind.myDATAParochos_RequestTrasmittedDocs ? InvRequestKind.myDATAParochos_SendInvoices : InvRequestKind.myDATAParochos_RequestTrasmittedDocs : requestKind == InvRequestKind.myDATA_RequestTrasmittedDocs ? InvRequestKind.myDATA_SendInvoices : InvRequestKind.myDATA_RequestDocsFormOthers;
    /// <summary>
    /// Only myDATA_RequestTrasmittedDocs gives the outgoing cancel kind; every other value,
    /// including null, gives the received-cancellation kind.
    /// </summary>
    private static InvRequestKind GetCancellationKind(InvRequestKind? requestKind) => requestKind == InvRequestKind.myDATA_RequestTrasmittedDocs ? InvRequestKind.myDATA_CancelInvoice : InvRequestKind.myDATA_ReceivedCancelInvoice;

    /// <summary>
    /// Returns an invoice only for ParochosGR, and only when a cached invoice from the last month
    /// has the given external system id. The hit is reloaded by code and its signing data loaded,
    /// so the caller gets a full object rather than the list entry.
    /// </summary>
    private Invoice MatchInvoiceExternalSystemId(InvRequestKind kind, string externalSystemId)
    {
        if(this.UseMydataProvider == MyDATAProviders.Provider_ParochosGR)
        {
            if (LatestInvoices == null)
                LatestInvoices = ObjectLists.GetInvoices(ActivityEnum.Sales, date_min: Configuration.Now.AddMonths(-1));
            // The null-conditional lets null list entries be skipped instead of throwing.
            var inv = LatestInvoices.FirstOrDefault(x => x?.GetExternalSystemId() == externalSystemId);
            if (inv != null)
            {
                inv = Configuration.conn.ORMObject<Invoice>(inv.Code);
                inv.LoadAllInvoiceSigningMyData();

                return inv;
            }
        }
        return null;
    }

    /// <summary>
    /// Doubles single quotes so values can sit inside quoted SQL literals: O'Neil becomes O''Neil.
    /// A null value stays null and interpolates as nothing.
    /// </summary>
    private static string EscapeSql(string value) => value?.Replace("'", "''");

    /// <summary>
    /// Callers treat a null result as "no signing record with this kind and mark".
    /// </summary>
    private InvoiceSigning MatchInvoiceSigningRecord(InvRequestKind kind, string signMark)
    {
        var exists = Configuration.conn.ORMObject<InvoiceSigning>(
            where:$""" 
                    insi_kind = {(int)kind} 
                    and insi_sign = '{EscapeSql(signMark)}'
                    """
        );
        return exists;
    }

    /// <summary>
    /// Compares the received document with the stored one by re-serialising and compressing it. The
    /// stored request text is replaced only when the two differ and updates are permitted. The
    /// record is handed back in the DataChange and is not saved here.
    /// </summary>
    private DataChange<InvoiceSigning> HandleExistingSigningRecord(InvoiceSigning exists, TaggedItem<AadeBookInvoiceType, string> invdoc, AllowedChanges allowedChanges)
    {
        var resultOverall = new DataChange<InvoiceSigning> { };

        _statistics.ExistsCount++;
        Log.WriteLine($"Invoice request with invoice mark {invdoc.Item.mark} exists.");

        // The document is serialised with the existing record's schema version, so that identical
        // content compresses to an identical string.
        SerializationType type = InvoiceSigning.GetFromSchemaVersion(exists.RequestSchemaVersion);
        var compressedtxt = Utils.Compress.CompressToBase64(invdoc, type);
        if (exists.RequestText != compressedtxt)
        {
            string existingtxt = Utils.Compress.UnzipFromBase64String(compressedtxt);
            string sometxt = Utils.Compress.UnzipFromBase64String(exists.RequestText);

            // The update goes ahead when Check on the permission result returns false.
            // IfUpdatesAllowed yields null when IfExist_Update is set and an error item otherwise.
            if(!resultOverall.Check(IfUpdatesAllowed(allowedChanges)))
            {
                _statistics.ReplacedCount++;
                Log.WriteLine($"Updating request contents for invoice mark {invdoc.Item.mark}.");
                exists.RequestText = compressedtxt;
                resultOverall.Object = exists;
            }
        }
        else resultOverall.AddWarning("Request text is the same.");
        return resultOverall;
    }

    /// <summary>
    /// Uses HasFlag, so any combination that includes IfExist_Update permits updates. The returned
    /// item's kind defaults to Error but can be changed by the caller.
    /// </summary>
    private ResultItem IfUpdatesAllowed(AllowedChanges allowedChanges, ResultItemKindEnum? itemKind = ResultItemKindEnum.Error)
    {
        if(!allowedChanges.HasFlag(AllowedChanges.IfExist_Update))
            return new ResultItem($"Updating of existing records are not permitted (allowed only: {allowedChanges.ToString()}).", MessageVisibility.User, kind: itemKind);
        return null;
    }

    private DataChange<InvoiceSigning> HandleMissingSigningRecord(TaggedItem<AadeBookInvoiceType, string> invdoc, InvRequestKind invkind, AllowedChanges allowedChanges)
    {
        var result = new DataChange<InvoiceSigning>();

        // The common form of the kind decides whether the existing-invoice search and the
        // unmatched warning below apply at all.
        InvRequestKind saveKind = Invoices.GetCommon(invkind);
        
        var tag = invdoc.Tag;
        
        _statistics.MissingCount++;
        List<Invoice> matches = new();
        
        // The tag holds an external system id, which only yields a match for ParochosGR.
        if (tag != null)
        {
            var matchinv = MatchInvoiceExternalSystemId(invkind, tag);
            if (matchinv != null)
                matches.Add(matchinv);
        }
        
        // The property pattern guards against a null list before Any is called.
        if (saveKind == InvRequestKind.myDATA_SendInvoices && MatchAgainstExisting(invdoc, UseMydataProvider) is { } existingMatches && existingMatches.Any())
            matches.AddRange(existingMatches);
            
        // For kinds that are not sending kinds, zero matches fall through to
        // ProcessMatchedInvoice, whose branch for anything other than one match adds an error.
        if (matches.Count == 0 && Invoices.GetCommon(invkind) == InvRequestKind.myDATA_SendInvoices)
        {
            _statistics.Unmatched++;
            result.AddWarning("Couldnt found any related existing invoice ");
            return result;
        }
        
        if(matches.Count > 1)
        {
            _statistics.MatchedMoreThanOne++;
            result.AddError("Invoice matched more than once.");
            return result;
        }
        
        result.MergeItems(ProcessMatchedInvoice(matches, invdoc, invkind, allowedChanges));

        return result;
    }
    
    /// <summary>
    /// Finds the voucher type whose domestic, EU or non-EU myDATA invoice type equals the
    /// document's type, then queries invoices that share either its uid or its whole date, series,
    /// type and internal code combination.
    /// </summary>
    public List<Invoice> MatchAgainstExisting(TaggedItem<AadeBookInvoiceType, string> _invdoc, MyDATAProviders otherOriginSystem)
    {
        var stepKey = Configuration2.data.FlowSteps.GetKeyFromValue("STEP_INVOICES_FINAL");
        
        var invdoc = _invdoc.Item;
        var vtype = PersistentData.ObjectLists.VoucherTypes
            .FirstOrDefault(x => x.MyDataInvoiceType == invdoc.invoiceHeader.invoiceType 
                                   || x.MyDataInvoiceTypeInEU == invdoc.invoiceHeader.invoiceType
                                   || x.MyDataInvoiceTypeNonEU == invdoc.invoiceHeader.invoiceType
            );
        if (vtype == null)
            return new List<Invoice>();
        var _vtypecode = vtype.Code;
        int? _vtypeseries = null;
        // A series of "0" means the document has no series. Any other name must exist among the
        // voucher type's series, or no invoices are returned.
        if(invdoc.invoiceHeader.series!="0") {

            var vtypeseries = vtype.Series.FirstOrDefault(x => x.Name == invdoc.invoiceHeader.series);
            if(vtypeseries == null) {
                return new List<Invoice>();
            } else
                _vtypeseries = vtypeseries.Code;
        }
        // A date the database cannot store is replaced by the database minimum, so the query text
        // stays valid.
        var issueDate = Configuration.conn.Db.IsValidDBDateTime(invdoc.invoiceHeader.issueDate) ? invdoc.invoiceHeader.issueDate : Configuration.conn.Db.DateTimeMinValue();

        // The uid alone is enough for a match. Otherwise date, series, type and internal code must
        // all agree. An internal code of "0" is compared as "*".
        var matchesInvoices = Configuration.conn.ORMListObject<Invoice>(
            where: $"""
                -- Retrieve invoices based on UID or other criteria
                          (invi_mydata_uid = '{EscapeSql(invdoc.uid)}'
                OR        (invi_date = '{issueDate:yyyy-MM-dd HH:mm:ss.fff}'

                 -- Retrieve invoices based on invoice series
                AND       ((vtse_code IS NULL 
                AND       '{EscapeSql(invdoc.invoiceHeader.series)}' = '0')
                 OR       (vtse_code IS NOT NULL 
                AND       vtse_code = '{_vtypeseries}'))

                 -- Retrieve invoices based on invoice type
                AND       invi_type = {_vtypecode}

                 -- Retrieve invoices based on internal code (aa)
                AND       invi_intcode = '{EscapeSql(invdoc.invoiceHeader.aa != "0" ? invdoc.invoiceHeader.aa : "*")}' ))
                """
        ).ToList();
        return matchesInvoices;
    }

    /// <summary>
    /// Expects exactly one candidate invoice. Uid mismatches only add warnings, and the received
    /// uid is always the one used for the save.
    /// </summary>
    private DataChange<InvoiceSigning> ProcessMatchedInvoice(List<Invoice> matchesinv, TaggedItem<AadeBookInvoiceType, string> _invdoc, InvRequestKind invkind, AllowedChanges changeAfter)
    {
        Invoice matchedInv = null;
        var invdoc = _invdoc.Item;
        var result = new DataChange<InvoiceSigning>();

        if(matchesinv.Count == 1) {
            matchedInv = matchesinv.First();
            var _uid = matchedInv.CalculateUid();
            var _uid_data = ORM.Model.myDATA.InvoicesDocDataObject.CalculateUid(invdoc);
            // The uid stored on the invoice takes precedence; the calculated one is the fallback.
            var _uid_matched = matchedInv.UidmyData ?? _uid;

            //check the calculated uid and the received
            if(_uid_data != invdoc.uid) {
                result.AddWarning($"Calculation and real uid of received invoice dont match " +
                                $"(found: {_uid_data}); " +
                                $"but continue using received invoice's uid {invdoc.uid}.");
            }

            //check the siginingrecord uid and the matched invoice
            if(_uid_matched != invdoc.uid) {
                _statistics.MatchedWithoutUid++;
                result.AddWarning($"Invoice uid does not match (found: {matchedInv.UidmyData}); " +
                                $"but continue using received invoice's uid {invdoc.uid}.");
            } else {
                _statistics.MatchedWithUid++;
            }
        } else {
            result.AddError("More than one invoice matched; dont know how to handle it.");
            return result;
        }

        ResponseType resptype = null;

        // ParochosGR reuses the provider's first response. Other providers get a synthesised
        // success response carrying the received mark and uid.
        if(UseMydataProvider == MyDATAProviders.Provider_ParochosGR)
        {
            resptype = (Result.Object as ParochosResponse).response.FirstOrDefault() as ResponseType;
        }
        else
        {
            resptype = new T
            {
                invoiceMark = invdoc.mark,
                invoiceUid = invdoc.uid,
                statusCode = ResponseTypeStatusCodeEnum.Success.ToString()
            };
        }

        SaveInvoiceRequest(invkind, matchedInv, (T)resptype, invdoc, new SigningMydataParameters
        {
            Uid = invdoc.uid,
            InvoiceMark = invdoc.mark,
            CancellationMark = null,
            CancelledInvoiceMark = null,
            PaymentMethodMark = null,
            IsLocalRequest = true
        });

        return result;
    }
    
    /// <summary>
    /// Only the invoice mark the cancellation refers to is compared. It is rewritten and saved
    /// immediately, but only when the permissions are exactly IfExist_Update; a combination of
    /// flags does not trigger the update.
    /// </summary>
    private void HandleExistingCancellationRecord(InvoiceSigning exists, CancelledInvoiceType canceldoc, AllowedChanges allowedChanges)
    {
        _statistics.ExistsCount++;
        Log.WriteLine($"Cancellation request with cancellationMark mark {canceldoc.cancellationMark} exists.");
        if(exists.ValidMyDataInvoiceMarkConcerned != canceldoc.invoiceMark.ToString())
        {
            Log.WriteLine($"Cancelled invoice mark doesn't match: " + exists.ValidMyDataInvoiceMarkConcerned + " != " + canceldoc.invoiceMark.ToString());
            if(allowedChanges ==  AllowedChanges.IfExist_Update)
            {
                _statistics.ReplacedCount++;
                Log.WriteLine($"Updating invoice mark for Cancelled request " +
                                $"with cancellation mark {canceldoc.cancellationMark}.");
                exists.MyDataMarkConcerned = canceldoc.invoiceMark.ToString();
                exists.Save();
            }
        }
    }

    /// <summary>
    /// A missing cancellation is linked through the signing record that holds the cancelled
    /// invoice's mark, under the cancellation kind. With no such record, only the Unmatched counter
    /// changes.
    /// </summary>
    private void HandleMissingCancellationRecord(CancelledInvoiceType canceldoc, InvRequestKind cancelkind, AllowedChanges allowedChanges)
    {
        _statistics.MissingCount++;
        // search saved record with same invoice mark
        var existingMatch = MatchInvoiceSigningRecord(cancelkind, canceldoc.invoiceMark.ToString());
        if(existingMatch == null)
        {
            _statistics.Unmatched++;
        } else {
            _statistics.MatchedWithUid++;
            // The invoice is located by code when the record has one, otherwise by uid, otherwise
            // with an empty condition.
            var matchinginvquery = 
                existingMatch.invi_code is not null? $"invi_code = {existingMatch.invi_code.Value}" : 
                    existingMatch.MyDataUid is not null? $"invi_mydata_uid = '{EscapeSql(existingMatch.MyDataUid)}'" : "";
            var matchinginv = Configuration.conn.ORMObject<Invoice>(matchinginvquery);

            T resptype = new T
            {
                invoiceMark = canceldoc.invoiceMark,
                invoiceUid = existingMatch.MyDataUid,
                cancellationMark = canceldoc.cancellationMark,
                statusCode = ResponseTypeStatusCodeEnum.Success.ToString()
            };

            // The invoice mark comes from the matched invoice, or 0 when it has none. The record
            // is flagged as not local, unlike the invoice path.
            SaveInvoiceRequest(cancelkind, matchinginv, resptype, null, new SigningMydataParameters
            {
                Uid = existingMatch.MyDataUid,
                InvoiceMark = matchinginv.MarkmyDataLong ?? 0,
                CancellationMark = canceldoc.cancellationMark.ToString(),
                CancelledInvoiceMark = canceldoc.invoiceMark.ToString(),
                PaymentMethodMark = null,
                IsLocalRequest = false
            });
        }
    }
    
    /// <summary>
    /// Pending changes on a matched invoice are saved first. If that save does not finish, the
    /// request is not saved and the failure is returned. Otherwise the outcome and object from
    /// Invoices.SaveRequest are merged into the result.
    /// </summary>
    private Result<InvoiceSigning> SaveInvoiceRequest(
        InvRequestKind requestKind, 
        Invoice? matchedInv, 
        T resptype, 
        AadeBookInvoiceType? invdoc,
        SigningMydataParameters requestParams)
    {
        var resultOverall = new Result<InvoiceSigning>();
        
        if (matchedInv is not null && !resultOverall.Check(matchedInv.SaveChanges()).Finished)
            return resultOverall; // save not succesfull, exit.
        
        var savedresult = Invoices.SaveRequest(requestKind, matchedInv, Result, resptype, invdoc, requestParams.ToTuple(), UseMydataProvider);
        
        resultOverall.MergeItems(savedresult);
        resultOverall.Object = savedresult.Object;
        
        return resultOverall;
    }
    
    private static class Log
    {
        /// <summary>
        /// Messages go only to the debugger's output, not to any persistent log.
        /// </summary>
        public static void WriteLine(string message) => Diag.Debug.WriteLine(message);
    }
}
