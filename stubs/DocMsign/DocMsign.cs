// Stand-in for DocMsign, the native library of the RBS electronic signature device (ESD).
// No device is attached here: selecting a device and every device call return the positive error
// code NoDevice (positive codes are device errors for the library's callers), and
// VB_FSL_ErrorToString turns it into text.
public static class DocMsign
{
    public const short NoDevice = 1;

    static string selected = "";

    public static void VB_FSL_DisableCheckZFiles(int disable) { }
    public static void VB_FSL_SetDebug(int debug) { }
    public static void FSL_SetLanguage(int language) { }
    public static void VB_FSL_SetProgress(int progress) { }
    public static void VB_FSL_ErrorsUI(int showerrors) { }
    public static void FSL_SetBackup(string backuppath) { }

    public static short CVB_FSL_SelectDevice(string serialnumber, int linktype, string address, string filespath, byte comport)
    {
        selected = linktype == 1 ? "COM" + comport : address;
        return NoDevice;
    }

    public static short CVB_FSL_ReleaseDevice() => 0;

    public static void VB_FSL_ErrorToString(short code, ref string text, int maxlength)
    {
        text = code == 0 ? "" : code == NoDevice ? "No signature device answers" + (string.IsNullOrEmpty(selected) ? "" : " at " + selected) + "." : "Device error " + code + ".";
        if (text.Length > maxlength) text = text.Substring(0, maxlength);
    }

    public static short CRegisterDevice(string serialkey, int mode) => NoDevice;
    public static short CVB_FSL_IssueZreport() => NoDevice;
    public static short CVB_FSL_SignDocument(string filename, ref string signature) => NoDevice;
    public static short CVB_FSL_InvData(string vatNumberIssue, string vatNumberReceive, string citizenCard, string documentType, string seira, string documentNumber, string netVatA, string netVatB, string netVatC, string netVatD, string netVatE, string sumVatA, string sumVatB, string sumVatC, string sumVatD, string sumDocument, string currency, ref string signature) => NoDevice;
    public static short CVB_FSL_GetStat(ref string status) => NoDevice;
    public static short CVB_FSL_PopupControl() => NoDevice;
    public static short Upload_STXT_FILE(ref int responsecode, string server, int port, string user, string password, string ministrykey) => NoDevice;
    public static short N_FSL_Get_E_Range(string datapath, string date_start, string date_end, string zno_start, string zno_end, int byznumber) => NoDevice;
}
