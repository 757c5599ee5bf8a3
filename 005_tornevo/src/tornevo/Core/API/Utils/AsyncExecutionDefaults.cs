/*
 * Named presets of AsyncExecutionOptions flags: background only (2), blocking with UI update (1|8
 * = 9), and background with UI update (2|8 = 10).
 */
namespace tornevo.Core.API.Utils
{
    public static class AsyncExecutionDefaults
    {
        public const AsyncExecutionOptions FireAndForget = AsyncExecutionOptions.RunInBackground;
        public const AsyncExecutionOptions BlockingWithUIUpdate = AsyncExecutionOptions.WaitForCompletion | AsyncExecutionOptions.UpdateUI;
        public const AsyncExecutionOptions NonBlockingWithUIUpdate = AsyncExecutionOptions.RunInBackground | AsyncExecutionOptions.UpdateUI;
    }
}
