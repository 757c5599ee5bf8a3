/*
 * Declares an APIFlow over IFilesToUpload whose only member is a static recipient array that
 * starts out null.
 */
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;
using System.Drawing.Imaging;

namespace tornevo.Core.API.Admin
{
	public class ServiceProviderSend : APIFlow<IFilesToUpload>
    {
        public static string[] SUPPORT_RECIPIENTS = null;
    }
}
