/*
 * Shows a text file in a live Spectre.Console display and lets keyboard and typed commands scroll
 * it. The constructor measures a bounding box, builds a LayoutComponentFactory for the file and
 * builds the layout tree. Start then rebuilds the token source and factory, creates a
 * TextFileLayoutComponent, and runs that component's display loop beside the base class's input
 * handler until they finish or are cancelled. The static CommandType fields bind keys to scrolling
 * calls on that component, and most of them act only while the viewer is paused. Stop cancels the
 * shared token source, which ends Start.
 */
using tornevo.Core.Model.Executor.Monitor; // Import the ConsoleViewBase class
using RadLine;
using Spectre.Console;
using tornevo.Core.API;

namespace tornevo.Core.Output.ConsoleEx
{
    // [CommandTypeCategory.Specific] command GotoBottom to move the content to the bottom of the file

    public class TextViewer : ConsoleViewBase
    {
        /// <summary>
        /// _promptLayout is sized in Start but is not added to the root layout here, so only
        /// _contentLayout is rendered.
        /// </summary>
        private Layout _promptLayout;
        private Layout _contentLayout;
        /// <summary>
        /// This flag is true for the duration of Start. It rejects a second concurrent Start and
        /// makes Stop a no-op when nothing is running.
        /// </summary>
        private bool _isMonitoring;
        /// <summary>
        /// This is assigned only inside Start's live callback, so every command that scrolls relies
        /// on Start having reached that point.
        /// </summary>
        private TextFileLayoutComponent? _textComponent = null;
        private LineEditor _lineEditor;
        public LineEditor LineEditor { get; set; }= null ;
        public List<string> UserHistory { get; set; }

        private readonly int _autoUpdateIntervalMs = 1000;
        private readonly string _filePath;
        /// <summary>
        /// GetLayoutBoundingBox fills this during construction. Start reads its width and passes it
        /// to the factory again.
        /// </summary>
        private BoundingBox _boundingBox;
        public TextViewer(string filePath)
        {
            _filePath = filePath;
            _cancellationSource = new CancellationTokenSource();

            // Besides returning the box, this call stores it in _boundingBox, which Start depends
            // on, so it must run before Start.
            var boundingBox = GetLayoutBoundingBox();

            // Start makes the factory again with its own token source, which Stop cancels.
            _factory = new LayoutComponentFactory(_cancellationSource, _filePath, boundingBox);

            InitializeLayout();
        }

        private BoundingBox GetLayoutBoundingBox()
        {
            var yPos = Console.WindowHeight;
            var xPos = Console.WindowWidth;
            var footer = 3;
            var yLength = yPos - footer;
            // The height is fixed at 45 rows whatever the window height, so the value computed
            // just above is replaced. With a 120x30 console the box is 120 wide and 45 high.
            yLength = 45;

            // The width follows the console window at construction time only. Start reuses this
            // box, so a later resize is not picked up.
            var xLength = xPos;

            _boundingBox = new BoundingBox(
                new Dimension(xLength, yLength),
                new Position(1, 1),
                new Padding_(3, 1, 3, 1)
            );
            return _boundingBox;
        }

        public override void InitializeLayout()
        {
            _promptLayout = new Layout("Prompt");
            _contentLayout = new Layout("Text Viewer");
            // The root holds only the content row. LiveLayout and RootLayout refer to the same
            // Layout object.
            LiveLayout = RootLayout = new Layout("RootLayout").SplitRows(_contentLayout);
        }

        public override async Task Start()
        {
            if (_isMonitoring)
                throw new InvalidOperationException("Viewer is already running");

            var expand = true;

            // The flag is set before the try so that the finally always clears it, which lets
            // Start be called again after it returns or throws.
            _isMonitoring = true;
            try
            {
                AnsiConsole.Clear();
                _contentLayout.Size(_boundingBox.Width().Value);
                _promptLayout.Size(3);
                // Each run gets a fresh token source and factory, because Stop cancels the
                // previous source and a cancelled CancellationTokenSource cannot be reused.
                _cancellationSource = new CancellationTokenSource();
                _factory = new LayoutComponentFactory(_cancellationSource, _filePath, _boundingBox);
                // The viewer starts paused, so the navigation commands work at once until
                // WaitForData or ToggleAutoUpdate clears the flag.
                _isPaused = true;

                // Initial layout
                AnsiConsole.Write(RootLayout);
                var live = AnsiConsole.Live(RootLayout);

                await live.StartAsync(async ctx =>
                {
                    // The component is created inside the live callback, next to the ctx it is
                    // given. The as-cast yields null if the factory returns another type.
                    _textComponent = _factory.Create<TextFileLayoutComponent>() as TextFileLayoutComponent;
                    var components = new List<BaseLayoutComponent>()
                                     {
                                         _textComponent
                                     };
                    // The base class's input loop runs beside each component's display loop, and
                    // all of them must complete or be cancelled before the live display ends.
                    var displayTasks = new List<Task>() { HandleUserInputAsync() };
                    foreach (var component in components)
                    {
                        var res_start = component.StartDisplayAsync(
                            ctx,
                            this,
                            expand: expand
                        );
                        displayTasks.Add(res_start);
                    }

                    try
                    {
                        // Cancellation from Stop surfaces here as OperationCanceledException and
                        // ends the run quietly. Any other failure is printed instead of
                        // propagating out of Start.
                        await Task.WhenAll(displayTasks);
                    }
                    catch (OperationCanceledException)
                    {
                        // Expected when stopping
                    }
                    catch (Exception ex)
                    {
                        AnsiConsole.WriteException(ex);
                    }
                });
            }
            finally
            {
                _isMonitoring = false;
            }
        }


