/*
 * Keys for option entries shared by MyData providers and POS terminals. Most members pair a name
 * with a lower-case, dot-separated key in a CommonAttribute, while Group_Credentials and the four
 * payment members have no attribute.
 */
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.ORM.Model
{
    public enum OptCommonItems
    {
        #region MyDataProvider
        Group_Credentials = 10,

        [CommonAttribute("SendMethod", "sendmethod")]
        Provider_SendMethod = 11,

        [CommonAttribute("Credentials_UserId", "credentials.userid")]
        Credentials_UserId = 12,

        [CommonAttribute("Credentials_ApiKey", "credentials.apikey")]
        Credentials_ApiKey = 13,

        [CommonAttribute("Credentials_Url", "credentials.url")]
        Credentials_Url = 14,
        #endregion

        #region POSTerminal
        [CommonAttribute("POSTerminal_Selected", "selected")]
        POSTerminal_Selected = 15,

        [CommonAttribute("POSTerminal_UserSettings", "usersettings")]
        POSTerminal_UserSettings = 16,

        #endregion,
        /// <summary>
        /// These four have no explicit value and follow POSTerminal_UserSettings = 16, becoming 17
        /// to 20.
        /// </summary>
        PaymentsNSPActualAPIURL,
        PaymentsNSPPassword,
        PaymentsNSPShopperReference,
        PaymentsNSPUsername,
    }
}
