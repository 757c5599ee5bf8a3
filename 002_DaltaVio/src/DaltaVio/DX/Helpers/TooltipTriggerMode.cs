/*
 * Flag bits for what opens a tooltip; Both is 3, hover and click together.
 */
using System;

namespace DaltaVio.DX.Helpers {
    [Flags]
    public enum TooltipTriggerMode {
        Hover = 1,
        Click = 2,
        Both = Hover | Click
    }
}
