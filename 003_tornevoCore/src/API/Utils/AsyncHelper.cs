using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraSplashScreen;

namespace tornevo.Core.API.Utils
{
   /// <summary>
   /// Detects the UI thread from this thread's message loop and the thread affinity of open forms.
   /// </summary>
   internal static class UIThreadHelper
   {
      /// <summary>
      /// False on a thread with no message loop, and false when no open form belongs to the current
      /// thread.
      /// </summary>
      public static bool IsOnUIThread()
      {
         // Check if we have a message loop running on this thread
         if (!Application.MessageLoop)
            return false;

         // Check if any form belongs to this thread
         foreach (Form f in Application.OpenForms)
         {
            if (!f.InvokeRequired)
               return true;
         }

         return false;
      }

      /// <summary>
      /// Gets the control from UI thread to use for BeginInvoke
      /// </summary>
      public static Control GetUIThreadControl()
      {
         // Try to get the active form first
         if (Form.ActiveForm != null && !Form.ActiveForm.IsDisposed && Form.ActiveForm.IsHandleCreated && !Form.ActiveForm.Disposing)
            return Form.ActiveForm;

         // Fall back to any form in the application
         foreach (Form f in Application.OpenForms)
         {
            if (!f.IsDisposed && f.IsHandleCreated && !f.Disposing)
               return f;
         }

         return null;
      }

      /// <summary>
      /// Calls Invoke on the UI thread
      /// </summary>
      public static bool ExecuteOnUIThread(Action action)
      {
         if (action == null)
            throw new ArgumentNullException(nameof(action));

         // If already on UI thread, just execute directly
         if (IsOnUIThread())
         {
            action();
            return true;
         }

         // Try to get a suitable control and invoke
         Control uiControl = GetUIThreadControl();
         if (uiControl == null)
            return false;

         uiControl.Invoke(action);
         return true;
      }

      /// <summary>
      /// Calls Invoke on the UI thread with return value
      /// </summary>
      public static T ExecuteOnUIThread<T>(Func<T> func)
      {
         if (func == null)
            throw new ArgumentNullException(nameof(func));

         // If already on UI thread, just execute directly
         if (IsOnUIThread())
         {
            return func();
         }

         // Try to get a suitable control and invoke
         Control uiControl = GetUIThreadControl();
         if (uiControl == null)
            return default(T);

         return (T)uiControl.Invoke(func);
      }
   }

   public static class AsyncHelperUI
   {




      /// <summary>
      /// Runs the action on a new STA thread and blocks until it ends. An exception from the action
      /// is rethrown wrapped, with the original as the inner exception.
      /// </summary>
      private static void RunOnStaThread(Action action)
{
    // For handling exceptions that might occur in our thread
    Exception threadException = null;

    // Create the thread with the desired entry point
    var thread = new System.Threading.Thread(() =>
    {
        try
        {
            // Execute in this STA thread
            action();
        }
        catch (Exception ex)
        {
            // Capture any exceptions to rethrow in the calling context
            threadException = ex;
        }
    });
    
    // Set the thread to STA mode
    thread.SetApartmentState(System.Threading.ApartmentState.STA);
    
    // Start the thread and wait for it to complete
    thread.Start();
    thread.Join();
    
    // Check if any exception occurred and rethrow
    if (threadException != null)
    {
        throw new Exception("Error in STA thread operation", threadException);
    }
}

      public static void NonBlockingWithUIUpdate(this Func<Task> func)
      {
         ExecuteUI(func, AsyncExecutionOptions.NonBlocking | AsyncExecutionOptions.ShowProgressDialog);
      }
      /// <summary>
      /// Always forces execution on the UI thread; useSta is not read.
      /// </summary>
      public static void BlockingWithUIUpdate(this Func<Task> func, bool useSta = false)
      {
         var options = AsyncExecutionOptions.Blocking | AsyncExecutionOptions.ShowProgressDialog;
         options |= AsyncExecutionOptions.ExecuteOnControlUIThread;
         ExecuteUI(func, options);
      }

      /// <summary>
      /// Here useSta decides whether execution is forced onto the UI thread.
      /// </summary>
      public static T BlockingWithUIUpdate<T>(this Func<Task<T>> func, bool useSta = false)
      {
         var options = AsyncExecutionOptions.Blocking | AsyncExecutionOptions.ShowProgressDialog;
         if (useSta)
         {
            options |= AsyncExecutionOptions.ExecuteOnControlUIThread;
         }
         return ExecuteUI<T>(func, options);
      }

      
      public static T NonBlockingWithUIUpdate<T>(this Func<Task<T>> func)
      {
         return ExecuteUI<T>(func, AsyncExecutionOptions.NonBlocking | AsyncExecutionOptions.ShowProgressDialog);
      }

