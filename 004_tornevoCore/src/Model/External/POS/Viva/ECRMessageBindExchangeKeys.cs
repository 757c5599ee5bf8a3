/*
 * Builds the register-to-terminal message that carries a session key and checksum. The header uses
 * the AADENoCard protocol variant with "10", and the body of type 'U' holds two fields: the
 * register id tagged 'R', and one field "CMAC_K:" + key + ":" + checksum.
 */
using tornevo.Core.ORM.Model.AADE;

namespace tornevo.Core.Model.External.POS.Viva
{
    public class ECRMessageBindExchangeKeys : ECRMessageBase
    {
        public ECRMessageBindExchangeKeys(string ecrTid, string sessionKey, string checksum) : base(null, null)
        {
            this.Header = new ECRMessageHeader(DirectionIndicator.ECRtoEFTPOS, ProtocolVariant.AADENoCard, "10", null);

            // Parts are joined with colons and nothing is escaped, so key "AB" with checksum "CD"
            // gives the field "CMAC_K:AB:CD".
            this.Body = new ECRMessageBody('U',
                new ECRMessageField[]
                {
                    new ECRMessageField('R', new string[1] { ecrTid }),
                    new ECRMessageField(new string[1] { "CMAC_K:" + sessionKey + ":" + checksum })
                }
            );
        }
    }
}
