/*
 * Plain holder for a fiscal box signature, its QR code URL and timestamp.
 */
using System;

public class FiscalBoxSignature
{
    public string Signature { get; set; }
    public string QRCodeUrl { get; set; }
    public DateTime Timestamp { get; set; }
}
