/*
 * Message box layouts: icon on the left as a system icon, a raster image or an SVG image, or an
 * SVG image on top.
 */
namespace DaltaVio {
    public enum MessBoxStyleEnum {
        IconLeft_System,
        IconLeft_RasterImage,
        IconLeft_SvgImage,
        IconTop_SvgImage
    }
}
