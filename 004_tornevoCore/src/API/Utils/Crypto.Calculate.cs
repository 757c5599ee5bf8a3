using System.Text;

namespace tornevo.Core.API.Utils
{
    public static partial class Crypto
    {
        /// <summary>
        /// The digest of a text by the given method: Provider is the SHA-1 of the text in the
        /// given encoding as uppercase hex (the providers' payment signature). Other methods are
        /// not digests this is asked for, and give an error.
        /// </summary>
        public static Result<string> Calculate(CryproMethod method, string text, string key = null, Encoding enc = null)
        {
            var r = new Result<string>();
            if (method == CryproMethod.Provider)
                r.Object = CalculateSHA1(text, key, enc).ToUpper();
            else
                r.AddError($"{method} is not supported by Calculate");
            return r;
        }
    }
}
