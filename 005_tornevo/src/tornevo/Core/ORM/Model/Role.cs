/*
 * Role is the ORM row of TLK_Roles and answers capability checks. LoadCapabilities builds the
 * capability list from the special capabilities that AllowAll and IsPrimaryUserOwner select.
 * RoleKind maps RoleName onto RolesEnum by short description.
 */
using System.Data;
using tornevo.Core.API;
using tornevo.Core.API.Authentication;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.ORM.Model;

[ClassAttributes(TableName = "TLK_Roles", IsApiProviderReady = true)]
public class Role : ORMObject, IDescription
{
    /// <summary>
    /// Built once per type from each RolesEnum value's short description, so two values sharing one
    /// would make ToDictionary throw.
    /// </summary>
    private static Dictionary<string, RolesEnum> rolesEnumDict = EnumUtils.GetAllEnumCommon<RolesEnum>().ToDictionary(x => x.Item2.ShortDescription, x => x.Item1);

    private SpecialCapEnum[]? specialCapabilities = null;
    private RolesEnum? roleKind = null;

    public Role()
    {
        Code = -1;
    }

    public Role(Dict row) : base(row)
    { }

    public Role(DataRow row) : base(row)
    { }

    public override void LoadChildren(bool ondemand)
    {

        if ((Capabilities == null) | ondemand)
        {
            LoadCapabilities(ondemand);
        }
    }

    private void LoadCapabilities(bool ondemand)
    {
        if ((Capabilities == null) | ondemand)
        {
            // The cache is cleared first so SpecialCapabilities is recomputed from the current
            // AllowAll and IsPrimaryUserOwner values.
            this.specialCapabilities = null;
            Capabilities = Array.Empty<Capabilities>()
                .Concat(SpecialCapabilities.Select(x => new Capabilities(x)))
                .ToArray();
        }
    }

    public bool AllowAll { get; set; }

    public bool IsPrimaryUserOwner { get; set; }

    /// <summary>
    /// AllowAll with the primary user owner takes the flags of CAP_SPECIAL_SETTINGS_ALL, and
    /// AllowAll alone takes those of CAP_SPECIAL_SETTINGS_NOPRIMARYUSER. Without AllowAll the set
    /// is empty. The result is cached until LoadCapabilities clears it.
    /// </summary>
    public SpecialCapEnum[] SpecialCapabilities => specialCapabilities ??= 
        (AllowAll && IsPrimaryUserOwner ? EnumUtils.GetFlagsEnumAttr<CapabilityAttribute, SpecialCapEnum>(SpecialCapEnum.CAP_SPECIAL_SETTINGS_ALL).SelectToArray(x => x!.Value.Item2) :
        AllowAll && !IsPrimaryUserOwner ? EnumUtils.GetFlagsEnumAttr<CapabilityAttribute, SpecialCapEnum>(SpecialCapEnum.CAP_SPECIAL_SETTINGS_NOPRIMARYUSER).SelectToArray(x => x!.Value.Item2) : Array.Empty<SpecialCapEnum>());

    public bool HasCap(string capability)
    {
        // AllowAll grants every name without looking at the list. Before capabilities are loaded,
        // any other check is false.
        return AllowAll ? true : Capabilities?.Any(x => x.Name == capability) ?? false;
    }

    public override string ToString()
    {
        return new string[] { RoleName, Description, "Capabilities: " + (Capabilities != null ? Capabilities.Select(x => x.Name).ToText() : "None") }.ToText(" - ");
    }

    public Capabilities[]? Capabilities { get; private set; }

    [ModelAttributes(Field = "role_code")]
    public override int Code
    {
        get;

        set;
    }

    [ModelAttributes(Field = "role_visible")]
    public bool role_visible
    {
        get;
        protected set;
    }

    [ModelAttributes(Field = "role_name")]
    public string RoleName
    {
        get; 
        
        protected set;
    }

    /// <summary>
    /// A name found in the table is cached, but a miss stores null, so the lookup runs again on the
    /// next read.
    /// </summary>
    public RolesEnum? RoleKind => roleKind ?? (roleKind = rolesEnumDict.TryGetValue(RoleName, out RolesEnum ret) ? ret : null);

    [ModelAttributes(Field = "role_desc")]
    public string Description
    {
        get;
        protected set;
    }

    [ModelAttributes(Field = "role_internal")]
    public bool role_internal
    {
        get;

        protected set;
    }
}
