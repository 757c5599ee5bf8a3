using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.WebRequests
{
    /// <summary>
    /// The authorization scheme of a request; the short description is the scheme written in the
    /// Authorization header.
    /// </summary>
    public enum AuthorizationTypes
    {
        [ShortDescription("Basic")]
        Basic,
        [ShortDescription("Bearer")]
        Bearer,
        [ShortDescription("Bearer")]
        JWT,
        [ShortDescription("Bearer")]
        AmxCredentialsToken,
        [ShortDescription("AWS4-HMAC-SHA256")]
        AWS_IAM,
    }
}
