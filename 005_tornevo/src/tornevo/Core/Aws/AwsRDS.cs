/*
 * Wraps an RDS client fixed to the EU West 1 region that stops, starts and lists DB clusters. Each
 * call blocks on the async SDK method and returns a Result holding either the cluster data or the
 * exception message. Both constructors also fetch an authorization token synchronously. Tokens
 * build up in a static list shared by every instance, and the last entry is treated as current.
 */
using Amazon;
using Amazon.RDS.Model;
using Amazon.RDS;
using tornevo.Core.API.Utils;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using tornevo.Core.API;
using System.ComponentModel.Design;
using Amazon.Runtime;

namespace tornevo.Core.Aws
{
    public class AwsRDS
    {

        public static AwsRDS AwsRds { get; set; }

        public Amazon.RDS.AmazonRDSClient client = null;

        /// <summary>
        /// Builds the client from a key pair, stores the server details in static state, then
        /// blocks on the token request; its Result is not inspected.
        /// </summary>
        public AwsRDS(alneria.Connectivity.DbServerDetails dbserver, string acceskey , string secretkey)
        {
            AmazonRDSConfig rds_config = new AmazonRDSConfig();
            rds_config.RegionEndpoint = RegionEndpoint.EUWest1;
            this.client = new AmazonRDSClient(acceskey, secretkey, rds_config);
            DbServer = dbserver;
            AsyncHelper.BlockUntilCompletion(() => GetRDSAuthorizationToken());
        }

        /// <summary>
        /// Same setup as the key-pair constructor, using session credentials instead.
        /// </summary>
        public AwsRDS(alneria.Connectivity.DbServerDetails dbserver, SessionAWSCredentials credentials)
        {
            AmazonRDSConfig rds_config = new AmazonRDSConfig();
            rds_config.RegionEndpoint = RegionEndpoint.EUWest1;
            this.client = new AmazonRDSClient(credentials, rds_config);
            DbServer = dbserver;
            AsyncHelper.BlockUntilCompletion(() => GetRDSAuthorizationToken());
        }


        private static string db_cluster_identifier = "arn:aws:rds:eu-west-1:123456789012:cluster:database-2";
        internal static string PublicAccessKeyId = "";
        internal static string PublicSecretAccessKey = "";

        /// <summary>
        /// Shared by all instances; the newest token is the last element.
        /// </summary>
        static List<AWSAuthToken> auth_tokens = new System.Collections.Generic.List<AWSAuthToken>();

        /// <summary>
        /// Static, so each constructor call replaces the server details that every instance uses.
        /// </summary>
        private static alneria.Connectivity.DbServerDetails? DbServer { get; set; }
        /// <summary>
        /// Null while the token list is empty.
        /// </summary>
        private static AWSAuthToken authToken
        {
            get
            {
                return auth_tokens.LastOrDefault();
            }
        }

        /// <summary>
        /// Passes the current server, the latest token or null, and the shared list itself to
        /// AwsHelper.
        /// </summary>
        public async Task<Result<AWSAuthToken?>> GetRDSAuthorizationToken()
        {
            var result = await AwsHelper.GetRDSAuthorizationToken(DbServer, authToken, auth_tokens);
            return result;
        }

        public Result<DBCluster?> StopDBCluster(string dbclusteridentifier = null)
        {
            // A null argument falls back to the default cluster ARN stored in the class.
            dbclusteridentifier = dbclusteridentifier ?? db_cluster_identifier;
            var result = new Result<DBCluster?>();
            try
            {
                // .Result wraps SDK failures in an AggregateException, so the message recorded
                // below is the wrapper's.
                var status  = this.client.StopDBClusterAsync(new StopDBClusterRequest()
                {
                    DBClusterIdentifier = dbclusteridentifier
                }).Result;
               result.Object = status.DBCluster;
            }
            catch (Exception ex)
            {
                result.AddError(ex.Message);
                Log.Exc(ex);
            }
            return result;
        }

        public Result<DBCluster?> StartDBCluster(string dbclusteridentifier = null)
        {
            dbclusteridentifier = dbclusteridentifier ?? db_cluster_identifier;
            var result = new Result<DBCluster?>();
            try
            {
                var status = this.client.StartDBClusterAsync(new StartDBClusterRequest()
                {
                    DBClusterIdentifier = dbclusteridentifier
                }).Result;
                result.Object = status.DBCluster;
            }
            catch (Exception ex)
            {
                result.AddError(ex.Message);
                Log.Exc(ex);
            }
            return result;
        }

        public Result<List<DBCluster>?> ListDBClusters(string dbclusteridentifier = null)
        {

            var result = new Result<List<DBCluster>?>();
            try
            {
                // An empty request describes the clusters in the region. GetResult rethrows the
                // original exception. Only the single response page is read, because no Marker is
                // sent.
                DescribeDBClustersResponse dbresult = this.client.DescribeDBClustersAsync(new DescribeDBClustersRequest()
                {

                }).GetAwaiter().GetResult();
                result.Object = dbresult.DBClusters;
            }
            catch (Exception ex)
            {
                result.AddError(ex.Message);
                Log.Exc(ex);
            }
            return result;
        }
    }
}
