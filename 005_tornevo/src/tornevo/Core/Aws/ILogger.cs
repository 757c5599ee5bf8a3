/*
 * Minimal logging contract with info, warning and error messages.
 */
namespace tornevo.Core.Aws
{
    public interface ILogger
    {
        void Info(string message);
        void Warn(string message);
        void Error(string message);
    }
}
