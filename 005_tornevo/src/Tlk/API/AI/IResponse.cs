/*
 * Reply contract carrying the model name, message and token usage; RoleType gives each member a
 * serialized name through EnumMember.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model.Attributes;
using System.Runtime.Serialization;

namespace Tlk.API.AI;

public interface IResponse
{
	string Model { get; set; }
	IMessage Message { get; set; }
	UsageBase Usage { get; set; }
}

public enum RoleType
{
	[EnumMember(Value = "User")]
	User,
	[EnumMember(Value = "Assistant")]
	Assistant
}
