namespace DaltaVio
{
    /// <summary>
    /// Dialog base for forms that draw with GDI+ rather than DirectX (selection dialogs with tree
    /// lists and check boxes).
    /// </summary>
    public class MyNotDirectXForm : MyXtraForm
    {
    }
}
