/*
 * Event delegate whose argument is a BoxAttempt rather than an EventArgs.
 */
namespace tornevo.Core.SignBox
{
    public delegate void SignBoxEventHandler(object sender, BoxAttempt e);
}
