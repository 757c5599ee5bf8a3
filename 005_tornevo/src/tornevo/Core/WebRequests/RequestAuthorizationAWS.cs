/*
 * Authorizes HTTP requests by signing each one through an AWSV4SignatureGenerator built from an
 * access key, a secret key and a region.
 */
using System;
using System.Net.Http;

namespace tornevo.Core.WebRequests
{
    public class RequestAuthorizationAWS : RequestAuthorization
    {
        private readonly AWSV4SignatureGenerator _signatureGenerator;
        private readonly string _region;

        public RequestAuthorizationAWS(string accessKey, string secretKey, string region)
        {
            _signatureGenerator = new AWSV4SignatureGenerator(accessKey, secretKey, region);
            _region = region;
            Type = AuthorizationTypes.AWS_IAM;
        }

        public RequestAuthorizationAWS(Amazon.Runtime.ImmutableCredentials credentials, string region) 
            : this(credentials.AccessKey, credentials.SecretKey, region) { }

        /// <summary>
        /// Returns no fixed value, because the header has to be computed from each request.
        /// </summary>
        public override string AuthorizationValue => null;

        /// <summary>
        /// The request can be passed in here or set earlier. Without either one, signing throws
        /// InvalidOperationException.
        /// </summary>
        public override System.Net.Http.Headers.AuthenticationHeaderValue ToHeaderAuthorizationValue(HttpRequestMessage? currentRequest)
        {
            if (currentRequest != null) SetCurrentRequest(currentRequest);
            if (_currentRequest == null) throw new InvalidOperationException("Request must be set before signing");
            
            return _signatureGenerator.SignRequest(_currentRequest);
        }

        public override string Describe() => "AWS IAM Authorization (Region: " + _region + ")";
    }
}
