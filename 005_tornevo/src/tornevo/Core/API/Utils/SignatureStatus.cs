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
        // States of a payment signature and of its transaction (payment providers, POS).
        NotSigned = 5,
        NotPublished = 40,
        SignedOk = 50,
        Preloaded = 60,
        PaymentRequest = 70,
        AwaitingTransaction = 80,
        InsuficientPayment = 90,
        PaymentSucceded = 100,
        PaymentSuccededFinishedConfirmed = 105,
        Cancelled = 110,
        Rejected = 120,
        SignatureExpired = 130,
    }

}
