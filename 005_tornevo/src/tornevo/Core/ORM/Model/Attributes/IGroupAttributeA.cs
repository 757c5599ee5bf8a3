namespace tornevo.Core.ORM.Model.Attributes;

/// <summary>
/// Marks the attribute kinds read together for a model property (ModelAttributes,
/// CommonAttribute...), so one reflection pass collects them all (AllAttrs).
/// </summary>
public interface IGroupAttributeA
{
}
