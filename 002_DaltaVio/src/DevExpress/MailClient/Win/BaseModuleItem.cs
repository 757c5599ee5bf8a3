/*
 * Closes the generic BaseModule over Item and adds no members of its own.
 */
using tornevo.Core.ORM.Model;
namespace DevExpress.MailClient.Win
{
    public class BaseModuleItem : BaseModule<Item>
    {
        public BaseModuleItem() : base()
        {
        }
    }
}
