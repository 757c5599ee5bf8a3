/*
 * Pairs any data object with a sales flag. The flag is fixed at construction, while Data can be
 * replaced later.
 */
namespace DevExpress.MailClient.Win
{
    public class ModuleData
    {
        bool issales = false;
        object data = null;
        public ModuleData(object data, bool issales)
        {
            this.issales = issales;
            this.data = data;
        }
        public bool Issales
        {
            get { return issales; }
        }
        public object Data
        {
            get { return data; }
            set { data = value; }
        }
    }
}
