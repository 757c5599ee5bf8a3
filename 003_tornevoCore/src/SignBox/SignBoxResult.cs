namespace tornevo.Core.SignBox
{
    public enum SignBoxResult
    {
        // If all ok during checks
        OK = 0,
        // For installer version checks
        OlderDllVersion = -998,
        /// <summary>
        /// Result codes are zero for success and negative for failures; keep new failure codes
        /// negative so a sign test still separates them.
        /// </summary>
        WrongModelVersion = -997,
        UpdateServerError= -999

    }
}