        /// <summary>
        /// Shift+G jumps to the end of the file. Like the other scrolling commands it does nothing
        /// unless paused, yet it still returns success. The ConsoleKeyInfo arguments are the
        /// character and the key, then the Shift, Alt and Control flags.
        /// </summary>
        public static readonly CommandType<TextViewer> GotoBottom = new CommandType<TextViewer>(
            "Goto Bottom",
            "goto bottom",
            "Goto the bottom of the file",
            async (args, client) => {
                if (client.IsPaused())  client._textComponent.MoveVisibleContent(Direction.Bottom);
                return await Result.AsSuccessAsync();
            }
,

            null,
            CommandTypeCategory.Specific,
            false,
            new ConsoleKeyInfo(
                'G',
                ConsoleKey.G,
                true, false, false
            )
        );

        /// <summary>
        /// Shift+F moves to the bottom without checking the pause flag, then unpauses.
        /// </summary>
        public static readonly CommandType<TextViewer> WaitForData = new CommandType<TextViewer>(
    "Wait for Data",
    "wait",
    "Wait for data to be available",
    async (args, client) =>
    {
        client._textComponent.MoveVisibleContent(Direction.Bottom);
        client.IsPaused(false); // Turn off pause to auto-refresh
        return await Result.AsSuccessAsync();
    },

    null,
    CommandTypeCategory.Specific,
    false,
    new ConsoleKeyInfo(
        'F',
        ConsoleKey.F,
        true, false, false
    )
);

        /// <summary>
        /// Escape with no modifiers pauses the view again, so the scrolling commands take effect.
        /// If the view is already paused, it changes nothing.
        /// </summary>
        public static readonly CommandType<TextViewer> EscapeFromWait = new CommandType<TextViewer>(
"Escape from Wait",
"escape",
"Escape from waiting for data",
async (args, client) =>
{
    if (!client.IsPaused())  client.IsPaused(true);
    return await Result.AsSuccessAsync();
},

null,
CommandTypeCategory.Specific,
false,
new ConsoleKeyInfo(
    (char)27, // Escape character
    ConsoleKey.Escape,
    false, false, false
)
);
        public static readonly CommandType<TextViewer> GotoTop = new CommandType<TextViewer>(
            "Goto Top",
            "goto top",
            "Goto the top of the file",
            async (args, client) => {
                if (client.IsPaused())  client._textComponent.MoveVisibleContent(Direction.Top);
                return await Result.AsSuccessAsync();
            }

,
            null,
            CommandTypeCategory.Specific,
            false,
            new ConsoleKeyInfo(
                'T',
                ConsoleKey.T,
                true, false, false
            )
        );

        public static readonly CommandType<TextViewer> GotoCenter = new CommandType<TextViewer>(
            "Goto Center",
            "goto center",
            "Goto the center of the file",
            async (args, client) => {
                if (client.IsPaused())  client._textComponent.MoveVisibleContent(Direction.Center);
                return await Result.AsSuccessAsync();
            }

,
            null,
            CommandTypeCategory.Specific,
            false,
            new ConsoleKeyInfo(
                'C',
                ConsoleKey.C,
                true, false, false
            )
        );
        /// <summary>
        /// Shift+L with an argument that parses as an integer, such as "120", calls GoToLine(120)
        /// whatever the pause state. A missing or non-numeric argument is ignored and still returns
        /// success.
        /// </summary>
        public static readonly CommandType<TextViewer> GotoLine = new CommandType<TextViewer>(
        "Goto Line",
        "goto <line>",
        "Goto specific line number",
        async (args, client) =>
        {
            if (Int32.TryParse(args, out var lineNum))
            {
                client._textComponent.GoToLine(lineNum);
            }
            return await Result.AsSuccessAsync();
        },

        null,
        CommandTypeCategory.Specific,
        false,
        new ConsoleKeyInfo(
            'L',
            ConsoleKey.L,
            true, false, false
        )
);

