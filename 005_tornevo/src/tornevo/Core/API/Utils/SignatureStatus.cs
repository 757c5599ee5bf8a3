namespace tornevo.Core.API.Utils
{
    public enum SignatureStatus
    {
        /// <summary>
        /// Values are spaced by ten, and Cancelled and Rejected start at 110. This leaves room to
        /// insert states without renumbering.
        /// </summary>
        None = 0,
        Pending = 10,
        Verified = 20,
        Accepted = 30,
        Cancelled = 110,
        Rejected = 120
    }

}
