/*
 * Packs two small text files into one zip with the upload preparation and unpacks it with the
 * download side's extractor. It checks that the zip lands in the configured temp folder under the
 * given name and that the file contents come back unchanged.
 */
using System;
using System.IO;
using System.Linq;
using tornevo.Core;
using tornevo.Core.API.DBTasks;
using tornevo.Core.ORM.Model;
using Xunit;

namespace Core.Tests.Backup;

[Collection("AnsiConsole")]
public class UploadPackageTests
{
    [Fact] // C53: files to send are packed into one zip in the temp folder; the download side unpacks it again
    public void PrepareFilesForUpload_ZipsFiles_ExtractZipFile_RestoresThem()
    {
        var saved = Configuration.app_temp_dir;
        var root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "upl_" + Guid.NewGuid().ToString("N"))).FullName;
        Configuration.app_temp_dir = Directory.CreateDirectory(Path.Combine(root, "Temp")).FullName;
        try
        {
            var src = Directory.CreateDirectory(Path.Combine(root, "src")).FullName;
            // A non-ASCII letter checks that the text survives the zip round trip.
            File.WriteAllText(Path.Combine(src, "a.txt"), "Α");
            File.WriteAllText(Path.Combine(src, "b.txt"), "B");
            var files = new[] { "a.txt", "b.txt" }.Select(f => new FilesInfo(Path.Combine(src, f))).ToArray();

            var res = Upload.PrepareFilesForUpload(files, "package.zip").Result;
            Assert.False(res.HasErrors);
            var zip = Assert.Single(res.Object).FullFilename;
            Assert.Equal(Path.Combine(Configuration.app_temp_dir, "package.zip"), zip);

            var outdir = Path.Combine(root, "out");
            // Files are searched in all subfolders, so the check holds whether or not the zip
            // keeps a folder structure.
            Assert.False(DownloadFlow.ExtractZipFile(zip, outdir).HasErrors);
            Assert.Equal("Α", File.ReadAllText(Directory.GetFiles(outdir, "a.txt", SearchOption.AllDirectories).Single()));
            Assert.Single(Directory.GetFiles(outdir, "b.txt", SearchOption.AllDirectories));
        }
        finally { Configuration.app_temp_dir = saved; Directory.Delete(root, true); }
    }
}
