using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using tornevo.Core.ORM.Model;
using System;
using System.Windows.Forms;

namespace DaltaVio
{
    /// <summary>
    /// Describes a button for the top toolbar and/or the context menu. It holds the click handler,
    /// the callback that decides whether it is enabled, and the arguments passed along.
    /// </summary>
    public class FormButton
    {
        public Type editform;
        public string name;
        public string imagename;

        /// <summary>
        /// Mostrar el boton en el menu contextual.
        /// </summary>
        public bool contextmenu;
        
        /// <summary>
        /// Mostrar el boton en la barra de herramientas superior.
        /// </summary>
        public bool toptoolstrip;
        
        /// <summary>
        /// Poner -solo si el toptoolstrip esta a true- el boton en la barra de herramientas superior de un modal.
        /// El toptoolstrip puede estar a false porque se inserta en la ribbon bar inferior.
        /// Solo se usa en los editores de maestro-detalle, un documentengrid arriba y muchos detalles, abajo (el modal).
        /// </summary>
        public bool ShowOnModalTopBar = false;

        /// <summary>
        /// Se ha decidido no mostrar los botones que correspondan a las órdenes de inserción en el control barra de botones superiores, 
        /// sino que queden centrados en la fila de botones inferiores.
        /// </summary>
        public bool HideOnTopBar { get; set; } = false;
        public bool ShowOnGrid { get; set; } = false;

        /// <summary>
        /// Se añade la x al final de los botones en la barra inferior de multimodales de documentengrid, que muestra el 1/N de manera dinámica.
        /// </summary>
        public bool IsLeafItem { get; set; } = true;
        public string Tag { get; set; } = string.Empty;

        public DevExpress.XtraBars.ItemClickEventHandler postevent;
        /// <summary>
        /// Stays null until a bar item is created for this button.
        /// </summary>
        public DevExpress.XtraBars.BarItem control;
        public EnabledBarItemCallback methodenabled;
        public object[] args;
        private bool alwaysdisabled = false;
        public bool Unsubscribeevents { get; set; } = false;
        public FormButton(string name, string imagename, bool contextmenu, bool toptoolstrip, DevExpress.XtraBars.ItemClickEventHandler postevent, EnabledBarItemCallback methodenabled, Type editform,
            params object[] args)
        {
            this.editform = editform;
            this.toptoolstrip = toptoolstrip;
            this.name = name;
            this.imagename = imagename;
            this.toptoolstrip = toptoolstrip;
            this.contextmenu = contextmenu;
            this.postevent = postevent;
            this.methodenabled = methodenabled;
            this.args = args;

            this.IsLeafItem = true;
        }
        /// <summary>
        /// The same button written with named arguments: enabled and visible are the context-menu
        /// and toolbar flags, module the type the button belongs to.
        /// </summary>
        public FormButton(string name, string imagename, bool enabled, bool visible, DevExpress.XtraBars.ItemClickEventHandler handler, EnabledBarItemCallback enabledcallback, Type module)
            : this(name, imagename, enabled, visible, handler, enabledcallback, module, new object[0])
        {
        }
        /// <summary>
        /// If the bar item already exists, its Enabled state is updated at once. Otherwise the
        /// value is only stored and has to be applied when the item is created.
        /// </summary>
        public bool AlwaysDisabled
        {
            get
            {
                return alwaysdisabled;
            }
            set
            {
                if (control != null)
                    control.Enabled = !value;
                alwaysdisabled = value;
            }
        }
        public bool DisableIfInReadOnly { get; set; }

        public string SubGroup { get; set; }
    }
}
