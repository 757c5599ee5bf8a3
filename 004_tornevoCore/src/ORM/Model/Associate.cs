/*
 * ORM entity for the `SalesPersons` table, whose rows form a parent tree through `ParentCode` and
 * the in-memory `ParentFK` link. The display name and the code path walk the `ParentFK` chain up
 * to the root.
 */
using System.Collections.Generic;

namespace tornevo.Core.ORM.Model
{
    /// <summary>
    /// Επαφές με πελάτες
    /// </summary>
    [ClassAttributes(TableName = "SalesPersons", IsApiProviderReady = true)]
    public class Associate : ORMObjectSave
    {
        public Associate() : base()
        {
            Code = -1;
        }

        public Associate(Dict row) : base(row)
        {
        }

        public Associate(System.Data.DataRow row) : base(row)
        {
        }

        [ModelAttributes(Field = "sale_code", ApiProvider = APIProviderEnum.ERP_Vendor)]
        public override int Code { get; set; }

        [ModelAttributes(Field = "sale_code_parent", ApiProvider = APIProviderEnum.ERP_Vendor)]
        public int? ParentCode { get; set; }
        /// <summary>
        /// Gives -1 when no parent code is set.
        /// </summary>
        public int ParentId => ParentCode ?? -1;

        /// <summary>
        /// This property has no field mapping, so it isn't loaded from a column. It must be
        /// assigned for the parent-based members to see any parents.
        /// </summary>
        public Associate? ParentFK { get; set; }

        /// <summary>
        /// Built recursively up the chain, for example "Region - Team - Agent".
        /// </summary>
        public string NameWithParent => (ParentFK != null ? ParentFK.NameWithParent + " - " : "") + Name;
        /// <summary>
        /// Returns codes from this associate up to the root, its own code first: 12 with parent 5
        /// and grandparent 1 gives [12, 5, 1]. The `ParentFK` chain must end at an associate
        /// without a parent, or the loop never stops.
        /// </summary>
        public int[] GetFullParentCodePath()
        {
            Associate current = this;
            List<int> parents = new List<int>();
            while (true)
            {
                parents.Add(current.Code);
                if (current.ParentFK == null)
                {
                    break;
                }
                else
                {
                    current = current.ParentFK;
                }
            }
            return parents.ToArray();
        }

        public bool IsParent { get; set; }

        [ModelAttributes(Field = "sale_intcode", ApiProvider = APIProviderEnum.ERP_Customer)]
        public string? IntCode { get; set; }

        [ModelAttributes(Field = "sale_name", ApiProvider = APIProviderEnum.ERP_Customer)]
        public string? Name { get; set; }

        [ModelAttributes(Field = "sale_address")]
        public string? Address { get; set; }



        /// <summary>
        /// Marked `ERP_NoSave` for the API provider, unlike the other fields.
        /// </summary>
        [ModelAttributes(Field = "sale_visible", ApiProvider = APIProviderEnum.ERP_NoSave)]
        public override bool Visible { get; set; }


        [ModelAttributes(Field = "cust_code")]
        public int? CustomerCode { get; set; }


        [ModelAttributes(Field = "sale_phone")]
        public string? Phone { get; set; }

        [ModelAttributes(Field = "sale_email")]
        public string? Email { get; set; }

        [ModelAttributes(Field = "sale_occupation")]
        public string? Occupation { get; set; }

        [ModelAttributes(Field = "sale_notes")]
        public string? Notes { get; set; }
    }
}
