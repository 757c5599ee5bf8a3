/*
 * Captures console output to check what the POS message formatter example prints. It then tests
 * the template syntax of PrepareMessage: {Name} puts in a property, a section {Name:...} is kept
 * only when that property has a value, and an unknown name or an unclosed brace throws.
 */
using System;
using System.IO;
using Xunit;

namespace Core.Tests;

[Collection("AnsiConsole")]
public class MessageFormatterTests
{
    [Fact] // the POS message formatter example prints its message
    public void Example_PrintsTheAmountMessage_WithTheMacSection()
    {
        var output = new StringWriter();
        var stdout = Console.Out;
        // Output is restored in finally, so a failing example does not leave later tests writing
        // into this StringWriter.
        Console.SetOut(output);
        try { MessageFormatterExample.Main(new string[0]); }
        finally { Console.SetOut(stdout); }

        var lines = output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
        Assert.Equal("Generated Message:", lines[0]);
        // Only the D field may vary, as 14 digits; every other character of the line must match
        // exactly.
        Assert.Matches(@"^A/S001008/F2500:978:2/D\d{14}/RABC00111222/H121/T1020/MM0/Q59D19E7F$", lines[1]);
    }

    [Fact]
    public void Section_IsLeftOut_WhenItsPropertyHasNoValue()
    {
        var command = new AmountCommand { ReceiptNumber = "7", Mac = null };
        // Mac is null, so the section {Mac:/Q{Mac}} drops out and only the literal "/M" follows
        // "T7".
        Assert.Equal("T7/M", MessageFormatter.PrepareMessage("T{ReceiptNumber}/M{Mac:/Q{Mac}}", command));
    }

    [Fact]
    public void UnknownPlaceholder_AndUnclosedBrace_AreRejected()
    {
        var command = new AmountCommand();
        Assert.Throws<ArgumentException>(() => MessageFormatter.PrepareMessage("{Nope}", command));
        Assert.Throws<FormatException>(() => MessageFormatter.PrepareMessage("{CommandType", command));
    }
}
