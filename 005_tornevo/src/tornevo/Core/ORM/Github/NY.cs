/*
 * Models GitHub REST replies as ORM objects. Each class maps reply keys to properties through
 * ModelAttributes and is built from a Dict row plus a mapper. LoadForeignKeyObjects and
 * LoadChildren then turn nested entries of that row into typed objects. Tree nodes build their
 * children recursively and can be walked depth first with a synchronous or asynchronous action.
 * Blob objects turn the raw content and its encoding name into a BinaryContent. The file ends with
 * plain location holders that build GitHub issue URLs and S3 paths.
 */
using Octokit;
using tornevo.Core.API.Utils;

namespace tornevo.Core.ORM.Github
{
    /// <summary>
    /// Non-generic blob bound to GithubContentMapper; it is the type GithubCommitTree creates when
    /// its content is set.
    /// </summary>
    public class BlobInfo : BlobInfo<GithubContentMapper>
    {
        public BlobInfo()
                {
        }

        public BlobInfo(Dict row, GithubContentMapper ormmapper) : base(row, ormmapper)
                {
        }
    }
    public abstract class BlobInfo<T> : ORMObject<T>  where T : GithubMapper
    {
        /// <summary>
        /// A blob made without a row gets Code -1; the row constructor leaves Code to the base.
        /// </summary>
        public BlobInfo()
        {
            Code = -1;
        }

        public BlobInfo(Dict row, T ormmapper) : base(row, ormmapper: ormmapper)
        {
        }

        /// <summary>
        /// Builds BinaryContent from the mapped fields, so Encoding must name a TextEncoding
        /// through its enum attribute text. The ondemand flag is not used here.
        /// </summary>
        public override void LoadForeignKeyObjects(bool ondemand)
        {
            // Strips surrounding whitespace before the text reaches BinaryContent; a null content
            // stays null.
            content = content?.Trim();
            var encoding = EnumUtils.ParseByEnumAttribute<tornevo.Core.API.Utils.Encoders.TextEncoding>(Encoding);
            // The encoding goes first, the middle argument is null and the trimmed content goes
            // last.
            BinaryContent = new tornevo.Core.API.Utils.Cryptography.BinaryContent(encoding, null, content);
            // The return value of ToTextValue is not kept here; only its effect on BinaryContent
            // remains.
            BinaryContent.ToTextValue();
        }
            
        public override int Code { get; set; }
        public override bool Visible { get; set; }

        [ModelAttributes("sha")]
        public string Sha { get; set; }

        [ModelAttributes("node_id")]
        public string NodeId { get; set; }

        [ModelAttributes("size")]
        public int Size { get; set; }
        [ModelAttributes("url")]
        public string Url { get; set; }
        [ModelAttributes("content")]
        public string content { get; set; }
        [ModelAttributes("encoding")]
        public string Encoding { get; set; }
        public API.Utils.Cryptography.BinaryContent BinaryContent{ get; set; }

    }

    public class GithubCommitBlobInfo : BlobInfo<GithubCommitMapper>
    {
        public GithubCommitBlobInfo()
        {
        }

        public GithubCommitBlobInfo(Dict row, GithubCommitMapper ormmapper) : base(row, ormmapper)
                {
        }
    }

    /// <summary>
    /// Result of a commit; its extra fields are marked ModelAttributesOther rather than tied to a
    /// reply key.
    /// </summary>
    public class GitCommitResult : tornevo.Core.API.Result
    {
        [ModelAttributesOther]
        public string CommitSHA { get; set; }

		[ModelAttributesOther]
		public string CommitMessage { get; internal set; }

        [ModelAttributesOther]
        public List<GithubCommitTree> Files { get; set; }
	}

    /// <summary>
    /// Body of a create-commit call. Author is not a mapped column and is filled from the row
    /// afterwards.
    /// </summary>
    public class GithubCommitRequest : ORMObject<GithubCommitMapper>
    {
        public GithubCommitRequest()
        {
            Code = -1;
        }

        public GithubCommitRequest(Dict row, GithubCommitMapper ormmapper) : base(row, ormmapper: ormmapper)
        {
            
        }

        public override void LoadForeignKeyObjects(bool ondemand)
        {
            // The "author" entry of the row is handed to SetObject, which yields the nested
            // GithubAuthor.
            author = SetObject<GithubAuthor>("author");
        }

