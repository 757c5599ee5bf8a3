/*
 * Plain holder for key-exchange binding data: register id, session key and checksum, all null
 * until assigned. BindPOSEcrExhchangeKeys reads all three to build its message.
 */
using tornevo.Core.API.External.POS;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.Model.POS
{
    public class POSEcrExchangeKeysBase : IPOSECRExchangeKeys
    {
        #region IPOSECRExchangeKeys Members

        public string EcrId { get;set;}

        public string SessionKey { get; set; }

        public string Checksum { get; set; }

        #endregion
        public POSEcrExchangeKeysBase()
        {
        }
    }
}
