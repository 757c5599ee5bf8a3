/*
 * Maps capability lookup rows, and the rows that link roles to capabilities, onto ORM objects, and
 * works out a capability's permission type. The permission type is the explicitly set
 * PermissionType if there is one. Otherwise it is derived from the end of the capability name and
 * then cached. Special capabilities are built in memory from an enum value, with their code, name,
 * description and permission type taken from that value's CapabilityAttribute when it has one.
 */
using tornevo.Core.API.Authentication;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model.Attributes;
using Newtonsoft.Json;
using System.Data;
using System.Linq;

namespace tornevo.Core.ORM.Model
{
    [ClassAttributes(TableName = "TLK_Capabilities")]
    public class Capabilities : ORMObject
    {
        public Capabilities() : base()
        {
            Code = -1;
        }
        public Capabilities(Dict row) : base(row) { }
        public Capabilities(DataRow row) : base(row) { }

        [CommonFieldCode]
        [ModelAttributes(Field = "cap_code")]
        public override int Code { get; set; }
        [CommonFieldVisible]
        [ModelAttributes(Field = "cap_visible")]
        public override bool Visible { get; set; }
        [ModelAttributes(Field = "cap_name")]
        public string Name { get; protected set; }
        [ModelAttributes(Field = "cap_desc")]
        public string Description { get; protected set; }
        [ModelAttributes(Field = "cap_internal")]
        public bool cap_internal { get; protected set; }
        [ModelAttributes(Field = "cap_function")]
        public string cap_function { get; protected set; }
        [ModelAttributes(Field = "cap_funargs")]
        public int? cap_funargs { get; protected set; }
        public PermissionTypeEnum? PermissionType { get; set; }


        /// <summary>
        /// Prefers the explicit value; otherwise derives it from Name, which also stores the result
        /// in PermissionType while that is still null.
        /// </summary>
        public PermissionTypeEnum? GetPermissionType()
        {
            return this.PermissionType ?? GetPermissionTypeByName();
        }
        /// <summary>
        /// Walks the enum values in declaration order and returns the first whose CommonSymbol ends
        /// the name, checked through EndsWithNoCase; a null name or no match gives null, and when
        /// several symbols fit, the earlier enum value wins.
        /// </summary>
        public static PermissionTypeEnum? GetPermissionTypeByName(string capName)
        {
            if (capName != null)
            {
                foreach (var pt in EnumUtils.EnumGetValues<PermissionTypeEnum>())
                {
                    if (capName.EndsWithNoCase(pt.CommonSymbol(), false))
                        return pt;
                }
            }
            return null;
        }
        public PermissionTypeEnum? GetPermissionTypeByName()
        {
            if (Name != null)
            {
                var r = GetPermissionTypeByName(Name);
                // Caches only when nothing was set yet, so an explicit permission type is never
                // overwritten.
                this.PermissionType ??= r;
                return r;
            }
            else
                return null;
        }

        /// <summary>
        /// Built once per type from the attributes on SpecialCapEnum members and reused by every
        /// special-capability constructor.
        /// </summary>
        private static readonly (SpecialCapEnum, CapabilityAttribute)[] SpecialCapAttrs = EnumUtils.GetAllEnumAttrs<SpecialCapEnum, CapabilityAttribute>(false);

        public const int SpecialCapGroup_Start = 900;
        public Capabilities(SpecialCapEnum specialCap)
        {
            // Special codes sit above the group start, e.g. an enum value of 3 gives code 903.
            Code = Capabilities.SpecialCapGroup_Start + (int)specialCap;

            Visible = true;
            // FirstOrDefault on the tuple array yields a default tuple when no entry matches, so
            // Item2 is null and the enum name and name-based permission lookup are used instead.
            var at = SpecialCapAttrs.FirstOrDefault(x => x.Item1 == specialCap).Item2;
            this.Name = at?.CapName ?? specialCap.ToString();
            this.Description = at?.Description ?? this.Name;
            this.PermissionType = at != null ? at.PermissionType : this.GetPermissionTypeByName();
        }

    }




    /// <summary>
    /// Each row links a role code to a capability code.
    /// </summary>
    [ClassAttributes(TableName = "TLK_RoleCapabilities")]
    public class RoleCapabilities : ORMObject
    {
        public RoleCapabilities() : base()
        {
            Code = -1;
        }
        public RoleCapabilities(Dict row) : base(row) { }
        public RoleCapabilities(DataRow row) : base(row) { }

        [ModelAttributes(Field = "rcap_code")]
        public override int Code { get; set; }
        [ModelAttributes(Field = "rcap_visible")]
        public override bool Visible { get; set; }
        [ModelAttributes(Field = "role_code")]
        public int role_code { get; protected set; }
        [ModelAttributes(Field = "cap_code")]
        public int cap_code { get; protected set; }
    }

}
