/*
 * Adapts a POSTerminal into a tile card. The terminal id, cash register id and provider go into
 * the card's lines, labels and group, and connection support decides the status colour. GetObject
 * copies the editable Line2 and the selection back onto the same terminal object.
 */
using DaltaVio.DX;
using DaltaVio.DX.Controls;
using DaltaVio.DX.Forms;
using DevExpress.Utils.CommonDialogs.Internal;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.Model;
using tornevo.Core.Output.Templates;
using System.Data;

namespace tornevo.Core.Model.POS
{
    public class TileViewItemPOSTerminal : TileViewItem<POSTerminal>
    {
        public TileViewItemPOSTerminal()
        {
            ImageCollection.Add("Image1", @"SvgImages/Icon Builder/Electronics_PhoneAndroid");
        }

        public TileViewItemPOSTerminal(POSTerminal obj) : base(obj)
        {
            Name = obj.ProviderNSPName;
            if (obj.CashRegisterId != null)
            {
                Line2 = obj.CashRegisterId;
                Label2 = "Όνομα: ";
            }

            if (obj.ProviderNSPName != null)
            {
                Group = obj.ProviderNSP;
            }
            if (obj.TerminalId != null)
            {
                Line1 = obj.TerminalId;
                Label1 = "TID: ";
                Image1 = "Image1";
            }

            // Unsupported terminals are Disabled, and supported ones without a TerminalId are
            // Normal. Those with a TerminalId become Information, and their member initials are
            // cleared.
            if (!Object.IsSupported)
                Status = TileItemStatus.Disabled;
            else if (!Connected)
                Status = TileItemStatus.Normal;
            else
            {
                Members = null;
                Status = TileItemStatus.Information;
            }
            Selected = obj.Selected;
            ImageCollection.Add("Image1", @"SvgImages/Icon Builder/Electronics_PhoneAndroid");
        }

        /// <summary>
        /// Connection is judged only by whether TerminalId is set.
        /// </summary>
        bool Connected => Object.TerminalId != null;

        public int Index { get; set; }

        /// <summary>
        /// Writes back into the wrapped instance rather than a copy, so edits made to Line2 in the
        /// tile become the terminal's CashRegisterId.
        /// </summary>
        public override POSTerminal GetObject()
        {
            Object.CashRegisterId = Line2;
            Object.Selected = Selected;
            return Object;
        }

        /// <summary>
        /// Index records each terminal's position in the input list; for example, the third device
        /// gets Index 2.
        /// </summary>
        internal static List<TileViewItemPOSTerminal> Select(List<POSTerminal> posdevices)
        {
            return posdevices
                .Select((o, i) => new TileViewItemPOSTerminal(o) { Index = i })
                .ToList();
        }
    }
}
