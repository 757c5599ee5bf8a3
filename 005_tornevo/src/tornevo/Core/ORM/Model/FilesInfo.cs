/*
 * Describes a stored file record mapped to the FilesInfo table, pairing persisted columns (path,
 * remote name, description, owner, tags, entity link) with views derived from the local file
 * system. Constructors either load from a row through the base class or build an unsaved record
 * with Code -1. A new record gets a standard description by file kind when none is given, and the
 * file itself as its source path. Remote files keep a [name|url] text in RemoteFullFilename, which
 * ConstructUrlInfo builds and ExtractUrlInfo splits. Existence, size, content type and display
 * strings are recomputed from FullFilename on every read.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Extensions;
using tornevo.Core.ORM.Model;
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;

namespace tornevo.Core.ORM.Model
{
    [ClassAttributes(TableName = "FilesInfo")]
    public class FilesInfo : ORMObjectSave, IStorageFileInfo, ITimeValue
    {
        public FilesInfo()
        {
            // -1 marks a record that has not been saved yet.
            this.Code = -1;
        }

        public FilesInfo(Dict row) : base(row, null, true) { }
        public FilesInfo(System.Data.DataRow row) : base(row, null, true) { }

        public FilesInfo(string fullfilename)
            : this(fullfilename, null, null, true)
        {
        }

        public FilesInfo(string fullfilename, string owner, string description, bool visible, string hashid = null, string sourcefilename = null)
            : this()
        {
            FullFilename = fullfilename;
            Owner = owner;
            // With no description given, a folder or a database file gets a standard caption;
            // otherwise the current Description is kept.
            Description = description ?? GetCommonDescription();
            HashId = hashid;
            Visible = visible;
            // Without an explicit source, the record counts as its own source.
            FullFilenameSource = sourcefilename ?? FullFilename;
        }

        public FilesInfo(string fullfilename, string description, string contents)
            : this(fullfilename, null, description, true)
        {
            Contents = contents;
        }

        public FilesInfo(FileInfo fileinfo)
        {
            FullFilename = fileinfo.FullName;
        }

        public virtual DateTime TimeStamp
        {
            // Supplies the ITimeValue time as the current time at each read; Value below is zero
            // here.
            get => Configuration.Now;
        }

        public virtual decimal Value
        {
            get => decimal.Zero;
        }

        public virtual long SizeInBytes
        {
            // Folders and missing files report 0 instead of reading Length.
            get => this.IsFileExists ? this.FileInfo.Length : 0L;
        }

        public virtual string ContentType
        {
            get => GetContentType(this.FullFilename);
        }

        private static string GetContentType(string fileName)
        {
            // Lowering the extension makes the match case-insensitive, so Report.PDF maps to
            // application/pdf. Unknown or missing extensions fall back to
            // application/octet-stream.
            return Path.GetExtension(fileName)?.ToLower() switch
            {
                ".txt" => "text/plain",
                ".csv" => "text/csv",
                ".json" => "application/json",
                ".xml" => "application/xml",
                ".pdf" => "application/pdf",
                ".zip" => "application/zip",
                _ => "application/octet-stream",
            };
        }

        [ModelAttributes(Field = "file_code", ApiProvider = APIProviderEnum.PKey)]
        public override int Code { get; set; }
        [ModelAttributes(Field = "file_visible", ApiProvider = APIProviderEnum.No)]
        public override bool Visible { get; set; }

        [ModelAttributes(Field = "file_created", ApiProvider = APIProviderEnum.No)]
        public override DateTime? CreatedAt { get; set; }

        [ModelAttributes(Field = "", Order = 15)]
        public DateTime? DateTimeAdded { get => this.CreatedAt; set => this.CreatedAt = value; }

        [ModelAttributes(Field = "file_updated", ApiProvider = APIProviderEnum.No)]
        public override DateTime? UpdatedAt { get; protected set; }

        [ModelAttributes(Field = "file_fullfilename")]
        public virtual string FullFilename { get; set; }

        [ModelAttributes(Field = "file_remotefilename")]
        public string RemoteFullFilename { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public FileMoveResult MoveResult { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public string FilenameFromAppDir
        {
            // Gives the path relative to the application directory, adding a trailing separator
            // when it names an existing folder.
            get => ToString(FileSystem.GetRelativeFromPath(this.FullFilename, Configuration.app_dir));
        }

        private string ToString(string f = null)
        {
            // Called with no argument, it falls back to FilenameFromAppDir, which calls back with
            // a non-null path, so the recursion stops after one step.
            var ffn = f ?? this.FilenameFromAppDir;
            if (this.IsFolderExists)
                return ffn.EnsureTrailingDirChar();
            else
                return ffn;
        }

        [Newtonsoft.Json.JsonIgnore]
        public bool IsRemoteFile { get => !string.IsNullOrWhiteSpace(this.RemoteFullFilename); }

        public (string, string)? ExtractRemoteUrl
        {
            get
            {
                if (!this.IsRemoteFile)
                {
                    // Returns null when there is no remote name, the same as when the text does
                    // not parse.
                    return default;
                }
                else
                    return FilesInfo.ExtractUrlInfo(this.RemoteFullFilename);
            }
        }

        public static string ConstructUrlInfo(string filename, string url)
        {
            return $"[{filename}|{url}]";
        }

        public static (string, string)? ExtractUrlInfo(string input)
        {
            GroupCollection groups;
            // The greedy groups split at the last pipe: [a|b] gives (a, b), and [a|b|c] gives
            // (a|b, c). Only the first match is used, and text without brackets gives null.
            if (Regex.Matches(input, @"\[(.*)\|(.*)\]") is { } matches
                && matches.Cast<Match>().Any()
                && matches.Cast<Match>().First() is { } match
                && (groups = match.Groups) != null)
            {
                return (groups[1].Value, groups[2].Value);
            }
            return default;
        }

        [Newtonsoft.Json.JsonIgnore]
        public bool IsDBFileExtension
        {
            // True only when a single-file database extension is configured and the lowercased
            // file name ends with it.
            get => Configuration.conn_singlefile?.DBFile_Extension is { } extension && this.Filename.ToLower().EndsWith(extension);
        }

        [Newtonsoft.Json.JsonIgnore]
        public bool IsFolderExists => (this.FullFilename != null) && Directory.Exists(this.FullFilename);
        public bool IsZipExtension => (this.FullFilename != null) && this.FileInfo.Extension.ToLower().Equals(".zip");
        [Newtonsoft.Json.JsonIgnore]
        public bool IsFileExists => (this.FullFilename != null) && File.Exists(this.FullFilename);

        public string TempFilename { get; set; }

        [ModelAttributes(Field = "file_desc", Order = 10)]
        public string Description { get; set; }

        [ModelAttributes(Field = "file_tags", Order = 25)]
        public override string Tags { get; set; }

        [ModelAttributes(Field = "file_owner")]
        public virtual string Owner { get; protected set; }

        [ModelAttributes(Field = "file_hasdid")]
        public override string HashId { get; set; }

        [ModelAttributes(Field = "file_entity")]
        public string Entity { get; set; }

        [ModelAttributes(Field = "file_code_entity")]
        public int EntityCode { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public bool IsAttached
        {
            // Counts as linked to another record only when both an entity name and a positive code
            // are set.
            get => !string.IsNullOrWhiteSpace(this.Entity) && this.EntityCode > 0;
        }

        [ModelAttributes(Field = "", Order = 20)]
        public string EntityRecordDescription
        {
            // Only invoice links get a text, so Entity invoices with EntityCode 42 gives invoices
            // 42; other entities give null.
            get => (this.IsAttached && this.Entity == "invoices") ? $"{this.Entity} {this.EntityCode}" : null;
        }

        [Newtonsoft.Json.JsonIgnore]
        public Tuple<string, string> UniqueDescription { get => new Tuple<string, string>(this.Filename, this.Description); }

        public string GetCommonDescription()
        {
            string f = ToString();
            // Appends a * wildcard to the path for use in the folder caption.
            string fs = Path.Combine(f, "*");

            if (this.IsFolderExists)
                return Resource1.Common_FolderPath_Caption.F(fs);
            else if (this.IsDBFileExtension)
                return Resource1.Common_DbFile_Caption;
            else
                return this.Description;
        }

        [Newtonsoft.Json.JsonIgnore]
        public FileInfo FileInfo
        {
            // Builds a new FileInfo on every read, so Exists and Length reflect the disk at that
            // moment.
            get => this.FullFilename == null ? null : new FileInfo(this.FullFilename);
        }

        public string RelativeFromAppDir(string fullfilename = null)
        {
            return FileSystem.GetRelativeFromPath(fullfilename ?? this.FullFilename, Configuration.app_dir);
        }

        public void AppentText(string contents)
        {
            // Passes the contents through BreakLineAtBegin before appending them to the file at
            // FullFilename.
            File.AppendAllText(FullFilename, contents.BreakLineAtBegin());
        }

        public FilesInfo NewFromSource(string filename, string owner, string description, bool visible)
        {
            // The new record keeps this record's path as its source.
            return new FilesInfo(filename, owner, description, visible, null, this.FullFilename);
        }

        public virtual string CalculateMD5()
        {
            return Crypto.CalculateMD5(this.FileInfo);
        }

        [Newtonsoft.Json.JsonIgnore]
        public string Filename
        {
            get => this.FileInfo?.Name;
        }

        [Newtonsoft.Json.JsonIgnore]
        public string FullFilenameSource { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public FilesInfo[] IncludedFiles { get; set; }

        public string Contents { get; set; }

        public string ToDefaultString()
        {
            // When FullFilename is null, FileInfo is null and the extension returns FileInfo: null
            // instead of throwing.
            return this.FileInfo.ToStringMedium();
        }
    }
}
