using System;
using System.Threading;
using System.Threading.Tasks;

namespace DaltaVio {
    /// <summary>
    /// Serializes console use so a progress display and a prompt never run at once; a prompt
    /// cancels the progress, takes the lock, then the progress restarts.
    /// </summary>
    public static class SpectreCoordinator {
        /// <summary>
        /// Used for async spectreCoordinator lock
        /// </summary>
        private static readonly SemaphoreSlim _lock = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Provides cancelation token for currently running spectre task
        /// </summary>
        private static CancellationTokenSource _currentCts;

        /// <summary>
        /// Stores the current action
        /// </summary>
        private static Action _currentProgressAction;

        /// <summary>
        /// Bool used to resume Progress task after Prompt
        /// </summary>
        private static bool _shouldResume;

        /// <summary>
        /// Provides cancellation token of currently running spectre task
        /// </summary>
        public static CancellationToken Token => _currentCts?.Token ?? CancellationToken.None;

        /// <summary>
        /// Runs progress task
        /// </summary>
        public static void StartProgress(Action action)
        {
            _currentProgressAction = action;
            _shouldResume = true;
            RunProgress();
        }

        /// <summary>
        /// Does nothing once StopProgress has cleared _shouldResume, so a stopped progress is never
        /// restarted.
        /// </summary>
        private static void RunProgress()
        {
            if (!_shouldResume) return;
            Task.Run(async () => {
                await _lock.WaitAsync();
                _currentCts = new CancellationTokenSource();
                try {
                    // The action must observe Token and return when it is cancelled, or the prompt
                    // waits on the lock until it ends.
                    _currentProgressAction();
                } finally {
                    // Released before restarting so a waiting prompt can take the lock first; the
                    // 100 ms delay gives it that chance.
                    _lock.Release();
                    // Restarts only after a cancellation; an action that finishes normally is not
                    // rerun.
                    if (_shouldResume && _currentCts.Token.IsCancellationRequested) {
                        await Task.Delay(100);
                        RunProgress();
                    }
                }
            });
        }

        /// <summary>
        /// Runs prompt task
        /// </summary>
        public static async Task<T> RunPrompt<T>(Func<T> promptAction) {
            // Cancels first, because the progress holds the lock and would otherwise block this
            // wait.
            _currentCts?.Cancel();
            await _lock.WaitAsync();
            try {
                return promptAction();
            } finally {
                _lock.Release();
            }
        }

        /// <summary>
        /// Stops the progress task and keeps it from resuming
        /// </summary>
        public static void StopProgress() {
            _shouldResume = false;
            _currentCts?.Cancel();
        }
    }
}
