/*
 * Holds one amount command string for an ECR token. The parameterless constructor leaves it null
 * and the other constructor sets it.
 */
using tornevo.Core.API.External.POS;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.Model.POS
{
    public class EcrTokenDataType
    {
        public EcrTokenDataType()
        {
        }

        public EcrTokenDataType(string IAmountCommand)
        {
            AmountCommand = IAmountCommand;
        }

        public string AmountCommand { get; set; }
    }
}
