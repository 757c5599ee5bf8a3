using System.Linq;
using DaltaVio.DX.Modules;
using DaltaVio.DX.Modules.Desktop.Controls;
using DevExpress.ApplicationUI.Demos;
using DevExpress.MailClient.Win;
using Xunit;

namespace DaltaVio.Tests.Screens;

[Collection("AnsiConsole")]
public class DesktopTests
{
    static DashboardWidgets Dashboard(frmMain main) => (DashboardWidgets)((NavBarGroupTagObject)main.nbgDesktop.Tag).Module;

    [Fact] // B4: the main window opens on the desktop, whose widgets are made from their type names
    public void TheMainWindowOpensOnTheDesktopWithItsWidgets() => ScreenUi.Run(ui =>
    {
        var main = ScreenUi.MainWindow();

        var widgets = Dashboard(main).docmanager.View.Documents.Select(d => d.Control?.GetType()).ToList();
        Assert.Contains(typeof(BackupInfo), widgets);
        Assert.Contains(typeof(OnLineHelpSimple), widgets);
        Assert.Contains(typeof(NotificationsView_UI), widgets);
        Assert.Empty(ui.Dialogs);
    });

    static T Widget<T>(frmMain main) where T : System.Windows.Forms.Control
        => Dashboard(main).docmanager.View.Documents.Select(d => d.Control).OfType<T>().Single();

    static DevExpress.XtraEditors.SimpleButton Button(System.Windows.Forms.Control widget, string name)
        => ScreenUi.All(widget).OfType<DevExpress.XtraEditors.SimpleButton>().Single(b => b.Name == name);

    [Fact] // B38 [LIC]: "backup now" of the desktop is refused while the unlicensed program is read-only
    public void BackupNowIsRefusedWithoutALicence() => ScreenUi.Run(ui =>
    {
        var main = ScreenUi.MainWindow();
        tornevo.Core.Registration.UserRegInfo.SetReadOnlyMode();   // as the main window's start does

        Button(Widget<BackupInfo>(main), "btnBackupNow").PerformClick();
        ScreenUi.Pump(1000);

        Assert.Contains(ui.Dialogs, d => d.Contains(Resource1.BackupInReadOnlyMode) || d.Contains(Resource1.BackupRestoreInTrialMode));
    });

    [Fact] // issue 32: the notifications widget lists the notifications stored in the Notifications table; its ⟳ reads them again
    public void TheNotificationsWidgetListsTheStoredNotifications() => ScreenUi.Run(ui =>
    {
        var widget = Widget<NotificationsView_UI>(ScreenUi.MainWindow());
        var conn = tornevo.Core.Configuration.conn;
        conn.InsertLocalRecord("Notifications", new System.Data.Common.DbParameter[] {     // a row as the clock check stores it
            conn.Db.DbParameter("@noti_type", (int)tornevo.Core.ORM.Model.NotificationTypesEnum.Local),
            conn.Db.DbParameter("@noti_kind", (int)tornevo.Core.ORM.Model.NotificationKindEnum.Local_LocalClockTimeOff),
            conn.Db.DbParameter("@noti_notes", "issue 32"),
            conn.Db.DbParameter("@noti_date_created", System.DateTime.Now),
            conn.Db.DbParameter("@noti_visible", true) });
        try
        {
            widget.ReloadView();
            ScreenUi.Pump();

            Assert.Contains(((System.Collections.IEnumerable)widget.GridControl.DataSource).Cast<tornevo.Core.ORM.Model.Notification>(), n => n.Notes == "issue 32");
        }
        finally
        {
            conn.ExecuteScript("DELETE FROM Notifications WHERE noti_notes = @noti_notes", null, false, new[] { conn.Db.DbParameter("@noti_notes", "issue 32") });
        }
    });

    [Fact] // B49 [LIC]: the help widget offers support, but sending the data to the accountant or to a new PC needs a licence
    public void TheHelpWidgetSendsNoDataWithoutALicence() => ScreenUi.Run(ui =>
    {
        var help = Widget<OnLineHelpSimple>(ScreenUi.MainWindow());

        Assert.True(Button(help, "sbLiveContanct").Enabled);
        Assert.False(Button(help, "sbSendAccountant").Enabled);
        Assert.False(Button(help, "sbNewPcBackup").Enabled);
    });
}
