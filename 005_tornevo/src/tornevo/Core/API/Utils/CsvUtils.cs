/*
 * Reads CSV data into validated record lists with CsvHelper and keeps a local copy of a remote CSV
 * file. The two public import entry points wrap a file path or a text string in a TextReader and
 * pass it to one shared reader routine. That routine maps rows with the class map K and collects
 * validation messages alongside the records. An instance pairs a file name with a local folder:
 * GetCsvData builds the public download URL and the local path from them, calls EnsureLocalFile to
 * fetch the file when needed, then runs a caller-supplied import function on the local path.
 */
using CsvHelper;
using CsvHelper.Configuration;
using tornevo.Core.Aws;
using tornevo.Core.ORM.Model;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace tornevo.Core.API.Utils
{
    public class CsvUtils
    {
        public string Filename { get; }
        private string LocalDataFolder { get; }

        public CsvUtils(string filename, string localDataFolder)
        {
            Filename = filename;
            LocalDataFolder = localDataFolder;
        }

        /// <summary>
        /// The reader stays open until the awaited import completes, then the using declaration
        /// disposes it; a missing file makes the StreamReader constructor throw here, outside the
        /// import's try block.
        /// </summary>
        public static async Task<Result<List<T>>> ImportCsvAsync<T, K>(string filePath, string delimiter = ",", bool hasHeaderRecord = true)
            where T : IValidateRecord where K : ClassMap<T>
        {
            using var reader = new StreamReader(filePath);
            return await ImportCsvFromReaderAsync<T, K>(reader, delimiter, hasHeaderRecord);
        }

        public static async Task<Result<List<T>>> ImportCsvFromTextAsync<T, K>(string csvContent, string delimiter = ",", bool hasHeaderRecord = true)
            where T : IValidateRecord where K : ClassMap<T>
        {
            using var reader = new StringReader(csvContent);
            return await ImportCsvFromReaderAsync<T, K>(reader, delimiter, hasHeaderRecord);
        }

        private static async Task<Result<List<T>>> ImportCsvFromReaderAsync<T, K>(TextReader reader, string delimiter, bool hasHeaderRecord)
            where T : IValidateRecord where K : ClassMap<T>
        {
            var r = new Result<List<T>>();

            // Setting MissingFieldFound and BadDataFound to null turns off CsvHelper's default
            // callbacks for those cases, so short rows and malformed fields do not stop the
            // import.
            var config = new CsvConfiguration(CultureInfo.InvariantCulture)
            {
                Delimiter = delimiter,
                HasHeaderRecord = hasHeaderRecord,
                MissingFieldFound = null,
                BadDataFound = null
            };

            try
            {
                using var csv = new CsvReader(reader, config);
                csv.Context.RegisterClassMap<K>();

                var records = new List<T>();

                // A row that fails validation is still added to the list, and its messages are
                // merged into r; for three rows where the second is invalid, Object holds three
                // records and r carries the second row's messages.
                while (await csv.ReadAsync())

                {
                    var record = csv.GetRecord<T>();
                    var val = record.Validate();
                    if (!val.Finished) r.Merge(val);
                    records.Add(record);
                }

                // Object is assigned only after the loop, so an exception on any row leaves it
                // unset and discards the records already read; the exception itself is recorded as
                // user-visible.
                r.Object = records;
            }
            catch (Exception ex)
            {
                r.AddException(ex, MessageVisibility.User);
            }

            return r;
        }

        /// <summary>
        /// Returns null both when the file cannot be made available and when the import result is
        /// not Finished or has no list, so the return value alone does not tell the two cases
        /// apart.
        /// </summary>
        public async Task<List<TRecord>> GetCsvData<TRecord>(Func<string, Task<Result<List<TRecord>>>> importCsvFunc, bool onlyIfMissing = true)
        {
            var downloadUrl = S3PathHelper.GetFilesDataPublicURL(Filename);
            var localFilePath = GetLocalFilePath();

            var resFile = await EnsureLocalFile(localFilePath, downloadUrl, onlyIfMissing);

            if (!resFile.Finished)
                return null;

            var resList = await importCsvFunc(localFilePath);

            if (resList.Finished && resList.Object != null)
                return resList.Object;

            return null;
        }

        public string GetLocalFilePath()
            => FileSystem.CombineAndNormalize(LocalDataFolder, Filename);

        /// <summary>
        /// Object is true when an existing file was kept and false when a download was attempted.
        /// With onlyIfMissing false the download always runs; otherwise a missing or zero-length
        /// file triggers it.
        /// </summary>
        public static async Task<Result<bool>> EnsureLocalFile(string localpath, string downloadurl, bool onlyIfMissing = true)
        {
            var r = new Result<bool>();

            var fileinfo = new FileInfo(localpath);
            if (!onlyIfMissing || !fileinfo.Exists || fileinfo.Length == 0)
            {
                r.Object = false;

                Log.WriteLine($"Downloading {downloadurl} to {localpath}...");
                var res_download = await WebUtils.DownloadFileIfMissing(downloadurl, localpath, onlyIfMissing, null);
                if (!res_download.Finished)
                {
                    r.MergeItems(res_download);
                    Log.WriteResult(res_download);
                }
                else
                {
                    // Size and MD5 are logged before the existence check; if the file is absent
                    // after a download reported as finished, an error is added and returned.
                    var filesinfo = new FilesInfo(localpath);

                    Log.WriteLine($"File saved in {localpath} Size:{filesinfo.SizeInBytes} md5:{filesinfo.CalculateMD5()}");

                    if (!File.Exists(localpath))
                    {
                        var msg = $"File downloaded but still not available in local path {localpath}.";
                        r.AddError(msg);
                        Log.WriteLine(msg);
                        return r;
                    }
                }
            }
            else
                r.Object = true;

            return r;
        }
    }
}
