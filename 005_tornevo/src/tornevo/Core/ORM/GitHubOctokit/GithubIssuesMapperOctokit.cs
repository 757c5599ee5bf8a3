/*
 * Wraps one GitHub repository, given as owner, name and token, for issue work through the Octokit
 * REST client and project (v2) work through an Octokit GraphQL connection that uses the same
 * token. GetGlobalData fills the Labels and Milestones caches, and ListIssuesByVersion and
 * ListIssuesByLabels read those caches, so it has to run before either of them. Issue methods wrap
 * each Octokit call in a Result, and their exceptions reach the caller uncaught. The download
 * helpers scan a markdown file for GitHub-hosted URLs, save each target under an output folder,
 * and can rewrite the links in place. The project methods resolve a project by number or name to
 * get its field ids and types; SetProjectField then checks a value against the field's type and
 * sends it through UpdateProjectV2ItemFieldValue.
 */
using System.Text.RegularExpressions;
using tornevo.Core.API;
using tornevo.Core.ORM.Github;
using tornevo.Core.WebRequests;
using Octokit;
using Octokit.GraphQL.Core;
using ProjectV2FieldType = Octokit.GraphQL.Model.ProjectV2FieldType;
using AddProjectV2ItemByIdInput = Octokit.GraphQL.Model.AddProjectV2ItemByIdInput;
using Result=tornevo.Core.API.Result;
using Issue = Octokit.Issue;
using Label = Octokit.Label;
using Milestone = Octokit.Milestone;
using User = Octokit.User;
using Octokit.GraphQL;
using tornevo.Core.API.Utils;
using Credentials = Octokit.Credentials;

namespace tornevo.Core.ORM.GitHubOctokit {
    /// <summary>
    /// Holds one authenticated REST client for a fixed owner and repository, plus cached repository
    /// data and a GraphQL connection that is created on first use.
    /// </summary>
    public class GithubIssuesMapperOctokit {
        private readonly GitHubClient _client;
        private readonly string _owner;
        private readonly string _repo;
        /// <summary>
        /// Null until GetGraphQLConnection first runs; after that the same connection is reused by
        /// every project call.
        /// </summary>
        private Octokit.GraphQL.Connection? _graphqlConnection;
        /// <summary>
        /// Stays null until GetGlobalData loads it; ListIssuesByLabels filters against it.
        /// </summary>
        public List<Label> Labels { get; private set; }

        /// <summary>
        /// Holds only open milestones, because ListMilestones requests only those, so
        /// ListIssuesByVersion cannot find a closed one.
        /// </summary>
        public List<Milestone> Milestones { get; private set; }
        /// <summary>
        /// GetGlobalData sets this to an empty list, and nothing in this class adds users to it.
        /// </summary>
        public List<User> Users { get; private set; }

        /// <summary>
        /// Uses the details' AccessToken as the token for the constructor below.
        /// </summary>
        public GithubIssuesMapperOctokit(RemoteFileDetails githubissues) : this(githubissues.AccessToken, githubissues.Owner, githubissues.Repository) {

        }
        /// <summary>
        /// The token is sent on every REST call and is read back from Credentials.Password for the
        /// GraphQL connection and for raw file downloads.
        /// </summary>
        public GithubIssuesMapperOctokit(string token, string owner, string repo)
        {
            _client = new GitHubClient(new Octokit.ProductHeaderValue("MyApp"))  // name is required
            {
                Credentials = new Credentials(token)
            };
            _owner = owner;
            _repo = repo;
        }

        /// <summary>
        /// Uses the password from the credentials as the API token.
        /// </summary>
        public GithubIssuesMapperOctokit(string owner, string repo, RequestAuthorizationPassword creds) : this(creds.Password, owner, repo) {
        }

        /// <summary>
        /// Loads each cache only while it is still null, so repeated calls fetch nothing new.
        /// Messages from each load are merged into one result.
        /// </summary>
        public async Task<Result> GetGlobalData() {
            Result result = new Result();
            if(Labels == null) {
                var r = await ListLabels();
                result.MergeItems(r);
                // When the load is not Finished, returns at once, leaving this cache and the later
                // ones null so a later call tries again.
                if(!r.Finished) return result;
                Labels = r.Object.ToList();
            }
            if(Milestones == null) {
                var r = await ListMilestones();
                result.MergeItems(r);
                if(!r.Finished) return result;
                Milestones = r.Object.ToList();
            }
            if(Users == null) Users= new List<User>();
            return result;
        }

