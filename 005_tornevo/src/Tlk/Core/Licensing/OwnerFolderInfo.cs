/*
 * Describes one owner data folder for display and for saving. One constructor takes the values
 * directly. The other reads them from disk: the folder is enabled when its Data subfolder holds
 * the configured database file, and owner.dat gives the description on its first line and the
 * database version on its second. ToOwnerFolderInfo writes the same two-line layout back, and
 * ToString builds the display label.
 */
using System;
using System.Linq;
using tornevo.Core;

namespace Tlk.Core.Licensing
{
    public class OwnerFolderInfo
    {
        public OwnerFolderInfo(bool isprimary, string folder, string description, bool enabled, string dbversion)
        {
            IsPrimary = isprimary;
            Folder = folder;
            Enabled = enabled;
            Description = description;
            SetIsAllowedAlternativeOwner();
            DBVersion = dbversion;
        }

        /// <summary>
        /// True when the folder name contains the owner of any allowed owner after the first; the
        /// first entry is skipped. Both constructors call it after setting Folder, because it reads
        /// Folder.
        /// </summary>
        void SetIsAllowedAlternativeOwner()
        {
            IsAllowedAlternativeOwner = tornevo.Core.Registration.UserRegInfo.AllowedOwners.Skip(1).Any(x => Folder.Contains(x.owner));
        }

        public OwnerFolderInfo(bool isprimary, string folder, string path)
        {
            IsPrimary = isprimary;
            Folder = folder;
            SetIsAllowedAlternativeOwner();
            Enabled = System.IO.File.Exists(System.IO.Path.Combine(path, @"Data", Configuration.conn_singlefile.DBFilename));
            Description = "";
            DBVersion = "";
            if (System.IO.File.Exists(System.IO.Path.Combine(path, "owner.dat")))
            {
                var lines = System.IO.File.ReadAllLines(System.IO.Path.Combine(path, "owner.dat"));
                // Missing lines keep the empty defaults, and each line that is present is trimmed.
                if (lines.Length > 0) Description = lines[0].Trim();
                if (lines.Length > 1) DBVersion = lines[1].Trim();
            }
        }

        public bool IsAllowedAlternativeOwner { get; set; }
        public bool IsPrimary { get; set; }
        public string Folder { get; set; }
        public bool Enabled { get; set; }
        public string Description { get; set; }
        public string DBVersion { get; set; }

        /// <summary>
        /// Shows the description, or the folder name without "tornevo-" when the description is
        /// blank. Primary folders get a bracketed prefix. The version is appended only when its
        /// trimmed form compares as different from the publish version. For example, folder
        /// "tornevo-abc", not primary, with version "2.1" against "2.0", gives "abc (2.1)".
        /// </summary>
        public override string ToString()
        {
            var d = "";
            if (!string.IsNullOrWhiteSpace(Description)) d = Description;
            else d = Folder.Replace("tornevo-", "");
            if (IsPrimary) d = "[" + tornevo.Core.API.Resource1.Support_OwnerFolderInfo_IsPrimary + "] " + d;
            if (!String.IsNullOrWhiteSpace(DBVersion) && (DBVersion.Trim().CompareTo(Configuration.publishversion)>0 || DBVersion.Trim().CompareTo(Configuration.publishversion)<0))
                d = d + " (" + DBVersion + ")";
            return d;
        }
        public string ToOwnerFolderInfo()
        {
            // A null DBVersion is written as an empty second line, so the two-line layout is kept.
            var lines = new string[] { Description, DBVersion ?? "" };            
            return String.Join(tornevo.Core.API.CommonAPI.NEWLINE, lines);
        }
    }
}
