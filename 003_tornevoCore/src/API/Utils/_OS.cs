/*
 * Reports whether the process runs elevated, using UACHelper's IsElevated.
 */
using System.Security.Cryptography;
using System.Security.Principal;
using UACHelper;

namespace tornevo.Core.API.Utils
{
   internal class _OS
   {
      internal static bool IsRunAsAdministrator => UACHelper.UACHelper.IsElevated;
   }
}