        [ModelAttributes("owner")]
        public string owner { get; set; }
        [ModelAttributes("repo")]
        public string repo { get; set; }
        [ModelAttributes("message")]
        public string message { get; set; }
        public GithubAuthor author { get; set; }
        [ModelAttributes("parents")]
        public string[] parents { get; set; }
        [ModelAttributes("tree")]
        public string tree { get; set; }

        [ModelAttributes("signature")]
        public string signature { get; set; }
    }

    /// <summary>
    /// Name, email and date of a commit author or committer; it uses the mapper-less ORMObject
    /// base.
    /// </summary>
    public class GithubAuthor : ORMObject
    {
        public GithubAuthor()
        {
            Code = -1;
        }

        public GithubAuthor(Dict row) : base(row)
        {
            
        }

        [ModelAttributes("name")]
        public string name { get; set; }
        [ModelAttributes("email")]
        public string email { get; set; }
        [ModelAttributes("date")]
        public string date { get; set; }
    }

    public class GithubCommitResponse : ORMObject<GithubCommitMapper>
    {
        public GithubCommitResponse()
        {
            Code = -1;
        }

        public GithubCommitResponse(Dict row, GithubCommitMapper ormmapper) : base(row, ormmapper: ormmapper)
        {
            
        }
            
        public override void LoadForeignKeyObjects(bool ondemand)
        {
            
        }

        /// <summary>
        /// Parents are built only when the row has a "parents" key; otherwise the property keeps
        /// its current value.
        /// </summary>
        public override void LoadChildren(bool ondemand)
        {
            // Each entry is read as a Dict and wrapped in a new GithubCommitResponse that shares
            // this object's mapper. A commit with two parents therefore gets a two-item list.
            if (row_dict.ContainsKey("parents")) 
                parents = (row_dict["parents"] as List<object>).Select(x=>new GithubCommitResponse(x as Dict,ORMapper)).ToList();
        }

        [ModelAttributes ("sha")]
            public string sha { get; set; }
            [ModelAttributes ("node_id")]
            public string node_id { get; set; }
            [ModelAttributes ("url")]
            public string url { get; set; }
            [ModelAttributes ("author")]
            public GithubAuthor author { get; set; }
            [ModelAttributes ("committer")]
            public GithubAuthor committer { get; set; }
            [ModelAttributes ("message")]
            public string message { get; set; }
            [ModelAttributes ("tree")]
            public GithubCommitTree tree { get; set; }
            [ModelAttributes ("parents")]
            public List<GithubCommitResponse> parents { get; set; }
            [ModelAttributes ("verification")]
            public Verification verification { get; set; }
            [ModelAttributes ("html_url")]
            public string htmlurl { get; set; }
    }

    /// <summary>
    /// Signature check block of a commit reply; payload is kept as a plain object.
    /// </summary>
    public class Verification : ORMObject
    {
        public Verification()
            {
            }

            public Verification(Dict row, Dict[] customfields) : base(row, customfields)
            {
            }

            [ModelAttributes ("verified")]
            public bool verified { get; set; }
            [ModelAttributes ("reason")]
            public string reason { get; set; }
            [ModelAttributes ("signature")]
            public string signature { get; set; }
            [ModelAttributes ("payload")]
            public Object payload { get; set; }
    }


    /// <summary>
    /// One entry of a repository contents listing: its type, path, download URL and sha.
    /// </summary>
    public class GithubContent : ORMObject<GithubContentMapper> 
    {
        public GithubContent()
        {
            Code = -1;
        }
        public GithubContent(Dict row, GithubContentMapper ormmapper) : base(row, ormmapper: ormmapper)
        {
            
        }
        
        public override int Code { get; set; }
        public override bool Visible { get; set;  }
        
        [ModelAttributes(Field = "type")]
        public string type { get; set; }
        
        [ModelAttributes(Field = "path")]
        public string path { get; set; }
        
        [ModelAttributes(Field = "download_url")]
        public string download_url { get; set; }

        [ModelAttributes("sha")]
        public string sha { get; set; }
    }

    /// <summary>
    /// A git ref with the sha it points to and a force flag.
    /// </summary>
    public class Reference  : ORMObject<GithubCommitMapper> 
    {
        public Reference()
        {
            
        }

        public Reference(Dict row, GithubCommitMapper ormmapper) : base(row, ormmapper: ormmapper)
        {
            
        }
            
