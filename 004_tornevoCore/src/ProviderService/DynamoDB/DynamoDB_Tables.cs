/*
 * Defines the DynamoDB tables used by the provider service, with a production and a testing
 * instance of each. Each table class sets its key attribute names from model property names via
 * nameof, and some also declare secondary indexes. The static constructor builds both instances of
 * each table once and gathers them in Tables. The GetTable_* accessors pick an instance by the
 * stage passed in, or by DefaultStageKind when none is given; SetDefaultStageKind changes that
 * default for every later call that omits the stage.
 */
using tornevo.Core.Aws;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using InvoiceDoc = tornevo.Core.ORM.Model.ProviderSave;
using PaymentData = tornevo.Core.ORM.Model.ProviderPaymentSave;
using RecipientReceivedInvoice = tornevo.Core.ORM.Model.ProviderSaveRecipient;

namespace tornevo.Core.ProviderService.DynamoDB;

public static class DynamoDBTables {
	/// <summary>
	/// Builds every table pair once, before the class is first used, so the accessors and GetTables
	/// read ready-made instances.
	/// </summary>
	static DynamoDBTables() {
      try {

         Table_Send = new SendSuccess(StageEnum.Production);
         Table_Send_Develop = new SendSuccess(StageEnum.Testing);

         Table_SendFailed = new SendFailed(StageEnum.Production);
         Table_SendFailed_Develop = new SendFailed(StageEnum.Testing);

         Table_Recipient = new Recipient(StageEnum.Production);
         Table_Recipient_Develop = new Recipient(StageEnum.Testing);

         Table_Requests = new Requests(StageEnum.Production);
         Table_Requests_Develop = new Requests(StageEnum.Testing);

         Table_Payments = new Payments(StageEnum.Production);
         Table_Payments_Develop = new Payments(StageEnum.Testing);

         // Lists production tables first and testing tables second, in the same Send, SendFailed,
         // Recipient, Requests, Payments order; GetTables keeps this order when it filters.
         Tables = [
            Table_Send, Table_SendFailed, Table_Recipient, Table_Requests, Table_Payments, 
            Table_Send_Develop, Table_SendFailed_Develop, Table_Recipient_Develop, Table_Requests_Develop, Table_Payments_Develop
         ];
      }
      catch(Exception) {

      }
   }

	/// <summary>
	/// Only Production and Testing are accepted. Any other value adds an error to the returned
	/// Result and leaves the current default unchanged, so callers should check the result.
	/// </summary>
	public static Result SetDefaultStageKind(StageEnum stageKind) {
      var result = new Result();
		if(stageKind == StageEnum.Production || stageKind == StageEnum.Testing) {
			DefaultStageKind = stageKind;
		}
		else {
			result.AddError($"Invalid stage value `{stageKind}` for default table configuration.");
		}
      return result;
	}
   /// <summary>
   /// Shared by every GetTable_* call that omits the stage. It starts as Production until
   /// SetDefaultStageKind changes it.
   /// </summary>
   private static StageEnum DefaultStageKind = StageEnum.Production;

   /// <summary>
   /// The default table is the Send table. The stage argument is resolved the same way as in
   /// GetTable_Send.
   /// </summary>
   public static DynamoDBTable GetDefaultTable(StageEnum? stageKind = null) => GetTable_Send(stageKind);

	#region Send

	/// <summary>
	/// Resolves the stage as stageKind or DefaultStageKind. Any result other than Production
	/// returns the testing instance; for example, null with the default set to Testing gives
	/// Table_Send_Develop.
	/// </summary>
	public static SendSuccess GetTable_Send(StageEnum? stageKind = null) => (stageKind ?? DefaultStageKind) == StageEnum.Production ? Table_Send : Table_Send_Develop;
	private static SendSuccess Table_Send { get; set; }
   private static SendSuccess Table_Send_Develop { get; set; }

