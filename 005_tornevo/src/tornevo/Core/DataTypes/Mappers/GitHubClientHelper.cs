using Octokit;
using System;
using System.IO;
using System.Threading.Tasks;

namespace tornevo.Core.DataTypes.Mappers
{
    /// <summary>
    /// Wraps an authenticated GitHubClient for attaching files to issues.
    /// </summary>
    public class GitHubClientHelper
    {
        private readonly GitHubClient _client;

        public GitHubClientHelper(string token)
        {
            // GitHub requires a product header on every request; the token authenticates all calls
            // made through this client.
            _client = new GitHubClient(new ProductHeaderValue("MyApp"))
            {
                Credentials = new Credentials(token)
            };
        }

        public async Task<string> AttachFileToIssueAsync(string owner, string repo, int issueNumber, string filePath)
        {
            try
            {
                // Read the file and convert it to a base64 string
                var base64File = Convert.ToBase64String(File.ReadAllBytes(filePath));
                // Only the file name is kept, so two uploads with the same name target the same
                // path under attachments/ and the second create fails.
                var fileName = Path.GetFileName(filePath);

                // Prepare the request to upload the file to the repository
                var createFileRequest = new CreateFileRequest("Add attachment", base64File, "main");

                // Upload the file to the "attachments/" directory in the repository
                var createFileResponse = await _client.Repository.Content.CreateFile(
                    owner,
                    repo,
                    $"attachments/{fileName}",
                    createFileRequest
                );

                // Get the URL of the uploaded file
                var fileUrl = createFileResponse.Content.DownloadUrl;

                // Get the existing issue
                var issue = await _client.Issue.Get(owner, repo, issueNumber);

                // Update the issue body to include the file
                var updatedBody = $"{issue.Body}\n\n![{fileName}]({fileUrl})";

                // Update the issue with the new body
                var updateIssue = issue.ToUpdate();
                // The link is appended to the existing body, so earlier text is kept and repeated
                // calls add one link each.
                updateIssue.Body = updatedBody;

                // By this point the file is already committed to the main branch; if this update
                // fails the upload stays in the repository without a link.
                var updatedIssue = await _client.Issue.Update(owner, repo, issueNumber, updateIssue);

                // Return the URL of the updated issue
                return updatedIssue.HtmlUrl;
            }
            catch (Exception ex)
            {
                // Every failure, including file read and network errors, is reported only to the
                // console.
                Console.WriteLine($"Error attaching file to issue: {ex.Message}");
                // Callers must treat null as failure.
                return null;
            }
        }

    }

}
