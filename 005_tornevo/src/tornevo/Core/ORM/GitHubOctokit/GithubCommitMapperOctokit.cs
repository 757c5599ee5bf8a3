/*
 * Commits a local file tree to a GitHub branch through Octokit's Git data API. Commit walks the
 * local tree and, for each non-root node it visits, uploads the file as a blob through CreateBlob
 * and collects a blob entry holding the repository path, file mode and blob sha. It then finds the
 * branch reference and builds a new tree on top of the branch tip. It creates a commit whose
 * parent is that tip and moves the branch reference to the new commit. Finally it flattens the
 * collected entries into the result's file list and records the commit sha and message.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Octokit;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Cryptography;
using tornevo.Core.API.Utils.Encoders;
using tornevo.Core.WebRequests;
using EncodingType = Octokit.EncodingType;
using FileMode = Octokit.FileMode;
using TreeType = Octokit.TreeType;
using tornevo.Core.ORM.Github;
using Credentials = Octokit.Credentials;

namespace tornevo.Core.ORM.GitHubOctokit
{
    /// <summary>
    /// Uses an authenticated Octokit client for every GitHub call; the base mapper receives the
    /// same owner, repository and branch.
    /// </summary>
    public class GithubCommitMapperOctokit : GithubMapper
    {
        private readonly GitHubClient _client;
        private readonly string _owner;
        private readonly string _repo;
        private readonly string _branch;

        public GithubCommitMapperOctokit(string token, string repoOwner, string repoName, string branch, RequestDetails common_req) : base(repoOwner, repoName, branch, common_req)
        {
            // The token becomes the client's credentials, and the product header is sent as the
            // user agent.
            _client = new GitHubClient(new ProductHeaderValue("MyApp")) { Credentials = new Credentials(token) };
            _owner = repoOwner;
            _repo = repoName;
            _branch = branch;

        }
        /// <summary>
        /// The password from the credentials object is used as the GitHub token.
        /// </summary>
        public GithubCommitMapperOctokit(string repoOwner, string repoName, string branch, RequestAuthorizationPassword creds, RequestDetails common_req) : this(creds.Password, repoOwner, repoName, branch, common_req) { }

        protected override Task<Result> GetGlobalData()
        {
            return null;
        }

        /// <summary>
        /// Returns the result early, with errors, when the traversal reports errors or the branch
        /// reference is missing. A null branchPath means "master", and the parameter names a
        /// branch, not a folder. Blobs are uploaded before the branch is checked, so they stay in
        /// the repository even when no commit is made.
        /// </summary>
        public async Task<GitCommitResult> Commit(string repoFolder, FileSystemNode localTree, string commitMessage, string branchPath = null)
        {
            branchPath = branchPath ?? "master";

            GitCommitResult r = new GitCommitResult();

            var repoFolderSegments = FileSystem.GetPathSegments(repoFolder);

            var treeData = new GithubCommitTree();

            var resTraverse = await localTree.TraverseTree(localTree, treeData,
                async (FileSystemNode fstree, GithubCommitTree gtree) =>
                {

                    // The root node gives no entry and passes the commit tree through unchanged.
                    if (fstree.IsRoot)
                        return gtree;

                    // perform here update sha for file
                    string fsName = fstree.Caption ?? fstree?.Data.Name;

                    string fullPath;

                    Result<GithubCommitBlobInfo> resBlob = null;

                    // An entry is added only when the node's path is built and its blob result is
                    // Finished. Any other node, such as one whose file is missing, is left out of
                    // the commit without adding an error to r.
                    if (fstree is FileSystemNode fsnode && (fullPath = Path.Combine(fsnode.GetSegments())) != null
                        && (resBlob = await CreateBlob(fullPath, fsName)) != null && resBlob.Finished
                        )
                    {
                        // The repository path is the repoFolder segments followed by the node
                        // name's segments. For example, "docs/site" and "a.txt" yield the segments
                        // docs, site and a.txt, which CombineGithubPath joins.
                        var path = CombineGithubPath(repoFolderSegments.Concat(FileSystem.GetPathSegments(fsName)));

                        // Mode "100644" is Git's mode for a regular, non-executable file.
                        var childTree = new GithubCommitTree()
                        {
                            LocalFilename = fullPath,
                            path = path,
                            mode = "100644",
                            type = "blob",
                            sha = resBlob.Object.Sha
                        };

                        gtree.tree.Add(childTree);

                    }

                    if (r.HasErrors)
                        return null;

                    return gtree;
                });

            // Traversal errors are merged into r, so a failure stops the method before any
            // reference, tree or commit call.
            r.Check(resTraverse);

            if (r.HasErrors) return r;

            // 2. Get the current tree and base commit
            var refs = await _client.Git.Reference.GetAll(_owner, _repo);
            // Every reference is fetched and matched on its full name, for example
            // "refs/heads/master".
            var branchRef = refs.FirstOrDefault(b => b.Ref == "refs/heads/" + branchPath);

            if (branchRef?.Object?.Sha == null)
            {
                r.AddError("Branch reference not found");

                return r;
            }

            string branchSha = branchRef.Object.Sha;

            // 3. Create new tree
            treeData.base_tree = branchSha;

            // With a base tree set, paths not listed keep their content from the branch, and
            // listed paths are added or replaced.
            var newTree = new NewTree() { BaseTree = branchSha };

            // The "blob" string is mapped to Octokit's TreeType through the enum's attribute.
            foreach (var t in treeData.tree.Select(t => new NewTreeItem() { Path = t.path, Mode = t.mode, Type = EnumUtils.ParseByEnumAttribute<TreeType>(t.type), Sha = t.sha }))
                newTree.Tree.Add(t);

            // 4. Create commit
            var createdTree = await _client.Git.Tree.Create(_owner, _repo, newTree);

            // The branch tip is the only parent, so the new commit extends the current history.
            var newCommit = await _client.Git.Commit.Create(_owner, _repo, new NewCommit(commitMessage, createdTree.Sha, branchSha));

            // 5. Update reference
            var res_update = await _client.Git.Reference.Update(_owner, _repo, "heads/" + branchPath, new ReferenceUpdate(newCommit.Sha));

            // A second traversal flattens the collected entries into r.Files.
            r.Files = new();

            await treeData.TraverseTree<GithubCommitTree, List<GithubCommitTree>>(treeData, r.Files, (t, gtree) =>
            {
                // The root tree has no path set, so only blob entries are listed.
                if (t != null && t.path != null) r.Files.Add(t);
                return gtree;
            });
            r.CommitSHA = newCommit.Sha;
            r.CommitMessage = newCommit.Message;
            return r;
        }

        /// <summary>
        /// Uploads one file as a Git blob. Text files are read as UTF-8 and sent as utf-8, and all
        /// other files are sent base64-encoded. A missing file returns an error result with no
        /// Object and makes no GitHub call.
        /// </summary>
        private async Task<Result<GithubCommitBlobInfo>> CreateBlob(string filename, string caption)
        {
            Result<GithubCommitBlobInfo> r = new();
            var fi = new FileInfo(filename);
            if (!fi.Exists)
            {
                r.AddError("File `" + filename + "` is missing");
                return r;
            }

            bool isText = FileSystem.IsTextFile(filename).Object;
            GithubCommitBlobInfo blobInfo;

            if (isText)
            {
                string textFileContent = File.ReadAllText(filename, Encoding.UTF8);

                blobInfo = new()
                {
                    content = textFileContent,
                    Encoding = "utf-8",
                };

            }
            else
            {
                byte[] binaryFileContent = File.ReadAllBytes(filename);

                blobInfo = new()
                {
                    BinaryContent = new BinaryContent(TextEncoding.Base64, binaryFileContent),
                    Encoding = nameof(TextEncoding.Base64),
                };
                // This fills EncodedDataText, which the next line reads, so the order of these two
                // steps matters.
                blobInfo.BinaryContent.ToEncodedText();
                blobInfo.content = blobInfo.BinaryContent.EncodedDataText;
            }

            // 1. Create blob
            NewBlob newBlob = new()
            {
                Content = blobInfo.content,
                Encoding = EnumUtils.ParseByEnumAttribute<EncodingType>(blobInfo.Encoding),
            };

            // Every call uploads a new blob to the repository.
            var blob = await _client.Git.Blob.Create(_owner, _repo, newBlob);

            blobInfo.Sha = blob.Sha;
            r.Object = blobInfo;
            return r;
        }
    }
}
