using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.ORM.Model;

#region FileIdentifierEnum
/// <summary>
/// Voyager edoc file type. This is set on the edoc.type field
/// </summary>
public enum FileIdentifierEnum
{
  /// <summary>
  /// Values are implicit and are written to edoc.type, so reordering changes stored file types.
  /// </summary>
  [Common("Invoice PDF", "PDF", ".pdf")]
  PDF_Invoice,

  [Common("Source Invoice", "invoicedata")]
  InvoiceSource,

  [Common("myDATA request", null, "-mydata.xml")]
  XML_myDATARequest,

  [Common("e-Invoice XML", null, ".xml")]
  XML_eInvoice,

  [Common("QR Code Image", null, ".png")]
  Image_QRCode
}
#endregion
