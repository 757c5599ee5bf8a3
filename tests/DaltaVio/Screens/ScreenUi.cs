using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Core.Tests;
using DevExpress.MailClient.Win;
using tornevo.Core;

namespace DaltaVio.Tests.Screens;

/// <summary>
/// Runs a screen test the way the program runs its screens: on one STA thread with the WinForms message loop (the
/// Xvfb display of the test command), on the program's database (TestDb) and with the program's Configuration.Out
/// (XtraOut: message boxes). The modal windows a screen opens are given to the test's OnModal (a user answering them)
/// or cancelled, and their texts recorded; errors thrown in event handlers are recorded. When the body ends, every
/// window it opened is closed and disposed and the main window and Out are put back.
/// </summary>
sealed class ScreenUi
{
    public readonly List<string> Dialogs = new();
    public readonly List<Exception> Errors = new();
    /// <summary>Answers a modal window as a user would; returns false to leave it to the default (cancel).</summary>
    public Func<Form, bool> OnModal;
    readonly HashSet<Form> seen = new();

    public static void Run(Action<ScreenUi> body)
    {
        TestDb.Start();
        Exception error = null;
        var thread = new Thread(() =>
        {
            var ui = new ScreenUi();
            var before = Application.OpenForms.Cast<Form>().ToList();
            var previousOut = Configuration.Out;
            Configuration.Out = new XtraOut();
            ThreadExceptionEventHandler onError = (s, e) => ui.Errors.Add(e.Exception);
            Application.ThreadException += onError;
            var watch = new System.Windows.Forms.Timer { Interval = 150 };
            watch.Tick += (s, e) => ui.Watch();
            watch.Start();
            try
            {
                body(ui);
                if (ui.Errors.Count > 0) throw new AggregateException("errors in the screen's event handlers", ui.Errors);
            }
            catch (Exception e) { error = e; }
            finally
            {
                watch.Dispose();
                foreach (var f in Application.OpenForms.Cast<Form>().Except(before).Reverse().ToList())
                    try { f.Close(); f.Dispose(); } catch { }
                _Program.mainFormNew?.Dispose();
                _Program.mainFormNew = null;
                Application.DoEvents();
                Application.ThreadException -= onError;
                Configuration.Out = previousOut;
            }
        });
        thread.SetApartmentState(ApartmentState.STA);
        thread.IsBackground = true;     // a screen that hangs does not keep the test run alive
        thread.Start();
        if (!thread.Join(TimeSpan.FromSeconds(30))) throw new TimeoutException("the screen test did not end");
        if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
    }

    /// <summary>Lets the screen handle its messages (loads, timers, paints) for a while.</summary>
    public static void Pump(int ms = 300)
    {
        var end = DateTime.Now.AddMilliseconds(ms);
        do { Application.DoEvents(); Thread.Sleep(10); } while (DateTime.Now < end);
    }

    /// <summary>The program's main window (frmMain), shown, on its desktop.</summary>
    public static frmMain MainWindow()
    {
        _Program.mainFormNew = new frmMain();
        _Program.mainFormNew.Show();
        Pump(500);
        return _Program.mainFormNew;
    }

    /// <summary>Switches the navigator to the group (as a click on it) and returns its module.</summary>
    public static BaseModule Show(frmMain main, DevExpress.XtraNavBar.NavBarGroup group)
    {
        main.navBarControl.ActiveGroup = group;
        Pump();
        return ((NavBarGroupTagObject)group.Tag).Module;
    }

    /// <summary>Clicks the group's navigator item whose data key (ModuleData) is given.</summary>
    public static void Click(DevExpress.XtraNavBar.NavBarGroup group, string key)
    {
        group.ItemLinks.Cast<DevExpress.XtraNavBar.NavBarItemLink>().Single(l => (l.Item.Tag as ModuleData)?.Data as string == key).PerformClick();
        Pump();
    }

    /// <summary>The rows the module's (first) list holds.</summary>
    public static System.Collections.IList Rows(Control module)
        => (System.Collections.IList)All(module).OfType<DevExpress.XtraGrid.GridControl>().First().DataSource;

    public static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

    void Watch()
    {
        foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !seen.Contains(f)).ToList())
        {
            seen.Add(f);
            Dialogs.Add(f.Text + ": " + string.Join(" | ", All(f).Select(c => c.Text).Where(t => !string.IsNullOrWhiteSpace(t))));
            if (OnModal?.Invoke(f) == true) continue;
            f.DialogResult = DialogResult.Cancel;
            f.Close();
        }
    }
}
