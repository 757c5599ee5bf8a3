namespace tornevo.Core.Registration
{
    /// <summary>
    /// The licence status of the installation (UserRegInfo.Status).
    /// </summary>
    public enum StatusEnum
    {
        NOT_ACTIVATED = 0,
        ACTIVE,
        TRIAL_ACTIVE,
        TRIAL_EXPIRED,
        EXPIRED,
        BLOCKED,
        OnlyUpdateAvailable,

        // The names the desktop program's start, backup and splash screens use.
        Active = ACTIVE,
        Authorized = ACTIVE,
        Expired = EXPIRED,
        Trial = TRIAL_ACTIVE,
        Unregistered = NOT_ACTIVATED,
        Invalid = BLOCKED,
    }

    /// <summary>
    /// Whether, and why, the data may only be read (UserRegInfo.IsReadOnlyMode).
    /// </summary>
    public enum ReadOnlyModeEnum
    {
        NO = 0,
        ALTERNATIVE_OWNER_READONLY,
        STATUS_EXPIRED,

        NoRestriction = NO,
        ReadOnlyDueToAlternativeOwner = ALTERNATIVE_OWNER_READONLY,
        ReadOnlyDueToStatus = STATUS_EXPIRED,
    }

    /// <summary>
    /// Features a product key enables beyond its modules (the key's "features2" value, by name).
    /// </summary>
    [System.Flags]
    public enum ExtraFeaturesEnum
    {
        None = 0,
        ONLY_REMOTE_ACCESS = 1 << 0,
    }
}
