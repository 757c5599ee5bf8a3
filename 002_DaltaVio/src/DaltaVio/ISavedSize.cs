/*
 * Holds a stored size and a handler that reacts when the location changes.
 */
using System;
using System.Drawing;

namespace DaltaVio {
    public interface ISavedSize {
        Size SavedSize { get; set; }
        void OnLocationChanged(object sender, EventArgs e);
    }
}
