/*
 * Declares the contract for a layout-based console terminal: its input component and line buffer,
 * panel setup, rendering, moving focus between components chosen by type or by feature, and fluent
 * registration of history, paging and autocomplete. The extension class attaches one shared
 * TerminalConsoleUtils instance to the interface. It can be reached as a static _Console on the
 * type or as an instance Console on any terminal.
 */
using tornevo.Core.API;
using tornevo.Core.ORM;
using Spectre.Console;
using Spectre.Console.Rendering;
using System;
using System.Collections.Generic;
using System.Text;

namespace tornevo.Core.Output.ConsoleExTerminal
{
    public interface IConsoleTerminal : ITerminal
    {
        Layout layout { get; set; }
        InputComponent InputComponent { get; set; }
        StringBuilder CurrentLine { get; }
        TerminalFeature pager { get; }
        Position CurrentPosition { get; }
        Position StartingPosition { get; }
        bool MultilineMode { get; set; }
        IConsoleTerminal InputPanel(Func<string, Result<AutocompleteResults>>? autocomplete_callback);
        IConsoleTerminal ResultsPanel();
        List<IInputKey> InputKeyFeatures();
        void RenderContent(IRenderable renderable);
        IComponent GetComponent(MyDockStyle top, IComponent component);
        void RenderInput(bool firsttime, string text);
        Rendering RenderContext { get; }
        void UpdatePanels(bool firsttime);
        string StartReader(Position? start = null);
        string GetInputContent();
        void MoveCursonAtStart();
        void MoveToStart();
        void ToggleMultiLine(bool? force = null);
        ITerminal History(List<string>? value = null);

        ITerminal Pager();

        ITerminal Autocomplete(Func<string, Result<AutocompleteResults>> callback, AutocompleteMode defaultmode = AutocompleteMode.Inline);
        Position MoveFocusToComponent<TComponent>(bool inside) where TComponent : IComponent;
        IComponent MoveFocusByFeature<TFeature>(bool inside) where TFeature : TerminalFeature;
        void ClearPanel<TFeature>() where TFeature : TerminalFeature;
        void UpdateByFeature<TFeature>() where TFeature : TerminalFeature;
        IEnumerable<IComponent> GetComponents<TFeature>() where TFeature : TerminalFeature;
    }

    /// <summary>
    /// .NET Framework runs no default or static interface members: the shared console is an
    /// extension of the interface.
    /// </summary>
    public static class ConsoleTerminalExtensions
    {
        /// <summary>
        /// Created once for the class, so the static accessor and every terminal instance return
        /// the same object.
        /// </summary>
        private static readonly TerminalConsoleUtils console = new TerminalConsoleUtils();

        /// <summary>
        /// Extension block on the type itself: members here are called as
        /// IConsoleTerminal._Console, with no instance.
        /// </summary>
        extension(IConsoleTerminal)
        {
            public static TerminalConsoleUtils _Console => console;
        }

        /// <summary>
        /// Extension block on instances: terminal.Console returns the same shared object as the
        /// static accessor.
        /// </summary>
        extension(IConsoleTerminal terminal)
        {
            public TerminalConsoleUtils Console => console;
        }
    }
}
