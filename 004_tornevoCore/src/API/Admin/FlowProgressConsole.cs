/*
 * Shows a FlowProcess run in the console. It lists the steps, waits for the user to agree, lets
 * them edit the initial object, and then starts the flow and follows its events. The event
 * handlers turn flow and step events into step indexes and pass them to an IFlowProgressReporter.
 * Show's wait loop, the handlers and the live Spectre progress bar all share the current step
 * index, the completed flag and the cancellation source.
 */
using Spectre.Console;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using tornevo.Core.Output.Components;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.Output;
using tornevo.Core.DataTypes.Infrastructure.Database;

namespace tornevo.Core.API.Admin
{
    public class FlowProgressConsole<T> : IFlowProgressBase<T> where T:ORMObject, new()
    {
        private tornevo.Core.AnsiConsoleOut @out => Configuration.ConsoleOut;
        
        private FlowProcess<T> _flowProcess;
        private T _initialFlowObject;
        private bool _isFlowRunning = false;
        private bool _showOverallProgress = true;
        private readonly IFlowProgressReporter<T> _progressReporter;
        
        // Spectre.Console specific fields
        private ProgressContext? _currentStepProgressContext = null;
        private ProgressTask? _currentStepProgressTask = null;
        
        // Step caption cache to avoid repeated DescriptionAttribute lookups
        private readonly Dictionary<string, (string description, string shortDescription)> _stepCaptionsCache = new();
        
        // Cancellation support
        private CancellationTokenSource? _cancellationTokenSource = null;
        
        // Thread safety for console operations
        private readonly object _consoleLock = new object();
        
        // Flow completion tracking
        private bool _flowCompleted = false;
        /// <summary>
        /// Index into _stepDetails of the step now running, or -1 when none. Completion, failure
        /// and cancellation only act when their index matches it, and the live progress loop ends
        /// once it returns to -1.
        /// </summary>
        private int _currentStepIndex = -1;
        /// <summary>
        /// Entry n holds the captions of FlowSteps[n], so an index found with Array.IndexOf can be
        /// used here directly.
        /// </summary>
        private List<(string displayCaption, string taskDescription)> _stepDetails = new List<(string displayCaption, string taskDescription)>();
        private double _savedCurrentStepProgress = 0;
        private string _savedCurrentStepDescription = "";

        // Events
        public event EventHandler? FlowStartRequested;
        public event EventHandler? FlowCancelRequested;
        public event EventHandler? FlowCompleted;
        
        public event GetDataDelegate<string> PreFlowText;
        public FlowProcess<T> FlowProcess => _flowProcess;
        public T InitialFlowObject => _initialFlowObject;
        public bool IsFlowRunning => _isFlowRunning;

        /// <summary>
        /// Uses the Spectre reporter, which is the only reporter type for which step begin also
        /// opens the live progress bar.
        /// </summary>
        public FlowProgressConsole(bool showOverallProgress = true)
            : this(new SpectreFlowProgressReporter<T>(Configuration.ConsoleOut), showOverallProgress)
        {
        }

        public FlowProgressConsole(IFlowProgressReporter<T> progressReporter, bool showOverallProgress = true)
        {
            _progressReporter = progressReporter ?? throw new ArgumentNullException(nameof(progressReporter));
            _showOverallProgress = showOverallProgress;
        }
        
        /// <summary>
        /// With the simple reporter, RunOneProgress is never started.
        /// </summary>
        public static FlowProgressConsole<T> CreateSimpleConsole(bool showOverallProgress = true)
        {
            return new FlowProgressConsole<T>(new SimpleConsoleFlowProgressReporter<T>(), showOverallProgress);
        }

        /// <summary>
        /// The old flow must be unsubscribed while _flowProcess still points at it, or its handlers
        /// would keep updating this console. Captions are rebuilt before subscribing, so the
        /// indexes the handlers use already have entries.
        /// </summary>
        public void SetFlow(FlowProcess<T> flow, T initialObject)
        {
            if (_flowProcess != null)
            {
                UnsubscribeFromFlowEvents();
            }

            _flowProcess = flow;
            _initialFlowObject = initialObject;
            ConfigureStepsFromFlow();
            SubscribeToFlowEvents();
        }

