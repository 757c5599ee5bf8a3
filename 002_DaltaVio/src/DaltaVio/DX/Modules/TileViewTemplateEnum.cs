/*
 * Layout templates for a tile view: the default, or compacted in width or in height.
 */
namespace DaltaVio.DX.Modules {
    public enum TileViewTemplateEnum
    {
        Default,
        CompactWidth,
        CompactHeight
    }
}
