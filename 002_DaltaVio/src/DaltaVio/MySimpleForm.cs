namespace DaltaVio
{
    /// <summary>
    /// Plain dialog that hosts a user control in its panel (see MetaData.CreateModalForm and
    /// OpenUserControlInModal).
    /// </summary>
    public class MySimpleForm : MyXtraForm
    {
    }
}
