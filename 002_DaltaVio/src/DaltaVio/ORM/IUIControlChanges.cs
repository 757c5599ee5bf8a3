/*
 * Lets an implementer be told about a UI control change through its event args.
 */
namespace DaltaVio.ORM {
    public interface IUIControlChanges {
        void InvokeChange(UIControl_ChangedEventArgs args);
    }
}
