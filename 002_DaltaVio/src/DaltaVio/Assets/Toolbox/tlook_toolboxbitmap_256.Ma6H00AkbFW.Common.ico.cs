/*
 * Declares an empty public class whose only member is a parameterless constructor.
 */
namespace DaltaVio.Assets.Toolbox {
    public class ToolboxBitmapRoot {
        public ToolboxBitmapRoot() {
        }

    }
}
