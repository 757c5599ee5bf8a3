using System;
using DevExpress.XtraEditors;
using tornevo.Core.Registration;

namespace DaltaVio.DX.Controls
{
    /// <summary>
    /// The company e-mail editor: tells whether the address is the one the licence verified
    /// (UserRegInfo.VerifiedEmail) and raises VerifiedChanged when that changes.
    /// </summary>
    public class VerifyEmailEdit : TextEdit
    {
        bool verified;

        public VerifyEmailEdit()
        {
            EditValueChanged += (o, e) => UpdateVerified();
        }

        public bool Verified => verified;

        public event EventHandler VerifiedChanged;

        void UpdateVerified()
        {
            var email = EditValue as string;
            var now = !string.IsNullOrWhiteSpace(email) && string.Equals(email.Trim(), UserRegInfo.VerifiedEmail, StringComparison.OrdinalIgnoreCase);
            if (now == verified) return;
            verified = now;
            VerifiedChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
