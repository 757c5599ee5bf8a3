/*
 * Commits a local file tree to a GitHub repository through the Git data endpoints, in five steps
 * that each need the previous one's SHA. Commit walks the local tree and uploads one blob per file
 * through CreateBlob, collecting the blob SHAs as flat entries of treeData. It then reads the
 * branch head from the refs list, posts a tree based on that head, posts a commit whose parent is
 * the head, and finally moves the branch ref to the new commit. Errors from every step are
 * gathered in one GitCommitResult, and the method returns it at the first step that fails.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.WebRequests;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace tornevo.Core.ORM.Github
{
    public class GithubCommitMapper : GithubMapper
    {
        public GithubCommitMapper(string repoOwner, string repoName, string branch, RequestDetails common_req) : base(repoOwner, repoName, branch, common_req) { }

        /// <summary>
        /// Returns null, so this mapper supplies no global data task.
        /// </summary>
        protected override Task<Result>? GetGlobalData()
        {
            return null;
        }

        /// <summary>
        /// A null branch_path falls back to "master", so the head is looked up as
        /// "refs/heads/master". On success r carries Files, CommitSHA and CommitMessage. On failure
        /// only the errors are set.
        /// </summary>
        public async Task<GitCommitResult> Commit(string repo_folder, FileSystemNode localtree, string commitmessage, string? branch_path = null)
        {
            branch_path = branch_path ?? "master";
            GitCommitResult r = new GitCommitResult();

            // These segments prefix every file's repository path. For example, repo_folder
            // "docs/site" and a node named "a.txt" give the segments docs, site and a.txt, which
            // CombineGithubPath joins.
            var repo_folder_segments = FileSystem.GetPathSegments(repo_folder);

            // Mode "100644" is the Git mode of a regular, non-executable file, and "blob" is the
            // entry type of file content.
            string blobtype = "blob";
            string mode = "100644";

            //1. create blob for each file
            GithubCommitTree treeData = new GithubCommitTree();

            // The callback closes over r. It returns gtree to keep adding entries, or null once r
            // holds an error. Every file becomes a direct child of treeData, whatever its depth in
            // the local tree.
            Result res_traverse = await localtree.TraverseTree(localtree, treeData, async (fstree, gtree) =>
            {
                //ignore the root node
                if (fstree.IsRoot)
                    return gtree;

                // The caption wins over the underlying data name, and this name alone, not the
                // node's full local path, forms the repository path.
                string fs_name = fstree.Caption ?? fstree?.Data.Name;

                string fullpath = null;
                if (fstree is FileSystemNode fsnode)
                {                    
                    // The local path is rebuilt from the node's segments and is used only to read
                    // the file. The repository path comes from fs_name.
                    fullpath = Path.Combine(fsnode.GetSegments());
                    if (fullpath != null)
                    {
                        // Each blob is uploaded as a separate synchronous POST while traversing.
                        // r.Check copies any error into r, which makes this callback return null.
                        Result<GithubCommitBlobInfo> resblob = r.Check(CreateBlob(fullpath, fs_name));

                        if (resblob.Finished)
                        {
                            var path = CombineGithubPath(repo_folder_segments.Concat(FileSystem.GetPathSegments(fs_name)));
                            GithubCommitTree childtree = new GithubCommitTree()
                            {
                                LocalFilename = fullpath,
                                path = path,
                                mode = mode,
                                type = blobtype,
                                sha = resblob.Object.Sha,
                            };

                            // LocalFilename is kept so each entry returned in r.Files can be
                            // traced back to the local file it came from.
                            gtree.tree.Add(childtree);
                        }
                    }
                }

                if (r.HasErrors)
                    return null;
                else
                    return gtree;
            });

            r.Check(res_traverse);

            if (r.HasErrors)
                return r;

            //2. Grab the latest commit SHA
            string url_refs = GetUrl(GithubEndpoint.refs);
            RequestDetails<Reference> req_refs = common_req.GetNew<Reference>(url_refs, HttpMethods.GET, null);
            // All refs are listed and then filtered locally, rather than asking for the single
            // branch ref.
            Result<IEnumerable<Reference>> res_refs = await Json.ORMListObject<Reference, GithubCommitMapper>(req_refs, this);

            if (!res_refs.Finished)
            { 
                r.Merge(res_refs);
                return r;
            }

            IEnumerable<Reference> refs = res_refs.Object;
            // get matches of branch
            Reference? branchRef = refs.FirstOrDefault(a => a.Ref == $"refs/heads/{branch_path}"); //branch
            // Either no matching ref or a ref without an object SHA stops the commit before any
            // tree is created. The blobs already uploaded stay on the server.
            if (branchRef?.Object?.sha == null)
            {
                r.AddError("Branch reference not found");
                return r;
            }

            string branch_sha = branchRef.Object.sha;

            //3. Create a tree object projecting the file structure
            treeData.base_tree = branch_sha;
            string url_trees = GetUrl(GithubEndpoint.trees);
            RequestDetailsAPI<GithubCommitTree> req_trees = common_req.GetNewAPI<GithubCommitTree>(url_trees, HttpMethods.POST, treeData);
            Result<GithubCommitTree> res_trees = Json.ORMObject<GithubCommitTree, GithubCommitMapper>(req_trees, this);

            if (!res_trees.Finished)
            {
                r.Merge(res_trees);
                return r;
            }

            GithubCommitTree tree = res_trees.Object;

            //4. Create a commit object pointing to the tree
            string url_commit = GetUrl(GithubEndpoint.commits);
            // The single parent is the head read in step 2. If the branch moves in the meantime,
            // the non-forced ref update below cannot fast-forward.
            GithubCommitRequest commitData = new GithubCommitRequest()
            {
                message = commitmessage,
                parents = new string[] { branch_sha },
                tree = res_trees.Object.sha
            };
            RequestDetailsAPI<GithubCommitRequest> req_commit = common_req.GetNewAPI<GithubCommitRequest>(url_commit, HttpMethods.POST, commitData);
            Result<GithubCommitResponse> res_commit = Json.ORMObject<GithubCommitResponse, GithubCommitMapper>(req_commit, this);

            if (!res_commit.Finished)
            {
                r.Merge(res_commit);
                return r;
            }

            GithubCommitResponse commit = res_commit.Object;

            //5. Update the reference of your branch to point to the new commit SHA

            // sha
            // The SHA1 value to set this reference to

            // force
            // Indicates whether to force the update or to make sure the update is a fast-forward update. 
            // Leaving this out or setting it to false will make sure you’re not overwriting work.
            string url_updateref = GetUrl(GithubEndpoint.refs, branch_path);

            Reference updateReferenceData = new Reference()
            {
                sha = commit.sha,
                force = false
            };
            RequestDetailsAPI<Reference> req_updateref = common_req.GetNewAPI<Reference>(url_updateref, HttpMethods.POST, updateReferenceData);
            Result<Reference> res_updateref = Json.ORMObject<Reference, GithubCommitMapper>(req_updateref, this);

            if (!res_updateref.Finished)
            {
                r.Merge(res_updateref);
                return r;
            }

            Reference updatedref = res_updateref.Object;
            // Files is rebuilt from treeData rather than from the server's tree. The root of
            // treeData has no path and is skipped, so only the uploaded file entries are listed.
            r.Files = new();

            await treeData.TraverseTree(treeData, r.Files, (GithubCommitTree? t, List<GithubCommitTree> gtree) =>
            {
                if (t?.path != null)
                    r.Files.Add(t);

                return gtree;
            });

            r.CommitSHA = res_commit.Object.sha;
            r.CommitMessage = res_commit.Object.message;
            return r;
        }

        /// <summary>
        /// Uploads one file as a Git blob. It returns an error without any request when the file
        /// does not exist. On success the server's blob info is returned, and its Sha becomes the
        /// tree entry's sha.
        /// </summary>
        private Result<GithubCommitBlobInfo> CreateBlob(string filename, string caption)
        {
            Result<GithubCommitBlobInfo> r = new();

            FileInfo fi = new FileInfo(filename);
            if (!fi.Exists)
            {
                r.AddError($"File `{filename}` is missing");
                return r;
            }

            // The text check's Object is used directly, so its own errors are not inspected here.
            bool istxt = FileSystem.IsTextFile(filename).Object;

            GithubCommitBlobInfo? blobdata = null;
            if (istxt)
            {
                //For text type files you just need to set the file contents as your content attribute
                var content = File.ReadAllText(filename, Encoding.UTF8);

                blobdata = new GithubCommitBlobInfo()
                {
                    content = content,
                    Encoding = "utf-8"
                };
            }
            else
            {
                //For binary data, such as an image, you will have to set the content attribute to the blob of data encoded in a base64 string.
                //One way to do this is to read the file contents into a byte[] array at which point you can convert that to a base64 string:
                byte[] fileData = File.ReadAllBytes(filename);

                blobdata = new GithubCommitBlobInfo()
                {
                    BinaryContent = new tornevo.Core.API.Utils.Cryptography.BinaryContent(tornevo.Core.API.Utils.Encoders.TextEncoding.Base64, binaryData: fileData),
                    Encoding = tornevo.Core.API.Utils.Encoders.TextEncoding.Base64.ToString()
                };
                // ToEncodedText must run before EncodedDataText is read, since it produces the
                // Base64 text that is sent as content.
                blobdata.BinaryContent.ToEncodedText();
                blobdata.content = blobdata.BinaryContent.EncodedDataText;
            }

            string url = GetUrl(GithubEndpoint.blobs);
            RequestDetailsAPI<GithubCommitBlobInfo> req = common_req.GetNewAPI<GithubCommitBlobInfo>(url, HttpMethods.POST, blobdata);
            Result<GithubCommitBlobInfo> res = Json.ORMObject<GithubCommitBlobInfo, GithubCommitMapper>(req, this);

            // A failed upload is merged into r and r.Object stays unset, and Commit then adds no
            // tree entry for this file.
            if (!res.Finished)
            {
                r.Merge(res);
                return r;
            }

            r.Object = res.Object;

            return r;
        }
    }
}
