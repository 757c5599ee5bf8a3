/*
 * Flag bits for how a disabled layout item offers its tooltip; the two values can be combined.
 */
using System;

namespace DaltaVio.DX.Controls.DXLayout
{
    [Flags]
    public enum DisabledStyle
    {
        TooltipOnControlClick = 1,
        TooltipOnUnderlinedText = 2,
    }
}
