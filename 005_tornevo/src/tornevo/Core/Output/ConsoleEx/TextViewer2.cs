/*
 * Shows a live display with a content row above a prompt row, and fills the prompt row with an
 * InputLayout panel. The constructor fixes a 12-row bounding box and builds the factory and the
 * layout. Start places the input panel in the prompt row, then runs the input layout's display
 * loop beside the base class's input handler until they finish or are cancelled. A
 * TextFileLayoutComponent is created for the lone GotoBottom command but is not among the started
 * components. Stop cancels the source and clears the running flag.
 */
using tornevo.Core.Model.Executor.Monitor; // Import the ConsoleViewBase class
using RadLine;
using Spectre.Console;
using tornevo.Core.API;
using tornevo.Core.Model.Executor.Monitor.Layouts;

namespace tornevo.Core.Output.ConsoleEx
{
    // [CommandTypeCategory.Specific] command GotoBottom to move the content to the bottom of the file

    public class TextViewer2 : ConsoleViewBase
    {
        private Layout? _promptLayout;
        private Layout? _contentLayout;
        private bool _isMonitoring;
        /// <summary>
        /// This is assigned only in Start's live callback, and GotoBottom dereferences it.
        /// </summary>
        private TextFileLayoutComponent? _textComponent = null;
        private LineEditor? _lineEditor;
        public LineEditor? LineEditor { get; set; }
        public List<string> UserHistory { get; set; }

        private readonly int _autoUpdateIntervalMs = 1000;
        private readonly string _filePath;
        /// <summary>
        /// GetLayoutBoundingBox sets this during construction, and Start reads its width.
        /// </summary>
        private BoundingBox _boundingBox;
        public TextViewer2(string filePath)
        {
            _filePath = filePath;
            _cancellationSource = new CancellationTokenSource();

            var boundingBox = GetLayoutBoundingBox();

            _factory = new LayoutComponentFactory(_cancellationSource, _filePath, boundingBox);
            InitializeLayout();
        }

        private BoundingBox GetLayoutBoundingBox()
        {
            var yPos = Console.WindowHeight;
            var xPos = Console.WindowWidth;
            var footer = 3;
            var yLength = yPos - footer;
            // The height is fixed at 12 rows, replacing the window-based value. The width follows
            // the console width at construction time.
            yLength = 12;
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
            _promptLayout = new Layout("PromptRow");
            _contentLayout = new Layout("Text Viewer");
            // There are two rows, in SplitRows order: content first, then the prompt.
            LiveLayout = RootLayout = new Layout("RootLayout").SplitRows(_contentLayout, _promptLayout);

        }

        public override async Task Start()
        {
            if (_isMonitoring)
                throw new InvalidOperationException("Viewer is already running");

            _isMonitoring = true;
            try
            {
                AnsiConsole.Clear();
                _contentLayout.Size(_boundingBox.Width().Value);
                _promptLayout.Size(15);
                // A new source is made for each run because Stop leaves the old one cancelled. The
                // factory is not rebuilt here, so it keeps the token source from the constructor.
                _cancellationSource = new CancellationTokenSource();
                _isPaused = true;
                // The input layout gets the new source, so Stop's Cancel reaches it. Its panel is
                // placed in the prompt row before the first render.
                var comp = new InputLayout(_cancellationSource);
                _promptLayout.Update(comp.GetPanel());

                // Initial layout
                AnsiConsole.Write(RootLayout);
                var live = AnsiConsole.Live(RootLayout);

                await live.StartAsync(async ctx =>
                {
                    _textComponent = _factory.Create<TextFileLayoutComponent>() as TextFileLayoutComponent;
                    var components = new List<BaseLayoutComponent>()
                                     {
                                         comp};
                    // Only the input layout's loop and the base input handler run, and the input
                    // layout is started with expand set to false.
                    var displayTasks = new List<Task>() { HandleUserInputAsync() };
                    foreach (var component in components)
                    {
                        var res_start = component.StartDisplayAsync(
                            ctx,
                            this,
                            expand: false
                        );
                        displayTasks.Add(res_start);
                    }

                    try
                    {
                        // OperationCanceledException from Stop ends the run quietly, and other
                        // errors are printed.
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
        /// Shift+G scrolls to the end only while paused, and it reports success either way.
        /// </summary>
        public static readonly CommandType<TextViewer2> GotoBottom = new CommandType<TextViewer2>(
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

        public override void SetupCommands()
        {
            if (Commands == null)
            {
                base.SetupCommands();
                // The same once-only guard applies, so nothing is added after the list exists.
                Commands.AddRange([GotoBottom]);
            }
        }

        private async Task SetupLineEditor()
        {

            var _config = new LineEditorConfig(UseHistory: false,
                                                defaultPrompt: new FunctionalPrompt<CommonLineNumberPrompt>(new Style(Color.Yellow)))
            {
                EnableFileBrowser = false,
                Completion = new HistoryCompletion(),
                Text = string.Empty
            };
            // The editor returned as the second tuple item replaces the stored one.
            this._lineEditor = (await InputMultipleLines.MultilePrompt(this._lineEditor, _config)).Item2;
            var editor = _lineEditor;

            if (editor is LineEditorAdv enhanced)
            {
            }
        }

        public override void Stop()
        {
            // Stop does nothing unless Start is running. Otherwise it cancels the shared source
            // and clears the flag.
            if (!_isMonitoring) return;

            _cancellationSource?.Cancel();
            _isMonitoring = false;
        }
    }

}
