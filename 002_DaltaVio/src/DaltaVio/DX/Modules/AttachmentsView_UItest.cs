/*
 * Subclass of AttachmentsView_UI that adds no members or behavior.
 */
namespace DaltaVio.DX.Modules {
    public class AttachmentsView_UItest : AttachmentsView_UI {
        
    }
}
