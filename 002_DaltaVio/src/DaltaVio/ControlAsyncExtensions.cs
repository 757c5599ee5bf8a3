using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using tornevo.Core;

namespace DaltaVio
{
    /// <summary>
    /// Background work started from a control, with its result handed back to the control's UI
    /// thread (the backup panel's cloud check).
    /// </summary>
    public static class ControlAsyncExtensions
    {
        /// <summary>
        /// Runs work (off the UI thread when it awaits), then calls onDone with its result on the
        /// control's thread; an exception of work is logged and onDone gets default(T).
        /// </summary>
        public static async Task RunWithUIUpdate<T>(this Control control, Func<Task<T>> work, Action<T> onDone = null)
        {
            T result = default;
            try
            {
                result = await Task.Run(work);
            }
            catch (Exception e)
            {
                Log.Exc(e);
            }
            if (onDone == null || control == null || control.IsDisposed)
                return;
            if (control.IsHandleCreated && control.InvokeRequired)
                control.Invoke(new Action(() => onDone(result)));
            else
                onDone(result);
        }
    }
}
