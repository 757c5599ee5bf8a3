/*
 * Edit states: NO is 0, YES is 1, SAVED is 3 and DISABLED is -1, and no member has the value 2.
 */
namespace DaltaVio {
    public enum ModifiedEnum {
        MODIFIED_NO,
        MODIFIED_YES,
        MODIFIED_SAVED = 3,
        MODIFIED_DISABLED = -1
    }
}
