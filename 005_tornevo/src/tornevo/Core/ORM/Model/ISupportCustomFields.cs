/*
 * An object that decides which custom fields it allows and returns its own description.
 */
namespace tornevo.Core.ORM.Model;
using Attributes;

public interface ISupportCustomFields {
	bool      IsAllowedCustomField(CustomField customfield);
	String    ObjectDesctiption();
}
