/*
 * Shows a text file as a headerless two-column table of line numbers and contents, built on
 * BaseTableLayoutComponent and its _table pager. A FileSystemWatcher sets a flag on writes;
 * GetData then reloads the lines if the flag is set or the file's LastWriteTime is newer, and
 * rebuilds a cache of TextLine rows sliced at the horizontal offset. _refreshLock guards the file
 * contents, the cache and the flag shared between the watcher thread and the rendering thread.
 * Navigation methods turn line targets into page and line moves on _table.
 */
using System;
using System.Collections.Generic;
using Spectre.Console;
using tornevo.Core.API;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using Table = Spectre.Console.Table;

namespace tornevo.Core.Output.ConsoleEx {
  public class TextLine {
    /// <summary>
    /// The property names match the "LineNumber" and "Content" column keys, which is how TableAdv
    /// links columns to properties.
    /// </summary>
    [ModelProperty("LineNumber")]
    public int LineNumber { get; set; }

    [ModelProperty("Content")]
    public string Content { get; set; }

    public TextLine(int lineNumber, string content) {
      LineNumber = lineNumber;
      // Escaped here so that brackets in the file show as text once the row is wrapped in Markup.
      Content = content.EscapeMarkup();  // Protect against markup injection
    }
  }

  public class TextFileLayoutComponent : BaseTableLayoutComponent<TextLine>, IDisposable {
    public override string Name => "Text Viewer";
    private readonly string _filePath;
    private readonly List<string> _fileContents;
    private int _horizontalOffset = 0;
    private const int MaxLineWidth = 200;
    private DateTime _lastFileCheck = DateTime.MinValue;
    private readonly object _refreshLock = new();
    private List<TextLine> _cachedLines;
    private DateTime _lastCacheUpdate = DateTime.MinValue;
    private readonly System.IO.FileSystemWatcher _fileWatcher;
    private bool _fileChangeDetected;

    public TextFileLayoutComponent(
        string filePath,
        BoundingBox box,
        System.Threading.CancellationTokenSource cancellationSource
    ) : base(cancellationSource) {
      _filePath = filePath;
      _fileContents = new List<string>();
      _cachedLines = new List<TextLine>();

      // Set up file watcher
      _fileWatcher = new System.IO.FileSystemWatcher(
          System.IO.Path.GetDirectoryName(filePath),
          System.IO.Path.GetFileName(filePath)
      ) {
        NotifyFilter = System.IO.NotifyFilters.Size |
                     System.IO.NotifyFilters.LastWrite,
        EnableRaisingEvents = true
      };
      // Raised on a watcher thread, so the handler only sets a flag under the lock and leaves the
      // reload to GetData.
      _fileWatcher.Changed += OnFileChanged;

      PageSize = box.Height().Value;
      var config = new TableConfig(null).SetBestColumnWidths(true).SetMaxTableWidth(box.Width().Value);
      // The column keys must equal the TextLine property names, or no column is linked to a
      // property.
      config.ColumnConfigs.Add("LineNumber", new ColumnConfig()
          .SetNumeric()
          .SetMaxWidth(6)
          .Align(Justify.Right));
      config.ColumnConfigs.Add("Content", new ColumnConfig()
          .SetMaxWidth(box.Width().Value - 15)
          .NoWrap());

      var table = CreateEmptyTable(config);
      table.ShowHeaders = false;
      this.content = table;
    }

    private void OnFileChanged(object sender, System.IO.FileSystemEventArgs e) {
      lock(_refreshLock) {
        _fileChangeDetected = true;
      }
    }
    private bool HasFileChanged() {
      try {
        var fileInfo = new System.IO.FileInfo(_filePath);
        // The watcher flag also covers changes that leave LastWriteTime unchanged.
        return fileInfo.LastWriteTime > _lastFileCheck || _fileChangeDetected;
      } catch(Exception) {
        // Returning true makes the caller run LoadFile, which turns the failure into a visible
        // error line.
        return true; // Assume changed if we can't check
      }
    }

