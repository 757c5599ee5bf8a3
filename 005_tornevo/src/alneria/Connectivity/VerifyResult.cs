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
        // The names the SQL CE engine check (SqlEngine.SafeVerify) sets are the same findings as
        // the names the checks (VerifyResultExtensions) read.
        VerifiedExStatus = IsVerifiedReal,
        FailedVerificationExStatus = IsNotVerifiedReal,
        TrialVersionExStatus = ConsideredAsTrial,
        TrialVersionDetectionErrorExStatus = 1 << 8,
        MissingPasswordExStatus = CannotGetPassword,
        ErrorIsSqlCEExStatus = IsNotSqlCe,
        BigEnoughForExStatus = IsBigEnough,
        VerifedByHeaderDataExStatus = IsVerifiedSafe,
        VerifiedForRealExStatus = IsNotBigEnough,
    }
}
