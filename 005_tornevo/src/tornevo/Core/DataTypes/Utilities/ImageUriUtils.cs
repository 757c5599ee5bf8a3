/*
 * Keeps static lookup tables that map dialog types, dialog results and named icons to pairs of
 * DevExpress image URIs, and hands out the URI for a given icon. All tables are built once, when
 * the class is first used. ImageUri_16 is derived from the dialog-type table by resizing each URI
 * to 16x16. GetSvgImageUriInfo narrows GetImageUriInfo to SVG, and GetImageUriInfo falls back to
 * the information icon, so the lookup does not fail for an IconType that has no entry.
 */
using DevExpress.Utils.CommonDialogs.Internal;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DialogResult = DevExpress.Utils.CommonDialogs.Internal.DialogResult;


namespace tornevo.Core.DataTypes.Utilities
{
    public static class ImageUriUtils
    {
        /// <summary>
        /// Each entry pairs two URI strings for one dialog type, and the second is an SVG path;
        /// None reuses the Information images. ToDictionary throws on a repeated key, which would
        /// surface as a type initialization failure the first time the class is touched.
        /// </summary>
        public static readonly Dictionary<DialogType, ImageUriPair> DialogType_ImageUri = new[] {
                ImageUriPair.ToKeyValuePair(DialogType.Warning, "warning;Colored", "/business objects/bo_attention;svg"),
                ImageUriPair.ToKeyValuePair(DialogType.Information, "info;office2013", "/outlook inspired/about;svg"),
                ImageUriPair.ToKeyValuePair(DialogType.None,"info;office2013","/outlook inspired/about;svg"),
                ImageUriPair.ToKeyValuePair(DialogType.Question, "question;office2013", "/outlook inspired/needassistance;svg"),
                ImageUriPair.ToKeyValuePair(DialogType.Error,  "close;office2013", "/outlook inspired/cancel;svg"),
                ImageUriPair.ToKeyValuePair(DialogType.Success,  "checkbox;office2013", "/content/checkbox;svg"),
            }.ToDictionary(kvp => kvp.Key, kvp => kvp.Value);

        /// <summary>
        /// Only SVG paths are given here, and the first URI is left empty. OK and Yes share one
        /// image; Cancel, Ignore, Abort and No share the delete image; Retry has its own.
        /// </summary>
        public static readonly Dictionary<DialogResult, ImageUriPair> DialogResult_ImageUri = new[] {
                ImageUriPair.ToKeyValuePair(DialogResult.OK,     "", "/outlook inspired/thankyounote;svg"),
                ImageUriPair.ToKeyValuePair(DialogResult.Yes,    "", "/outlook inspired/thankyounote;svg"),
                ImageUriPair.ToKeyValuePair(DialogResult.Cancel, "", "/outlook inspired/delete;svg"),
                ImageUriPair.ToKeyValuePair(DialogResult.Ignore, "", "/outlook inspired/delete;svg"), 
                ImageUriPair.ToKeyValuePair(DialogResult.Abort,  "", "/outlook inspired/delete;svg"),
                ImageUriPair.ToKeyValuePair(DialogResult.No,     "", "/outlook inspired/delete;svg"),
                ImageUriPair.ToKeyValuePair(DialogResult.Retry,  "", "/outlook inspired/redo;svg"),
            }.ToDictionary(kvp => kvp.Key, kvp => kvp.Value);

        /// <summary>
        /// Keys are read back from each pair's own IconType instead of being written beside it, so
        /// the enum value passed to the constructor decides the key. The mobile entry uses the same
        /// SVG path in both slots.
        /// </summary>
        public static readonly Dictionary<IconType, ImageUriPair> Various_ImageUri = new ImageUriPair[] {
                new ImageUriPair(IconType.edit, "edit;DevAV","/icon builder/actions_edit;svg"),
                new ImageUriPair(IconType.trash,"trash;colored","/icon builder/actions_trash;svg"),
                new ImageUriPair(IconType.information, "info;office2013", "/outlook inspired/about;svg"),
                new ImageUriPair(IconType.check, "apply;office2013", "/icon builder/actions_check;svg"),
                new ImageUriPair(IconType.mobile, "/icon builder/Electronics_PhoneAndroid;svg", "/icon builder/Electronics_PhoneAndroid;svg"),
                new ImageUriPair(IconType.listbullets, "listbullets;colored", "/outlook inspired/listbullets;svg"),
                new ImageUriPair(IconType.notes,"notes;office2013","/business objects/BO_Note;svg"),
                new ImageUriPair(IconType.add, "add;office2013","/icon builder/actions_add;svg"),
                new ImageUriPair(IconType.remove,"remove;office2013","/icon builder/actions_remove;svg"),
                new ImageUriPair(IconType.delete,"delete;office2013","/icon builder/actions_delete;svg"),
                new ImageUriPair(IconType.warning, "warning;office2013", "/icon builder/security_warning;svg"),
                new ImageUriPair(IconType.warning2, "warning;office2013", "/Icon Builder/Security_WarningCircled1;svg"),
                new ImageUriPair(IconType.warning3, "warning;office2013","/Icon Builder/Security_WarningCircled2;svg"),
                new ImageUriPair(IconType.required, "", "/xaf/ModelEditor_RequiredProperty;svg"),
                new ImageUriPair(IconType.ai,"","/Miscellaneous/AI;svg"),
                new ImageUriPair(IconType.locked,"","/Icon Builder/Security_Lock;svg"),
                new ImageUriPair(IconType.Visible,"","/Icon Builder/Security_Visibility;svg"),
                new ImageUriPair(IconType.Hidden,"", "/Icon Builder/Security_VisibilityOff;svg"),

            }.ToDictionary(x => x.ImageUri.IconType, x => x);



        /// <summary>
        /// This initializer reads DialogType_ImageUri, so it must stay below that field. Static
        /// field initializers run in textual order, and if it were moved above, it would see null
        /// and throw.
        /// </summary>
        public static readonly Dictionary<DialogType, string> ImageUri_16 = DialogType_ImageUri.ToDictionary(x => x.Key, x => SetImageUriSize(x.Value.ImageUri.ImageUri, DevExpress.Utils.Design.ImageSize.Size16x16));

        public static string SetImageUriSize(string uri, DevExpress.Utils.Design.ImageSize imagesize)
        {
            return ImageUriInfo.GetUriWithSize(uri, imagesize);
        }

        /// <summary>Returns svg image uri for the icon. Look for <see cref="GetImageUriInfo(IconType, DevExpress.Utils.Design.ImageType?)"></see> for more info</summary>
        public static ImageUriInfo GetSvgImageUriInfo(IconType icon) => GetImageUriInfo(icon, DevExpress.Utils.Design.ImageType.Svg);

        /// <summary>
        /// Returns default image (<see cref="IconType.information"/>) if icon type does not exist
        /// </summary>
        /// <param name="imagetype"> Uri, Empty or Svg. If svg and if it exists will return svg type </param>
        /// <param name="icon"></param>
        /// <returns>ImageUriInfo</returns>
        public static ImageUriInfo GetImageUriInfo(IconType icon, DevExpress.Utils.Design.ImageType? imagetype = null)
        {
            // An IconType missing from the table falls back to the information entry, which is
            // listed above, so this indexer lookup does not throw.
            if (!Various_ImageUri.TryGetValue(icon, out var pair))
                pair = Various_ImageUri[IconType.information];

            // Which of the pair's URIs is returned for a null, Uri or Svg request is decided by
            // ImageUriPair.GetImageUri.
            return pair.GetImageUri(imagetype);
        }
    }
}
