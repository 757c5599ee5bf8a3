/*
 * Uploads a file to S3 and returns file info, or compares a local file with the stored copy.
 */
namespace tornevo.Core.Aws
{
    using tornevo.Core.API;
    using tornevo.Core.API.Utils;
    using System.Threading.Tasks;

    public interface IS3Uploader
    {
        Task<Result<ORM.Model.S3FilesInfo>> UploadFileAsync(string filePath);
        Task<Result<bool>> CompareWithExistingAsync(string filePath);
    }
}
