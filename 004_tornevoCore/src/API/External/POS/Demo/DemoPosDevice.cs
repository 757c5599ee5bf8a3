/*
 * A POS terminal type that only passes the DemoBase64 provider code to POSTerminal.
 */
using tornevo.Core.API.Storage;
using tornevo.Core.External.POS;
using tornevo.Core.Model.POS;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.API.External.POS.Demo
{
    public class DemoPosDevice : POSTerminal
    {
        public DemoPosDevice() : base(tornevo.Core.ORM.Enums.PaymentsNSPsEnum.DemoBase64) { }
    }
}
