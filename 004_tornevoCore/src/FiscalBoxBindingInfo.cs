/// <summary>
/// Binding state of the fiscal device; the short fields cap EFT/POS number and connection type at
/// 32767.
/// </summary>
public class FiscalBoxBindingInfo
{
    public string FiscalSerialNumber { get; set; }
    public string TerminalId { get; set; }
    public short EftposNumber { get; set; }
    public short ConnectionType { get; set; }
    public BindingStatus BindingStatus { get; set; }
    public bool ECREftPosBinded { get; set; }
    public bool SessionKeyAvailable { get; set; }
    public bool SessionKeyExchanged { get; set; }
}
