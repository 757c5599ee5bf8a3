/*
 * Plain holder for init binding data: just the register id that BindPOSEcr sends in the init
 * message. The second constructor sets it directly.
 */
using tornevo.Core.API.External.POS;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.Model.POS
{
    public class POSEcrInitBindingBase : IPOSECRInit
    {
        public POSEcrInitBindingBase()
        {
        }

        public string EcrId { get; set; }

        public POSEcrInitBindingBase(string IEcrId) : this()
        {
            EcrId = IEcrId;
        }
    }
}
