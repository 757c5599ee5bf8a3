/*
 * Binds a toggle switch to one option. Init copies the option's caption and stored boolean into
 * the switch; each later user switch writes "1" or "0" back, saves it and notifies listeners. Init
 * must run before the user can switch, because the handler dereferences the stored option.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using tornevo.Core.ORM.Model;

namespace DaltaVio.DX.Controls
{
    /// <summary>
    /// A switch bound to one option: Init shows the option's caption and value; switching saves
    /// the option and raises ValueChanged.
    /// </summary>
    public class ucToggleOptionItem : XtraUserControl
    {
        private readonly ToggleSwitch toggle = new ToggleSwitch { Dock = DockStyle.Fill };
        private OptionsItemValue option;

        public event EventHandler ValueChanged;

        public ucToggleOptionItem()
        {
            Controls.Add(toggle);
            Height = 24;
        }

        public void Init(OptionsItemValue opt)
        {
            option = opt;
            // The handler is detached while IsOn is set, so loading the value neither saves it
            // back nor raises ValueChanged; removing it first also avoids a double subscription
            // when Init runs again.
            toggle.EditValueChanged -= Toggle_EditValueChanged;
            toggle.Properties.OffText = toggle.Properties.OnText = opt.TranslatedCaption;
            // A null value shows as off.
            toggle.IsOn = opt.ValueBoolean ?? false;
            toggle.EditValueChanged += Toggle_EditValueChanged;
        }

        private void Toggle_EditValueChanged(object sender, EventArgs e)
        {
            option.SetValue(toggle.IsOn ? "1" : "0");
            option.SaveChanges();
            ValueChanged?.Invoke(this, e);
        }
    }
}
