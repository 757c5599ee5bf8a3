/*
 * ORM entity for the `Banks` table. Name and Greek flag have protected setters, loading children
 * does nothing, and a new instance starts with Code -1.
 */
namespace tornevo.Core.ORM.Model
{
    /// <summary>
    /// Τράπεζες
    /// </summary>
    [ClassAttributes(TableName = "Banks", IsApiProviderReady = false)]
    public class Bank : ORMObject
    {
        public Bank() : base()
        {
            Code = -1;
        }
        public Bank(Dict row) : base(row)
        {
        }
        public Bank(System.Data.DataRow row) : base(row)
        {
        }

        public override void LoadChildren(bool ondemand)
        {
        }

        [ModelAttributes(Field = "bank_code")]
        public override int Code { get; set; }


        [ModelAttributes(Field = "bank_name")]
        public string? Name { get; protected set; }

        [ModelAttributes(Field = "bank_visible", ApiProvider = APIProviderEnum.ERP_NoSave)]
        public override bool Visible { get; set; }

        [ModelAttributes(Field = "bank_isgreek")]
        public bool IsGreek { get; protected set; }

    }
}