        /// <summary>
        /// Get all the labels on the repo
        /// </summary>
        public async Task<Result<IEnumerable<Label>>> ListLabels()
        {
            // No try/catch here, so any Octokit exception reaches the caller instead of being
            // recorded in the Result.
            Result<IEnumerable<Label>> r = new();
            IReadOnlyList<Label> labels = await _client.Issue.Labels.GetAllForRepository(_owner,_repo);
            r.Object = labels;
            return r;
        }

        /// <summary>
        /// Lists the open milestones for a repository.
        /// </summary>
        /// <returns>Any milestones found in the repository.</returns>
        public async Task<Result<List<Milestone>>> ListMilestones()
        {
            Result<List<Milestone>> r = new();
            r.Object = new List<Milestone>();
            // Requests one page of 50 per loop and stops at the first empty page. With 120 open
            // milestones, pages 1 to 4 return 50, 50, 20 and 0, so four requests are made.
            int page = 1;
            while(true) {
                ApiOptions options = new ApiOptions { PageCount=1, PageSize = 50, StartPage = page++ }; 
                var result = await _client.Issue.Milestone.GetAllForRepository(_owner, _repo, new MilestoneRequest { State= ItemStateFilter.Open},options);
                if(!result.Any()) {
                    break;
                }
                r.Object.AddRange(result);
            }
            return r;
        }

        /// <summary>
        /// lists issues by milstone/version
        /// </summary>
        /// <param name="version_name"></param>
        /// <returns></returns>
        public async Task<Result<IEnumerable<Issue>>> ListIssuesByVersion(string version_name) {
            Result<IEnumerable<Issue>> r = new ();
            // Matches the title exactly and case-sensitively against the cached Milestones, so
            // GetGlobalData must have loaded them first.
            var milestone = Milestones.FirstOrDefault(x=>x.Title==version_name); 
            if(milestone==null) {
                r.AddError($"Cannot find an open milestone with the name {version_name}");
                return r;
            }

            // Filters by the milestone's number sent as a string; State All returns closed issues
            // as well as open ones.
            var issues = await _client.Issue.GetAllForRepository(_owner,_repo,new RepositoryIssueRequest() {
                Milestone = milestone.Number.ToString(),
                State = ItemStateFilter.All
            });

            r.Object = issues;
            return r;
        }

        /// <summary>
        /// Lists hithubissue based on labels
        /// Labels should exist in the list of labels in the repo
        /// </summary>
        /// <param name="labels"></param>
        /// <returns></returns>
        public async Task<Result<IEnumerable<Issue>>> ListIssuesByLabels(string[] labels, ItemStateFilter states = ItemStateFilter.Open) {
            Result<IEnumerable<Issue>> r = new();
            // Used only as an existence check. When at least one requested name matches a cached
            // label, every requested name is sent in the filter below, including names that did
            // not match.
            var foundLabels = Labels.Where(x=>labels.ContainsNoCase(x.Name)).ToList();
            if(!foundLabels.Any()) {
                r.AddError($"Cannot find any label with name {labels.ToText(", ")} in repository {_owner}/{_repo}");
                return r;
            }
            RepositoryIssueRequest repoIssueRequest = new() {
                State= states
            };
            if(labels!= null) {
                foreach(var label in labels) {
                    repoIssueRequest.Labels.Add(label);
                }
            }
            var issues = await _client.Issue.GetAllForRepository(_owner, _repo, repoIssueRequest);

            r.Object = issues;
            return r;
        }

        /// <summary>
        /// Gets a single GitHub issue by its number from the repository.
        /// </summary>
        /// <param name="number">The issue number.</param>
        public async Task<Result<Issue>> GetIssue(int number)
        {
            Result<Issue> r = new();
            // Octokit exceptions, for example for an issue number that does not exist, are not
            // caught here.
            var issue = await _client.Issue.Get(_owner, _repo, number);
            r.Object = issue;
            return r;
        }

        /// <summary>
        /// Gets all comments for a specific GitHub issue.
        /// </summary>
        /// <param name="issueNumber">The issue number.</param>
        public async Task<Result<IReadOnlyList<IssueComment>>> GetIssueComments(int issueNumber)
        {
            Result<IReadOnlyList<IssueComment>> r = new Result<IReadOnlyList<IssueComment>>();
            r.Object = await _client.Issue.Comment.GetAllForIssue(_owner, _repo, issueNumber);
            return r;
        }

