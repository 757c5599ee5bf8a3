/*
 * Plain data holders for AWS Lambda function details, versions, tags and configurations, with a
 * few methods that format the detail fields into short display strings.
 */
using Amazon.Lambda.Model;

namespace tornevo.Core.DataTypes.Entities.External.Aws;
public class LambdaDetailedInfo
{
    public string Name { get; set; }
    public string Arn { get; set; }
    public string Handler { get; set; }
    public int Memory { get; set; }
    public int Timeout { get; set; }
    public long CodeSize { get; set; }
    public string LastModified { get; set; }
    public string VersionUpdateTime { get; set; }
    public string State { get; set; }
    public string StateReason { get; set; }
    public string Version { get; set; }
    public List<LambdaVersionInfo> Versions { get; set; }
    public string FunctionUrl { get; set; }
    public int? ReservedConcurrency { get; set; }
    public int? ProvisionedConcurrency { get; set; }

    public string GetBasicInfo() => $"{Name} ({Handler}) - {Memory}MB, {Timeout}s";
    public string GetVersionInfo() => $"Version {Version} (Updated: {VersionUpdateTime})";
    /// <summary>
    /// Only the exact state "Active" prints alone; any other state, e.g. "Pending", prints as
    /// "Pending: " followed by StateReason.
    /// </summary>
    public string GetStateInfo() => State == "Active" ? State : $"{State}: {StateReason}";
    /// <summary>
    /// Null concurrency values print as N/A, so Reserved 10 with no provisioned value gives
    /// "Reserved: 10, Provisioned: N/A".
    /// </summary>
    public string GetConcurrencyInfo() => $"Reserved: {ReservedConcurrency?.ToString() ?? "N/A"}, " +
                                           $"Provisioned: {ProvisionedConcurrency?.ToString() ?? "N/A"}";
}

public class LambdaVersionInfo
{
    public string Version { get; set; }
    public List<string> Aliases { get; set; }
    public string Description { get; set; }
    public string LastModified { get; set; }
    public string RelativeTime { get; set; }
}

public class LambdaFunctionTags
{
    public string FunctionArn { get; set; }
    public Dictionary<string, string> Tags { get; set; }
}

public class LambdaFunctionVersion
{
    public string FunctionName { get; set; }
    /// <summary>
    /// Uses the Lambda SDK's FunctionConfiguration type directly instead of copying its fields.
    /// </summary>
    public FunctionConfiguration Configuration { get; set; }
}
