/*
 * A container control that exposes its AutomationUI and a flag to switch it off.
 */
using System.Windows.Forms;

namespace DaltaVio.DX.Forms
{
    public interface IAutomationUI : IContainerControl
    {
        AutomationUI AutomationUI { get; }
        bool DisableAutomationUI { get; set; }
    }
}
