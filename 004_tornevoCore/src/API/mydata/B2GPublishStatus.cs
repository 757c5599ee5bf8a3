namespace tornevo.Core.API.mydata;

/// <summary>
/// 0 → Pending
/// 2 → Transmitted
/// 3 → Processing
/// 4 → Paid
/// 5 → Rejected
/// 6 → UnderQuery
/// </summary>
public enum B2GPublishStatus
{
    /// <summary>
    /// Further processing required for transmission to B2G platform 
    /// </summary>
    Pending = 0,

    /// <summary>
    /// Sending has no entry in the summary list above.
    /// </summary>
    Sending = 1,

    /// <summary>
    /// Transmitted to B2G platform, status not yet known
    /// </summary>
    Transmitted = 2,

    /// <summary>
    /// Processing
    /// </summary>
    Processing = 3,

    /// <summary>
    /// Invoice paid
    /// </summary>
    Paid = 4,

    /// <summary>
    /// Invoice rejected
    /// </summary>
    Rejected = 5,

    /// <summary>
    /// Invoice under query
    /// </summary>
    UnderQuery = 6,

    /// <summary>
    /// Values 10 to 12 leave a gap after 6; new in-flow states can go into 7 to 9 without
    /// colliding.
    /// </summary>
    Failed = 10,

    Published = 11,

    Error = 12
}