        public override void LoadForeignKeyObjects(bool ondemand)
        {
            // Object is set only when "object" exists and is itself a Dict; any other shape leaves
            // Object null.
            if (row_dict.ContainsKey("object") && row_dict["object"] is Dict d)
            {
                Object = new GitHubObject(d, ORMapper);
            }
        }
            
        [ModelAttributes("ref")]
        public string Ref { get; set; }
        [ModelAttributes("sha")]
        public string sha { get; set; }
        [ModelAttributes("force")]
        public bool force { get; set; }
        public GitHubObject Object { get; set; }
    }

    public class GitHubObject : ORMObject<GithubCommitMapper>  
    {
        public GitHubObject()
        {
            
        }
            
           public GitHubObject(Dict row, GithubCommitMapper ormmapper) : base(row, ormmapper: ormmapper)
            {
            }
            [ModelAttributes ("sha")]
            public string sha { get; set; }
    }

    /// <summary>
    /// Name and content sent to create an issue attachment; these use ModelProperty rather than
    /// ModelAttributes.
    /// </summary>
    public class CreateIssueAttachment : ORMObject<GithubIssueAttachmentsMapper>
    {
        public CreateIssueAttachment()
        {
            
        }

        public CreateIssueAttachment(Dict row, GithubIssueAttachmentsMapper ormmapper) : base(row, ormmapper: ormmapper)
                {
        }
            
        [ModelProperty("name")]
        public string name { get; set; }
            
        [ModelProperty("content")]
        public string content { get; set; }
    }

    /// <summary>
    /// Reply to an attachment upload; only its url is kept.
    /// </summary>
    public class IssueAttachment: ORMObject<GithubIssueAttachmentsMapper>
        {
            public IssueAttachment()
            {
                
            }

            public IssueAttachment(Dict row, GithubIssueAttachmentsMapper ormmapper) : base(row, ormmapper: ormmapper)
            {
            }
            
            [ModelProperty("url")]
            public string url { get; set; }
    }
    public class GithubTree : GithubTreeBase<GithubContentMapper>
        {
            public GithubTree()
            {
                
            }
            public GithubTree(Dict row, GithubContentMapper ormmapper) : base(row, ormmapper)
            {
            }
        }  
    public class GithubCommitTree : GithubTreeBase<GithubCommitMapper>
    {
        public GithubCommitTree()
        {
            
        }
        public GithubCommitTree(Dict row, GithubCommitMapper ormmapper) : base(row, ormmapper)
    {
    }

       /// <summary>
       /// Setting content replaces ContentData with a new BlobInfo that holds only that text, and
       /// reading it returns that text. BinaryContent on that blob stays unset until
       /// LoadForeignKeyObjects runs on it, so Content is null until then.
       /// </summary>
       [ModelAttributes ("content")]
        public string content
        {
            get=>ContentData?.content;
            set {
                ContentData = new BlobInfo()
                {
                    content = value
                };
            }
        }
    }

    /// <summary>
    /// Node of a git tree. Children are always created as GithubTreeBase&lt;T&gt;, even under a
    /// derived type such as GithubCommitTree, so members that exist only on a derived type are
    /// absent below the root.
    /// </summary>
    public class GithubTreeBase<T> : ORMObject<T>,ITreeNode, ICaption, ICaption<int> where T : GithubMapper
        {
            [ModelAttributes ("tree")]
            public List<GithubTreeBase<T>> tree { get; private set; } = new();

            public GithubTreeBase()
            {
                Code = -1;
            }

            public GithubTreeBase(Dict row, T ormmapper) : base(row, ormmapper: ormmapper)
            {
            }

            /// <summary>
            /// Rebuilds the whole subtree from the row: each child is made from its own Dict and
            /// loads its children before its next sibling, which makes the build depth first. A
            /// missing row, a missing "tree" key or a value that is not a List&lt;object&gt; all
            /// give an empty tree.
            /// </summary>
            public override void LoadChildren(bool ondemand)
            {
                // The "tree" entry of the reply is a list of objects (each a Dict).
                var trees = row_dict != null && row_dict.TryGetValue("tree", out var treeobj) ? (treeobj as List<object>)?.Select(x => x as Dict) : null;
                if (trees != null)
                {
                    tree = trees.Select(x => new GithubTreeBase<T>(x, ORMapper)).ToList();
                    foreach (var child in tree)
                    {
                        child.LoadChildren(ondemand);
                    }
                }
                else
                    tree = new List<GithubTreeBase<T>>();
            }

