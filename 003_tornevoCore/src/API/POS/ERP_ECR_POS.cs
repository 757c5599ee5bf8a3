/*
 * Drives one invoice through a fiscal box and a POS terminal. A caller builds it with an invoice
 * and a terminal, sets the box address with SetFiscalBoxIp, then calls StartExecute. StartExecute
 * prepares the invoice documents with ERPHelper and hands the AADE document to ExecuteInner.
 * ExecuteInner checks the box address, finds the payment manager serving this terminal, connects
 * to the box and lets a FiscalBoxPaymentOrchestrator run the synchronous payment picked by the
 * document type. Errors are gathered in Result objects and returned rather than thrown.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using tornevo.Core.API.External.POS.Services;
using tornevo.Core.API.Networking;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.SignBox.AlgoBox;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.WebRequests.Parochos;
using tornevo.Core.Model.POS;
using tornevo.Core.SignBox;
using tornevo.Core.API.External.FiscalBox;

namespace tornevo.Core.API.POS
{
   internal class ERP_ECR_POS
   {
      public readonly ERPHelper ERPHelper = null;

      public string TerminalId { get; }
      public NetworkEndPoint IBoxNetIp { get; private set; } = null;
      public string FiscalBoxEcrId { get; }
      public bool InitSessionKey { get; }
      public bool InitMasterKey { get; }

      public Invoice Invoice { get; private set; }

      public POSTerminal PosTerminal { get; }

      public ERP_ECR_POS(
         Provider<Invoice> provider, POSTerminal posTerminal)
      {
         Invoice = provider.Object;
         // The stage is read from global configuration when the object is built: with
         // APIClientTestingEndpoint true the helper targets Testing, otherwise Production.
         ERPHelper = new ERPHelper(Configuration.APIClientTestingEndpoint ? StageEnum.Testing : StageEnum.Production);
         PosTerminal = posTerminal;
         TerminalId = posTerminal.TerminalId;

      }

      public ERP_ECR_POS(Invoice invorm, Doc invoice, POSTerminal posTerminal)
      {
         Invoice = invorm;
         ERPHelper = new ERPHelper(Configuration.APIClientTestingEndpoint ? StageEnum.Testing : StageEnum.Production);
         PosTerminal = posTerminal;
         TerminalId = posTerminal.TerminalId;
      }

      /// <summary>
      /// Builds the invoice documents and sends the AADE document through the terminal as an
      /// issued invoice. Errors from either step are collected in the returned result.
      /// </summary>
      internal async Task<Result> StartExecute()
      {
         Result r = new Result();

         var invorm = Invoice;
         // Check records any errors from document preparation in r, so the early return hands them
         // to the caller.
         Result<(Invoice invoice, AadeBookInvoiceType invdoc)> res_invoicedocs = r.Check(ERPHelper.PrepareInvoiceDocs(Invoice, false));
         if (res_invoicedocs.HasValue().HasErrors) return r;
         var InvoiceDocs = res_invoicedocs.Object;

         if (r.HasErrors) return r;

         var (invoice, invdoc) = InvoiceDocs;

         // POS (EPOS)
         var res_inner = await ExecuteInner<AadeBookInvoiceType, ParochosResultResponse>(invdoc, TransmissionTypes.IssueInvoice);
         if (r.Check(res_inner).HasErrors) return r;

         return r;
      }

      /// <summary>
      /// The payment's results are cast to K with "as", so a K that differs from the actual response
      /// type yields null, not an exception. An early stop returns its errors in a new K.
      /// </summary>
      public async Task<K> ExecuteInner<T,K>(T invdoc, TransmissionTypes requestType) where T : class where K : Result, tornevo.Core.WebRequests.Parochos.ISignProviderResponse, new()
      {
         K r = new K();

         // The global flag is set before validation, so it stays set even when this call stops
         // early.
         Configuration.EnablePOSProcessing = true;
         var ri_validate = Validate();

         // Validate returns null when the box address is set; otherwise its user-visible message
         // is recorded and the method stops before any device is touched.
         if (!r.Check(ri_validate))
            return r as K;


         var context = Configuration.PaymentsContext;

         // Picks the first manager whose terminal list holds this TerminalId; a manager with a
         // null list counts as no match.
         IPosTransactionManager webecrManager = context.GetManagersOfNsp<IPosTransactionManager>().FirstOrDefault(x => x.PosTerminals?.Any(i => i.TerminalId == TerminalId) ?? false);
         AlgoBoxManager fiscalBoxManager = new AlgoBoxManager();

         // The endpoint stored by SetFiscalBoxIp is passed in its string form, and a failed
         // connection ends the call with its errors.
         var res_connect = fiscalBoxManager.ConnectDevice(IBoxNetIp.ToString());
         if (r.Check(res_connect).HasErrors) return r as K;

         FiscalBoxPaymentOrchestrator orchestrator = new FiscalBoxPaymentOrchestrator(
            ERPHelper.CashRegisterPrefix,
            Invoice.ShortDescription, webecrManager, PosTerminal, fiscalBoxManager);

         // The runtime type of invdoc selects the orchestrator call; a type that is neither
         // AadeBookInvoiceType nor Doc returns r with no payment made.
         if (invdoc is AadeBookInvoiceType aadebook)
         {
            var res_exepayment = await orchestrator.ExecuteFiscalSynchronousPayment_YPAHES(Invoice, aadebook, webecrManager.PosTerminal, requestType, FiscalBoxEcrId, InitSessionKey, InitMasterKey);
            return res_exepayment as K;
         }
         else if (invdoc is Doc idoc)
         {
            var res_exepayment = await orchestrator.ExecuteFiscalSynchronousPayment_FHMAS(Invoice, idoc, webecrManager.PosTerminal, requestType, FiscalBoxEcrId, InitSessionKey, InitMasterKey);
            return res_exepayment as K;
         }

         return r as K;
      }

      ResultItem Validate()
      {
         if (IBoxNetIp == null)
            return new ResultItem("FiscalBox IP is not set.", MessageVisibility.User);

         return null;
      }

      /// <summary>
      /// Must run before ExecuteInner, since Validate rejects a null IBoxNetIp.
      /// </summary>
      internal void SetFiscalBoxIp(string boxIp)
      {

         IBoxNetIp = NetworkEndPoint.ParseIP_Port(boxIp);
      }
   }
}
