/*
 * Describes one installation folder: whether it is primary, an owner name, an optional numeric
 * installation id that marks it remote, and a description and DB version read from an owner data
 * file. The owner record is looked up lazily from UserRegInfo.AllowedOwners and cached in
 * _ownerData, and the result also sets IsAllowedAlternativeOwner. GetCaption builds the display
 * text, and ToString caches that text on its first call, so later changes to Description or
 * DBVersion do not show up in ToString.
 */
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.DataTypes.Entities.Interfaces;
using tornevo.Core.Licensing;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.Registration;
using tornevo.Core.WebRequests;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Tlk.API.Licensing
{
    public class InstallationInfo
    {
        private OwnerData _ownerData = null;
        /// <summary>
        /// Static, so GetMaskedUserDescription can read the local owner file from the application
        /// directory without an instance.
        /// </summary>
        public static string OwnerDataFilename_Local = "owner.dat";
        public string OwnerDataFilename_Remote = "owner-remote.dat";
        private string _caption = null;

        public InstallationInfo(bool isprimary, string folder, string description, bool enabled, string dbversion, IUserAccount useraccount)
        {
            UserAccount = useraccount;
            IsPrimary = isprimary;
            Folder = folder;
            // The owner name is the last dash-separated part of the folder name, e.g. "inst-b"
            // gives "b"; a folder name without dashes is used whole.
            OwnerName = Folder.Split("-").LastOrDefault();
            // Only an all-numeric folder name sets InstallationId; any other name leaves it at 0,
            // which keeps IsRemote false.
            if (int.TryParse(folder, out int fid))
                InstallationId = fid;
            Enabled = enabled;
            Description = description;
            // Must run after IsPrimary and OwnerName are assigned, because the owner lookup
            // matches on both.
            SetIsAllowedAlternativeOwner();
            DBVersion = dbversion;
        }

        /// <summary>
        /// This constructor never sets InstallationId, so the installation is always local here and
        /// the description is read from owner.dat under path.
        /// </summary>
        public InstallationInfo(bool isprimary, string folder, string path, bool useLicense = true)
        {
            IsPrimary = isprimary;
            Folder = folder;
            OwnerName = Folder.Split("-").LastOrDefault();

            // With useLicense false, IsAllowedAlternativeOwner stays false and no owner lookup
            // happens yet.
            if (useLicense)
                SetIsAllowedAlternativeOwner();

            // Enabled means the database file exists under path\Data; "DB.sdf" is the name used
            // when no single-file connection is configured.
            var filename = Configuration.conn_singlefile?.DBFilename ?? "DB.sdf";
            Enabled = File.Exists(Path.Combine(path, "Data", filename));
            
            (Description, DBVersion) = ReadOwnerDatafile(IsRemote, Path.Combine(path,OwnerDataFilename));
        }

        public OwnerData OwnerData
        {
            get
            {
                if (_ownerData == null)
                    _ownerData = FindOwnerData(null);
                return _ownerData;
            }
        }

        /// <summary>
        /// Only a call that finds no cached owner performs a lookup; once one is cached, the owners
        /// argument is ignored. A primary installation takes the first primary owner. Otherwise, or
        /// when no primary owner exists, it takes the first non-primary owner whose owner field
        /// matches OwnerName via EqNoCase. A null result is not cached, so the next call searches
        /// again.
        /// </summary>
        public OwnerData FindOwnerData(IEnumerable<OwnerData> owners = null)
        {
            OwnerData owner_primary;
            if (_ownerData == null)
            {
                if (owners == null)
                    owners = UserRegInfo.AllowedOwners;

                if (IsPrimary && (owner_primary=owners.FirstOrDefault(x => x.isprimaryowner)) != null)
                    _ownerData = owner_primary;
                else
                    _ownerData = owners.Where(x => !x.isprimaryowner).FirstOrDefault(x => OwnerName.EqNoCase(x.owner));
            }

            return _ownerData;
        }

        private void SetIsAllowedAlternativeOwner()
        {
            IsAllowedAlternativeOwner = OwnerData != null;
        }

        /// <summary>
        /// Line one is the description and line two the version, both trimmed, and any further
        /// lines are ignored; a remote installation or a missing file yields two empty strings.
        /// </summary>
        public static (string, string) ReadOwnerDatafile(bool isremote, string fullfilename = null)
        {
            string description = "";
            string version = "";

            if(!isremote && File.Exists(fullfilename))
            {                
                var lines = File.ReadAllLines(fullfilename);

                if (lines.Length > 0)
                    description = lines[0].Trim();
                if (lines.Length > 1)
                    version = lines[1].Trim();
            }                
            
            return (description, version);
        }
    
        /// <summary>
        /// Truncates the local description to maxchars, e.g. maxchars 5 turns "Example Ltd" into
        /// "Examp", then encrypts it to Base64Url. A blank description leaves Object unset, and
        /// exceptions are recorded on the result as internal instead of being thrown.
        /// </summary>
        public static Result<string> GetMaskedUserDescription(int maxchars)
        {
            var res = new Result<string>();
            try
            {
                (var descr, var ver) = ReadOwnerDatafile(false, Path.Combine(Configuration.app_dir, OwnerDataFilename_Local));
                if (!string.IsNullOrWhiteSpace(descr))
                {
                    var descrmask = descr.Length > maxchars ? descr.Substring(0, maxchars) : descr;
                    res.Object = CryptoXorEncryptor.EncryptToBase64Url(descrmask, "XOR_KEY_PLACEHOLDER");
                }
            }
            catch (Exception ex)
            {
                res.AddException(ex, "GetEncryptedUserDescription", MessageVisibility.Internal);
            }
            return res;
        }

        public bool IsAllowedAlternativeOwner { get; set; }
        public IUserAccount UserAccount { get; set; }
        [ModelAttributesAPI]

        [Common("Primary Installation", "Κύρια Εγκατάσταση")]
        public bool IsPrimary { get; set; }
        [ModelAttributesAPI]

        [Common("Installation ID", "Αναγνωριστικό Εγκατάστασης")]
        public int InstallationId { get; set; }
        public string Folder { get; set; }
        public string OwnerName { get; set; }
        [ModelAttributesAPI]
        [Common("Installation Active", "Ενεργή Εγκατάσταση")]
        public bool Enabled { get; set; }
        [ModelAttributesAPI]
        [Common("Installation Description", "Ονομασία Εγκατάστασης")]
        public string Description { get; set; }
        [ModelAttributesAPI]
        public string DBVersion { get; set; }
        /// <summary>
        /// An installation is remote only when the folder name parsed to a positive number; that
        /// choice then selects the owner file name and FolderOrInstallationId.
        /// </summary>
        public bool IsRemote => InstallationId > 0;
        public string OwnerDataFilename => !IsRemote ? OwnerDataFilename_Local : OwnerDataFilename_Remote;
        public string FolderOrInstallationId => !IsRemote ? Folder : InstallationId.ToString();
        /// <summary>
        /// The caption starts from Description, or from OwnerName when Description is blank. Extra
        /// tags appear only when a single-file connection is configured.
        /// </summary>
        public string GetCaption(bool showDiffVersion = true, bool showRemoteId = true)
        {
            var list = new List<string>();
            if (!string.IsNullOrWhiteSpace(Description))
                list.Add(Description);
            else
                list.Add(OwnerName);
            if (Configuration.conn_singlefile != null)
            {
                // Insert at 0 puts the bracketed primary marker ahead of the name.
                if (IsPrimary)
                    list.Insert(0, Resource1.Support_OwnerFolderInfo_IsPrimary.Enclose(In.SquareB));
                if (showDiffVersion && !string.IsNullOrWhiteSpace(DBVersion) )
                {
                    var dbver2 = DBVersion.Trim();
                    // The DB version is shown in parentheses only when it differs from
                    // Configuration.PublishVersion.
                    if(dbver2 != null && dbver2.CompareTo(Configuration.PublishVersion) != 0)
                        list.Add(dbver2.Enclose(In.Parenthesis));
                }
                // The remote user id is appended in square brackets only when it is positive.
                if (showRemoteId && OwnerData?.remote_userid is int uid && uid > 0)
                    list.Add(uid.ToString().Enclose(In.SquareB));
            }
            return list.ToText(" ");
        }

        public override string ToString()
        {
            if (_caption == null)
                _caption = GetCaption();
            return _caption;
        }
        
        /// <summary>
        /// Writes the description and version on two lines, the same layout ReadOwnerDatafile
        /// parses.
        /// </summary>
        public string OwnerDatInfo()
        {
            var lines = new[] { Description, DBVersion ?? "" };
            return string.Join(CommonAPI.NEWLINE, lines);
        }
    }
}
