/*
 * Defines an item-bound user control that adds nothing of its own, taking all of its behavior from
 * MyUserControl specialised for Item.
 */
using DaltaVio.DX.Controls.DXLayout;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using tornevo.Core.API;
using static tornevo.Core.Configuration;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using static DaltaVio.DX.Controls.DXLayout.DXLayoutExt;

namespace DaltaVio
{
    public class MyUserControlItem : MyUserControl<Item>
    {
        /// <summary>
        /// Parameterless constructor so the control can be created directly or by a designer.
        /// </summary>
        public MyUserControlItem()
        {
        }


    }
}
