/*
 * Whether an update sends only the changed fields or the full record, each with English and Greek
 * descriptions.
 */
namespace tornevo.Core.API.Utils.Serialization
{
    using tornevo.Core.ORM.Model.Attributes;

    public enum UpdateRequirement
    {
        [Common("Only the fields being changed need to be provided", "Μόνο τα πεδία που αλλάζουν")]
        ChangesOnly,
        [Common("All fields must be provided, even if unchanged", "Όλα τα πεδία")]
        FullRecord
    }
}
