/*
 * Kinds of relation between models. Values 0 to 8 are explicit, and IndividualFK takes 9
 * implicitly.
 */
namespace tornevo.Core.ORM;

public enum RelationshipType
{
    None        = 0,
    Composition = 1,
    Association = 2,
    Reference   = 3,
    ManyToOne   = 4,
    OneToMany   = 5,
    OneToOne    = 6,
    FK          = 7,
    belongsTo   = 8,
    IndividualFK,
}
