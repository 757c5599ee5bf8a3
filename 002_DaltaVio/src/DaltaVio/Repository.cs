/*
 * Keeps string-keyed tables of images and controls and one DevExpress default tooltip controller,
 * each exposed through a settable property; the constructor then passes control to
 * EditToolTipController.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DaltaVio
{
    public class Repository
    {
        /// <summary>
        /// Keys use the default string comparer, so lookups are case-sensitive.
        /// </summary>
        private Dictionary<string, Image> images = new Dictionary<string, Image>();
        private Dictionary<string, Control> controls = new Dictionary<string, Control>();
        private DefaultToolTipController tooltipcontroller = new DefaultToolTipController();

        public Repository()
        {
            EditToolTipController();
        }


        /// <summary>
        /// The setter swaps the whole dictionary, so references fetched earlier keep pointing to
        /// the old one.
        /// </summary>
        public Dictionary<string, Image> Images { get => images; set => images = value; }
        public Dictionary<string, Control> Controls { get => controls; set => controls = value; }
        public DefaultToolTipController ToolTipController { get => tooltipcontroller; set => tooltipcontroller = value; }

        private void EditToolTipController()
        {
        }
    }
}
