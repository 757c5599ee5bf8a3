using DaltaVio.Mod.Registration;
using System.ComponentModel;
using System.Diagnostics;

namespace DaltaVio;

public partial class ucConnection
{
    // NOTE: The following procedure is required by the Windows Form Designer
    // It can be modified using the Windows Form Designer.  
    // Do not modify it using the code editor.
    [DebuggerStepThrough()]
    private void InitializeComponent()
    {
        this.SuspendLayout();
        this.ResumeLayout(false);
    }
}
