/*
 * Common view of a stored file, local or remote: names, owner, size, content type, and optional
 * creation and update times. Description, hash, tags and visibility are settable; everything else
 * is read-only.
 */
namespace tornevo.Core.ORM.Model;

public interface IStorageFileInfo
{
    string FullFilename { get; }
    string Filename { get; }
    string Description { get; set; }
    string Owner { get; }
    string HashId { get; set; }
    bool Visible { get; set; }
    DateTime? CreatedAt { get; }
    DateTime? UpdatedAt { get; }
    string Tags { get; set; }
    bool IsRemoteFile { get; }
    long SizeInBytes { get; }
    string ContentType { get; }
}
