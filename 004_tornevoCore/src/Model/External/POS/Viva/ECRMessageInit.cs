/*
 * Builds the register-to-terminal init message. Its header is the same as the key-exchange
 * message's, and its type 'X' body has one field, "INIT:" followed by the register id; for
 * example, "ECR01" gives "INIT:ECR01".
 */
using tornevo.Core.ORM.Model.AADE;

namespace tornevo.Core.Model.External.POS.Viva
{
    public class ECRMessageInit : ECRMessageBase
    {
        public ECRMessageInit(string ecrTid) : base(null, null)
        {
            this.Header = new ECRMessageHeader(DirectionIndicator.ECRtoEFTPOS, ProtocolVariant.AADENoCard, "10", null);
            this.Body = new ECRMessageBody('X',
                                      new ECRMessageField[]
                                      {
                                              new ECRMessageField(new string[1] { "INIT:" + ecrTid })
                                      }
            );
        }
    }
}
