/*
 * Checks the sign box that CreateSignBox builds from SimBox.Name. Signing writes the invoice
 * details to the input file, returns a fixed signature and keeps the file name. A path whose
 * folder does not exist makes signing fail with no result and no kept file name.
 */
using System.IO;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.SignBox;
using Xunit;

namespace Core.Tests;

public class SimBoxTests
{
    [Fact] // C25
    public void SimBox_SignsTheInvoiceFileThroughCreateSignBox()
    {
        var file = Path.GetTempFileName();
        var box = SignBox.CreateSignBox(SimBox.Name);
        var doc = new Doc { InputFilename = file, InvoiceDetails = new InvoiceDetails { InvoiceType = 1 } };

        var r = box.SignInvoice(doc, new Invoice());

        Assert.True(r.Finished);
        Assert.Equal("QWERTYUIOP123", r.Object.Value.signature96);
        Assert.Contains("InvoiceDetails", File.ReadAllText(file));
        Assert.Equal(file, box.InputFilename);
    }

    [Fact]
    public void SignInvoice_WhenTheInvoiceFileCannotBeWritten_DoesNotSign()
    {
        // The random folder is never created, so writing the file fails.
        var file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "missing", "inv.json");
        var box = SignBox.CreateSignBox(SimBox.Name);

        var r = box.SignInvoice(new Doc { InputFilename = file }, new Invoice());

        Assert.False(r.Finished);
        Assert.Null(r.Object);
        Assert.Null(box.InputFilename);
    }
}
