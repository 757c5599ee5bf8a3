using System;
using tornevo.Core.ORM.Model.AADE.B2G;

/// <summary>
/// Event args for when BT10 is generated successfully
/// </summary>
public class BT10GeneratedEventArgs : EventArgs
{
    public string BT10String { get; }
    public InvoiceReferenceData ReferenceData { get; }
    
    /// <summary>
    /// Both values are stored as given and cannot change afterwards, so every handler sees the same
    /// string and reference data.
    /// </summary>
    public BT10GeneratedEventArgs(string bt10String, InvoiceReferenceData referenceData)
    {
        BT10String = bt10String;
        ReferenceData = referenceData;
    }
}