        /// <summary>
        /// Creates the issue in repoOwner/repoName rather than this mapper's repository. The title
        /// carries the local time to the minute, so two packages created in the same minute get the
        /// same title.
        /// </summary>
        public async Task<Result<Issue>> CreateIssueWithDebugPackage(string markdownContent, string repoOwner, string repoName) {
            Result<Issue> r =  new();
            var issueTitle = "Debug Package Issue - " + DateTime.Now.ToString("yyyy-MM-dd HH:mm");
            var newIssue = new NewIssue(issueTitle)
            {
                Body = markdownContent // pass in Markdown
            };
            var issue = await _client.Issue.Create(repoOwner, repoName, newIssue);
            r.Object = issue;
            return r;
        }


        /// <summary>
        /// Copies any given labels and assignees into the NewIssue and creates it in this mapper's
        /// repository.
        /// </summary>
        public async Task<Result<Issue>> CreateIssue(string title, string body, string[]? labels = null, string? milestone = null, string[]? assignees = null) {
            Result<Issue> r = new();
            var newIssue = new NewIssue(title)
            {
                Body = body,
            };
            if (labels != null)
            {
                labels.ToList().ForEach(x => newIssue.Labels.Add(x));
            }
            if (assignees != null)
            {
                assignees.ToList().ForEach(x => newIssue.Assignees.Add(x));
            }

            var issue = await _client.Issue.Create(_owner, _repo, newIssue);
            r.Object = issue;
            return r;
        }

        public async Task<Result<IssueComment>> CreateComment(int issueNumber, string body) {
            Result<IssueComment> r = new();
            // Adds the text as a new comment on the given issue number and returns the created
            // comment.
            IssueComment comment = await _client.Issue.Comment.Create(_owner,_repo, issueNumber, body); 
            r.Object = comment;
            return r;
        }

        /// <summary>
        /// Fetches the issue first so the update starts from its current state through ToUpdate. It
        /// adds only labels the issue lacks and removes only assignees it has. Both comparisons are
        /// exact string matches.
        /// </summary>
        public async Task<Result<Issue>> UpdateIssue(int issueNumber, string[]? addLabels=null, string[]? removeAssignees = null) {
            Result<Issue> r = new();
            var resGet = await GetIssue(issueNumber);
            // If fetching the issue produced errors, returns before any update is sent, leaving
            // Object unset.
            if(r.Check(resGet).HasErrors) return r;
            var issue = resGet.Object;
            IssueUpdate update = issue.ToUpdate();
            if (addLabels != null) {
                // With existing labels {bug} and addLabels {bug, ui}, only ui is added.
                foreach (var label in addLabels.Where(l => issue.Labels.All(x => x.Name != l))) update.AddLabel(label);
            }

            if (removeAssignees != null) {
                foreach (var assignee in removeAssignees.Where(a => issue.Assignees.Any(x => x.Login == a))) {
                    update.RemoveAssignee(assignee);
                }
            }

            var updated = await _client.Issue.Update( _owner, _repo, issueNumber, update);
            r.Object = updated;
            return r;
        }

        /// <summary>
        /// The pattern captures a markdown image target in group 1 or an HTML img src in group 2.
        /// Only URLs starting with domain are downloaded, and each is inlined as a base64 data URI
        /// labeled image/png.
        /// </summary>
        public async Task<Result> DownloadImagesAndUpdateUrls(string markdownFilePath, string folderOut, string domain = "https://github.com/", bool updateUrls = true)
            => await DownloadMatchedUrls(markdownFilePath, folderOut,
                urlPattern: @"!\[.*?\]\((.*?)\)|<img\s[^>]*?src\s*=\s*['""]([^'""]*?)['""][^>]*?>",
                extractUrl: m => {
                    // Prefers group 1 when it is not blank, otherwise uses group 2; returning null
                    // makes DownloadMatchedUrls skip the match.
                    var u = !string.IsNullOrWhiteSpace(m.Groups[1].Value) ? m.Groups[1].Value : m.Groups[2].Value;
                    return u.StartsWith(domain) ? u : null;
                },
                subFolder: "images",
                buildReplacement: (_, bytes) => "data:image/png;base64," + Convert.ToBase64String(bytes),
                updateUrls: updateUrls);

