/*
 * Tab kinds: a normal tab or a wizard tab.
 */
namespace DaltaVio
{
    public  enum TabTypeEnum
    {
        Normal,
        WizardTab
    }
}
