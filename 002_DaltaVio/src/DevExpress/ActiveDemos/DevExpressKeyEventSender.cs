/*
 * Modifier flags equal to Windows Forms Keys.Alt, Control and Shift, plus the matching virtual-key
 * codes for those keys.
 */
namespace DevExpress.ActiveDemos {
    using System.Windows.Forms;
    using System.ServiceModel;


    internal enum InputSealedKey
    {
        ALT = 0x40000,
        CTRL = 0x20000,
        SHIFT = 0x10000
    }
    internal enum InputSealedKeyValue
    {
        ALTVALUE = 0x12,
        CTRLVALUE = 0x11,
        SHIFTVALUE = 0x10,
    }
}