   /// <summary>
   /// Table of sent invoices keyed by owner VAT number and timestamp, with single-attribute indexes
   /// for looking up a record by code, signature, identifiers or mark.
   /// </summary>
   public class SendSuccess : DynamoDBTable {
	   public SendSuccess(StageEnum stageKind) :  base(stageKind) {
         // The stage-specific name comes from the base helper; DefaultName below supplies this
         // table's own name.
         this.Name = GetTableNameByStage(stageKind);
		   this.PartitionKey = nameof(InvoiceDoc.OwnerVatNumber);
		   this.SortKey = nameof(InvoiceDoc.Timestamp);

         this.Index_AuthenticationCode = new DynamoDBIndex(this) { 
            Name = "AuthenticationCode-index",
            PartitionKey = nameof(InvoiceDoc.AuthenticationCode)
         };


         this.Index_ProviderSignature = new DynamoDBIndex(this) { 
            Name = "ProviderSignature-index",
            PartitionKey = nameof(InvoiceDoc.ProviderSignature)
         };

         this.Index_MyDataUid = new DynamoDBIndex(this) { 
            Name = "MyDataUid-index",
            PartitionKey = nameof(InvoiceDoc.MyDataUid)
         }; 
         
         this.Index_InvoiceMark = new DynamoDBIndex(this) { 
            Name = "InvoiceMark-index",
            PartitionKey = nameof(InvoiceDoc.InvoiceMark)
         };

         this.Index_MyDataUid_Timestamp = new DynamoDBIndex(this) { 
            Name = "MyDataUid-Timestamp-index",
            PartitionKey = nameof(InvoiceDoc.MyDataUid)
         }; 

         this.Index_InvoiceGuid = new DynamoDBIndex(this) { 
            Name = "InvoiceGuid-index",
            PartitionKey = nameof(InvoiceDoc.InvoiceGuid)
         };

         // Built after all index properties are assigned so the array holds the created index
         // objects and not nulls.
         this.Indexes = [ 
            Index_AuthenticationCode, 
            Index_ProviderSignature, Index_MyDataUid, Index_MyDataUid_Timestamp,
            Index_InvoiceMark, Index_InvoiceGuid
         ];
	   }

      public override string DefaultName => "Provider-InvoiceSend";

      public DynamoDBIndex Index_AuthenticationCode { get; private set; }
      public DynamoDBIndex Index_ProviderSignature { get; private set; }
      public DynamoDBIndex Index_MyDataUid { get; private set; }
      public DynamoDBIndex Index_InvoiceMark { get; private set; }
      public DynamoDBIndex Index_InvoiceGuid { get; private set; }
      public DynamoDBIndex Index_MyDataUid_Timestamp { get; private set; }

      /// <summary>
      /// Keeps only the entries whose key equals the partition or sort key name under EqNoCase. For
      /// example, {OwnerVatNumber, Timestamp, Other} yields the first two. Missing keys are simply
      /// absent from the result, and empty input gives an empty Dict.
      /// </summary>
      public Dict<string> GetKeysForTable(Dict<string> keys) 
         => new Dict<string>(
            keys.Where(x => x.Key.EqNoCase(this.PartitionKey) || x.Key.EqNoCase(this.SortKey))
            .ToDictionary(x => x.Key, x => x.Value)
         );
   }

   #endregion

   #region SendFailed

   /// <summary>
   /// Chooses the instance the same way as GetTable_Send: only a resolved Production returns the
   /// production table.
   /// </summary>
   public static SendFailed GetTable_SendFailed(StageEnum? stageKind = null) => (stageKind ?? DefaultStageKind) == StageEnum.Production ? Table_SendFailed : Table_SendFailed_Develop;
   private static SendFailed Table_SendFailed { get; set; }
   private static SendFailed Table_SendFailed_Develop { get; set; }

   public class SendFailed : DynamoDBTable {
	   public SendFailed(StageEnum stageKind) :  base(stageKind) {
         this.Name = GetTableNameByStage(stageKind);
		   this.PartitionKey = nameof(InvoiceDoc.OwnerVatNumber);
		   this.SortKey = nameof(InvoiceDoc.Timestamp) + " ";
	   }

      public override string DefaultName => "Provider-InvoiceSend-Failed";
   }
   #endregion

   #region Recipient

