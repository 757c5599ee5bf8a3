/*
 * Reads the current version of a Secrets Manager secret in EU West 1, parses its JSON string into
 * string key/value pairs and filters them by requested key names. GetSecrets does the fetch, parse
 * and filtering, and every other method builds on it. Some return raw pairs, others wrap the pairs
 * in a Result. With no keys, only the first pair of the secret comes back. Requested keys absent
 * from the secret are dropped silently. Service and parse exceptions propagate, because none of
 * the Result-returning methods catch them.
 */
using tornevo.Core.API;
using System.Text.Json;
using Amazon.CognitoIdentityProvider;
using Amazon.CognitoIdentityProvider.Model;
using Amazon.SecretsManager.Model;
using Amazon.SecretsManager;

namespace tornevo.Core.Aws;

public class AwsSecrets
{
    private AmazonSecretsManagerClient Client;
    public AwsSecrets(string aws_accessid,string aws_accesskey)
    {
        Client = new AmazonSecretsManagerClient(aws_accessid, aws_accesskey, Amazon.RegionEndpoint.EUWest1);
    }

    public async System.Threading.Tasks.Task<KeyValuePair<string, string>> GetSecret(string secretName,string key=null)
    {
        // A single key becomes a one-element filter; a null key means no filter, which yields only
        // the secret's first pair.
        var list = await GetSecrets(secretName, key is null ? null : new string[] { key });
        // An empty list gives the default pair, with null key and null value.
        return list.FirstOrDefault();
    }
    public async System.Threading.Tasks.Task<List<KeyValuePair<string, string>>> GetSecrets(string secretName, string[] keys = null)
    {
        // "AWSCURRENT" selects the version currently staged as current.
        var request = new GetSecretValueRequest
        {
            SecretId = secretName, // Set secret name or ARN from the AWS account
            VersionStage = "AWSCURRENT"
        };
        GetSecretValueResponse response;
        try
        {
            response = await Client.GetSecretValueAsync(request);
        }
        catch (Exception e)
        {
            throw e;
        }
        string secretString = response.SecretString; // Fetch the secret string
        // The secret string must be a JSON object whose values deserialize as strings.
        var dictAll = Newtonsoft.Json.JsonConvert.DeserializeObject<Dict<string>>(secretString);
        // Keys that do not occur in the secret simply produce no pair.
        var dict = new Dict<string>(dictAll.Where(x => keys == null || keys.Contains(x.Key)).ToDictionary(x => x.Key, x => x.Value));
        // Without a key filter only the first entry is kept.
        if (keys is null) return dict.Take(1).ToList();
        return dict.ToList();

    }
    /// <summary>
    /// Returns when key is specified the corresponding Value else the first entry of the secret
    /// </summary>
    public async System.Threading.Tasks.Task<Result<KeyValuePair<string, string>>> GetAwsSecret(string secretName, string? key = null)
    {
        var r = new Result<KeyValuePair<string, string>>();
        var r_list = await GetAwsSecrets(secretName, key is null ? null : new string[] { key });
        if (r.Check(r_list).Finished)
        {
            r.Object = r_list.Object.FirstOrDefault();
        }
        return r;
    }
    public async System.Threading.Tasks.Task<Result<Dict<string>>> GetAwsSecrets(string secretName, string[] keys = null)
    {
        var r = new Result<Dict<string>>();

        var list = await GetSecrets(secretName, keys);

        r.Object = new Dict<string>(list.ToDictionary(x => x.Key, x => x.Value));

        return r;
    }
    public static async System.Threading.Tasks.Task<Result<string>> GetAwsSecret(string accessKeyId, string secretAccessKey, string secretName)
    {
        Result<string> r = new();
        // A new client is created on every call of this static shortcut.
        var aws = new AwsSecrets(accessKeyId, secretAccessKey);

        r.Object = (await aws.GetSecret(secretName)).Value;
        return r;

    }
    public async System.Threading.Tasks.Task<Result<(string accessKeyId, string secretAccessKey)>> GetAwsIAMSecrets(string secretName)
    {
        Result<(string, string)> r = new();

        var list = await GetSecrets(secretName, new string[] { "accessKeyId", "secretAccessKey" });

        // The two positions follow the filtered pairs, not the key array; if either key is
        // missing, the list has fewer than two entries and the indexer throws.
        r.Object = new(list[0].Value, list[1].Value);
        return r;

    }
    /// <summary>
    /// Retrieves a pair of key-values with specified keys
    /// </summary>
    /// <param name="keys">A pair of keys</param>
    public async System.Threading.Tasks.Task<Result<(string secretLeft, string secretRight)>> GetSecretCreds(string secretName, (string key1, string key2) keys)
    {
        Result<(string, string)> r = new();

        // The tuple's keys are passed in the same way as the fixed IAM key names above, so the
        // same two-entry requirement applies.
        var list = await GetSecrets(secretName, new string[] { keys.key1, keys.key2 });

        r.Object = new(list[0].Value, list[1].Value);
        return r;
    }
}
