// Stand-in for AWSSDK.RDS (Amazon RDS client; not served here). AWS can't be reached from here:
// every call fails with AmazonRDSException saying so. RDSAuthTokenGenerator makes the IAM database
// authentication token locally (a SigV4 pre-signed "connect" request), as it needs no service.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Amazon.RDS.Model;
using Amazon.Runtime;

namespace Amazon.RDS
{
    public class AmazonRDSException : AmazonServiceException
    {
        public AmazonRDSException(string message) : base(message) { }
    }

    public class AmazonRDSConfig
    {
        public RegionEndpoint RegionEndpoint { get; set; }
    }

    public class AmazonRDSClient : IDisposable
    {
        /// <summary>
        /// Both constructors ignore the credentials and the configuration and open nothing. The SDK
        /// client keeps them to sign every request and send it to the configured region.
        /// </summary>
        public AmazonRDSClient(AWSCredentials credentials, AmazonRDSConfig config) { }
        public AmazonRDSClient(string awsAccessKeyId, string awsSecretAccessKey, AmazonRDSConfig config) { }

        /// <summary>
        /// Each service call returns a task that has already failed with AmazonRDSException and
        /// sends no request, so awaiting it always throws. The SDK client sends the request and
        /// fails only on a service or network error.
        /// </summary>
        static Task<T> Unreachable<T>() => Task.FromException<T>(new AmazonRDSException("Amazon RDS can't be reached from here."));

        public Task<StopDBClusterResponse> StopDBClusterAsync(StopDBClusterRequest request, CancellationToken cancellationToken = default) => Unreachable<StopDBClusterResponse>();
        public Task<StartDBClusterResponse> StartDBClusterAsync(StartDBClusterRequest request, CancellationToken cancellationToken = default) => Unreachable<StartDBClusterResponse>();
        public Task<DescribeDBClustersResponse> DescribeDBClustersAsync(DescribeDBClustersRequest request, CancellationToken cancellationToken = default) => Unreachable<DescribeDBClustersResponse>();

        public void Dispose() { }
    }
}

namespace Amazon.RDS.Model
{
    public class DBCluster
    {
        public string DBClusterIdentifier { get; set; }
        public string DBClusterArn { get; set; }
        public string Status { get; set; }
        public string Endpoint { get; set; }
        public string Engine { get; set; }
    }

    public class StopDBClusterRequest : AmazonWebServiceRequest
    {
        public string DBClusterIdentifier { get; set; }
    }

    public class StopDBClusterResponse : AmazonWebServiceResponse
    {
        public DBCluster DBCluster { get; set; }
    }

    public class StartDBClusterRequest : AmazonWebServiceRequest
    {
        public string DBClusterIdentifier { get; set; }
    }

    public class StartDBClusterResponse : AmazonWebServiceResponse
    {
        public DBCluster DBCluster { get; set; }
    }

    public class DescribeDBClustersRequest : AmazonWebServiceRequest
    {
        public string DBClusterIdentifier { get; set; }
    }

    public class DescribeDBClustersResponse : AmazonWebServiceResponse
    {
        public List<DBCluster> DBClusters { get; set; } = new List<DBCluster>();
    }
}

namespace Amazon.RDS.Util
{
    public static class RDSAuthTokenGenerator
    {
        /// <summary>The token: host:port/?Action=connect&amp;DBUser=..., signed with SigV4 for service rds-db, valid 15 minutes.</summary>
        public static string GenerateAuthToken(AWSCredentials credentials, RegionEndpoint region, string hostname, int port, string dbUser)
        {
            var creds = credentials.GetCredentials();
            var now = DateTime.UtcNow;
            string date = now.ToString("yyyyMMdd", CultureInfo.InvariantCulture), stamp = now.ToString("yyyyMMddTHHmmssZ", CultureInfo.InvariantCulture);
            string scope = $"{date}/{region.SystemName}/rds-db/aws4_request";
            var query = new SortedDictionary<string, string>(StringComparer.Ordinal)
            {
                ["Action"] = "connect",
                ["DBUser"] = dbUser,
                ["X-Amz-Algorithm"] = "AWS4-HMAC-SHA256",
                ["X-Amz-Credential"] = creds.AccessKey + "/" + scope,
                ["X-Amz-Date"] = stamp,
                ["X-Amz-Expires"] = "900",
                ["X-Amz-SignedHeaders"] = "host",
            };
            if (creds.UseToken) query["X-Amz-Security-Token"] = creds.Token;
            string host = $"{hostname}:{port}";
            string canonicalQuery = string.Join("&", query.Select(kv => Uri.EscapeDataString(kv.Key) + "=" + Uri.EscapeDataString(kv.Value)));
            string canonicalRequest = $"GET\n/\n{canonicalQuery}\nhost:{host}\n\nhost\n{Hex(SHA256.Create().ComputeHash(new byte[0]))}";
            string toSign = $"AWS4-HMAC-SHA256\n{stamp}\n{scope}\n{Hex(SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(canonicalRequest)))}";
            byte[] key = Hmac(Encoding.UTF8.GetBytes("AWS4" + creds.SecretKey), date);
            key = Hmac(key, region.SystemName);
            key = Hmac(key, "rds-db");
            key = Hmac(key, "aws4_request");
            return $"{host}/?{canonicalQuery}&X-Amz-Signature={Hex(Hmac(key, toSign))}";
        }

        static byte[] Hmac(byte[] key, string data)
        {
            using (var h = new HMACSHA256(key)) return h.ComputeHash(Encoding.UTF8.GetBytes(data));
        }

        static string Hex(byte[] bytes) => string.Concat(bytes.Select(b => b.ToString("x2")));
    }
}
