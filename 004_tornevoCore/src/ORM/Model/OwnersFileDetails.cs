/*
 * Describes files that belong to an owner. FileDetails records a file's identifier, download URL,
 * local path, relative name and size. OwnersFileDetails groups files under the owner's folder
 * name, which comes from AFMWithBranchIdOrNull when it is built from an Individual.
 */
using tornevo.Core.API.Utils;
using tornevo.Core.ProviderService;
using System.IO;

namespace tornevo.Core.ORM.Model
{    
    public class FileDetails
    {
        public FileDetails() { }
        public FileDetails(FileIdentifierEnum identifier) : this()
        {
            Identifier = identifier;
        }
        public FileDetails(FileIdentifierEnum identifier, string localFilename) : this(identifier)
        {
            LocalFilename = localFilename;
            FileName = localFilename;
        }
        public FileDetails(string ownerFolder, FileIdentifierEnum identifier, string downloadUrl, string filename = null) : this(identifier)
        {
            DownloadUrl = downloadUrl;
            string filename_ = null;
            // An explicit filename wins; otherwise FileName takes the part of DownloadUrl after
            // the owner's provider_invoices path when that extraction yields a value, and stays
            // null if not.
            FileName = filename ?? ((DownloadUrl != null && (filename_ = TextUtils.ExtractSubStringAfterText(DownloadUrl, "/"+ownerFolder+"/provider_invoices")) != null) ? filename_ : filename);
        }
        public string DownloadUrl { get; set; }
        public string LocalFilename { get; private set; }
        /// <summary>
        /// This is a forwardslashed relative path to ownerfolder
        /// </summary>
        public string FileName { get; set; }
        public FileIdentifierEnum Identifier { get; set; }
        public long FileSize { get; private set; }
        /// <summary>
        /// FileSize is refreshed only when the local file exists, so a missing file returns the
        /// last known size, or zero if it was never measured; LocalFilename must first be set by
        /// the constructor that takes it.
        /// </summary>
        internal long GetLocalFileSize()
        {
            FileInfo fi = new FileInfo(LocalFilename);
            if (fi.Exists)
                FileSize = fi.Length;
            return FileSize;
        }
    }
    public class OwnersFileDetails
    {
        public OwnersFileDetails(Individual owner, params FileDetails[] files) : this(owner.AFMWithBranchIdOrNull, files) { }
        public OwnersFileDetails(string ownerFolder, params FileDetails[] files)
        {
            OwnerFolder = ownerFolder;
            Files = files;
        }
        public string OwnerFolder { get; set; }
        public FileDetails[] Files { get; set; }
    }
}