        /// <summary>
        /// Matches markdown links not preceded by '!' whose target is a GitHub user-attachments
        /// file URL. Each link is rewritten to the relative path attachments/fileName, which
        /// matches the subfolder the file is written to.
        /// </summary>
        public async Task<Result> DownloadAttachmentsAndUpdateUrls(string markdownFilePath, string folderOut, bool updateUrls = true)
            => await DownloadMatchedUrls(markdownFilePath, folderOut,
                urlPattern: @"(?<!!)\[[^\]]*\]\((https://github\.com/user-attachments/files/[^)]+)\)",
                extractUrl: m => m.Groups[1].Value,
                subFolder: "attachments",
                buildReplacement: (fileName, _) => "attachments/" + fileName,
                updateUrls: updateUrls);

        /// <summary>
        /// Reads the whole markdown file, downloads each matched URL with the token, and writes it
        /// into folderOut/subFolder. Link replacements build up in memory and the file is written
        /// once at the end, only if something changed. Any exception stops the loop and is recorded
        /// in the result: files already saved remain, and the markdown is not rewritten.
        /// </summary>
        private async Task<Result> DownloadMatchedUrls(string markdownFilePath, string folderOut,
            string urlPattern, Func<Match, string?> extractUrl,
            string subFolder, Func<string, byte[], string> buildReplacement,
            bool updateUrls = true) {
            Result result = new();
            try {
                var markdown = File.ReadAllText(markdownFilePath);
                // Matches are taken from the original text, so the replacements made later in the
                // loop do not change which matches are visited.
                var matches = Regex.Matches(markdown, urlPattern);
                var changed = false;

                using var http = CreateAuthenticatedHttpClient();

                foreach (Match match in matches) {
                    var url = extractUrl(match);
                    // A null or empty URL from extractUrl, such as an image on another domain, is
                    // skipped.
                    if (string.IsNullOrEmpty(url)) continue;

                    // Takes the last segment of the URL path, unescapes it, and cuts it to a file
                    // name again, so a name that decodes to contain a separator cannot add
                    // directories.
                    var fileName = Path.GetFileName(Uri.UnescapeDataString(Path.GetFileName(new Uri(url).LocalPath)));

                    var dir = Path.Combine(folderOut, subFolder);
                    // Null for an empty, "." or ".." name, or for a path that resolves outside
                    // dir; such matches are skipped without downloading.
                    var filePath = GetPathInsideFolder(dir, fileName);
                    if (filePath == null) continue;

                    // A URL that appears twice is downloaded twice and overwrites the same file,
                    // but its text was already replaced on the first pass, so the second Replace
                    // changes nothing.
                    var bytes = await http.GetByteArrayAsync(url);
                    Directory.CreateDirectory(dir);
                    File.WriteAllBytes(filePath, bytes);

                    if (updateUrls) {
                        // Replace swaps every occurrence of the URL in the text, not only the
                        // matched one.
                        markdown = markdown.Replace(url, buildReplacement(fileName, bytes));
                        changed = true;
                    }
                }

                if (changed) File.WriteAllText(markdownFilePath, markdown);
            } catch (Exception ex) {
                result.AddException(ex);
            }
            return result;
        }

        /// <summary>
        /// The prefix check uses the base path with a trailing separator, so a sibling folder is
        /// rejected. With base /out/images, the path /out/images2/x fails because it does not start
        /// with /out/images/. The comparison is ordinal.
        /// </summary>
        private static string? GetPathInsideFolder(string dir, string fileName) {
            if (string.IsNullOrEmpty(fileName) || fileName == "." || fileName == "..") return null;
            var baseDir = Path.GetFullPath(dir);
            var baseWithSep = Path.EndsInDirectorySeparator(baseDir) ? baseDir : baseDir + Path.DirectorySeparatorChar;
            var fullPath = Path.GetFullPath(Path.Combine(baseDir, fileName));
            return fullPath.StartsWith(baseWithSep, StringComparison.Ordinal) ? fullPath : null;
        }

        /// <summary>
        /// Sends the token with the "token" scheme and sets a User-Agent header; the caller owns
        /// the client and disposes it.
        /// </summary>
        private HttpClient CreateAuthenticatedHttpClient() {
            var http = new HttpClient();
            http.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("token", _client.Credentials.Password);
            http.DefaultRequestHeaders.UserAgent.ParseAdd("tornevo-cli");
            return http;
        }