        /// <summary>
        /// Page Down has no printable character, hence '\0'. This command and the three after it
        /// follow the same paused-only rule.
        /// </summary>
        public static readonly CommandType<TextViewer> GotoNextPage = new CommandType<TextViewer>(
            "Goto Next Page",
            "next",
            "Goto next page",
            async (args, client) => {
               if (client.IsPaused())   client._textComponent.MoveVisibleContent(Direction.DownPage);
                return await Result.AsSuccessAsync();
            }

,
            null,
            CommandTypeCategory.Specific,
            false,
            new ConsoleKeyInfo(
                '\0',
                ConsoleKey.PageDown,
                false, false, false
            )
        );

        public static readonly CommandType<TextViewer> GotoPreviousPage = new CommandType<TextViewer>(
            "Goto Previous Page",
            "prev",
            "Goto previous page",
            async (args, client) => {
                if (client.IsPaused())  client._textComponent.MoveVisibleContent(Direction.UpPage);
                return await Result.AsSuccessAsync();
            }

,
            null,
            CommandTypeCategory.Specific,
            false,
            new ConsoleKeyInfo(
                '\0',
                ConsoleKey.PageUp,
                false, false, false
            )
        );

        public static readonly CommandType<TextViewer> GotoNextLine = new CommandType<TextViewer>(
            "Goto Next Line",
            "down",
            "Move down one line",
            async (args, client) => {
                if (client.IsPaused())  client._textComponent.MoveVisibleContent(Direction.DownOne);
                return await Result.AsSuccessAsync();
            }

,
            null,
            CommandTypeCategory.Specific,
            false,
            new ConsoleKeyInfo(
                '\0',
                ConsoleKey.DownArrow,
                false, false, false
            )
        );

        public static readonly CommandType<TextViewer> GotoPreviousLine = new CommandType<TextViewer>(
            "Goto Previous Line",
            "up",
            "Move up one line",
            async (args, client) => {
                if (client.IsPaused())  client._textComponent.MoveVisibleContent(Direction.UpOne);
                return await Result.AsSuccessAsync();
            }

,
            null,
            CommandTypeCategory.Specific,
            false,
            new ConsoleKeyInfo(
                '\0',
                ConsoleKey.UpArrow,
                false, false, false
            )
        );

        /// <summary>
        /// The key is Shift+A. The second lambda supplies the status text: "on" while not paused
        /// and "off" while paused.
        /// </summary>
        public static readonly CommandType<TextViewer> ToggleAutoUpdate = new CommandType<TextViewer>(
            "Toggle Auto Update",
            "auto on|off",
            "Enable/disable auto refresh",
            async (args, client) =>
            {
                if (!string.IsNullOrEmpty(args))
                {
                    client.IsPaused(args.ToLower() == "on");
                }
                else
                {   
                    // With no argument, the pause flag simply flips.
                    client.IsPaused(!client._isPaused);
                }
                return await Result.AsSuccessAsync();
            },
            client => !client._isPaused ? "on" : "off",
            CommandTypeCategory.Specific,
            false,
            new ConsoleKeyInfo(
                'A',
                ConsoleKey.A,
                true, false, false
            )
        );

        /// <summary>
        /// Commands are added only while Commands is null, so a repeat call after the list exists
        /// adds nothing and no command is registered twice.
        /// </summary>
        public override void SetupCommands()
        {
            if (Commands == null)
            {
                base.SetupCommands();
                Commands.AddRange([
                              WaitForData,
                              EscapeFromWait,
                              GotoBottom,
                              GotoTop,
                              GotoCenter,
                              GotoNextLine,
                              GotoPreviousLine,
                              GotoNextPage,
                              GotoPreviousPage,
                              GotoLine,
                              ToggleAutoUpdate
                ]);
            }
        }

        /// <summary>
        /// This builds an editor config with history off, a yellow line-number prompt and no file
        /// browser, then keeps the editor returned as the second tuple item of MultilePrompt.
        /// </summary>
        private async Task SetupLineEditor()
        {

            var _config = new LineEditorConfig(UseHistory: false,
                                                defaultPrompt: new FunctionalPrompt<CommonLineNumberPrompt>(new Style(Color.Yellow)))
            {
                EnableFileBrowser = false,
                Completion = new HistoryCompletion(),
                Text = string.Empty
            };
            this._lineEditor = (await InputMultipleLines.MultilePrompt(this._lineEditor, _config)).Item2;
            var editor = _lineEditor;

            if (editor is LineEditorAdv enhanced)
            {
            }
        }

        public override void Stop()
        {
            // Cancelling signals the source that Start handed to the factory. Clearing the flag
            // here as well lets a new Start pass its guard even before Start's finally has run.
            if (!_isMonitoring) return;

            _cancellationSource?.Cancel();
            _isMonitoring = false;
        }
    }

}
