using System;
using System.IO;
using System.Windows.Forms;

namespace DaltaVio.Helpers2
{
    /// <summary>
    /// Folder picker of the backup screens (backup folder, folder to search for backups to
    /// restore). InitialFolder is where the dialog opens when it exists, else DefaultFolder; after
    /// OK, Folder is the chosen folder.
    /// </summary>
    public class OpenFolderDialog
    {
        public string DefaultFolder { get; set; }
        public string InitialFolder { get; set; }
        public string Folder { get; private set; }
        public string Title { get; set; }

        public DialogResult ShowDialog(IWin32Window owner = null)
        {
            using (var dlg = new FolderBrowserDialog())
            {
                dlg.ShowNewFolderButton = true;
                if (!string.IsNullOrEmpty(Title))
                    dlg.Description = Title;
                var start = !string.IsNullOrEmpty(InitialFolder) && Directory.Exists(InitialFolder) ? InitialFolder
                          : !string.IsNullOrEmpty(DefaultFolder) && Directory.Exists(DefaultFolder) ? DefaultFolder
                          : null;
                if (start != null)
                    dlg.SelectedPath = start;
                var result = owner == null ? dlg.ShowDialog() : dlg.ShowDialog(owner);
                if (result == DialogResult.OK)
                    Folder = dlg.SelectedPath;
                return result;
            }
        }
    }
}