    private void LoadFile() {
      lock(_refreshLock) {
        try {
          var fileInfo = new System.IO.FileInfo(_filePath);
          // The check is repeated inside the lock, because a reload may already have happened
          // since HasFileChanged.
          if(fileInfo.LastWriteTime > _lastFileCheck || _fileChangeDetected) {
            _fileContents.Clear();
            _fileContents.AddRange(System.IO.File.ReadAllLines(_filePath));
            _lastFileCheck = fileInfo.LastWriteTime;
            // Resetting to MinValue forces GetData to rebuild the cached rows from the new
            // contents.
            _lastCacheUpdate = DateTime.MinValue;
            _fileChangeDetected = false;
          }
        } catch(Exception ex) {
          _fileContents.Clear();
          _fileContents.Add($"Error loading file: {ex.Message}");
          // The error text replaces the contents and stays until the file's write time passes this
          // moment or the watcher fires.
          _lastFileCheck = Configuration.Now;
          _lastCacheUpdate = DateTime.MinValue;
        }
      }
    }

    public bool Refresh(bool forceRefresh) {
      // A forced refresh still rereads only if LoadFile's own timestamp or flag check passes; true
      // means LoadFile was called.
      if(forceRefresh || HasFileChanged()) {
        LoadFile();
        return true;
      }
      return false;
    }

    public void GoToLine(int lineNumber) {
      if(lineNumber < 1 || lineNumber > _fileContents.Count) return;

      int newPage = ((lineNumber - 1) / PageSize) + 1;
      if(newPage != _table.CurrentPage) {
        _table.GoToPage(newPage, 1 );
      }

      _table.GotoLine(lineNumber);
    }
    public void MoveVisibleContent(Direction direction) {
      // Absolute number of the first line shown, e.g. 41 on page 3 with PageSize 20; DownPage then
      // targets 61 and UpPage 21.
      int firstLineOnPage = (_table.CurrentPage - 1) * PageSize + 1;
      int lastLineInFile = _fileContents.Count;

      switch(direction) {
      case Direction.Top:
        _table.GoToPage(1, 1);
        break;

      case Direction.Bottom:
        // GoToPage clamps the line to the file length, so a short last page puts the cursor on the
        // final line.
        _table.GoToPage(_table.TotalPages, PageSize);
       
        break;

      case Direction.Center:
        int targetLine = lastLineInFile / 2;
        GoToLine(targetLine);
        break;

      case Direction.DownOne:
        GoToLine(_table.CurrentLine + 1);
        break;

      case Direction.UpOne:
        GoToLine(_table.CurrentLine - 1);
        break;

      case Direction.DownPage:
        GoToLine(firstLineOnPage + PageSize);
        break;

      case Direction.UpPage:
        GoToLine(firstLineOnPage - PageSize);
        break;
      }
    }

    protected override Result<List<TextLine>> GetData() {
      var result = new Result<List<TextLine>>();

      // Monitor locks are reentrant, so LoadFile can take the same lock again on this thread.
      lock(_refreshLock) {
        // Check if cache needs updating
        if(HasFileChanged()) {
          LoadFile();
        }

        bool needsCacheUpdate = _lastCacheUpdate < _lastFileCheck;
        bool offsetChanged = false;

        // Check if offset changed since last cache update
        if(_cachedLines.Count > 0 && _cachedLines[0].LineNumber <= _fileContents.Count) {
          // The offset used for the cache is inferred from the first row, e.g. a 120-character
          // line cached as 100 characters implies offset 20.
          var lastLine = _cachedLines[0];  // Check first line's offset
          var fullLine = _fileContents[lastLine.LineNumber - 1];
          var currentOffset = fullLine.Length - lastLine.Content.Length;
          offsetChanged = currentOffset != _horizontalOffset;
        }

        if(needsCacheUpdate || offsetChanged) {
          _cachedLines.Clear();
          for(int i = 0; i < _fileContents.Count; i++) {
            var content = _fileContents[i];
            // Each line is shown from the horizontal offset for at most 200 characters; lines
            // shorter than the offset become empty.
            if(_horizontalOffset < content.Length) {
              content = content.Substring(
                  _horizontalOffset,
                  Math.Min(MaxLineWidth, content.Length - _horizontalOffset)
              );
            } else {
              content = string.Empty;
            }
            _cachedLines.Add(new TextLine(i + 1, content));
          }
          _lastCacheUpdate = Configuration.Now;
        }

        result.Object = _cachedLines;
      }
      return result;
    }
    protected override void UpdateTableRows(Table table, IEnumerable<TextLine> lines) {
      table.Rows.Clear();
      // Clearing the cache time makes the next GetData rebuild the rows, even if the file is
      // unchanged.
      _lastCacheUpdate = DateTime.MinValue;
      _table.RenderTableContent(table, lines);
    }

    public void Dispose() {
      _fileWatcher?.Dispose();
    }
  }
}
