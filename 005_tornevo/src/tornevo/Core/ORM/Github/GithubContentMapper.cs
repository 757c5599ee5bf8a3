/*
 * Reads folders and files from a GitHub repository and writes them to local disk. GetFolder lists
 * the parent folder's contents to find the folder's SHA, and GetTree then fetches that tree,
 * optionally recursive, and downloads each entry that has a download URL and passes the filter
 * into its ContentData. WriteToFolder writes the entries that have content under an output folder,
 * asking per file on an interactive console and skipping any path that resolves outside the
 * folder. The other public methods save raw downloads to disk, and DownloadImagesAndUpdateUrls
 * also rewrites markdown image links into inline Base64 data URLs. Failures come back as Result
 * errors, and most methods also catch exceptions into their result.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Cryptography;
using tornevo.Core.API.Utils.Encoders;
using tornevo.Core.WebRequests;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace tornevo.Core.ORM.Github
{
    public class GithubContentMapper : GithubMapper
    {
        public GithubContentMapper(string repoOwner, string repoName, string branch, RequestDetails common_req) : base(repoOwner, repoName, branch, common_req) { }

        protected override Task<Result>? GetGlobalData()
        {
            return null;
        }

        /// <summary>
        /// Console output comes from the shared Configuration. Its interactivity decides whether
        /// WriteToFolder prompts.
        /// </summary>
        private AnsiConsoleOut Out => Configuration.ConsoleOut;

        /// <summary>
        /// For repo_folder "docs/api" the contents of "docs" are listed and the entry whose path
        /// equals "docs/api" exactly supplies the SHA. If no entry matches, r is returned finished
        /// with no tree set.
        /// </summary>
        public async Task<Result<GithubTree>> GetFolder(string repo_folder, bool recursively = true, string? filter=null)
        {
            Result<GithubTree> r = new Result<GithubTree>();

            string[] segments = FileSystem.GetPathSegments(repo_folder);
            string folder = segments.Last();
            string parent = CombineGithubPath(segments.SkipLast(1));   
            string url = GetUrl(GithubEndpoint.contents, parent); 
            RequestDetails req = common_req.GetNew(url, HttpMethods.GET, null);
            Result<IEnumerable<GithubContent>> result = await Json.ORMListObject<GithubContent, GithubContentMapper>(req, this);

            r.Merge(result);
 
            IEnumerable<GithubContent>? parentcontents;
            string? folder_sha;
            if (r.Finished && (parentcontents = result.Object) != null)
            {
                var folderinfo = parentcontents.FirstOrDefault(x => x.path == repo_folder);
                if (folderinfo != null && (folder_sha = folderinfo.sha) != null)
                {
                    // The tree request and every file download inside GetTree run synchronously
                    // within this async method.
                    Result<GithubTree> restree = GetTree(folder_sha, recursively, filter);
                    r.Merge(restree);
                    if (!r.Finished) return r;
                    r.Object = restree.Object;
                }
            }
   
            return r;
        }

        public Result WriteToFolder(GithubTree tree,string folderoutput)
        {
            Result r = new Result();
            try
            {
                // A non-interactive console starts in AllYes, so every file is written without
                // asking. An interactive one starts in None and prompts.
                OutResult outchoice = Out.IsInteractive ? OutResult.None : OutResult.AllYes;

                foreach (var node in tree.tree)
                {                 
                    string repofilename = FileSystem.CombineAndNormalize(folderoutput, node.path);
                    // Folder entries, entries whose path cannot be combined, and entries without
                    // downloaded content are never written.
                    if (repofilename == null || node.Content==null || node.type == "tree")
                    {
                        continue;
                    }

                    string filePath = Path.Combine(folderoutput, repofilename);

                    // Any entry path that resolves outside folderoutput, for example through "..",
                    // is silently skipped.
                    if (!IsInsideFolder(folderoutput, filePath))
                    {
                        continue;
                    }

                    var msg = $"Write file `{filePath}`... ";

                    bool ok;
                    // In AllYes mode the file is written automatically only when ShowInfo reports
                    // OK. Otherwise the code falls through to a prompt.
                    if (outchoice == OutResult.AllYes &&
                    OutResult.OK == Out.ShowInfo(msg, OutChoices.OK))
                    {
                        ok = true;
                    }
                    else
                    {
                        var key = Out.ShowPromptKey(msg, OutChoices.YesAllNoCancel, OutResult.Yes);
                        // The assignment stores the answer so that choosing AllYes switches every
                        // later file to automatic writing. The comparison itself is always true,
                        // and only Yes or AllYes let this file be written.
                        ok = (outchoice = key) == key && (key == OutResult.Yes || key == OutResult.AllYes);
                    }

                    if (ok)
                    {
                        FileSystem.EnsureCreateDirPath(filePath);

                        // ToTextValue must run before TextValue is read. LocalFilename then
                        // records where the entry was written.
                        node.Content.ToTextValue();
                        File.WriteAllText(filePath, node.Content.TextValue);
                        node.LocalFilename = filePath;
                    }
                }
            }
            catch(Exception e)
            {
                // An exception stops the loop, and files written before it stay on disk.
                r.AddException(e);
            }

            return r;
            
        }

        /// <summary>
        /// Compares the two full paths through their relative form. For folder "out" and path
        /// "out/../x.txt" the relative path is "../x.txt", which starts with ".." plus a separator,
        /// so the result is false. A name such as "..foo" is still accepted. A rooted relative
        /// result, such as a path on another drive, is rejected, and an empty folder means the
        /// current directory.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            string fullPath = Path.GetFullPath(path);
            string relative = Path.GetRelativePath(basePath, fullPath);
            return relative != ".."
                && !relative.StartsWith(".." + Path.DirectorySeparatorChar)
                && !relative.StartsWith(".." + Path.AltDirectorySeparatorChar)
                && !Path.IsPathRooted(relative);
        }

        /// <summary>
        /// The recursive flag goes into the trees URL. Items with no DownloadUrl are skipped. The
        /// filter applies only to non-folder items that have a path. The first failed download
        /// returns r with its error, and items already fetched keep their ContentData.
        /// </summary>
        private Result<GithubTree> GetTree(string folder_sha, bool recursively, string? filter = null)
        {
            Result<GithubTree> r = new Result<GithubTree>();

            string url = GetUrl(GithubEndpoint.trees, folder_sha, recursively);
            RequestDetails<GithubTree> req = common_req.GetNew<GithubTree>(url, HttpMethods.GET, null);
            
            Result<GithubTree> tree = Json.ORMObject<GithubTree, GithubContentMapper>(req, this);
            r.MergeItemsOrObject(tree);

            if (!r.Finished)
                return r;

            foreach (var item in r.Object.tree)
            {
                string? fileurl = item.DownloadUrl;
                if (fileurl == null)
                    continue;

                // skip the checks on folders
                if(item.type != "tree")
                {
                    //filter
                    if (filter != null && item.path!=null && !FileSystem.IsStringMatch(item.path, filter!))
                        continue;
                }

                Result<BlobInfo>? resfile = GetFile(fileurl);
                if (resfile !=null)
                {
                    if (!resfile.Finished)
                    {
                        r.Merge(resfile);
                        return r;
                    }

                    item.ContentData = resfile.Object;
                }
            }

            return r;
        }

        /// <summary>
        /// Downloads raw bytes instead of parsing JSON, and wraps them in a BinaryContent tagged
        /// Base64. A failed request copies its items into the result and leaves Object unset.
        /// </summary>
        public async Task<Result<BlobInfo>> GetAsset(string fileurl)
        {
            // download the asset
            Result<BlobInfo> result = new Result<BlobInfo>();
         
            RequestDetails<BlobInfo> req = common_req.GetNew<BlobInfo>(fileurl, HttpMethods.GET);
         
            try
            {
                // Get the binary data
                // The web requests here have no proxy/redirect switches: the shared client follows
                // redirects (GitHub sends assets through one) and the content is always read.
                HttpResponseResult res = await GenericWebRequest.Execute(req, alwaysgetcontent: true);
                if (res.Finished && res.Content != null)
                    // store it in the content of the file
                    result.Object = new BlobInfo()
                    {
                        BinaryContent = new tornevo.Core.API.Utils.Cryptography.BinaryContent(tornevo.Core.API.Utils.Encoders.TextEncoding.Base64, null, res.Content),
                        Encoding = tornevo.Core.API.Utils.Encoders.TextEncoding.Base64.ToString()
                    };
                else
                {
                    result.MergeItems(res);

                    return result;
                }
            }
            catch (Exception e)
            {
                result.AddException(e);
            }

            return result;
        }

        /// <summary>
        /// The response is parsed through the JSON mapper into a BlobInfo, so this suits API blob
        /// responses and not raw binary URLs.
        /// </summary>
        private Result<BlobInfo> GetFile(string fileurl)
        {
            RequestDetails<BlobInfo> req = common_req.GetNew<BlobInfo>(fileurl, HttpMethods.GET);

            Result<BlobInfo> r = Json.ORMObject<BlobInfo, GithubContentMapper>(req, this);

            return r;
        }

        public async Task<Result<List<BlobInfo>>> DownloadImagesAndUpdateUrls(string markdownFilePath,string folderout, string domain = "https://github.com/")
        {
            Result<List<BlobInfo>> result = new Result<List<BlobInfo>>();
            // Get the markdown content from the file
            try
            {
                // Get the markdown content from the file
                string markdown = File.ReadAllText(markdownFilePath);

                // Group 1 captures the target of a markdown image such as ![logo](url), and group
                // 2 captures the src of an HTML img tag.
                var imageUrlPattern = @"!\[.*?\]\((.*?)\)|<img\s[^>]*?src\s*=\s*['\""]([^'\""]*?)['\""][^>]*?>";
                MatchCollection matches = Regex.Matches(markdown, imageUrlPattern);
                result.Object = new List<BlobInfo>();
                bool imagesfound = false;
                // Loop through each image URL found
                foreach (Match match in matches)
                {
                    // Get the URL from the captured group
                    string imageUrl = !string.IsNullOrWhiteSpace(match.Groups[1].Value) ? match.Groups[1].Value : match.Groups[2].Value;

                    // Only URLs beginning with domain are downloaded. Other images keep their
                    // links.
                    if (imageUrl.StartsWith(domain))
                    {
                        // download the asset
                        Result<BlobInfo> imageResult = await GetAsset(imageUrl); 
                        
                        // A failed download returns before the markdown file is rewritten, so the
                        // file on disk is unchanged, although images saved earlier remain in the
                        // images folder.
                        if (!imageResult.Finished)
                        {
                            result.Merge(imageResult);
                            return result;
                        }

                        result.Object.Add(imageResult.Object);

                        // Save the image to the local folder
                        string imageName = Path.GetFileName(new Uri(imageUrl).LocalPath);
                        string imageDirectory = Path.Combine(folderout, "images");
                        string imageFilePath = Path.Combine(imageDirectory, imageName);

                        // Create the directory that the file will be saved to
                        FileSystem.EnsureCreateDirPath(imageFilePath);
                        
                        // Write the binary data to the local file
                        if(imageResult.Object.BinaryContent.BinaryData==null)
                            imageResult.Object.BinaryContent.ToBinary();

                        File.WriteAllBytes(imageFilePath, imageResult.Object.BinaryContent.BinaryData);

                        // Convert the image data to a Base64 string
                        string base64Image = Convert.ToBase64String(imageResult.Object.BinaryContent.BinaryData);

                        // Create a new URL for the image using the Base64 string
                        string newImageUrl = $"data:image/png;base64,{base64Image}";

                        // Replace the old image URL with the new image URL in the markdown content
                        markdown = markdown.Replace(imageUrl, newImageUrl);

                        imagesfound = true;
                    }
                }

                // The markdown file is overwritten in place, and only when at least one image was
                // replaced.
                if(imagesfound)
                {
                    // Save the updated markdown content to a new file
                    File.WriteAllText(markdownFilePath, markdown);
                }

            }
            catch (Exception e)
            {
                result.AddException(e);
            }

            return result;            
        }

        /// <summary>
        /// shouldDownload is asked once per URL. The saved name is the last segment of the URL
        /// path, and fileDirectory must already exist because File.WriteAllBytes does not create
        /// it. The first failed download stops the loop.
        /// </summary>
        public Result DownloadFiles(List<string> fileUrls, string fileDirectory, Func<string, bool> shouldDownload)
        {
            Result r = new Result();

            try
            {                
                // Download the files
                foreach (string fileUrl in fileUrls)
                {
                    if (shouldDownload(fileUrl))
                    {
                        // download the file
                        Result<BlobInfo> res = GetFile(fileUrl);
                        if (!res.Finished)
                        {
                            r.Merge(res);
                            return r;   
                        }

                        // Save the file to the local folder
                        string imageName = Path.GetFileName(new Uri(fileUrl).LocalPath);
                        string imageFilePath = Path.Combine(fileDirectory, imageName);
                        File.WriteAllBytes(imageFilePath, res.Object.BinaryContent.BinaryData);
                    }
                }

            }
            catch(Exception e)
            {
                r.AddException(e);
            }

            return r;
        }

        /// <summary>
        /// The asset is fetched through the JSON mapper, and its BinaryData is written to
        /// outputPath, replacing any existing file.
        /// </summary>
        public Result DownloadAsset(string assetUrl, string outputPath)
        {
            Result r = new Result();
            // Create a GET request to the asset URL
            try { 
                RequestDetails<BlobInfo> req = common_req.GetNew<BlobInfo>(assetUrl, HttpMethods.GET);            
                Result<BlobInfo> res = Json.ORMObject<BlobInfo, GithubContentMapper>(req, this);
                if (!res.Finished)
                {
                    r.Merge(res);
                    return r;
                }

                // Write the binary data from the request into the output file path specified
                File.WriteAllBytes(outputPath, res.Object.BinaryContent.BinaryData);
            }
            catch (Exception e)
            {
                r.AddException(e);
            }

            return r;
        } 
    }
}
