/*
 * Declares the contract for a signing box: initialisation from an application directory, status
 * checks, invoice signing and Z-report creation that return strings, setting a key and details,
 * reading device details, time and version, and events raised around connection attempts and work.
 */
using System;



namespace DaltaVio.SignBox
{
    /// <summary>
    /// ConnectionAttempted and ConnectionAttemptingStep use this handler with BoxConnectionArgs,
    /// while ConnectionAttempting, StartWorking and EndWorking use plain EventHandler.
    /// </summary>
    public delegate void SignBoxEventHandler(object sender,BoxConnectionArgs e);



    public interface IBox
    {

        void Init(string appdir);

        void CheckStatus(bool tryall, bool firesuccess);

        string MakeZReport(ZRequest zrequest);

        string SignInvoice(InvoiceData idata);

        void SetMinistryKey(string key);

        string SetDetails(string[] lines);

        string BoxFiles { get; }

        string BoxBackupFiles { get; }

        string SerialNo { get; }


        int ChangesLeft { get; }

        string GetDetails(bool forceget);

        string VersionInfo { get; }

        DateTime GetTime();

        long CurrentVersion { get; }

        BoxStatusEnum BoxStatus { get; }

        void RequestStop();

        string BoxError { get;}


        event SignBoxEventHandler ConnectionAttempted;

        event EventHandler ConnectionAttempting;

        event SignBoxEventHandler ConnectionAttemptingStep;

        event EventHandler StartWorking;

        event EventHandler EndWorking;
    }







}
