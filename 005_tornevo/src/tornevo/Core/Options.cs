/*
 * Holds button settings in a value type and provides dictionary subclasses with typed lookups and
 * bulk adds. ButtonOptions keeps each setting in a private holder behind a public property, and
 * its constructor turns the icon into a 16x16 DevExpress ImageUriInfo. Dict stores object values
 * and casts them on read, falling back to a default.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Utils;
using DevExpress.Utils.Design;
using tornevo.Core.DataTypes.Utilities;

namespace tornevo.Core
{
    /// <summary>
    /// Copying the struct copies holder values, but copies share the ImageUriInfo object and the
    /// delegates they reference, so changing ImageSize through one copy shows in all of them.
    /// </summary>
    public struct ButtonOptions
    {
        private ImageUriInfo ImageUriInfoHolder { get; set; }

        private object ImageHolder { get; set; }

        private object ButtonPredefinesHolder { get; set; }

        private object OwnerHolder { get; set; }

        private string CaptionHolder { get; set; }

        private Func<object, bool> EnabledHolder { get; set; }

        private Action<object> PushActionHolder { get; set; }

        private string TooltipHolder { get; set; }

        public ButtonOptions(IconType icon, ImageType? imagetype = null, string tooltip = null)
        {
            // Holders not filled from the parameters are set to null, so the constructor leaves
            // every field of the struct assigned.
            ImageHolder = null;
            ButtonPredefinesHolder = null;
            OwnerHolder = null;
            CaptionHolder = null;
            EnabledHolder = null;
            PushActionHolder = null;

            // The icon and optional image type become an ImageUriInfo whose size is then set in
            // place, which needs GetImageUriInfo to return an instance.
            ImageUriInfo = ImageUriUtils.GetImageUriInfo(icon, imagetype);
            ImageUriInfo.ImageSize = ImageSize.Size16x16;
            Tooltip = tooltip;
        }

        public string ImageUri
        {
            get
            {
                // Null when no ImageUriInfo is set, as in default(ButtonOptions), which skips the
                // constructor.
                return ImageUriInfo?.ToString();
            }
        }

        public ImageUriInfo ImageUriInfo
        {
            get
            {
                return ImageUriInfoHolder;
            }
            set
            {
                ImageUriInfoHolder = value;
            }
        }

        public object Image
        {
            get
            {
                return ImageHolder;
            }
            set
            {
                ImageHolder = value;
            }
        }

        public object ButtonPredefines
        {
            get
            {
                return ButtonPredefinesHolder;
            }
            set
            {
                ButtonPredefinesHolder = value;
            }
        }

        public object Owner
        {
            get
            {
                return OwnerHolder;
            }
            set
            {
                OwnerHolder = value;
            }
        }

        public string Caption
        {
            get
            {
                return CaptionHolder;
            }
            set
            {
                CaptionHolder = value;
            }
        }

        public Func<object, bool> Enabled
        {
            get
            {
                return EnabledHolder;
            }
            set
            {
                EnabledHolder = value;
            }
        }

        public Action<object> PushAction
        {
            get
            {
                return PushActionHolder;
            }
            set
            {
                PushActionHolder = value;
            }
        }

        public string Tooltip
        {
            get
            {
                return TooltipHolder;
            }
            set
            {
                TooltipHolder = value;
            }
        }
    }

    /// <summary>
    /// 字典
    /// </summary>
    public class Dict : Dict<object>
    {
        public Dict() { }

        public Dict(int size) : base(new Dictionary<string, object>(size)) { }

        /// <summary>
        /// Entries are copied into this instance by the Dict&lt;T&gt; constructor, so later changes
        /// to the source are not seen.
        /// </summary>
        public Dict(Dictionary<string, object> dictionary) : base(dictionary) { }

        /// <summary>
        /// Values are cast to object into a new dictionary, which is then copied; a null argument
        /// throws from ToDictionary.
        /// </summary>
        public Dict(IDictionary<string, string> dictionary) : base(dictionary.ToDictionary(x => x.Key, x => (object)x.Value)) { }

        /// <summary>
        /// Indexing throws KeyNotFoundException for a missing key; a null value or one of another
        /// type yields ifnull, so a stored int 5 read with Get&lt;long&gt; gives 0.
        /// </summary>
        public T Get<T>(string key, T ifnull = default(T))
        {
            return (this[key] is T t) ? t : ifnull;
        }

        /// <summary>
        /// ifnull only covers a missing key: for a present key Get is called without it, so a value
        /// of the wrong type returns default(T).
        /// </summary>
        public T TryGet<T>(string key, T ifnull = default(T)) => this.ContainsKey(key) ? Get<T>(key) : ifnull;

        public object TryGet(string key) => TryGet<object>(key, null);
    }

    /// <summary>
    /// 泛型字典
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="K"></typeparam>
    public class Dict<T, K> : Dictionary<T, K>
    {
        public Dict(Dictionary<T, K> dictionary) : base(dictionary) { }

        public Dict() { }

        /// <summary>
        /// Add throws ArgumentException on a key already present, and pairs added before it stay.
        /// </summary>
        public void AddRange(Dict<T, K> dict)
        {
            foreach (var keyPair in dict)
            {
                this.Add(keyPair.Key, keyPair.Value);
            }
        }
    }

    /// <summary>
    /// 字串字典
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class Dict<T> : Dictionary<string, T>
    {
        public Dict() { }

        public Dict(IDictionary<string, string> dictionary) { }

        public Dict(Dictionary<string, T> dictionary)
        {
            // Copies pair by pair into a dictionary with the default string comparer, so a
            // case-insensitive source comparer is not kept.
            dictionary.ToList().ForEach(p => this.Add(p.Key, p.Value));
        }

        public void AddRange(Dict<T> dict)
        {
            foreach (var keyPair in dict)
            {
                this.Add(keyPair.Key, keyPair.Value);
            }
        }
    }
}
