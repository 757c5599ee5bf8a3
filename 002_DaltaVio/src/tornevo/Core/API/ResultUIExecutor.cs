/*
 * Runs an action through ResultExceptionHandler on the UI thread of the active form, or of the
 * first open form if none is active. It marshals the call when the caller is on another thread;
 * when no form is open, it runs on the calling thread.
 */
using DaltaVio.DX.Forms;
using tornevo.Core.API;
using System.Reflection;

namespace tornevo.Core.API
{
    public static class ResultUIExecutor
    {
        /// <summary>
        /// The async lambda is queued with BeginInvoke, so its awaits resume on the UI thread. The
        /// TaskCompletionSource lets the caller await the whole RunAsync call, not just the
        /// queuing.
        /// </summary>
        public static async Task<Result> RunUIAsync(string funcTitle, Result res, Func<Task> asyncAction)
        {
            // Determine an appropriate UI control.
            System.Windows.Forms.Control uiControl = null;
            if (System.Windows.Forms.Application.OpenForms.Count > 0)
                uiControl = System.Windows.Forms.Form.ActiveForm ?? System.Windows.Forms.Application.OpenForms[0];

            if (uiControl != null && uiControl.InvokeRequired)
            {
                // Create a TaskCompletionSource to bridge asynchronous execution back to the caller.
                var tcs = new TaskCompletionSource<Result>();

                uiControl.BeginInvoke(new System.Windows.Forms.MethodInvoker(async () =>
                {
                    try
                    {
                        Result response = await ResultExceptionHandler.RunAsync(funcTitle, res, asyncAction);
                        tcs.SetResult(response);
                    }
                    catch (Exception ex)
                    {
                        // Forwards any exception to the awaiting caller instead of losing it
                        // inside the fire-and-forget invoker.
                        tcs.SetException(ex);
                    }
                }));

                return await tcs.Task;
            }
            else
            {
                // No need to marshal; execute asynchronously directly.
                return await ResultExceptionHandler.RunAsync(funcTitle, res, asyncAction);
            }
        }

        public static Result RunUI(string actionTitle, Result result, Action action)
        {
            System.Windows.Forms.Control mainControl = null;
            if (System.Windows.Forms.Application.OpenForms.Count > 0)
            {
                mainControl = System.Windows.Forms.Form.ActiveForm ?? System.Windows.Forms.Application.OpenForms[0];
            }

            if (mainControl != null && mainControl.InvokeRequired)
            {
                // Invoke blocks the calling thread until Run completes on the UI thread, then
                // passes back its Result.
                return (Result)mainControl.Invoke(new Func<string, Result, Action, Result>(ResultExceptionHandler.Run), actionTitle, result, action);
            }
            else
                return ResultExceptionHandler.Run(actionTitle, result, action);
        }

    }
}
