/*
 * Converts Markdown to HTML by running the external pandoc program: the Markdown goes to its
 * standard input and the HTML is read from its standard output. The file-based entry points read
 * the file, resolve CSS paths against the file's folder, and call the string-based converter,
 * which builds the pandoc arguments. If the process fails to start, or anything appears on
 * standard error, the result is an error. ConvertToHtml_Pandoc also wraps the HTML in a RenderInfo
 * that carries an html export name.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Extensions;

namespace tornevo.Core.Utils.Markdown
{
    public static class MarkdownConverter
    {

        public static Result<string> ConvertMDFileToHtml_Pandoc(string file)
        {
            var result = new Result<string>();




            // The asynchronous read is awaited synchronously, so the calling thread blocks until
            // the whole file has been read.
            string fileContents = File.ReadAllTextAsync(file).GetAwaiter().GetResult();


            var convert = MarkdownConverter.ConvertMarkdownToHtml_Pandoc(fileContents );

            // The conversion must report Finished and return non-blank HTML; otherwise a generic
            // error is added.
            if (convert.Finished
                && !string.IsNullOrWhiteSpace(convert.Object))
                result.Object = (convert.Object);
            else
                result.AddError("Failed to convert Markdown to HTML using Pandoc");




            return result;
        }


        public static Result<RenderInfo> ConvertToHtml_Pandoc(string file, string[] cssfiles, Func<string, string> convert = null)
        {
            var result = new Result<RenderInfo>();
            // This uses the FileInfo overload, so CSS paths are resolved against the Markdown
            // file's directory.
            var convert_res = ConvertMarkdownToHtml_Pandoc(file.ToFileInfo(), cssfiles);
            if (convert_res.Finished
                && !string.IsNullOrWhiteSpace(convert_res.Object))
            {

                var fileInfo = new FileInfo(file);
      var filename =  fileInfo.Name;

                var text = fileInfo.GetNameWithoutExtension();
                // The export name is the file name without its extension, given the html
                // extension, then optionally passed through the caller's convert delegate.
                var filename_export = text.WithFileExt(FileExt.html);
                if (convert != null)
                   filename_export = convert(filename_export);



                result.Object = new RenderInfo(
                    convert_res.Object,
                    TextFormatEnum.HTML,
                    null,
                    filename_export,
                    null,
                    ContentType.Plain
                );
            }
            else
                result.AddError("Failed to convert Markdown to HTML using Pandoc: ["+file+"] "+convert_res.GetFirstError?.Message);

            return result;
        }


            public static string GetFullPath(string filename, string basePath)
        {
            // Rooted paths are kept as given; relative ones are combined with basePath, e.g.
            // style.css under /docs gives /docs/style.css.
            if (Path.IsPathRooted(filename))
                return filename;
            else
                return Path.Combine(basePath, filename);
        }

        public static Result<string> ConvertMarkdownToHtml_Pandoc(FileInfo file, string[] css_files = null, bool selfcontained = true)
        {
            
            string? basePath = null;
            var css_list = new List<string>();


            // CSS paths are resolved only when some were given and the file has a directory name;
            // otherwise no CSS is passed on.
            if (css_files != null && css_files.Length != 0)
            {
                basePath = file.DirectoryName;
                if (basePath != null)
                    css_list.AddRange(css_files.Select(x => GetFullPath(x, basePath)));
            }
 
            string fileContents = File.ReadAllTextAsync(file.FullName).GetAwaiter().GetResult();
            var convert = ConvertMarkdownToHtml_Pandoc(fileContents, css_list.ToArray(), selfcontained: selfcontained);

            return convert;
        }





        public static Result< string> ConvertMarkdownToHtml_Pandoc(string markdown, string[] css_files = null, bool selfcontained = true)
        {
            var result = new Result<string>();
            var csscommands = new List<string>();

            if (css_files != null && css_files.Length != 0)
            {
                foreach (string cssfile in css_files)
                {
                    csscommands.Add("--css=" + cssfile);
                }
            }

            if (selfcontained)
            {
                csscommands.Add("--standalone");
                csscommands.Add("--embed-resources");

            }

            // These arguments make pandoc read Markdown and write HTML. Each CSS file adds a --css
            // option, and self-contained mode adds --standalone and --embed-resources so the
            // output is a complete page with its resources inlined.
            var args = new[] { "-f", "markdown", "-t", "html" }.Concat(csscommands).ToArray();
            Configuration.DEBUG = true;

            var (resultCode, pr) = ProcessUtils.StartProcess("pandoc", args);

            if (!resultCode ||pr == null)
            {
                result.AddError("Failed to start Pandoc process");
                return result;
            }
                
            
            // Disposing the writer closes pandoc's standard input, which signals end of input so
            // pandoc can finish producing its output.
            using (StreamWriter writer = pr.StandardInput)
            {
                writer.Write(markdown);
            }

            // Reads the output stream first and then waits because deadlocks are possible
            string error;
            string output;
            using (StreamReader reader = pr.StandardOutput)
            {
                output = reader.ReadToEnd();
            }

            using (StreamReader reader = pr.StandardError)
            {
                error = reader.ReadToEnd();
                // Any non-blank text on standard error makes the whole conversion fail, and the
                // output already read is discarded.
                if (!string.IsNullOrWhiteSpace(error))
                {
                    result.AddError(error);
                    return result;

                }
            }

            // Wait for the process to finish.
            pr.WaitForExit();
            result.Object = output;
            return result;

        }
    }
}
