using RadLine;
using Spectre.Console;

namespace tornevo.Core.Output.ConsoleEx;

/// <summary>
/// Represents a line number prompt.
/// </summary>
public class CommonLineNumberPrompt : ILineEditorPrompt
{
  private readonly Style _style;

  /// <summary>
  /// Initializes a new instance of the <see cref="CommonLineNumberPrompt"/> class.
  /// </summary>
  public CommonLineNumberPrompt() : this(null)
  {
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="CommonLineNumberPrompt"/> class.
  /// </summary>
  /// <param name="style">The style used to format the line number characters.</param>
  public CommonLineNumberPrompt(Style? style = null)
  {
    // Without a style, line numbers are drawn yellow on blue.
    _style = style ?? new Style(Color.Yellow, Color.Blue);
  }

  /// <inheritdoc/>
  public (Markup, int) GetPrompt(ILineEditorState state, int line)
  {
    // The editor's line index is zero-based, so it is shown one-based and padded to two digits: 0
    // gives "01", 99 gives "100".
    return (new Markup((line + 1).ToString("D2"), _style), 1);
  }
}
