/*
 * User roles. Owner is 2 and read-only is 1, so no role has the value 0.
 */
using tornevo.Core.ORM.Model.Attributes;
namespace tornevo.Core.ORM.Model;

public enum RolesEnum
{
    [Common("Full capabilities for their account", "ROL_OWNER")]
    ROL_OWNER = 2,

    [Common("View only use", "ROL_READONLY")]
    ROL_READONLY = 1
}
