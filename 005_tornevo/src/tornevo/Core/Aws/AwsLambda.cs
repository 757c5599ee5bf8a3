/*
 * Wraps an AWS Lambda client fixed to the EU West 1 region and offers invocation plus read-only
 * inspection calls. All of them except InvokeAsync catch exceptions, record the message on the
 * returned Result and log it, leaving Object unassigned. The list methods follow NextMarker
 * pagination until it comes back null, while the per-name methods send one request per input name
 * in sequence. GetLambdasDetails chains these: it lists every function, fetches their tags,
 * optionally filters by tag, then gathers URLs, reserved concurrency, versions and aliases into
 * one record per function.
 */
using tornevo.Core.API;
using tornevo.Core.DataTypes.Entities.External.Aws;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace tornevo.Core.Aws;

public class AwsLambda
{
	internal static string PublicAccessKeyId = "";
	internal static string PublicSecretAccessKey = "";
	/// <summary>
	/// Both constructors set this client, and every method below uses it.
	/// </summary>
	public Amazon.Lambda.AmazonLambdaClient client = null;

	public AwsLambda(string accessid, string accesskey)
	{
		client = new Amazon.Lambda.AmazonLambdaClient(accessid, accesskey, Amazon.RegionEndpoint.EUWest1);
	}
	public AwsLambda(Amazon.Runtime.SessionAWSCredentials credentials)
	{
		client = new Amazon.Lambda.AmazonLambdaClient(credentials, Amazon.RegionEndpoint.EUWest1);
	}
	/// <summary>
	/// Creates temp tokens to send email using AWS
	/// </summary>
	/// <param name="userafm"></param>
	/// <param name="jsonfrom"></param>
	/// <param name="jsonto"></param>
	/// <returns></returns>
	public Result<string> CreateTemporaryTokens(string userafm, string jsonfrom, string jsonto)
	{
		var res = new Result<string>();

		try
		{
			// The three arguments are spliced in unquoted, so each must already be a JSON value; a
			// string user id must arrive with its own quotes, e.g. "\"123\"".
			var task = this.client.InvokeAsync(new Amazon.Lambda.Model.InvokeRequest
			{
				FunctionName = "assumeRoleToSendEmail",
				Payload = "{\"user\": " + (userafm) + ", \"from\": " + (jsonfrom) + ", \"to\": " + (jsonto) + "}"
			});
			// ensure we wait for result
			var s = task.Status;
			// Blocking here makes the method synchronous; a failed task throws an
			// AggregateException, so the recorded message is the wrapper's, not the inner service
			// error's.
			task.Wait();
			var buffer2 = task.Result.Payload.ToArray();
			// The raw response body of the function is returned as text, decoded byte by byte as
			// ASCII.
			res.Object = System.Text.Encoding.ASCII.GetString(buffer2);
		}
		catch (Exception exc)
		{
			res.AddError(exc.Message);
			Log.Exc(exc);
		}
		return res;
	}

	/// <summary>
	/// invoke a lambda function
	/// </summary>
	/// <param name="lambdafunction"></param>
	/// <param name="json_string"></param>
	public Result InvokeAsync(string lambdafunction, string json_string)
	{
		var res = new Result();
		Amazon.Lambda.Model.InvokeResponse response = null;
		var request = new Amazon.Lambda.Model.InvokeRequest()
		{

			FunctionName = lambdafunction,
			Payload = json_string,

		};

		// Despite the name this blocks on the async call, and with no try/catch any service or
		// network error propagates to the caller.
		response = this.client.InvokeAsync(request).GetAwaiter().GetResult();
		// For example "resize: 200 OK", pairing the numeric function status code with the HTTP
		// status name.
		var s = lambdafunction + ": " + response.StatusCode.ToString() + " " + response.HttpStatusCode.ToString();
		Log.WriteLine(s); // Log also writes to Log.ConsoleOut when one is set
		res.AddError(s);
		return res;

	}

	/// <summary>
	/// Lists all Lambda functions in the AWS account
	/// </summary>
	public async Task<Result<List<Amazon.Lambda.Model.FunctionConfiguration>>> ListAllLambdaFunctions()
	{
		var res = new Result<List<Amazon.Lambda.Model.FunctionConfiguration>>();
		try
		{
			var functions = new List<Amazon.Lambda.Model.FunctionConfiguration>();

			// A null marker requests the first page, and each response's NextMarker points to the
			// next; a null NextMarker ends the loop.
			string marker = null;
			do
			{
				var request = new Amazon.Lambda.Model.ListFunctionsRequest
				{
					Marker = marker
				};
				var response = await this.client.ListFunctionsAsync(request);
				functions.AddRange(response.Functions);
				marker = response.NextMarker;

			} while (marker != null);

			res.Object = functions;

			return res;
		}
		catch (Exception exc)
		{
			res.AddError(exc.Message);
			Log.Exc(exc);

		}
		return res;
	}



