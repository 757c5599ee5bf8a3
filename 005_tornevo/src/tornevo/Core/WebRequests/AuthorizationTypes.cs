using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.WebRequests
{
    /// <summary>
    /// The authorization scheme of a request; the short description is the scheme written in the
    /// Authorization header.
    /// </summary>
    public enum AuthorizationTypes
    {
        [ORM.Model.Attributes.ShortDescription("Basic")]
        Basic,
        [ORM.Model.Attributes.ShortDescription("Bearer")]
        Bearer,
        [ORM.Model.Attributes.ShortDescription("Bearer")]
        JWT,
        [ORM.Model.Attributes.ShortDescription("Bearer")]
        AmxCredentialsToken,
        [ORM.Model.Attributes.ShortDescription("AWS4-HMAC-SHA256")]
        AWS_IAM,
    }
}
