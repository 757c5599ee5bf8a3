/*
 * Command that shows a dictionary of files in an alternate-screen panel titled Files, one line per
 * entry with its key in grey and its full path.
 */
using RadLine;

namespace tornevo.Core.Output.ConsoleEx
{
    sealed class PrintFilesCommand : LineEditorCommand
    {
        private readonly Dict<FileInfo> _files;

        public PrintFilesCommand(Dict<FileInfo> files)
        {
            _files = files;
        }
        public override void Execute(LineEditorContext context)
        {
            var items = _files.Select(x => $"[grey]{x.Key}[/]: " + x.Value.FullName).ToList();

            var pz = new AlternateScreenPanel("Files", items);
            pz.Show();
        }
    }
}
