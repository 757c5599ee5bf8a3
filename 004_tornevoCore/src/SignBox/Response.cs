
/*
 * Holds the device result code with its description, an API wrapper around it, and a set of device
 * status flags. ErrorReason maps the code through Utils.commandProtocolErrors.
 */
namespace tornevo.Core.SignBox;

public class Response {
	public int Result { get; set; }
	public string Description { get; set; }
	/// <summary>
	/// Codes missing from the map give "Unknown error"; the text is looked up again on each read.
	/// </summary>
	public string ErrorReason { get => Utils.commandProtocolErrors.ContainsKey(Result) ? Utils.commandProtocolErrors[Result] : "Unknown error"; }
}
public class ApiResponse {
	public Response Response { get; set; }

}

public class DeviceStatus {
	public bool DeviceBusy { get; set; }
	public bool SdDisconnected { get; set; }
	public bool PaperEnd { get; set; }
	public bool PrinterOffline { get; set; }
	public bool InMenu { get; set; }
	public bool FiscalDisconnected { get; set; }
	public bool BatteryWarning { get; set; }
	public bool Reserved { get; set; }
}