   /// <summary>
   /// Chooses the instance the same way as GetTable_Send. The Recipient type is declared at
   /// namespace level below.
   /// </summary>
   public static Recipient GetTable_Recipient(StageEnum? stageKind = null) => (stageKind ?? DefaultStageKind) == StageEnum.Production ? Table_Recipient : Table_Recipient_Develop;
   private static Recipient Table_Recipient { get; set; }
   private static Recipient Table_Recipient_Develop { get; set; }


	#endregion

	#region Requests

	/// <summary>
	/// Chooses the instance the same way as GetTable_Send. The Requests type is declared at
	/// namespace level below.
	/// </summary>
	public static Requests GetTable_Requests(StageEnum? stageKind = null) => (stageKind ?? DefaultStageKind) == StageEnum.Production ? Table_Requests : Table_Requests_Develop;
   private static Requests Table_Requests { get; set; }
   private static Requests Table_Requests_Develop { get; set; }

   #endregion

   #region Payments

   /// <summary>
   /// Chooses the instance the same way as GetTable_Send.
   /// </summary>
   public static Payments GetTable_Payments(StageEnum? stageKind = null) => (stageKind ?? DefaultStageKind) == StageEnum.Production ? Table_Payments : Table_Payments_Develop;
   private static Payments Table_Payments { get; set; }
   private static Payments Table_Payments_Develop { get; set; }

   /// <summary>
   /// Payment records are keyed by Signature alone, with no sort key on the table. Per-owner,
   /// time-ordered listing is done through the OwnerVatNumber/SignatureTimestamp index instead.
   /// </summary>
   public class Payments : DynamoDBTable {
	   public Payments(StageEnum stageKind) :  base(stageKind) {
         this.Name = GetTableNameByStage(stageKind);
		   this.PartitionKey = nameof(PaymentData.Signature);
         this.Index_OwnerVatNumber_SignatureTimestamp = new DynamoDBIndex(this) { 
            Name = "OwnerVatNumber-SignatureTimestamp-index",
            PartitionKey = nameof(PaymentData.OwnerVatNumber),
            SortKey = nameof(PaymentData.SignatureTimestamp)
         };

         this.Index_InvoiceGuid = new DynamoDBIndex(this) { 
            Name = "InvoiceGuid-index",
            PartitionKey = nameof(PaymentData.InvoiceGuid)
         };

         this.Index_TransactionId = new DynamoDBIndex(this) { 
            Name = "TransactionId-index",
            PartitionKey = nameof(PaymentData.TransactionId)
         }; 

         // Assigned after the three index properties so the array holds the created objects.
         this.Indexes = [Index_OwnerVatNumber_SignatureTimestamp, Index_InvoiceGuid, Index_TransactionId];
	   }

      public override string DefaultName => "Provider-Payments";

      public DynamoDBIndex Index_OwnerVatNumber_SignatureTimestamp { get; private set; }
      public DynamoDBIndex Index_InvoiceGuid { get; private set; }
      public DynamoDBIndex Index_TransactionId { get; private set; }

   }

   #endregion

   /// <summary>
   /// Filters the combined list by each table's StageKind, so Production returns the five
   /// production tables in registration order.
   /// </summary>
   public static DynamoDBTable[] GetTables(StageEnum stageKind) => Tables.Where(t => t.StageKind == stageKind).ToArray();
   private static DynamoDBTable[] Tables { get; set; }
}

#region Base

/// <summary>
/// Received-invoice table keyed by the recipient's VAT number and timestamp.
/// </summary>
public class Recipient : DynamoDBTable {
	public Recipient(StageEnum stageKind) :  base(stageKind) {
      this.Name = GetTableNameByStage(stageKind);
		this.PartitionKey = nameof(RecipientReceivedInvoice.VatNumber);
		this.SortKey = nameof(RecipientReceivedInvoice.Timestamp);
	}

   public override string DefaultName => "Provider-InvoiceReceived";
}

/// <summary>
/// Request log table keyed by request path and timestamp.
/// </summary>
public class Requests : DynamoDBTable {
	public Requests(StageEnum stageKind) :  base(stageKind) {
      this.Name = GetTableNameByStage(stageKind);
		this.PartitionKey = nameof(ProviderRequest.RequestPath);
		this.SortKey = nameof(ProviderRequest.Timestamp);
	}

   public override string DefaultName => "Provider-Requests";
}
#endregion
