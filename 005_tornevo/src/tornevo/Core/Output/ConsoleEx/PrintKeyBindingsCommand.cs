/*
 * Ctrl+? command that shows each binding's key combination and description in an alternate-screen
 * panel. It reads the list it was given at the moment it runs, not when it was built.
 */
using RadLine;

namespace tornevo.Core.Output.ConsoleEx
{
    sealed class PrintKeyBindingsCommand : LineEditorCommand
    {
        private readonly List<KeyBindingInfo> _keyBindings;

        public PrintKeyBindingsCommand(List<KeyBindingInfo> keyBindings)
        {
            this._keyBindings = keyBindings;

        }
        public override void Execute(LineEditorContext context)
        {
            var mx = _keyBindings.Max(x => x.ToString().Length);
           var items = this._keyBindings.Select(x => $"[grey]{DescribeCombination(x)}[/]: "  + x.Description).ToList();


            var pz = new AlternateScreenPanel("Keybindings", items);
            pz.Show();
        }

        /// <summary>
        /// Keys with a custom-key mapping are described by that mapping; all others are described
        /// by their ConsoleKey.
        /// </summary>
        private string DescribeCombination(KeyBindingInfo x)
        {
            if (x.CustomKey is CustomKey ck)
                return KeysUtils.Describe(x.Modifiers, ck);
            else
                return KeysUtils.Describe(x.Modifiers, x.Key);
        }
    }
}
