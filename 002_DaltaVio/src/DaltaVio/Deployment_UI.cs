/*
 * Runs an external updater executable from the startup directory to check for updates and apply
 * them, then removes the minimize and maximize buttons from the windows of a running updater
 * process. CheckAdvInstallerUpdater decides whether to check at all. CheckForUpdates first runs
 * the updater in check-only mode and waits up to five seconds. Only when that run exits with code
 * 0 does it start the updater again in check-now mode. Utilities wraps user32 calls for window
 * style, window text and per-thread window enumeration, and WindowWrapper carries a handle and a
 * title.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using tornevo.Core;

namespace DaltaVio {
  class Deployment_UI {
    public static void CheckForUpdates()
    {
      string fn = Path.Combine(Configuration.startup_dir, "updater.exe");

      try
      {
        // Slot {1} selects the testing feed when Configuration.IsDevel is set, {0} carries the
        // publish version, and {2} is always empty.
        string args = string.Format("/justcheck -url \"http://updates.example/updates/updates_product{1}.txt?v={0}{2}\"",
            Configuration.publishversion, Configuration.IsDevel ? "_testing" : "" ,"");
        Process process = Process.Start(fn, args);

        
        // If the check has not finished within five seconds, the method returns and leaves the
        // process running.
        process.WaitForExit(5000);
        if (!process.HasExited)
        {
          return;
        }
        else
        {
          try
          {
            Log.WriteLine("Updater: " + process.ExitCode.ToString("X"),
              true);
          }
          catch (Exception ) { }
          // Exit codes are compared in hexadecimal text. The listed value and any other non-zero
          // code lead to no further action; only 0 starts the second run.
          if (process.ExitCode.ToString("X") == "E0000011")
          { }
          else if (process.ExitCode == 0)
          { 
            // Same arguments with only the mode switch swapped, and a wait of up to ten seconds.
            process = Process.Start(fn,
              args.Replace("/justcheck", "/checknow"));
            process.WaitForExit(10000);


            // After a one-second pause, only the first process named updater is handled, and each
            // of its thread windows loses both title-bar buttons.
            System.Threading.Thread.Sleep(1000);
            Process[] updatr = Process.GetProcessesByName("updater");
            if (updatr != null && updatr.Length > 0)
            {
              List<WindowWrapper> processWindows = Utilities.EnumerateProcessWindowHandles(updatr[0].Id);

              // do something with the searched handle(s)
              foreach (var title in processWindows)
              {
                Utilities.HideMinimizeAndMaximizeButtons(title.handle);
              }
            }
            

            if (process.ExitCode != 0)
              return;
          }
        }
      }
      catch (Exception x)
      {
        // Any exception is logged rather than passed on, for example Process.Start failing because
        // updater.exe is missing.
        Log.Exc(x);
      }
    }

    internal static void CheckAdvInstallerUpdater()
    {

      // Skips the check in safe mode, under an attached debugger, or when ModulesAccess.Product
      // equals the listed value.
      if (!Configuration.InSafeMode && (int)ModulesAccess.Product != 0x5b9 && !Debugger.IsAttached)
        CheckForUpdates();
    }


    internal static class Utilities
      {


      
      [DllImport("user32.dll")]
      internal static extern int SetWindowLong(IntPtr hwnd, int index, int value);
            [DllImport("user32.dll")]
      internal static extern int GetWindowLong(IntPtr hwnd, int index);


        /// <summary>
        /// GWL_STYLE is the Win32 index of the window style for GetWindowLong and SetWindowLong.
        /// </summary>
        public static readonly int GWL_STYLE = -16;
        public static readonly ulong WS_VISIBLE = 0x10000000L;
        public static readonly ulong WS_BORDER = 0x00800000L;
        public static readonly ulong DESIRED_WS = WS_BORDER | WS_VISIBLE;
        private const long WS_MAXIMIZEBOX = 0x10000L;
        private const long WS_MINIMIZEBOX = 0x20000L;
      
      [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
      public static extern int GetWindowThreadProcessId(HandleRef handle, out int processId);
      [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
      private static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);
      [DllImport("user32.dll")]
      private static extern bool EnumThreadWindows(int dwThreadId, EnumThreadDelegate lpfn, IntPtr lParam);




      internal static void HideMinimizeAndMaximizeButtons(IntPtr hwnd)
      {
        // Reads the style, clears only the maximize and minimize box bits, and writes it back, so
        // all other style bits stay as they were.
        long currentStyle = GetWindowLong(hwnd, GWL_STYLE);
        SetWindowLong(hwnd, GWL_STYLE, (int)(currentStyle & ~WS_MAXIMIZEBOX & ~WS_MINIMIZEBOX));
      }
      public static string GetText(IntPtr hWnd)
      {
        // The buffer has the StringBuilder's default capacity, and that capacity is passed as the
        // limit, so longer titles are cut to fit.
        StringBuilder sb = new StringBuilder();
        GetWindowText(hWnd, sb, sb.Capacity);
        return sb.ToString();
      }


      private delegate bool EnumThreadDelegate(IntPtr hWnd, IntPtr lParam);
      /// <summary>
      /// Enumerate windows and make a list of window handles
      /// </summary>
      public static List<WindowWrapper> EnumerateProcessWindowHandles(int processId)
      {
        // EnumThreadWindows visits the non-child windows of each thread in the process. The
        // callback returns true so the enumeration continues to the end.
        List<WindowWrapper> handles = new List<WindowWrapper>();

        foreach (ProcessThread thread in Process.GetProcessById(processId).Threads)
          EnumThreadWindows(thread.Id,
            (hWnd, lParam) => { 
              handles.Add( new WindowWrapper() { handle=hWnd , title = GetText(hWnd) }) ; return true; }, System.IntPtr.Zero);

        return handles;
      }


      }

    /// <summary>
    /// Implements IWin32Window, so a found window can be passed wherever that interface is
    /// accepted.
    /// </summary>
    public class WindowWrapper : IWin32Window
    {
      internal IntPtr handle;
      internal string title;
      public IntPtr Handle { get { return handle; } }
      public string Title { get { return title; } }
    }

   
  }
  }
