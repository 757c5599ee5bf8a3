/*
 * Describes an upload batch: a zip name and the files, plus flags for user confirmation,
 * owner-only upload, zipping each file, and an entity name prefix.
 */
namespace tornevo.Core.ORM.Model;

public interface IFilesToUpload
{
    string ZipFileName { get; set; }
    bool NeedsUserConfirmToUpload { get; set; }
    bool AllowUploadOnlyByOwner { get; set; }
    public string EntityNameAsPrefix { get; set; }
    public bool ZipEachFileBeforeUpload { get; set; }

    FilesInfo[] Files { get; set; }
}
