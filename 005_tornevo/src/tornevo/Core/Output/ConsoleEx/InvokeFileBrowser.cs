/*
 * Ctrl+O command that asks the user for a file, records it in the shared files list and inserts a
 * [FILE:name] tag at the cursor. If a file with the same name is already in the list, the user
 * must confirm before it is added again.
 */
using RadLine;
using tornevo.Core.ORM.Model;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Extensions;

namespace tornevo.Core.Output.ConsoleEx
{
    sealed class InvokeFileBrowser : LineEditorCommand
    {
        private readonly List<FilesInfo> _files;

        public InvokeFileBrowser()
        {
        }

        public InvokeFileBrowser(List<FilesInfo>? files)
        {
            this._files = files;
        }
        public override void Execute(LineEditorContext context)
        {
            var browser = new FileBrowser();
            // Blocks on the async picker; a null result leaves the list and the buffer untouched.
            var name = browser.GetFilePath().GetAsyncResult()?.ToFileInfo();

            if (name != null)
            {
                var filename = name.Name;
                if(this._files.FirstOrDefault(x=>x.Filename == filename) != null)
                {
                   
                    if (Configuration.ConsoleOut.ShowQuestion(
                        $"Filename `{filename}({name.FullName})` already attached. " +
                        $" Attach new file?", OutChoices.YesNo) == OutResult.Yes)

                        filename = Path.GetFileName(name.FullName);
                    else
                        return;
                }
                this._files.Add(new FilesInfo(name));
            
                context.Buffer.Insert("[FILE:" + filename + "]");
            }
        }
    }
}
