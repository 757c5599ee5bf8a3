/*
 * Settable carrier for one upload: the zip name, confirmation and owner-only flags, entity-name
 * prefix, per-file zipping switch and the file list.
 */
using tornevo.Core.ORM.Model;

namespace tornevo.Core.API.Admin;

public class FilesToUpload : IFilesToUpload
{
    public string ZipFileName { get; set; }
    public bool NeedsUserConfirmToUpload { get; set; }
    public bool AllowUploadOnlyByOwner { get; set; }
    public string EntityNameAsPrefix { get; set; }
    public bool ZipEachFileBeforeUpload { get; set; }
    public FilesInfo[] Files { get; set; }
}