        public async Task<RepositoryContentChangeSet> CreateFile(string path, CreateFileRequest createFileRequest, string? owner = null, string? repo = null)
        {
            // Uses this mapper's owner and repo when owner or repo is null.
            return await _client.Repository.Content.CreateFile(owner ?? _owner, repo ?? _repo, path, createFileRequest);
        }

        private Octokit.GraphQL.Connection GetGraphQLConnection() {
            if(_graphqlConnection == null) {
                var productInfo = new Octokit.GraphQL.ProductHeaderValue("tornevo-cli");
                // Takes the token from the REST client's credentials password, so both clients
                // authenticate the same way.
                string authToken = _client.Credentials.AuthenticationType == AuthenticationType.Bearer 
                    ? _client.Credentials.Password
                    : _client.Credentials.Password;
                _graphqlConnection = new Octokit.GraphQL.Connection(productInfo, authToken);
            }
            return _graphqlConnection;
        }

        /// <summary>
        /// Adds an existing issue to a project v2 using GraphQL mutation.
        /// </summary>
        /// <param name="issueNodeId">The node ID of the issue to add.</param>
        /// <param name="projectNodeId">The node ID of the project to add the issue to.</param>
        /// <returns>Result indicating success or failure with error details.</returns>
        public async Task<Result<string>> AddIssueToProjectV2(string issueNodeId, string projectNodeId) {
            Result<string> result = new Result<string>();
            try {


                var connection = GetGraphQLConnection();

                // Create the mutation parameters
                var addItemInput = new AddProjectV2ItemByIdInput {
                    ProjectId = new ID(projectNodeId),
                    ContentId = new ID(issueNodeId)
                };

                // Create the mutation query
                var mutation = new Mutation()
                    .AddProjectV2ItemById(addItemInput)
                    .Select(payload => new {
                        ItemId = payload.Item.Id.Value
                    });

                // Execute the mutation
                var mutationResult = await connection.Run(mutation);
                // The returned id belongs to the new project item, not the issue; it is the itemId
                // that UpdateProjectV2ItemFieldValue and SetProjectField expect.
                result.Object = mutationResult.ItemId.ToString();
                return result;
            } catch (Exception ex) {
                // Exceptions become an error message here, and Object stays null.
                result.AddError($"Failed to add issue to project: {ex.Message}");
                return result;
            };
        }

        public async Task<Result> UpdateProjectV2ItemFieldValue(string projectNodeId, string itemId, ProjectFieldInfo field, string value) {
            Result result = new Result();
            try {
                var connection = GetGraphQLConnection();

                // Create the mutation query to update the field value
                string queryStr = ProjectV2ItemUtils.GetUpdateFieldValueQuery(projectNodeId, itemId, field, value);

                // Execute the mutation
                string resRun = await connection.Run(queryStr);
                return result;
            }
            catch (Exception ex) {
                result.AddError($"Failed to update project field: {ex.Message}");
                return result;
            }
        }

        /// <summary>
        /// Gets project information by project number (as shown in the project URL).
        /// </summary>
        /// <param name="projectNumber">The project number from the URL.</param>
        /// <returns>Result containing ProjectInfo with project details and field information.</returns>
        public async Task<Result<ProjectInfo>> GetProjectInfoByNumber(int projectNumber) {
            Result<ProjectInfo> result = new Result<ProjectInfo>();
            try {
                var connection = GetGraphQLConnection();
                // Looks the project up under the user _owner, not an organization. It asks for up
                // to 1000 fields, whose id, name and data type SetProjectField needs.
                var query = new Query()
                    .User(_owner)
                    .ProjectV2(projectNumber)
                    .Select(project => new ProjectInfo {
                        Id = project.Id.Value,
                        Title = project.Title,
                        Number = project.Number,
                        Fields = project.Fields(1000, null, null, null).Nodes
                            .Select(field => new ProjectFieldInfo {
                                Id = field.Id.Value,
                                Name = field.Name,
                                DataType = field.DataType
                            }).ToList()
                    });
                var projectInfo = await connection.Run(query);
                result.Object = projectInfo;
                return result;
            }
            catch (Exception ex) {
                result.AddError($"Failed to get project info by number: {ex.Message}");
                return result;
            }
        }


