/*
 * Separates key-down from key-up events, with explicit values zero and one.
 */
namespace DevExpress.ActiveDemos {
    using System.Windows.Forms;
    using System.ServiceModel;

    public enum KeyEventType {
        KeyDown = 0,
        KeyUp = 1
    }

}
