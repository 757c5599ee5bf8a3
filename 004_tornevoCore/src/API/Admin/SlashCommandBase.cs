/*
 * Base for slash-command front ends. It holds a map from command text to action, built during
 * construction, and gives subclasses prefix lookup and execution. Subclasses supply the prompt,
 * input reading, suggestion display and message output.
 */
namespace tornevo.Core.API.Admin
{
    public abstract class SlashCommandBase
    {
        protected Dictionary<string, Action> commands;

        /// <summary>
        /// InitializeCommands is virtual and is called from this constructor, so an override runs
        /// before any derived constructor body.
        /// </summary>
        public SlashCommandBase()
        {
            InitializeCommands();
        }

        protected abstract void ShowMessage(string message);
        public abstract void ShowPrompt();
        protected abstract string GetInput();
        protected abstract void DisplaySuggestions(List<string> suggestions);

        protected virtual void InitializeCommands()
        {
            commands = new Dictionary<string, Action>
            {
                { "/help", () => ShowMessage("Help command executed") },
                { "/settings", () => ShowMessage("Settings command executed") },
                { "/logout", () => ShowMessage("Logout command executed") },
                { "/update", () => ShowMessage("Update command executed") }
            };
        }

        protected List<string> GetSuggestions(string input)
        {
            // Uses a case-sensitive prefix test under the current culture. Input "/" alone returns
            // every registered command.
            return commands.Keys.Where(cmd => cmd.StartsWith(input)).ToList();
        }

        protected string lastCommand = string.Empty;

        protected void ExecuteCommand(string command)
        {
            // Unknown text is ignored, and lastCommand keeps its old value.
            if (commands.ContainsKey(command))
            {
                lastCommand = command; // store the last command
                commands[command]();
            }
        }
    }
}
