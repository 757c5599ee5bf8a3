using System;

namespace alneria.Connectivity
{
    /// <summary>
    /// What the check of a database file found. Each value is one bit, so the findings of one
    /// check are combined with |.
    /// </summary>
    [Flags]
    public enum VerifyResult
    {
        None = 0,
        IsVerifiedReal = 1 << 0,
        IsNotVerifiedReal = 1 << 1,
        IsVerifiedSafe = 1 << 2,
        IsBigEnough = 1 << 3,
        IsNotBigEnough = 1 << 4,
        ConsideredAsTrial = 1 << 5,
        IsNotSqlCe = 1 << 6,
        CannotGetPassword = 1 << 7,
        VerifiedExStatus = 1 << 8,
        FailedVerificationExStatus = 1 << 9,
        TrialVersionExStatus = 1 << 10,
        TrialVersionDetectionErrorExStatus = 1 << 11,
        MissingPasswordExStatus = 1 << 12,
        ErrorIsSqlCEExStatus = 1 << 13,
        BigEnoughForExStatus = 1 << 14,
        VerifedByHeaderDataExStatus = 1 << 15,
        VerifiedForRealExStatus = 1 << 16,
    }
}
