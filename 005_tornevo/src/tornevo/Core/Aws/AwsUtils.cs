/*
 * Renders a list of S3 objects as a Spectre.Console table and finds an AWS service exception on an
 * exception or its direct inner exception. The table's file-name header names the bucket and
 * top-level folder when all objects share them, and that folder prefix is then stripped from each
 * row's key. A public object marks the live file through its RelatedObject key. The Result carries
 * a warning when no object is public.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Amazon.Runtime;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.AnsiConsoleExt;
using tornevo.Core.DataTypes.External.Aws;
using tornevo.Core.ORM.Model;
using tornevo.Core.Utils.Markdown;
using Spectre.Console;
using Spectre.Console.Rendering;
using Table = Spectre.Console.Table;

namespace tornevo.Core.Aws
{
    public static class AwsUtils
    {
        /// <summary>
        /// Renders a list of S3 objects as a table with version and other information
        /// </summary>
        public static Result<IRenderable> RenderSetupFiles(List<AwsS3Object> s3Objects, bool detailedView = false, bool forMarkdown=false)
        {
            Result<IRenderable> r = new();
            // Extract the shared S3 bucket name and folder name
            string bucketName = s3Objects.Select(o => o.BucketName).Distinct().Count() == 1 ? s3Objects.First().BucketName : null;
            // The folder is the text before the first '/', so keys "setup/a.exe" and "setup/b.exe"
            // give "setup".
            string folderName = s3Objects.Select(o => o.Key.Split('/').FirstOrDefault()).Distinct().Count() == 1? s3Objects.First().Key.Split('/').FirstOrDefault() : null;

            // Create the table
            string filenameCol = "File Name ";
            var subTitles = new List<string>();
            if (bucketName is not null) subTitles.Add($"{bucketName}");
            if (folderName is not null) subTitles.Add($"{folderName}");
            // With both parts set, the header reads e.g. "File Name (bucket/setup)".
            if (subTitles.Any()) filenameCol +=$"({subTitles.ToText("/")})";

            var cols = new List<string> { "Num.", "Version", filenameCol, "Last Modified", "Live/Public?" };
            if (detailedView) cols.Add("Size");
            var table = new Table().AddColumns(cols.ToArray());

            // The first public object decides which file is live; later public objects are only
            // flagged as public.
            var liveObject = s3Objects.FirstOrDefault(x => x.IsPublic);

            if (liveObject is null) r.AddWarning($"No live setup file found");
            
            int num = 1;
            foreach (var o in s3Objects)
            {
                // Removing the folder and its slash turns "setup/a.exe" into "a.exe".
                var key = (folderName != null ) ? o.Key.Substring(folderName.Length + 1) : o.Key; // Remove folder name from key
                bool isLive=false;
                // A row is live when its key equals the RelatedObject of the public object, not
                // when it is public itself.
                if (o.Key == liveObject?.RelatedObject) isLive = true;
                // The Markdown link is escaped so its square brackets are not read as Spectre
                // markup.
                var link =forMarkdown? Markup.Escape(MdFormat.BuildMdLink(key, url: o.URL)) : o.URL.AnsiLink(key); // Generate link
                List<IRenderable> v = new List<IRenderable> {
                    new Markup(num.ToString()),
                    new Markup(o.VersionNumber ?? ""),
                    new Markup(link),
                    new Markup(o.LastModified.ToString()),
                    new Markup(new[] { isLive ? "live" : "", o.IsPublic ? "public" : "" }.ToText(" / ", true))
            };
                // A missing size is shown as 0.
                if (detailedView) v.Add(new Markup((FileSystem.FormatSize(o.Size ?? 0, 2))));
                table.AddRow(v.ToArray());
                num++;
            }

            r.Object = table;

            return r;

        }

        /// <summary>
        /// Only one level of nesting is checked, and a null exception returns null, because the
        /// type test fails and the inner access is null-conditional.
        /// </summary>
        public static AmazonServiceException GetAWSException(this Exception exc)
        {
            if (exc is AmazonServiceException awsExc) return awsExc;
            if (exc?.InnerException is AmazonServiceException innerAwsExc) return innerAwsExc;

            return null;

        }

    }
}
