/*
 * Shows a fatal error to the user, logs it and ends the process with exit code 0; Exc wraps
 * another exception, keeping its message and the exception itself as inner.
 */
using System;
using DevExpress.XtraEditors;

namespace DaltaVio
{
    public class ErrorHandling
    {
        public void Create(string message)
        {
            XtraMessageBox.Show("Contact the administrator." + Environment.NewLine + message, "Application Error");
            Utils.WriteLine(message, true);

            Environment.Exit(0);
        }
    }


    public class Exc : Exception
    {
        public Exc(Exception exc)
            : base(exc.Message, exc)
		{
		}
	}
}
