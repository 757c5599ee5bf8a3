/*
 * Direction of a message between ECR and EFTPOS: 0 runs from ECR to EFTPOS and 1 runs back. The
 * Description attribute names the sending side.
 */
using System.ComponentModel;

namespace tornevo.Core.ORM.Model.AADE;

public enum DirectionIndicator
{
    [Description("ECR")] ECRtoEFTPOS = 0,
    [Description("EFTPOS")] EFTPOSToECR = 1

}