            /// <summary>
            /// Not set anywhere in this class; callers assign it.
            /// </summary>
            public int Level { get; set; }

            public List<ITreeNode> GetChildren()
            {
                return tree.Cast<ITreeNode>().ToList();
            }
            
            /// <summary>
            /// Pre-order walk. The action runs on the node first, and its returned value becomes
            /// the obj passed to each child. Siblings do not chain: each child gets the parent's
            /// value. For example, with action (n, d) =&gt; d + 1 started at 0, the root yields 1
            /// and each child receives 1. The walk stops at the first child whose subtree result
            /// has errors. A null node returns an empty Result, and exceptions from the action are
            /// not caught.
            /// </summary>
            public async Task<Result> TraverseTree<Tree,TObject>(Tree currentNode,TObject obj, Func<Tree,TObject,TObject> action) where Tree: ITreeNode
            {
                var result = new Result();
                if (currentNode != null)
                {
                    obj = action(currentNode,obj);

                    foreach (var child in currentNode.GetChildren().Cast<Tree>())
                    {
                        result.Check(await TraverseTree(child,obj,action));
                        if (result.HasErrors)
                        {
                            break;
                        }
                    }
                }

                return result;
            }

            /// <summary>
            /// ITreeNode's form: the same walk with an asynchronous action.
            /// </summary>
            public async Task<Result> TraverseTree<Tree,TObject>(Tree currentNode,TObject obj, Func<Tree,TObject,Task<TObject>> action) where Tree: ITreeNode
            {
                var result = new Result();
                if (currentNode != null)
                {
                    // The action is awaited before any child is visited, so a parent's value is
                    // ready before its children run.
                    obj = await action(currentNode,obj);
                    foreach (var child in currentNode.GetChildren().Cast<Tree>())
                    {
                        result.Check(await TraverseTree(child,obj,action));
                        if (result.HasErrors)
                            break;
                    }
                }
                return result;
            }

            /// <summary>
            /// Ignores the context and returns Caption.
            /// </summary>
            public string GetCaption<T>(T context)
            {
                return Caption;
            }

            public override int Code { get; set; }
            public override bool Visible { get; set;  }
        
            [ModelAttributes ("mode")]
            public string mode { get; set; }
            [ModelAttributes ("type")]
            public string type { get; set; }

        /// <summary>
        /// Type parses the raw "type" string through TreeType's enum attributes each time it is
        /// read.
        /// </summary>
        [ModelAttributes("base_tree")]
            public TreeType Type => EnumUtils.ParseByEnumAttribute<TreeType>(this.type);
            public string base_tree { get; set; }
            [ModelAttributes ("sha")]
            public string sha { get; set; }
            public int size { get; set; }
            [ModelAttributes ("url")]
            public string DownloadUrl { get; set; }

            [ModelAttributes ("path")]
            public string path
        { get; set; }

        /// <summary>
        /// Filled only by code in this assembly or by the content setter of GithubCommitTree.
        /// </summary>
        public BlobInfo ContentData { get; internal set; }

            /// <summary>
            /// Null when there is no ContentData or its BinaryContent has not been built.
            /// </summary>
            public API.Utils.Cryptography.BinaryContent Content
            {
                get => ContentData?.BinaryContent;
            }

            public bool IsLeaf => true;
            public bool IsRoot { get; set; }
            /// <summary>
            /// A LocalFilename, when set, takes precedence over the repository path.
            /// </summary>
            public string Caption => this.LocalFilename ?? path;
            public string CaptionFormat { get; set; }

            [ModelAttributesOther]
            public string LocalFilename { get; internal set; }

            List<ITreeNode> ITreeNode.Children => GetChildren();
        }
    
    /// <summary>
    /// Issue label. Code is the long Id cast to int, so an id above int.MaxValue does not fit and
    /// wraps in an unchecked context.
    /// </summary>
    [ClassAttributes (TableName = "Labels", IsApiProviderReady = false)]
    public class Label : ORMObject<GithubIssuesMapper>
    {
        public Label()
        {
            Code = -1;
        }

        public Label(Dict row, GithubIssuesMapper ormmapper) : base(row, ormmapper: ormmapper)
        {
            
        }

        public override int Code { get => (int)Id; }
        public override bool Visible { get; set; }
        [ModelAttributes (Field = "id")]
        public long Id { get; set; }
        