        /// <summary>
        /// Does nothing without a flow or during a run. Otherwise it creates the cancellation
        /// source, which Show's loop needs to be non-null to keep waiting.
        /// </summary>
        public void InitFlow()
        {
            if (_flowProcess != null && !_isFlowRunning)
            {
                _isFlowRunning = true;
                _flowCompleted = false;
                _cancellationTokenSource = new CancellationTokenSource();
            }
        }

        /// <summary>
        /// The initial object is wrapped in a new FlowResult as the starting data, and listeners
        /// hear FlowStartRequested before Start.
        /// </summary>
        public void StartFlow()
        {
            FlowStartRequested?.Invoke(this, EventArgs.Empty);
            FlowResult<T> result = new FlowResult<T>() { Object = _initialFlowObject };
            _flowProcess.Start(result, true);            
        }

        /// <summary>
        /// Acts only during a run with a source that is not yet cancelled. With a null source the
        /// nullable comparison gives false, so a second call, or a call before InitFlow, does
        /// nothing.
        /// </summary>
        public void CancelFlow()
        {
            if (_isFlowRunning && !_cancellationTokenSource?.IsCancellationRequested == true)
            {
                FlowCancelRequested?.Invoke(this, EventArgs.Empty);
                _cancellationTokenSource?.Cancel();
                _flowProcess?.Cancel();
            }
        }

        /// <summary>
        /// After the prompt and start sequence, polls every 500 ms until the run ends or is
        /// cancelled. If the user declined before InitFlow, the running flag is still false, so the
        /// loop exits at once.
        /// </summary>
        public async Task Show()
        {
            AsyncHelper.BlockUntilCompletion(() => ShowProgressUI());
            
            while (_isFlowRunning && !_flowCompleted && _cancellationTokenSource?.IsCancellationRequested == false)
            {
                await Task.Delay(500);
            }
        }

        /// <summary>
        /// Edits the initial object's properties. For a TLK_DataMigration it then asks for first
        /// and last name, but only where they are still null.
        /// </summary>
        private async Task PromptParameters(bool inherit)
        {
            AnsiComponentsUtils.EditPropertyWithConsole<T>(_initialFlowObject, tornevo.Core.API.Utils.AnsiConsoleExt.AnsiConsoleTableExtensions.Theme);


            var m = _initialFlowObject as TLK_DataMigration;
            if (m != null)
            {
                if (m.FirstName == null)
                    m.FirstName = await @out.ShowInputBox("First name");
                if (m.LastName == null)
                    m.LastName = await @out.ShowInputBox("Last name");
            }


        }

        /// <summary>
        /// Only drops the progress context reference; the reporter and any running task are left
        /// alone.
        /// </summary>
        public void Hide()
        {
            lock (_consoleLock)
            {
                _currentStepProgressContext = null;
            }
        }

        public void Close()
        {
            Hide();
            _cancellationTokenSource?.Dispose();
        }

        public void UpdateStatus(string message, DialogType dialogType = DialogType.Information)
        {
            // Handle status updates through the progress reporter
            _progressReporter.UpdateStatus(message, dialogType);
        }

        public void UpdateOverallProgress(int percentDone)
        {
            // Overall progress is no longer displayed, but method is kept for compatibility
        }

        /// <summary>
        /// Rebuilds _stepDetails in FlowSteps order. With no flow or no steps, the previous list is
        /// kept.
        /// </summary>
        public void ConfigureStepsFromFlow(bool includeStepProgressBar = false)
        {
            if (_flowProcess?.FlowSteps == null) return;

            _stepDetails.Clear();

            foreach (var flowStep in _flowProcess.FlowSteps)
            {
                var stepCaptions = GetStepDisplayCaptions(flowStep);

                // Store step with both display caption and task description
                _stepDetails.Add((displayCaption: stepCaptions.description, taskDescription: stepCaptions.shortDescription));
            }
        }

        /// <summary>
        /// Runs at flow begin so a new run has no current step and no leftover progress task.
        /// </summary>
        public void ResetAllSteps()
        {
            _currentStepIndex = -1;
            _currentStepProgressContext = null;
            _currentStepProgressTask = null;
        }

