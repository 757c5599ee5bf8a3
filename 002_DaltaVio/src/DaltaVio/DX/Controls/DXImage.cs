/*
 * Builds and caches DevExpress image sets for dialogs, statuses and other icons from the URI
 * tables in ImageUriUtils. The static dictionaries are filled when the class is first used. The
 * getters build SvgImageCollection objects for a requested pixel size. Every SVG path goes through
 * GetSvgImageUriList, which names each image by its key's ToString and rewrites the URI with
 * ConvertSvgImageUri. Dialog and status collections are built once and reused, while the check and
 * various getters build a new collection on each call and store it under the size.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DaltaVio.DX.Helpers;
using DevExpress.Images;
using DevExpress.Utils;
using DevExpress.Utils.CommonDialogs.Internal;
using DevExpress.Utils.Design;
using DevExpress.Utils.Svg;
using tornevo.Core;
using tornevo.Core.DataTypes.Utilities;

namespace DaltaVio.DX.Controls
{

    public static class DXImage {

        #region Private Fields & Properties

        /// <summary>
        /// Raster URIs for each dialog type at 32 px. ParseRasterDxUri leaves a Size32 URI
        /// unchanged.
        /// </summary>
        internal static readonly Dictionary<DialogType, DxImageUri> DxRasterImages = ImageUriUtils.DialogType_ImageUri.Select(x => (x.Key, ParseRasterDxUri(x.Value.ImageUri.ImageUri, ImageSize.Size32))).ToDictionary(x => x.Key, x => x.Item2);
        /// <summary>
        /// Keys are the enum names from both DialogType and DialogResult, so the two sets share one
        /// namespace. A name present in both with a different URI makes ToDictionary throw while
        /// the type initializes.
        /// </summary>
        internal static readonly Dictionary<string, DxImageUri> DxSvgImages = ImageUriUtils.DialogType_ImageUri.Select(x => (x.Key.ToString(), x.Value.SvgImageUri)).Union(ImageUriUtils.DialogResult_ImageUri.Select(x => (x.Key.ToString(), x.Value.SvgImageUri))).Select(x => (x.Item1, x.Item2.ToDXImageUri())).ToDictionary(x => x.Item1, x => x.Item2);

        /// <summary>
        /// Same dialog raster URIs, but rewritten to 16 px by SetImageUriSize.
        /// </summary>
        internal static readonly Dictionary<DialogType, DxImageUri> DxRasterImages_Size16 = ImageUriUtils.DialogType_ImageUri.Select(x => (x.Key, ParseRasterDxUri(x.Value.ImageUri.ImageUri, ImageSize.Size16))).ToDictionary(x => x.Key, x => x.Item2);

        /// <summary>
        /// Each entry's Link becomes the key in Status_ImageCollection, so callers look images up
        /// by status word such as "failed", not by icon name.
        /// </summary>
        internal static (string name, ImageSize Size, ImageType Type, string Link)[] Status_ImageUri = new[] {
            ("apply", ImageSize.Size16, ImageType.FontAwesomeSolid, "submitted"),
            ("warning", ImageSize.Size16, ImageType.FontAwesomeRegular, "failed"),
            ("deletedatasource", ImageSize.Size16, ImageType.FontAwesomeSolid, "cancelled"),
            ("cancel", ImageSize.Size16, ImageType.FontAwesomeSolid, "error")
        };

        private static ImageCollection status_imagecol = null;
        private static Dictionary<int, SvgImageCollection> svgdialogimagecol_dict = new Dictionary<int, SvgImageCollection>();
        private static Dictionary<int, SvgImageCollection> svgimagcol_check_dict = new Dictionary<int, SvgImageCollection>();
        private static Dictionary<int, SvgImageCollection> svgimagcol_various_dict = new Dictionary<int, SvgImageCollection>();

        #endregion

        #region Static Functions

        internal static string ConvertSvgImageUri(string imageuri) {
            var svglist = imageuri.Split(';').ToList();
            svglist.RemoveAll(x => x == "svg");
            return "image://" + "svgimages" + string.Join("", svglist) + ".svg";
        }

        private static DxImageUri ParseRasterDxUri(string uri, ImageSize imagesize) {
            // URIs in the tables are taken as 32 px, so only other sizes need rewriting.
            if (imagesize != ImageSize.Size32) uri = ImageUriUtils.SetImageUriSize(uri, imagesize);
            return new DxImageUri(uri);
        }

        #endregion

        #region Static Instance Functions

        public static ImageCollection Status_ImageCollection {
            get {
                // Built lazily on first access and then reused for every later call.
                if (status_imagecol == null) {
                    status_imagecol = new ImageCollection();

                    foreach (var item in Status_ImageUri) {
                        var img = ImageHelper.GetImageById(item.name, item.Size, item.Type);
                        status_imagecol.AddImage(img, item.Link);
                    }
                }
                return status_imagecol;
            }
        }

        /// <summary>
        /// One collection per size, built on the first request for that size and returned from the
        /// cache afterwards. Width and height both equal size.
        /// </summary>
        public static SvgImageCollection GetDialogSvgImageCollection(int size) {
            if (!svgdialogimagecol_dict.ContainsKey(size)) {
                svgdialogimagecol_dict.Add(size, new SvgImageCollection());
                svgdialogimagecol_dict[size].ImageSize = new Size(size, size);

                // Dialog-type images are added first, then dialog-result images, all into the same
                // collection.
                foreach ((var name, var uri) in GetSvgImageUriList(ImageUriUtils.DialogType_ImageUri.ToDictionary(x => x.Key, x => x.Value.SvgImageUri.ImageUri), size))
                     svgdialogimagecol_dict[size].Add(name, uri);

                foreach ((var name, var uri) in GetSvgImageUriList(ImageUriUtils.DialogResult_ImageUri.ToDictionary(x => x.Key, x => x.Value.SvgImageUri.ImageUri), size))
                    svgdialogimagecol_dict[size].Add(name, uri);
            }

            return svgdialogimagecol_dict[size];
        }

        public static SvgImageCollection GetCheckSvgImageCollection(int size) {
            if (!svgimagcol_check_dict.ContainsKey(size)) {
                svgimagcol_check_dict.Add(size, new SvgImageCollection());
            }
            // Keys collapse to bool, so after ToString the CheckBoxChecked icon is named "True"
            // and any other entry "False". The cached entry is replaced with a freshly built
            // collection on every call.
            svgimagcol_check_dict[size] = GetSvgImageCollection(ImageUriUtils.Various_ImageUri.ToDictionary(x => x.Key, x => x.Value.SvgImageUri.ImageUri).ToDictionary(x => x.Key == IconType.CheckBoxChecked, x => x.Value), size);
            return svgimagcol_check_dict[size];
        }

        /// <summary>
        /// Looks the icon up by its enum name, which matches how GetVariousSvgImageCollection names
        /// its entries.
        /// </summary>
        public static SvgImage GetVariousSvgImage(int size, IconType icon) => GetVariousSvgImageCollection(size)[icon.ToString()];

        public static SvgImageCollection GetVariousSvgImageCollection(int size) {
            if (!svgimagcol_various_dict.ContainsKey(size)) {
                svgimagcol_various_dict.Add(size, new SvgImageCollection());
            }
            // Rebuilt on every call, so the dictionary only holds the most recently built
            // collection for each size.
            svgimagcol_various_dict[size] = GetSvgImageCollection(ImageUriUtils.Various_ImageUri.ToDictionary(x => x.Key, x => x.Value.SvgImageUri.ImageUri), size);
            return svgimagcol_various_dict[size];
        }

        public static SvgImageCollection GetSvgImageCollection<T>(Dictionary<T, string> imagedict, int size) {
            SvgImageCollection col = new SvgImageCollection();
            col.ImageSize = new Size(size, size);
            var imageuris = GetSvgImageUriList(imagedict, size);
            foreach (var item in imageuris) col.Add(item.name, item.uri);
            return col;
        }

        public static List<(string name, string uri)> GetSvgImageUriList<T>(Dictionary<T, string> imagedict, int size) {
            // Keys of any type are turned into names through ToString, which lets enum, bool or
            // string keys all produce image names.
            var s = imagedict.Select(x => new KeyValuePair<string, string>(x.Key.ToString(), x.Value));
            return s.Select(x => (x.Key.ToString(), (ConvertSvgImageUri(x.Value)))).ToList();
        }

        /// <summary>
        /// Resolves a built-in DevExpress SVG image by its resource id through the shared default
        /// cache.
        /// </summary>
        public static SvgImage ById(string dxid)
            => ImageResourceCache.Default.GetSvgImageById(dxid);
        #endregion

    }
}