      /// <summary>
      /// ValidateExecution runs first, so a delegate without the attribute fails before any overlay
      /// is shown. ShowOverlayForm requires a targetControl.
      /// </summary>
      private static T ExecuteUI<T>(
         this Func<Task<T>> func,
         AsyncExecutionOptions options = AsyncExecutionOptions.Blocking | AsyncExecutionOptions.ShowProgressDialog, Control targetControl = null)
      {
         // Validate if function is marked on the method level or is forced with extension.
         ValidateExecution(func, options);

         if (options.HasFlag(AsyncExecutionOptions.ShowOverlayForm) && targetControl == null)
         {
            throw new ArgumentNullException(nameof(targetControl),
               "Target control is required when using the ShowOverlayForm option.");
         }

         bool runInBackground = options.HasFlag(AsyncExecutionOptions.NonBlocking);
         bool captureResult = options.HasFlag(AsyncExecutionOptions.CaptureResult);
         bool showOverlay = options.HasFlag(AsyncExecutionOptions.ShowOverlayForm);
         bool sta = options.HasFlag(AsyncExecutionOptions.ExecuteOnControlUIThread);
         var stopwatch = Stopwatch.StartNew();

         // Create the overlay form handle if needed
         IOverlaySplashScreenHandle handle = null;
         if (showOverlay && targetControl != null)
         {
            handle = ShowOverlayForm(targetControl);
         }

         try
         {
            T result = default;
            Exception threadException = null;
            bool isOnUiThread = UIThreadHelper.IsOnUIThread();

            // Marshals the call onto the control's thread when UI-thread execution is requested
            // from another thread.
            if (sta && !isOnUiThread)
            {
               // Implementation for UI thread execution with improved control handling
               Control ctrl = targetControl ?? UIThreadHelper.GetUIThreadControl();
               if (ctrl == null)
               {
                  throw new InvalidOperationException("Cannot execute on UI thread: no suitable control found.");
               }

               // Create a wait handle to synchronize execution
               System.Threading.ManualResetEvent resetEvent = new System.Threading.ManualResetEvent(false);

               // Fire-and-forget via BeginInvoke. func() starts but its task is not awaited, so
               // faults after the first await are not logged here.
               if (runInBackground && !captureResult)
               {
                  // Fire-and-forget on UI thread
                  ctrl.BeginInvoke((Action)(() =>
                  {
                     try
                     {
                        func();
                     }
                     catch (Exception ex)
                     {
                        Log.WriteLine($"Background UI thread execution error: {ex.Message}");
                     }
                  }));
               }
               else
               {
                  // Execute on UI thread with potential result and wait for completion
                  ctrl.Invoke(() =>
                  {
                     try
                     {
                        result = func().GetAwaiter().GetResult();
                     }
                     catch (Exception ex)
                     {
                        threadException = ex;
                     }
                     finally
                     {
                        resetEvent.Set();
                     }
                  });

                  // Invoke already returns only after the delegate finishes, so this wait returns
                  // at once.
                  resetEvent.WaitOne();

                  if (threadException != null)
                  {
                     throw new Exception("Error executing on UI thread", threadException);
                  }
               }
            }
            else if (isOnUiThread)

            {
               if (runInBackground && !captureResult)
               {
                  // Background mode from the UI thread moves the work to the thread pool. Faults
                  // in the task are unobserved.
                  _ = Task.Run(async () => await func());
               }
               else
               {
                  // Blocking on the UI thread: the task starts here without the UI's context, so its
                  // awaits resume on the thread pool, not on this thread that waits for them.
                  var uiContext = System.Threading.SynchronizationContext.Current;
                  System.Threading.SynchronizationContext.SetSynchronizationContext(null);
                  Task<T> task;
                  try { task = func(); }
                  finally { System.Threading.SynchronizationContext.SetSynchronizationContext(uiContext); }
                  result = task.GetAwaiter().GetResult();
               }
            }
            else
            {
               var task = Task.Run(async () => await func());

               // The task still runs in background mode, but its result is dropped and default is
               // returned.
               result = (runInBackground && !captureResult)
                  ? default
                  : task.GetAwaiter().GetResult();
            }

            // Elapsed time is logged only on success. An exception skips this line but still
            // closes the overlay.
            AsyncHelper.LogElapsedTime(func.Method.Name, options, stopwatch);
            return result;
         }
         finally
         {
            // Close the overlay if it was shown
            if (handle != null)
            {
               CloseOverlayForm(handle, targetControl);
            }
         }
      }