        /// <summary>
        /// Gets project information by project name (case-insensitive match).
        /// </summary>
        /// <param name="projectName">The name of the project.</param>
        /// <returns>Result containing ProjectInfo with project details and field information.</returns>
        public async Task<Result<ProjectInfo>> GetProjectInfoByName(string projectName) {
            Result<ProjectInfo> result = new Result<ProjectInfo>();
            try {
                var connection = GetGraphQLConnection();
                // Lists only the user's first 100 projects, so a project beyond them is reported
                // as not found.
                var query = new Query()
                    .User(_owner)
                    .ProjectsV2(100) // Adjust as needed
                    .Nodes
                    .Select(project => new {
                        Id = project.Id.Value,
                        Title = project.Title,
                        Number = project.Number
                    });
                var projects = await connection.Run(query);
                // Title match ignores case; when two projects share a title, the first one listed
                // is used.
                var found = projects.FirstOrDefault(p => p.Title.Equals(projectName, StringComparison.OrdinalIgnoreCase));
                if (found == null) {
                    result.AddError($"Project '{projectName}' not found for user '{_owner}'");
                    return result;
                }
                // A second query by number fetches the field list, and its result, errors
                // included, is returned as is.
                var projectInfo = await GetProjectInfoByNumber(found.Number);
                return projectInfo;
            }
            catch (Exception ex) {
                result.AddError($"Failed to get project info by name: {ex.Message}");
                return result;
            }
        }

        /// <summary>
        /// Sets one field on a project item. It finds the field by name in projectInfo and checks
        /// that value's CLR type suits the field's data type before sending it. A null value
        /// returns an empty result and sends nothing.
        /// </summary>
        public async Task<Result> SetProjectField(ProjectInfo projectInfo, string itemId, string fieldName, object value){
            Result r = new Result();
            // Find the field by name
            if(value==null) return r;
            var field = projectInfo.Fields.FirstOrDefault(f => f.Name.EqNoCase(fieldName));
            if (field == null) {
                r.AddError($"Field '{fieldName}' not found in project.");
                return r;
            }

            string valueStr;
            if (field.DataType == ProjectV2FieldType.Date) {
                // Octokit GraphQL expects ISO 8601 date string
                string dateStr;
                if (value is DateTime dt) {
                    // Only a DateTime is accepted, and any time of day is dropped by the
                    // yyyy-MM-dd format.
                    dateStr = dt.ToString("yyyy-MM-dd");
                } else {
                    r.AddError($"Invalid date value for field '{fieldName}'."); return r;
                }
                valueStr = $"{dateStr}";
            } else if (field.DataType == ProjectV2FieldType.Number) {
                // Only int, long, float, double and decimal are accepted; the value goes through
                // Convert.ToString before sending.
                if (value is int || value is long || value is float || value is double || value is decimal) {
                    valueStr = Convert.ToString(value);
                } else {
                    r.AddError($"Invalid number value for field '{fieldName}'."); return r;
                }
            } else if (field.DataType == ProjectV2FieldType.SingleSelect) {
                // Single-select and iteration values must be non-blank strings and are passed to
                // the query builder unchanged.
                if (value is string str && !string.IsNullOrWhiteSpace(str)) {
                    valueStr = str;
                } else {
                    r.AddError($"Invalid single-select value for field '{fieldName}'."); return r;
                }
            } else if (field.DataType == ProjectV2FieldType.Iteration) {
                if (value is string str && !string.IsNullOrWhiteSpace(str)) {
                    valueStr = str;
                } else {
                    r.AddError($"Invalid iteration value for field '{fieldName}'."); return r;
                }
            } else if (field.DataType == ProjectV2FieldType.Text) {
                // Text fields accept any string, including an empty one.
                if (value is string str) {
                    valueStr = str;
                } else {
                    r.AddError($"Invalid text value for field '{fieldName}'."); return r;
                }
            } else {
                r.AddError($"Unsupported field type '{field.DataType}' for field '{fieldName}'.");
                return r;
            }

            if(valueStr!=null) {
                // Sends the converted value using the project's node id; errors from the update
                // are carried into r through Check.
                var updateResult = await UpdateProjectV2ItemFieldValue(projectInfo.Id, itemId, field, valueStr);
                r.Check(updateResult);
                return r;
            }
            r.AddError($"Failed to convert value for field '{fieldName}'.");
            return r;
        }
    }
}