        [ModelAttributes (Field = "name")]
        public string Name { get; set; }
        [ModelAttributes (Field = "color")]
        public string Color { get; set; }

        /// <summary>
        /// Matches by prefix, checking "suggestion" before "bug", so "bug-minor" gets the bug
        /// label. Any other name is returned unchanged.
        /// </summary>
        public string FriendlyName
        {
            get
            {
                if (Name.StartsWith("suggestion")) return "ΝΕΑ ΛΕΙΤΟΥΡΓΙΚΟΤΗΤΑ";
                if (Name.StartsWith("bug")) return "ΔΙΟΡΘΩΣΗ";
                return Name;
            }
        }

        /// <summary>
        /// Uses the same prefix order as FriendlyName but returns the bare prefix, e.g.
        /// "suggestion-ui" gives "suggestion".
        /// </summary>
        public string Category
        {
            get
            {
                if (Name.StartsWith("suggestion")) return "suggestion";
                if (Name.StartsWith("bug")) return "bug";
                return Name;
            }
        }
    }
    /// <summary>
    /// Adds an access token and S3 location parts to the GitHub owner and repository; all S3 parts
    /// are optional.
    /// </summary>
    public class RemoteFileDetails : GithubFileDetails
    {
        public string AccessToken { get; }
        public string S3UrlPrefix { get; }
        public string S3UrlBucket { get; }
        public string S3UrlFolder { get; }
        public RemoteFileDetails(string githubUrl,string owner,string repository,string accessToken,string s3UrlPrefix = null,string s3UrlBucket = null, string s3UrlFolder = null)
            : base(owner,repository,githubUrl)
        {
            this.AccessToken = accessToken;
            this.S3UrlPrefix = s3UrlPrefix;
            this.S3UrlBucket = s3UrlBucket;
            this.S3UrlFolder = s3UrlFolder;
        }
    }

    /// <summary>
    /// Owner and repository of a GitHub repo, used to build issue links.
    /// </summary>
    public class GithubFileDetails
    {
        public GithubFileDetails(string owner,string repository,string githubUrl=null)
        {
            this.GithubUrl = githubUrl;
            this.Owner = owner;
            this.Repository = repository;
        }

        public string GithubUrl { get; protected set; }

        public string Owner { get; protected set; }

        public string Repository { get; protected set; }
        
        /// <summary>
        /// For Owner "o", Repository "r" and issue 5 this gives GITHUB_WWW followed by
        /// "/o/r/issues/5".
        /// </summary>
        public string GetWWWGithubIssues(int issueNumber)
        {
            return $"{GITHUB_WWW}/{Owner}/{Repository}/issues/{issueNumber}";
        }
        /// <summary>
        /// The same issue through the REST API, under /repos/; for the values above it ends in
        /// "/repos/o/r/issues/5".
        /// </summary>
        public string GetAPIGithubIssues(int issueNumber)
        {
            return $"{GITHUB_API}/repos/{Owner}/{Repository}/issues/{issueNumber}";
        }

        public static readonly string GITHUB_API = "https://api.github.com";
        public static readonly string GITHUB_WWW = "https://www.github.com";
        /// <summary>
        /// Shared instance with no GithubUrl; it is built once when the class is first used.
        /// </summary>
        public static readonly GithubFileDetails Default = new("example-owner","tornevo-support");
    }

    /// <summary>
    /// S3-only location; every GitHub field and the token are null.
    /// </summary>
    public class S3FileDetails : RemoteFileDetails
    {
        public S3FileDetails(string s3UrlPrefix, string s3UrlBucket, string s3UrlFolder) : base(null, null, null, null, s3UrlPrefix, s3UrlBucket, s3UrlFolder)
        {
        }

        /// <summary>
        /// Normalises the slashes of each part before joining them with "/" through
        /// TextUtils.ToText. Only the prefix may be null here.
        /// </summary>
        public string GetFullS3Path(string filename = null)
        {
            string prefix = this.S3UrlPrefix?.TrimEnd('/');
            // The bucket loses slashes on both ends, e.g. "/b/" becomes "b".
            string bucket = this.S3UrlBucket.Trim('/');
            // The folder loses only leading slashes, so "/f/" becomes "f/" and keeps its trailing
            // slash.
            string folder = this.S3UrlFolder.TrimStart('/');
            return TextUtils.ToText(new string[] { prefix, bucket, folder, filename },"/");
        }
    }
}
