// Stand-in for the AlgoBox fiscal device driver (AlgoDll3.Box, a vendor COM library).
// No fiscal box is attached here: every device call leaves the failure code NoDevice and a message
// in its result parameters, so the project's AlgoBox reports "not connected" as it does without a box.
namespace AlgoDll3
{
    public class Box
    {
        public const short NoDevice = -1;

        static string Message(string box) => "AlgoBox: no fiscal box answers" + (string.IsNullOrEmpty(box) ? "" : " at " + box) + ".";

        static void Fail(string box, ref short result, ref string exresult)
        {
            result = NoDevice;
            exresult = Message(box);
        }

        public bool createTaxFiles { get; set; }

        public eFiles3.clsrecordHeader eRecord { get; set; } = new eFiles3.clsrecordHeader();

        public string loadDocumentType() => null;

        public void activateApplication(string serialnumber) { }

        public void activateDebug() { }

        public void DeActivateDebug() { }

        public void GetDllPath(ref string DllPath, ref string boxfiles) { }

        public void zStatusView(string serialNumber) { }

        public void eFilesView(string serialNumber, string filter) { }

        public void GetVersionInfo(ref string Port, ref short Result, ref string Exresult, ref bool SupressError_, ref string Pass) => Fail(Port, ref Result, ref Exresult);

        public void CheckBoxSystem(ref string boxip, ref short sc, ref string sm, ref bool ss, ref string pass) => Fail(boxip, ref sc, ref sm);

        public void getESEND(string port, ref string vatOwner, ref string companyName, ref byte bActivate, ref string URLAddr_Port, ref string QRUrl, ref short Result, ref string Exresult, ref bool SupressError_) => Fail(port, ref Result, ref Exresult);

        public void getEsendUpdate(string port, ref string sMessageerror, ref string sUrlUpdate, ref short nAction, ref string resultmessage, ref bool supresserror) => Fail(port, ref nAction, ref resultmessage);

        public void MakeZReport(ref string Port, ref short Result, ref string Exresult, ref bool SupressError_, ref string Pass, ref short clearPendingTOKEN) => Fail(Port, ref Result, ref Exresult);

        public void SendCommand_(ref string Port, ref string CmdString, ref short Result, ref string Exresult, ref bool SupressError_, ref string Pass) => Fail(Port, ref Result, ref Exresult);

        public void Sign_(ref string Port, string Filename_, ref short result_code, ref string exResult, ref bool SupressError_, ref string qrcodeurl, ref bool dos, ref string sPayments, ref bool QRErrorNotFatal) => Fail(Port, ref result_code, ref exResult);

        public void getHeader(string boxIp, ref string s9, ref short printType9, ref string s10, ref short printType10, ref string s11, ref short printType11, ref string s12, ref short printType12, ref string s13, ref short printType13, ref string s14, ref short printType14, ref string s15, ref short printType15, ref string s16, ref short printType16, ref short retval, ref short remining_Changes, ref string extext, ref bool suppressError) => Fail(boxIp, ref retval, ref extext);

        public void setHeader(string boxIp, string s9, short printType9, string s10, short printType10, string s11, short printType11, string s12, short printType12, string s13, short printType13, string s14, short printType14, string s15, short printType15, string s16, short printType16, ref short result, ref string exResult, ref bool supressError_) => Fail(boxIp, ref result, ref exResult);

        public void getFooter(string boxIp, ref string s9, ref short printType9, ref string s10, ref short printType10, ref string s11, ref short printType11, ref string s12, ref short printType12, ref string s13, ref short printType13, ref string s14, ref short printType14, ref short retval, ref string extext, ref bool suppressError) => Fail(boxIp, ref retval, ref extext);

        public void setFooter(string boxIp, string s9, short printType9, string s10, short printType10, string s11, short printType11, string s12, short printType12, string s13, short printType13, string s14, short printType14, ref short result, ref string exResult, ref bool supressError_) => Fail(boxIp, ref result, ref exResult);

        public void getPaymentType(string boxIp, short paymentNumber, ref string desc, ref short type, ref string flags, ref string comments, ref string sumday, ref string sumtotal, ref string cashin, ref string cashout, ref short result, ref string exResult, ref bool suppressErrors) => Fail(boxIp, ref result, ref exResult);

