/*
 * Returns a warning when the process runs as administrator, or when no COM class is registered for
 * the "Outlook.Application" ProgID, and null when Outlook looks usable. The administrator check
 * comes first, so no ProgID lookup happens in that case.
 */
using System;
using System.Net.NetworkInformation;

namespace tornevo.Core.API
{
    internal class SystemEnv
    {
        internal static ResultItem CheckIfOutlookInstalled()
        {
            if(Utils._OS.IsRunAsAdministrator)
            {
                return new ResultItem
                {
                    Message = Resource1.System_OutlookNotAvailableWhenRunAsAdmin,
                    Kind = ResultItemKindEnum.Warning
                };
            }
            Type officeType = Type.GetTypeFromProgID("Outlook.Application");
            if (officeType == null)
            {
                return new ResultItem
                {
                    Message = Resource1.System_OutlookNotInstalled,
                    Kind = ResultItemKindEnum.Warning
                };
            }
            return null;
        }
    }
}
