/*
 * Static text and binary file I/O with a shared, settable encoding and line ending. Each
 * line-ending enum value is mapped once, through its LineEndingStringAttribute, to the actual
 * string, and the "platform" value maps to Environment.NewLine. The line-based writers use that
 * string as the writer's NewLine. ReadAllTextAsync rewrites every line break it reads into that
 * string. DefaultEncoding and LineEnding are read on each call, so changing them affects later
 * calls.
 */
using System.Reflection;
using System.Text;

namespace tornevo.Core.API.Utils;

public static class FileIO
{
    public static Encoding DefaultEncoding = Encoding.UTF8;
    public static LineEnding LineEnding = LineEnding.LF;
    private static readonly Dictionary<LineEnding, string> LineEndingStrings = InitializeLineEndings();
    private static string NewLine => LineEndingStrings[LineEnding];

    /// <summary>
    /// Reading the field forces static initialization. An enum value without a
    /// LineEndingStringAttribute then fails here instead of at the first write.
    /// </summary>
    public static void Initialize()
    {
        _ = LineEndingStrings;
    }

    private static Dictionary<LineEnding, string> InitializeLineEndings()
    {
        return Enum.GetValues<LineEnding>()
            .ToDictionary(
                ending => ending,
                ending =>
                {
                    var enumField = typeof(LineEnding).GetField(ending.ToString());
                    var attribute = enumField?.GetCustomAttribute<LineEndingStringAttribute>();
                    if (attribute == null)
                        throw new ArgumentException($"No line ending string defined for: {ending}");

                    // The marker "platform" resolves to the line break of the running OS.
                    return attribute.Value == "platform"
                        ? Environment.NewLine
                        : attribute.Value;
                });
    }

    public static async Task WriteAllTextAsync(string path, string contents)
    {
        using var writer = new StreamWriter(path, append: false, DefaultEncoding);
        // NewLine is applied only by WriteLine calls, so WriteAsync writes contents with whatever
        // line breaks they already hold.
        writer.NewLine = NewLine;
        await writer.WriteAsync(contents);
    }

    public static async Task WriteAllLinesAsync(string path, IEnumerable<string> lines)
    {
        using var writer = new StreamWriter(path, append: false, DefaultEncoding);
        writer.NewLine = NewLine;
        foreach (var line in lines)
        {
            await writer.WriteLineAsync(line);
        }
    }

    public static async Task AppendAllTextAsync(string path, string contents)
    {
        using var writer = new StreamWriter(path, append: true, DefaultEncoding);
        writer.NewLine = NewLine;
        await writer.WriteAsync(contents);
    }

    public static async Task AppendAllLinesAsync(string path, IEnumerable<string> lines)
    {
        using var writer = new StreamWriter(path, append: true, DefaultEncoding);
        writer.NewLine = NewLine;
        foreach (var line in lines)
        {
            await writer.WriteLineAsync(line);
        }
    }

    public static async Task<string> ReadAllTextAsync(string path)
    {
        using var reader = new StreamReader(path, DefaultEncoding);
        var content = await reader.ReadToEndAsync();
        return NormalizeLineEndings(content);
    }

    public static async Task<string[]> ReadAllLinesAsync(string path)
    {
        using var reader = new StreamReader(path, DefaultEncoding);
        var lines = new List<string>();
        string line;
        // ReadLineAsync strips "\r\n", "\r" or "\n" endings, so the returned lines hold no
        // terminators and are not normalized.
        while ((line = await reader.ReadLineAsync()) != null)
        {
            lines.Add(line);
        }
        return lines.ToArray();
    }

    public static async Task WriteAllBytesAsync(string path, byte[] bytes)
    {
        using var stream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None, 4096, true);
        await stream.WriteAsync(bytes);
    }

    public static async Task<byte[]> ReadAllBytesAsync(string path)
    {
        using var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read, 4096, true);
        var bytes = new byte[stream.Length];
        await stream.ReadAsync(bytes);
        return bytes;
    }

    /// <summary>
    /// "\r\n" must be replaced first; otherwise the second Replace would turn it into two breaks.
    /// Example: "a\r\nb\rc" becomes "a\nb\nc", and each "\n" then becomes the configured NewLine.
    /// </summary>
    private static string NormalizeLineEndings(string content)
    {
        return content.Replace("\r\n", "\n")
                      .Replace("\r", "\n")
                      .Replace("\n", NewLine);
    }
    public static bool Exists(string path) => File.Exists(path);
    public static void Delete(string path) => File.Delete(path);
    public static void Move(string sourceFileName, string destFileName) => File.Move(sourceFileName, destFileName);
    public static void Copy(string sourceFileName, string destFileName, bool overwrite = false) => File.Copy(sourceFileName, destFileName, overwrite);
}