        /// <summary>
        /// The reporter gets the raw value. The live bar changes only for the current step and is
        /// capped at 100, so 130 becomes 100.
        /// </summary>
        public void UpdateStepProgress(int stepIndex, int percentDone)
        {
            // Update progress through the reporter
            _progressReporter.UpdateStepProgress(stepIndex, percentDone);
            
            // Update the active task if this is the current step
            if (stepIndex == _currentStepIndex && _currentStepProgressTask != null)
            {
                _currentStepProgressTask.Value = Math.Min(percentDone, 100);
            }
        }

        /// <summary>
        /// Out-of-range indexes are ignored. The index becomes current, so later completion,
        /// failure or progress calls for it are accepted.
        /// </summary>
        public void MarkStepAsStarted(int stepIndex)
        {
            if (stepIndex >= 0 && stepIndex < _stepDetails.Count)
            {
                var stepDetail = _stepDetails[stepIndex];
                
                // Start step through the reporter
                _progressReporter.StartStep(stepIndex, stepDetail.displayCaption);

                _currentStepIndex = stepIndex;
            }
        }

        /// <summary>
        /// Ignored unless this is the current step. Fills the bar to 100, stops it and clears the
        /// current index, which also ends RunOneProgress's loop.
        /// </summary>
        public void MarkStepAsCompleted(int stepIndex)
        {
            if (stepIndex == _currentStepIndex && stepIndex >= 0 && stepIndex < _stepDetails.Count)
            {
                var stepDetail = _stepDetails[stepIndex];
                
                // Complete step through the reporter
                _progressReporter.CompleteStep(stepIndex, true);
                
                // Always ensure the task is updated and completed
                if (_currentStepProgressTask != null)
                {
                    _currentStepProgressTask.Value = 100;
                    _currentStepProgressTask.Description = $"[green]Completed[/] {stepDetail.displayCaption}";
                    _currentStepProgressTask.StopTask();
                }

                _currentStepIndex = -1;
            }
        }

        /// <summary>
        /// Same guard as completion. The bar keeps its last value and is relabelled as failed; the
        /// error text goes only to the reporter.
        /// </summary>
        public void MarkStepAsFailed(int stepIndex, string errorMessage)
        {
            if (stepIndex == _currentStepIndex && stepIndex >= 0 && stepIndex < _stepDetails.Count)
            {
                var stepDetail = _stepDetails[stepIndex];

                // Fail step through the reporter
                _progressReporter.CompleteStep(stepIndex, false, errorMessage);

                // Update the task to failed state
                if (_currentStepProgressTask != null)
                {
                    _currentStepProgressTask.Description = $"[red]Failed[/] {stepDetail.displayCaption}";
                    _currentStepProgressTask.StopTask();
                }

                _currentStepIndex = -1;
            }
        }

        /// <summary>
        /// Same guard as completion. The bar is relabelled and stopped without changing its value.
        /// </summary>
        public void MarkStepAsCancelled(int stepIndex)
        {
            if (stepIndex == _currentStepIndex && stepIndex >= 0 && stepIndex < _stepDetails.Count)
            {
                var stepDetail = _stepDetails[stepIndex];
                
                // Cancel step through the reporter
                _progressReporter.CancelStep(stepIndex);
                
                // Always stop the task
                if (_currentStepProgressTask != null)
                {
                    _currentStepProgressTask.Description = $"[orange3]Cancelled[/] {stepDetail.displayCaption}";
                    _currentStepProgressTask.StopTask();
                }

                _currentStepIndex = -1;
            }
        }

        /// <summary>
        /// The description falls back to "Flow Progress" when there is no flow or no short
        /// description. The wait uses CancellationToken.None unless InitFlow created a source
        /// earlier, because InitFlow normally runs only after the user agrees.
        /// </summary>
        private async Task<bool> ShowProgressUI()
        {
            // Show flow overview through the reporter (but don't clear the local console)
            string flowDescr = _flowProcess?.FlowEnum.CommonShortDescr()??"Flow Progress";
            var prompt = PreFlowText?.Invoke();
            _progressReporter.ShowFlowOverview(flowDescr, _stepDetails, prompt);
            
            // Wait for user input through the reporter
            bool userWantsToStart = await _progressReporter.WaitForUserInput(_cancellationTokenSource?.Token ?? CancellationToken.None);
            
            if (!userWantsToStart)
            {
                // User cancelled
                CancelFlow();
                return false;
            }

            // User chose to start, so proceed with flow
            await StartFlowWithProgress();
            return true;
        }

