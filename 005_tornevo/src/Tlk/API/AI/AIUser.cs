/*
 * Pairs a display name with a role, formats them for display, and finds users by role.
 */
using tornevo.Core.API.Utils;

namespace Tlk.API.AI;

public class AIUser(string name, AIRole role)
{
    public AIRole UserRole { get; set; } = role;
    public string Name { get; set; } = name;

    public override string ToString()
    {
        var attribRole = UserRole.Role.ToString();
        // The role is appended in parentheses only when its text differs from the name ignoring
        // case, so a name that equals its role prints once.
        attribRole = TextUtils.EqNoCase(attribRole, Name) ? "" : $" ({attribRole})";
        return $"{Name}{attribRole}";
    }

    //  Utility
    public static AIUser? GetByRole(AIUser[] users, RoleType role) => users.FirstOrDefault(x => x.UserRole.Role.Equals(role));
}
