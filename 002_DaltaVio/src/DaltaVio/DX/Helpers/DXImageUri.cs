/*
 * Plain value struct that names a DevExpress image by its id, size and type.
 */
using DevExpress.Utils.Design;

namespace DaltaVio.DX.Helpers {
    public struct DXImageUri
    {
        public string Id;
        public ImageSize Size;
        public ImageType Type;
    }
}