        /// <summary>
        /// Answering Cancel here returns before InitFlow, so nothing starts and the running flag
        /// stays false.
        /// </summary>
        private async Task StartFlowWithProgress()
        {
            await PromptParameters(false);
            var i = @out.ShowQuestion($"Continue", OutChoices.OKCancel);
            if (i == OutResult.Cancel)
                return;
            InitFlow();
            StartFlow();
        }
        /// <summary>
        /// Runs on a background task started at step begin. The bar's maximum is 100, so
        /// percentages map directly. The loop checks every 100 ms and ends when the step is no
        /// longer current, the flow completes, cancellation is requested or no source exists, or
        /// the console tells components to stop.
        /// </summary>
        private async Task RunOneProgress(StepArgs<T> args)
        {
            // Only the export step gets a live progress display; other steps are still tracked through
            // the reporter.
            if (args.Step.FlowStepEnum != FlowStepsEnum.STEP_FLOWMICRO_DATAMIGRATE_EXPORTSQL) return;

            var stepDetail = GetStepDisplayCaptions(args.Step);

            await AnsiConsole.Progress()
            .Columns(
                    new TaskDescriptionColumn(),    // Task description
                    new ProgressBarColumn(),        // Progress bar
                    new PercentageColumn(),         // Percentage
                    new RemainingTimeColumn(),      // Remaining time
                    new SpinnerColumn()             // Spinner
                )
                .StartAsync(async ctx =>
                {
                    // Create a single task for the current step
                    _currentStepProgressContext = ctx;
                    _currentStepProgressTask = ctx.AddTask($"[yellow]Running[/] {stepDetail.description}", true, 100);
                    _currentStepProgressTask.MaxValue = 100;
                    _currentStepProgressTask.StartTask();
                    
                    while (_currentStepIndex >= 0 && !_flowCompleted && _cancellationTokenSource?.IsCancellationRequested == false)
                    {
                        // Copies the bar's last value and label into fields before leaving the
                        // progress display.
                        if (AnsiConsoleOut.ShouldStopComponent)
                        {
                            // Save current state for summary logging
                            SaveProgressState();
                            return;
                        }
                        
                        Thread.Sleep(100);
                    }
                    return;
                });
        }

        // Method to save progress state for summary logging
        private void SaveProgressState()
        {
            _savedCurrentStepProgress = _currentStepProgressTask?.Value ?? 0;
            _savedCurrentStepDescription = _currentStepProgressTask?.Description ?? "";
        }

        /// <summary>
        /// Captions are cached by step name, so steps that share a name share captions. Without an
        /// enum attribute, the description is empty and the short caption is the step name, or
        /// "Step n" from its position (index 2 gives "Step 3"). Otherwise the description falls
        /// back to the enum name and the short description to empty.
        /// </summary>
        private (string description, string shortDescription) GetStepDisplayCaptions(FlowStepProcess<T> flowStep)
        {
            // Use dictionary cache to avoid repeated DescriptionAttribute lookups
            if (_stepCaptionsCache.ContainsKey(flowStep.Name))
            {
                return _stepCaptionsCache[flowStep.Name];
            }

            // Get step captions and cache them using dictionary
            var stepName = flowStep.FlowStepEnum;
            var fsa = EnumUtils.GetEnumAttrCommon(stepName);
            
            var result = fsa == null
                ? ("", flowStep.Name ?? $"Step {Array.IndexOf(_flowProcess.FlowSteps, flowStep) + 1}")
                : (fsa.Description ?? stepName.ToString(), fsa.ShortDescription ?? "");
            
            // Cache the result using dictionary
            _stepCaptionsCache[flowStep.Name] = result;
            return result;
        }

        /// <summary>
        /// Progress handlers attach to the FlowSteps present at the moment of this call.
        /// </summary>
        private void SubscribeToFlowEvents()
        {
            if (_flowProcess == null) return;

            _flowProcess.FlowBegin += FlowProcess_FlowBegin;
            _flowProcess.FlowFinish += FlowProcess_FlowFinish;
            _flowProcess.StepBegin += FlowProcess_StepBegin;
            _flowProcess.StepFinish += FlowProcess_StepFinish;

            // Subscribe to step progress events
            if (_flowProcess.FlowSteps != null)
            {
                foreach (var step in _flowProcess.FlowSteps)
                {
                    step.StepProgress += Step_StepProgress;
                }
            }
        }
        
