/*
 * Property attribute recording the parent entity type and relationship kind; both are set once in
 * the constructor and are read-only.
 */
using tornevo.Core.ORM;
using System;

namespace tornevo.Core.ORM.Model
{
    [AttributeUsage(AttributeTargets.Property)]
    public class ForeignKeyRelationshipAttribute : Attribute
    {
        public ForeignKeyRelationshipAttribute(Type parentEntityType, RelationshipType relationshipType)
        {
            ParentEntityType = parentEntityType;
            RelationshipType = relationshipType;
        }
        public Type ParentEntityType { get; }
        public RelationshipType RelationshipType { get; }
    }
}
