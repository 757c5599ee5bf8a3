/*
 * Marks a page as either the master list or a detail page.
 */
namespace DaltaVio {
    public enum PageType {
        MASTERLIST,
        DETAIL
    }
}