      private static void ExecuteUISTA<T>(
         this Func<Task<T>> func,
         AsyncExecutionOptions options = AsyncExecutionOptions.Blocking |
                                                   AsyncExecutionOptions.ShowProgressDialog,
         Control targetControl = null)
      {
         ExecuteUI(func, options, true, targetControl);
      }

      private static void ExecuteUISTA(
         this Func<Task> func,
         AsyncExecutionOptions options = AsyncExecutionOptions.Blocking |
                                         AsyncExecutionOptions.ShowProgressDialog,
         Control targetControl = null)
      {
         ExecuteUI(func, options, true, targetControl);
      }

      /// <summary>
      /// Wraps the void delegate so both forms share one path. useSta is not passed on.
      /// </summary>
      private static void ExecuteUI(
         this Func<Task> func,
         AsyncExecutionOptions options = AsyncExecutionOptions.Blocking |
                                         AsyncExecutionOptions.ShowProgressDialog, bool useSta = false, Control targetControl = null)
      {
         // Wrap the non-generic function into a generic one for consistency
         ExecuteUI<object>(async () =>
         {
            await func();
            return null;
         }, options, targetControl);
      }

      // Helper methods for overlay form management with better thread awareness
      private static IOverlaySplashScreenHandle ShowOverlayForm(Control targetControl)
      {
         if (targetControl.InvokeRequired)
         {
            IOverlaySplashScreenHandle handle = null;
            targetControl.Invoke(new Action(() => { handle = SplashScreenManager.ShowOverlayForm(targetControl); }));
            return handle;
         }
         else
         {
            return SplashScreenManager.ShowOverlayForm(targetControl);
         }
      }

      private static void CloseOverlayForm(IOverlaySplashScreenHandle handle, Control targetControl)
      {
         if (handle != null)
         {
            try
            {
               if (targetControl != null && targetControl.InvokeRequired)
               {
                  targetControl.Invoke(new Action(() =>
                  {
                     SplashScreenManager.CloseOverlayForm(handle);
                  }));
               }
               else
               {
                  SplashScreenManager.CloseOverlayForm(handle);
               }
            }
            catch (Exception ex)
            {
               Log.WriteLine($"Error closing overlay form: {ex.Message}");
            }
         }
      }

      public static void RunAsync(Func<Task> func)
      {
         ExecuteUI(func, AsyncExecutionOptions.Blocking | AsyncExecutionOptions.ShowProgressDialog);
      }

      public static T RunASync<T>(Func<Task<T>> func)
      {
         return ExecuteUI(func, AsyncExecutionOptions.Blocking | AsyncExecutionOptions.ShowProgressDialog);
      }

      private static async Task UIInvoke(Func<Task> asyncAction)
      {
         Form mainWindow = Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;

         if (mainWindow.InvokeRequired)
         {
            await Task.Run(async () =>
            {
               await asyncAction();
            });
         }
         else
         {
            await asyncAction();
         }
      }

      private static T UIInvoke<T>(Func<T> func)
      {
         if (Application.OpenForms.Count > 0)
         {
            Form mainWindow = Application.OpenForms[0];
            if (mainWindow.InvokeRequired)
            {
               return (T)mainWindow.Invoke(new Func<T>(func));
            }
            else
            {
               return func();
            }
         }
         else return func();
      }

      private static void ValidateExecution(Delegate func, AsyncExecutionOptions options)
      {
         var hasAsyncMethodAttribute = func.Method.GetCustomAttributes(typeof(AsyncExecutionOptionsAttribute), false)
               .FirstOrDefault() is AsyncExecutionOptionsAttribute;

         var showOverlayForm = options.HasFlag(AsyncExecutionOptions.ShowOverlayForm);
         var isBlockingMode = !options.HasFlag(AsyncExecutionOptions.NonBlocking);

         // Throw exception when AsyncExecutionOptionsAttribute is missing, and the AsyncExecutionOptions parameter is NonBlocking or Overlay form is used
         if (!hasAsyncMethodAttribute && (showOverlayForm || !isBlockingMode))
         {
            throw new ArgumentException($"{func.Method.Name} needs to be marked as {nameof(AsyncExecutionOptionsAttribute)} in order to use {nameof(AsyncExecutionOptions)} parameter. " +
               $"Use {nameof(AsyncExecutionOptions.Blocking)} to preserve current behavior.{Environment.NewLine}" +
               $"{nameof(AsyncExecutionOptions.ShowOverlayForm)} option is not available.{Environment.NewLine}");
         }

         if (!showOverlayForm && !isBlockingMode)
         {
            Log.WriteLine("It's suggested to use overlay form option when using functions that runs in NonBlocking mode", Debugger.IsAttached);
         }
      }
   }
}
