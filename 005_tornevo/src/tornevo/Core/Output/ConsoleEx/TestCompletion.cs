/*
 * Fixed completion list: three command names for an empty or blank line, five git subcommands
 * after exactly "git ", and null for anything else.
 */
using RadLine;

namespace tornevo.Core.Output.ConsoleEx
{
    sealed class TestCompletion : ITextCompletion
    {
        public IEnumerable<string>? GetCompletions(string context, string word, string suffix)
        {
            if (string.IsNullOrWhiteSpace(context))
            {
                return ["git", "code", "vim"];
            }

            if (context.Equals("git ", StringComparison.Ordinal))
            {
                return ["init", "branch", "push", "commit", "rebase"];
            }

            return null!;
        }
    }
}