	/// <summary>
	/// Gets tag information for multiple Lambda functions
	/// </summary>
	public async Task<Result<List<LambdaFunctionTags>>> GetLambdaTags(List<string> functionArns)
	{
		var res = new Result<List<LambdaFunctionTags>>();
		try
		{
			var tagsList = new List<LambdaFunctionTags>();

			// One ListTags call per ARN, awaited one after another; a failure on any ARN abandons
			// the whole list rather than returning partial tags.
			foreach (var arn in functionArns)
			{
				var request = new Amazon.Lambda.Model.ListTagsRequest
				{
					Resource = arn
				};
				var response = await this.client.ListTagsAsync(request);
				tagsList.Add(new LambdaFunctionTags
				{
					FunctionArn = arn,
					Tags = response.Tags
				});
			}

			res.Object = tagsList;
			return res;
		}
		catch (Exception exc)
		{
			res.AddError(exc.Message);
			Log.Exc(exc);
		}
		return res;
	}

	/// <summary>
	/// Gets the latest version configuration for a list of Lambda functions
	/// </summary>
	public Result<List<LambdaFunctionVersion>> GetLatestLambdaVersions(List<string> functionNames)
	{
		var res = new Result<List<LambdaFunctionVersion>>();
		try
		{
			var versions = new List<LambdaFunctionVersion>();

			foreach (var functionName in functionNames)
			{
				var request = new Amazon.Lambda.Model.GetFunctionRequest
				{
					FunctionName = functionName
				};

				// Blocks on each request in turn, so this method is synchronous unlike its
				// neighbours.
				var response = this.client.GetFunctionAsync(request).GetAwaiter().GetResult();
				versions.Add(new LambdaFunctionVersion
				{
					FunctionName = functionName,
					Configuration = response.Configuration
				});
			}

			res.Object = versions;
			return res;
		}
		catch (Exception exc)
		{
			res.AddError(exc.Message);
			Log.Exc(exc);
		}
		return res;
	}

	/// <summary>
	/// Gets the function URLs for a list of Lambda functions
	/// </summary>
	public async Task<Result<Dictionary<string, string>>> GetFunctionUrls(List<string> functionNames)
	{
		var res = new Result<Dictionary<string, string>>();
		try
		{
			var urls = new Dictionary<string, string>();
			foreach (var name in functionNames)
			{
				try
				{
					var request = new Amazon.Lambda.Model.GetFunctionUrlConfigRequest
					{
						FunctionName = name
					};
					var response = await this.client.GetFunctionUrlConfigAsync(request);
					// Dictionary.Add throws on a repeated name, and the outer catch then turns
					// that into an error for the whole call.
					urls.Add(name, response.FunctionUrl);
				}
				catch (Amazon.Lambda.Model.ResourceNotFoundException)
				{
					// Function has no URL configured
					urls.Add(name, null);
				}
			}
			res.Object = urls;
			return res;
		}
		catch (Exception exc)
		{
			res.AddError(exc.Message);
			Log.Exc(exc);
		}
		return res;
	}

	/// <summary>
	/// Gets the reserved concurrency configuration for a list of Lambda functions
	/// </summary>
	public async Task<Result<Dictionary<string, Amazon.Lambda.Model.GetFunctionConcurrencyResponse>>> GetFunctionConcurrency(List<string> functionNames)
	{
		var res = new Result<Dictionary<string, Amazon.Lambda.Model.GetFunctionConcurrencyResponse>>();
		try
		{
			var concurrency = new Dictionary<string, Amazon.Lambda.Model.GetFunctionConcurrencyResponse>();
			foreach (var name in functionNames)
			{
				try
				{
					var request = new Amazon.Lambda.Model.GetFunctionConcurrencyRequest
					{
						FunctionName = name
					};
					// The whole response is stored, so callers read ReservedConcurrentExecutions
					// from it; names without a setting map to null below.
					var response = await this.client.GetFunctionConcurrencyAsync(request);
					concurrency.Add(name, response);
				}
				catch (Amazon.Lambda.Model.ResourceNotFoundException)
				{
					// Function has no concurrency configuration
					concurrency.Add(name, null);
				}
			}
			res.Object = concurrency;
			return res;
		}
		catch (Exception exc)
		{
			res.AddError(exc.Message);
			Log.Exc(exc);
		}
		return res;
	}