        public void setPaymentType(string boxIp, short paymentNumber, ref string desc, ref short type, ref string flags, ref string comments, ref short result_code, ref string exResult, ref bool supressError_) => Fail(boxIp, ref result_code, ref exResult);

        public void delPaymentType(string boxIp, short paymentNumber, ref short result_code, ref string exResult, ref bool suppressError) => Fail(boxIp, ref result_code, ref exResult);

        public void getVatCategories(string boxIp, ref string vat_A, ref string vat_B, ref string vat_C, ref string vat_D, ref string vat_E, ref short result_code, ref string exresult, ref bool suppresError) => Fail(boxIp, ref result_code, ref exresult);

        public void setVatCategories(string boxIp, string vat_A, string vat_B, string vat_C, string vat_D, string vat_E, ref short result_code, ref string exResult, ref bool suppressError) => Fail(boxIp, ref result_code, ref exResult);

        public void issueToken(ref string boxIp, string docuid, string documentType, string amount, short operatornumber, string documentorder, string terminalid, short transactiontype, ref short result_code, ref string exResult, ref bool supressError_, ref string pass) => Fail(boxIp, ref result_code, ref exResult);

        public void readToken(ref string boxIp, string documentUqid, ref short result_code, ref string exResult, ref bool supressError_, ref string pass) => Fail(boxIp, ref result_code, ref exResult);

        public void listToken(ref string boxIp, string terminalId, ref short result_code, ref string exResult, ref bool supressError_, ref string pass) => Fail(boxIp, ref result_code, ref exResult);

        public void closeToken(ref string boxIp, string docuid, short documentType, string amount, string documentorder, string terminalid, short transactiontype, string eftTransData, ref short result_code, ref string exResult, ref bool supressError_, ref string pass) => Fail(boxIp, ref result_code, ref exResult);

        public void cancelToken(ref string boxIp, string docuid, short documentType, string amount, string documentorder, string terminalid, short transactiontype, ref short result_code, ref string exResult, ref bool supressError_, ref string pass) => Fail(boxIp, ref result_code, ref exResult);

        public void clearAllTokens(ref string boxIp, ref short result_code, ref string exResult, ref bool supressError_, ref string pass) => Fail(boxIp, ref result_code, ref exResult);

        public void getEFTPOS(string boxIp, ref string IpAddressPort, short EftposNumber, ref byte isActive, ref string descr, ref short result_code, ref string exresult, ref bool suppresError, ref short connType, ref short timeOut, ref short protocolVar, ref string mdwAcqId, ref string mdwTId, ref string EftTrans, ref short bmp1, ref short bmp2, ref short bmp3, ref short bmp4, ref short bmp5, ref short bmp6, ref short conn_Type) => Fail(boxIp, ref result_code, ref exresult);

        public void setEFTPOS(string boxIp, string boxIpAddress, short EftposNumber, byte isActive, string descr, ref short result_code, ref string exResult, ref bool suppressError_, short conntype, short timeOut, short protocolVar, string mdwAcqId, string mdwTId, string EftTrans, short bmp1, short bmp2, short bmp3, short bmp4, short bmp5, short bmp6, short conn_Type) => Fail(boxIp, ref result_code, ref exResult);

        public void delEFTPOS(string boxIp, ref short eftposNumber, ref short result_code, ref string exResult, ref bool suppressError) => Fail(boxIp, ref result_code, ref exResult);

        public void checkEFTPOS(string boxIp, ref short eftposNumber, byte init, ref short result_code, ref string exResult, ref bool suppressError) => Fail(boxIp, ref result_code, ref exResult);

        public void setEFTPOS_ERP(string boxIp, short EftposNumber, byte currentRow, byte printSummary, string TerminalId, ref short result_code, ref string exResult, ref bool supressError_) => Fail(boxIp, ref result_code, ref exResult);

        public void doEftPayment(ref string boxIp, short docType, string docNumber, string amount, string paymentDescription, short eftPosNumber, short transactionType, ref short result_code, ref string exResult, ref bool suppressError, ref string pass) => Fail(boxIp, ref result_code, ref exResult);
    }
}
