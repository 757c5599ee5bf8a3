/*
 * Event-style signature, a sender plus EventArgs, for reload callbacks.
 */
using System;

namespace DaltaVio {
    public delegate void ReloadMethodDelegate(object sender, EventArgs e);
}
