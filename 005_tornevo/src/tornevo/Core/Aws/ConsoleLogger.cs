/*
 * Implements ILogger by passing each message to Log.WriteLine together with a level label for
 * INFO, WARN or ERROR.
 */
namespace tornevo.Core.Aws
{
    public class ConsoleLogger : ILogger
    {
        public void Info(string message) => Log.WriteLine(message, "$[blue]INFO[/]");
        public void Warn(string message) => Log.WriteLine(message, "$[orange]WARN[/]");      
        public void Error(string message)   => Log.WriteLine(message, "$[red]ERROR[/]");
    }
}
