/*
 * Defines a rule that ties an entity and a condition to one invoice type. It also produces the
 * localized captions and the validation message used when an entity must stay empty for that type.
 */
using System.Drawing.Printing;
using System.Linq;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.DataTypes;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.PersistentData;

namespace tornevo.Core.ORM.Model.myDATA;



public class EntityRule : RuleBase<EntityEnum>
{
    public InvoiceType InvoiceType { get; set; }

    public EntityRule(EntityEnum entity, InvoiceType invoicetype, RuleEnum condition, object value = null)
        : base(entity, condition, value)
    {
        this.InvoiceType = invoicetype;
    }
    public EntityRule(EntityEnum entity, System.Tuple<InvoiceType, RuleEnum> condition, string value = null)
        : this(entity, condition.Item1, condition.Item2, value)
    {
    }

    public static string GetEntityCaption(bool is_gen, EntityEnum entity)
    {
        // The empty suffix is filtered out before joining. For example, Customer with is_gen true
        // gives "entityenum_customer_gen", while false gives "entityenum_customer" with no
        // trailing underscore.
        string entname = string.Join("_", new string[] { "entityenum", entity.ToString(), is_gen ? "gen" : "" }.Where(x => x != "").ToList()).ToLower();
        string entname_caption = TranslateUtils.TryGetTranslation(entname);
        if (entname_caption != null)
            return entname_caption;
        else
            return null; // Entity name is not translated
    }
    public string InvoiceTypeCaption
    {
        get
        {
            // Falls back to the enum name when the caption table holds null for this type.
            var typecaption = PersistentData.ObjectLists_MyData.InvoiceTypeCaption[this.InvoiceType];
            if (typecaption == null)
            {
                typecaption = this.InvoiceType.ToString();
            }
            return typecaption;
        }
    }

    public ResultItem GetResultItem()
    {
        // Only the Empty condition yields a message; every other condition returns null.
        if (this.Condition == RuleEnum.Empty)
        {
            string entcaption = GetEntityCaption(true, this.Entity);
            return new ResultItem(string.Format(Resource1.MyData_EntityMustBeEmptyForInvoiceType, entcaption, this.InvoiceTypeCaption ));
        }
        return null;
    }

    /// <summary>
    /// Value that indicates that any non-empty value will fit
    /// </summary>
    public static object NonEmptyValue = "NonEmptyValue";
}
