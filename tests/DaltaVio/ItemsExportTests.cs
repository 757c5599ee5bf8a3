using DaltaVio.DX.Modules.Office;
using DaltaVio.DX.Modules.Reports;
using DaltaVio.Tests.Screens;
using DevExpress.MailClient.Win;
using tornevo.Core;
using tornevo.Core.API;
using Xunit;

namespace DaltaVio.Tests;

/// <summary>The items export of the inventory list opens the exported sheet in the main window's spreadsheet module.</summary>
[Collection("AnsiConsole")]
public class ItemsExportTests
{
    [Fact] // the export's file is opened in the program (Configuration2.OpenSpreadsheetInApp, handed on by the main window)
    public void TheItemsExportOpensInTheSpreadsheet() => ScreenUi.Run(ui =>
    {
        var main = ScreenUi.MainWindow();
        typeof(InventoryItems_UI).GetMethod("ButtonExportInApp", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
            .Invoke(new InventoryItems_UI(), new object[] { null });     // the list's "export items in the app" command
        ScreenUi.Pump();

        var sheet = Assert.IsType<OfficeSpreadsheet>(main.modulesNavigator.CurrentModule);
        Assert.True(sheet.Visible);
        Assert.Equal("Items", sheet.SpreadsheetControl.Document.Tag);     // the exported file was loaded, tagged as the items' sheet
        Assert.True(sheet.DetectSpecialDoc(EntityForImport.Items));
        Assert.Empty(ui.Dialogs);
    });
}
