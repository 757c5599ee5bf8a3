/*
 * Defines the row objects bound to the tile view, whose public properties Configure<T> turns into
 * columns by reflection. The generic subclass adds a wrapped domain object that stays off the
 * column list because it is protected.
 */
using DaltaVio.DX.Controls.DXGrid;
using tornevo.Core;
using tornevo.Core.API.Utils;
using static tornevo.Core.Data;

using tornevo.Core.ORM;
using tornevo.Core.ORM.Enums;
using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json;

namespace DaltaVio.DX.Controls
{


    public class TileViewItem : ITileViewItem
    {
        /// <summary>
        /// Read and written by name ("Selected") in the context button handlers, so renaming it
        /// breaks selection.
        /// </summary>
        public bool Selected { get; set; }
        public string Name { get; set; }
        public string FullName { get; set; }
        public string Description { get; set; }
        public object Group { get; set; }

        #region Template Members
        public string Image1 { get; set; }
        public string Line1 { get; set; }
        public string Line2 { get; set; }
        public string Label1 { get; set; }
        public string Label2 { get; set; }
        public string Image2 { get; set; }
        public string Initials { get; set; }

        /// <summary>
        /// Looks up the DescriptionAttribute on the enum member of Status. The cast expects that
        /// member to carry one.
        /// </summary>
        public string PriorityName => ((DescriptionAttribute)EnumUtils.GetEnumAttrCommon<TileItemStatus>(Status)).Description;
        #endregion

        public IEnumerable<ITileViewItem> Members {get; set;}
        /// <summary>
        /// False only for null. An empty string still counts as having an image.
        /// </summary>
        public bool HasImage1 => Image1 is not null;
        public bool HasImage2 => Image2 is not null;
        public TileItemStatus Status { get; set; }
        /// <summary>
        /// Starts empty. Configure&lt;T&gt; reads it from a freshly constructed instance and
        /// registers its key/URI pairs as template images.
        /// </summary>
        public Dict<string> ImageCollection { get; set; } = new();

        public TileViewItem() { }

    }

    public abstract class TileViewItem<T> : TileViewItem
    {
        public TileViewItem()
        {
            
        }
        public TileViewItem(T obj)
        {
            Object = obj;
        }

        /// <summary>
        /// Protected, so reflection over public properties does not make it a column.
        /// </summary>
        protected T Object { get; set; }
        public virtual T GetObject() => Object;
    }
}
