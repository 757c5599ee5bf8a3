/*
 * Lets the user walk the file system in a Spectre.Console selection prompt and pick a file or a
 * folder. GetFileBrowser sets up an instance, then calls GetFilePath or GetFolderPath; both run
 * Browse synchronously and wrap its answer in an already completed task. Browse rebuilds the list
 * on every step: an up entry, a select entry in folder mode, the sorted subfolders, the matching
 * files in file mode, and a cancel entry. After a pick, ActualFolder is set to where it was made,
 * so the next browse on the same instance starts there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Spectre.Console;

namespace tornevo.Core.Output.ConsoleEx;

/// <summary>
/// Console file (or folder) picker: lists the folder's subfolders and files in a selection prompt,
/// moves into a chosen folder or up, and returns the chosen path, or null when cancelled.
/// </summary>
public class FileBrowser
{
    public string ActualFolder { get; set; } = Environment.CurrentDirectory;

    public string SearchPattern { get; set; } = "*";

    public string? Title { get; set; }

    public int PageSize { get; set; } = 15;

    public static Task<string?> GetFileBrowser(string? folder = null, string? title = null, bool selectFile = true, string? searchPattern = null)
    {
        var browser = new FileBrowser { Title = title };
        if (!string.IsNullOrEmpty(folder)) browser.ActualFolder = folder;
        if (!string.IsNullOrEmpty(searchPattern)) browser.SearchPattern = searchPattern;
        return selectFile ? browser.GetFilePath() : browser.GetFolderPath();
    }

    public Task<string?> GetFilePath() => Task.FromResult(Browse(true));

    public Task<string?> GetFolderPath() => Task.FromResult(Browse(false));

    private enum EntryKind { Up, Folder, File, SelectFolder, Cancel }

    private string? Browse(bool selectFile)
    {
        // The start folder is made absolute so that Directory.GetParent finds a parent even for a
        // relative ActualFolder. At a root it returns null, and no up entry is added.
        var folder = Path.GetFullPath(ActualFolder);
        while (true)
        {
            var entries = new List<(EntryKind kind, string label, string path)>();
            var parent = Directory.GetParent(folder);
            if (parent != null) entries.Add((EntryKind.Up, "..", parent.FullName));
            if (!selectFile) entries.Add((EntryKind.SelectFolder, "[select this folder]", folder));
            try
            {
                entries.AddRange(Directory.GetDirectories(folder).OrderBy(x => x, StringComparer.OrdinalIgnoreCase)
                    .Select(x => (EntryKind.Folder, Path.GetFileName(x) + Path.DirectorySeparatorChar, x)));
                if (selectFile)
                    entries.AddRange(Directory.GetFiles(folder, SearchPattern).OrderBy(x => x, StringComparer.OrdinalIgnoreCase)
                        .Select(x => (EntryKind.File, Path.GetFileName(x), x)));
            }
            catch (Exception e)
            {
                // When a folder cannot be read, its error is printed but the up, select and cancel
                // entries are still offered, so the user can leave it.
                AnsiConsole.MarkupLine("[red]" + Markup.Escape(e.Message) + "[/]");
            }
            entries.Add((EntryKind.Cancel, "[cancel]", null));

            // Math.Max keeps the page at three rows or more. The converter escapes labels, so
            // names with brackets are not read as markup.
            var prompt = new SelectionPrompt<(EntryKind kind, string label, string path)>()
                .Title(Markup.Escape((Title != null ? Title + ": " : "") + folder))
                .PageSize(Math.Max(3, PageSize))
                .UseConverter(x => Markup.Escape(x.label))
                .AddChoices(entries);
            var choice = AnsiConsole.Prompt(prompt);
            switch (choice.kind)
            {
                case EntryKind.Up:
                case EntryKind.Folder:
                    folder = choice.path;
                    break;
                case EntryKind.File:
                case EntryKind.SelectFolder:
                    ActualFolder = selectFile ? Path.GetDirectoryName(choice.path) : choice.path;
                    return choice.path;
                default:
                    return null;
            }
        }
    }
}