        private void UnsubscribeFromFlowEvents()
        {
            if (_flowProcess == null) return;

            _flowProcess.FlowBegin -= FlowProcess_FlowBegin;
            _flowProcess.FlowFinish -= FlowProcess_FlowFinish;
            _flowProcess.StepBegin -= FlowProcess_StepBegin;
            _flowProcess.StepFinish -= FlowProcess_StepFinish;

            // Unsubscribe from step progress events
            if (_flowProcess.FlowSteps != null)
            {
                foreach (var step in _flowProcess.FlowSteps)
                {
                    step.StepProgress -= Step_StepProgress;
                }
            }
        }

        private void FlowProcess_FlowBegin(object o, FlowArgs<T> args)
        {
            _isFlowRunning = true;
            UpdateStatus("Flow execution started...", DialogType.Information);
            ResetAllSteps();
        }

        /// <summary>
        /// Clearing the running flag and setting the completed flag end both Show's loop and
        /// RunOneProgress. Errors win over user cancellation. Errors "A" and "B" give "Flow
        /// execution failed: A; B". FlowCompleted is raised after the final status.
        /// </summary>
        private void FlowProcess_FlowFinish(object o, FlowArgs<T> args)
        {
            _isFlowRunning = false;
            _flowCompleted = true;

            // Update final status based on flow result
            if (args.Result.HasErrors)
            {
                var errorMsg = args.Result.Errors != null && args.Result.Errors.Length > 0
                    ? TextUtils.ToText(args.Result.Errors, "; ")
                    : "Unknown error";
                UpdateStatus($"Flow execution failed: {errorMsg}", DialogType.Error);
            }
            else if (args.Result.UserCancelled)
            {
                UpdateStatus("Flow execution was cancelled by user.", DialogType.Warning);
            }
            else
            {
                UpdateStatus("Flow execution completed successfully.", DialogType.Success);
            }

            FlowCompleted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Steps not found in FlowSteps are ignored. The live bar runs on its own task, so its
        /// polling loop does not hold up the step.
        /// </summary>
        private void FlowProcess_StepBegin(object o, StepArgs<T> args)
        {
            var stepIndex = Array.IndexOf(_flowProcess.FlowSteps, args.Step);
            if (stepIndex >= 0)
            {
                MarkStepAsStarted(stepIndex);

                if (_progressReporter is SpectreFlowProgressReporter<T>)
                {
                    Task.Run( async () => await RunOneProgress(args));
                }
            }
        }

        /// <summary>
        /// Checks run in the same order as at flow end: errors, then user cancellation, then
        /// success.
        /// </summary>
        private void FlowProcess_StepFinish(object o, StepArgs<T> args)
        {
            var stepIndex = Array.IndexOf(_flowProcess.FlowSteps, args.Step);
            if (stepIndex >= 0)
            {
                if (args.Result.HasErrors)
                {
                    var errorMsg = args.Result.Errors != null && args.Result.Errors.Length > 0
                        ? TextUtils.ToText(args.Result.Errors, "; ")
                        : "Unknown error";
                    MarkStepAsFailed(stepIndex, errorMsg);
                }
                else if (args.Result.UserCancelled)
                {
                    MarkStepAsCancelled(stepIndex);
                }
                else
                {
                    MarkStepAsCompleted(stepIndex);
                }
            }
        }

        /// <summary>
        /// The value is converted to an int, and UpdateStepProgress then caps it at 100 for the
        /// live bar.
        /// </summary>
        private void Step_StepProgress(StepProgressArgs<T> args)
        {
            var stepIndex = Array.IndexOf(_flowProcess.FlowSteps, args.Step);
            if (stepIndex >= 0)
            {
                var percentDone = Convert.ToInt32(args.PercentDone);
                UpdateStepProgress(stepIndex, percentDone);
            }
        }
        /// <summary>
        /// PreFlowText uses this to supply optional text for the flow overview.
        /// </summary>
        public delegate TData GetDataDelegate<TData>();
    }
}
