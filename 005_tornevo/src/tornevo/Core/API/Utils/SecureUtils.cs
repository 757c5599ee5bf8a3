using System.Security;
using System.Runtime.InteropServices;
using System.Security.Cryptography;


namespace tornevo.Core.API.Utils
{
    /// <summary>
    /// Wraps a plain string into a read-only SecureString inside a Result, and copies a
    /// SecureString back out as a managed string.
    /// </summary>
    public static class SecureUtils
    {
        public static Result<SecureString> CreateSecureString(string password)
        {
            Result<SecureString> result = new Result<SecureString>();
            // Null or empty input returns a Result with no Object set.
            if (!String.IsNullOrEmpty(password))
            {
                SecureString secPass = new SecureString();
                foreach (var c in password)
                {
                    secPass.AppendChar(c);
                }
                // Read-only status blocks any later change to the secure content.
                secPass.MakeReadOnly();
              result.Object = secPass;
            }
            return result;
        }

        /// <summary>
        /// Copies the secure content into an unmanaged Unicode buffer, reads it as a managed
        /// string, and then zeroes and frees the buffer in finally.
        /// </summary>
        public static  string ConvertToUnsecureString(this SecureString secureString)
        {
            IntPtr bstr = IntPtr.Zero;
            
            try
            {
                bstr = Marshal.SecureStringToGlobalAllocUnicode(secureString);
                return Marshal.PtrToStringUni(bstr);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(bstr);
            }
        }

    }
}