	/// <summary>
	/// Gets all aliases for a Lambda function
	/// </summary>
	public async Task<Result<List<Amazon.Lambda.Model.AliasConfiguration>>> GetFunctionAliases(string functionName)
	{
		var res = new Result<List<Amazon.Lambda.Model.AliasConfiguration>>();
		try
		{
			var aliases = new List<Amazon.Lambda.Model.AliasConfiguration>();
			string marker = null;
			do
			{
				var request = new Amazon.Lambda.Model.ListAliasesRequest
				{
					FunctionName = functionName,
					Marker = marker
				};
				// Same marker pagination as ListAllLambdaFunctions, scoped to one function.
				var response = await this.client.ListAliasesAsync(request);
				aliases.AddRange(response.Aliases);
				marker = response.NextMarker;
			} while (marker != null);
			res.Object = aliases;
			return res;
		}
		catch (Exception exc)
		{
			res.AddError(exc.Message);
			Log.Exc(exc);
		}
		return res;
	}

	/// <summary>
	/// Gets all versions for a specific Lambda function
	/// </summary>
	public async Task<Result<List<Amazon.Lambda.Model.FunctionConfiguration>>> GetVersionsByFunction(string functionName)
	{
		var res = new Result<List<Amazon.Lambda.Model.FunctionConfiguration>>();
		try
		{
			var versions = new List<Amazon.Lambda.Model.FunctionConfiguration>();
			string marker = null;
			do
			{
				var request = new Amazon.Lambda.Model.ListVersionsByFunctionRequest
				{
					FunctionName = functionName,
					Marker = marker
				};
				// Pages may include the $LATEST pseudo-version alongside numbered versions;
				// GetLambdasDetails drops it.
				var response = await this.client.ListVersionsByFunctionAsync(request);
				versions.AddRange(response.Versions);
				marker = response.NextMarker;
			} while (marker != null);
			res.Object = versions;
			return res;
		}
		catch (Exception exc)
		{
			res.AddError(exc.Message);
			Log.Exc(exc);
		}
		return res;
	}

	/// <summary>
	/// Gets the configuration for a specific version of a Lambda function
	/// </summary>
	public async Task<Result<Amazon.Lambda.Model.GetFunctionConfigurationResponse>> GetVersionConfiguration(string functionName, string version)
	{
		var res = new Result<Amazon.Lambda.Model.GetFunctionConfigurationResponse>();
		try
		{
			// Qualifier selects the version to describe, such as "3".
			var request = new Amazon.Lambda.Model.GetFunctionConfigurationRequest
			{
				FunctionName = functionName,
				Qualifier = version
			};
			var response = await this.client.GetFunctionConfigurationAsync(request);
			res.Object = response;
			return res;
		}
		catch (Exception exc)
		{
			res.AddError(exc.Message);
			Log.Exc(exc);
		}
		return res;
	}

	/// <summary>
	/// Gets a combined list of Lambda functions with their tags and URLs
	/// </summary>
	/// <param name="tags">Optional dictionary of tags to filter which Lambda functions to include in the results. Only functions matching these tags will be returned.</param>
	public async Task<Result<List<LambdaDetailedInfo>>> GetLambdasDetails(Dictionary<string, string> tags = null)

