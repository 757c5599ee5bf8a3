/*
 * Permission levels 0 to 3, each with English and Greek texts. View, Edit and CreateDelete also
 * carry a Symbol (_V, _E or _C), which matches the endings of capability names such as those in
 * SpecialCapEnum.
 */
namespace tornevo.Core.ORM.Model;
using tornevo.Core.API.Utils;

public enum PermissionTypeEnum
{
    [Enum(@"Unspecified permission type", @"Γενικός τύπος δικαιώματος", false)]
    Unspecified = 0,

    [Enum(@"Gives view permission", @"Δίνει δικαίωμα προβολής", false , Symbol = "_V")]
    View = 1,
    
    [Enum(@"Gives edit permission", @"Δίνει δικαίωμα επεξεργασίας", false , Symbol = "_E")]
    Edit = 2,

    [Enum(@"Gives create/delete permission", @"Δίνει δικαίωμα δημιουργίας/διαγραφής", false , Symbol = "_C")]
    CreateDelete = 3,
}