	{
		var res = new Result<List<LambdaDetailedInfo>>();
		try
		{
			// Each stage's result is passed through res.Check and the method returns at the first
			// stage reporting errors, so a failure part way yields no partial list.
			var functionsResult = await ListAllLambdaFunctions();
			res.Check(functionsResult);
			if (functionsResult.HasErrors)
			{
				return res;
			}

			var functions = functionsResult.Object;
			var functionNames = functions.Select(f => f.FunctionName).ToList();
			var functionArns = functions.Select(f => f.FunctionArn).ToList();
			var tagsResult = await GetLambdaTags(functionArns);
			// checkResult is kept because tags are looked up from it again per function further
			// down.
			Result<List<LambdaFunctionTags>> checkResult = res.Check(tagsResult);

			if (checkResult.HasErrors)
			{
				return res;
			}

			// Filter functions by tags if tags are provided
			if (tags != null && tags.Any())
			{
				var filteredFunctions = new List<Amazon.Lambda.Model.FunctionConfiguration>();

				foreach (var func in functions)
				{
					// First cannot miss here because tags were fetched for every listed ARN.
					var funcTags = checkResult.Object.First(t => t.FunctionArn == func.FunctionArn).Tags;
					if (tags.All(t => funcTags.ContainsKey(t.Key) && funcTags[t.Key] == t.Value))
					{
						filteredFunctions.Add(func);
					}
				}

				functions = filteredFunctions;
				// Only names are refreshed because the later calls take names; ARN lookups still
				// work against the full tag list.
				functionNames = functions.Select(f => f.FunctionName).ToList();
			}

			var urlsResult = await GetFunctionUrls(functionNames);
			var urlResult = res.Check(urlsResult);
			if (urlResult.HasErrors) return res;

			var concurrencyResult = await GetFunctionConcurrency(functionNames);
			var concurrencyCheckResult = res.Check(concurrencyResult);

			if (concurrencyCheckResult.HasErrors) return res;

			var details = new List<LambdaDetailedInfo>();

			foreach (var func in functions)
			{

				// Versions and aliases are fetched per function in sequence, so this loop makes
				// two or more requests for each function kept.
				var versionsResult = await GetVersionsByFunction(func.FunctionName);
				var versionResult = res.Check(versionsResult);
				if (versionResult.HasErrors) return res;

				var aliasesResult = await GetFunctionAliases(func.FunctionName);
				Result<List<Amazon.Lambda.Model.AliasConfiguration>> aliasResult = res.Check(aliasesResult);
				if (aliasResult.HasErrors) return res;

				var funcTags = checkResult.Object.First(t => t.FunctionArn == func.FunctionArn).Tags;

				// Aliases are grouped by the version they point at: prod and beta both on version
				// 3 give "3" -> ["alias: prod", "alias: beta"].
				var versionAliases = aliasResult.Object
					.GroupBy(a => a.FunctionVersion)
					.ToDictionary(g => g.Key, g => g.Select(a => "alias: " + a.Name).ToList());

				// $LATEST is excluded because int.Parse below needs numeric versions; numeric sort
				// puts "10" before "9", where string order would not.
				var versions = versionResult.Object
					.Where(v => v.Version != "$LATEST")
					.Select(v => new LambdaVersionInfo
					{
						Version = v.Version,
						Aliases = versionAliases.GetValueOrDefault(v.Version, new List<string>()),
						Description = v.Description,
						LastModified = v.LastModified,
						RelativeTime = GetRelativeTime(v.LastModified)
					})
					.OrderByDescending(v => int.Parse(v.Version))
					.ToList();

				// FunctionUrl and ReservedConcurrency come from the earlier per-name dictionaries
				// and are null where a function had none; ProvisionedConcurrency is always
				// reported as 0.
				details.Add(new LambdaDetailedInfo()
				{
					Name = func.FunctionName,
					Arn = func.FunctionArn,
					State = func.State?.Value,
					StateReason = func.StateReason,
					Handler = func.Handler,
					Memory = func.MemorySize,
					Timeout = func.Timeout,
					CodeSize = func.CodeSize,
					LastModified = func.LastModified,
					Version = func.Version,
					FunctionUrl = urlsResult.Finished ? urlResult.Object.GetValueOrDefault(func.FunctionName) : null,
					ReservedConcurrency = concurrencyResult.Finished
						? concurrencyCheckResult.Object.GetValueOrDefault(func.FunctionName)?.ReservedConcurrentExecutions
						: null,
					ProvisionedConcurrency = 0,
					Versions = versions
				});
			}

			res.Object = details;

			return res;
		}
		catch (Exception exc)
		{
			res.AddError(exc.Message);
			Log.Exc(exc);
		}
		return res;
	}

	private string GetRelativeTime(string timestamp)
	{
		// The timestamp is parsed as UTC, with any offset in it converted, so subtracting from
		// DateTime.UtcNow gives the true age.
		var dateTime = DateTime.Parse(timestamp, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
		var timeSpan = DateTime.UtcNow - dateTime;

		// Integer division truncates: 400 days gives "1 years ago", 45 days "1 months ago", 5 days
		// "5 days ago", 3 hours "3 hours ago".
		if (timeSpan.TotalDays > 365)
			return $"{timeSpan.Days / 365} years ago";
		if (timeSpan.TotalDays > 30)
			return $"{timeSpan.Days / 30} months ago";
		if (timeSpan.TotalDays >= 1)
			return $"{timeSpan.Days} days ago";
		if (timeSpan.TotalHours >= 1)
			return $"{timeSpan.Hours} hours ago";
		// Ages under one hour, and timestamps in the future, fall through to this.
		return "Just now";
	}
}
