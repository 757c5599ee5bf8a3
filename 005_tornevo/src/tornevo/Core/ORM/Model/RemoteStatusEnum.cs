/*
 * Remote-use choice for a user. CommonKeySelections pairs each choice with a prompt and a key: Y
 * enables, N disables.
 */
using tornevo.Core.ORM.Model.Attributes;
namespace tornevo.Core.ORM.Model;
using System;

public enum RemoteStatusEnum
{
	[CommonKeySelections("Enable user for remote use", ConsoleKey.Y)]                Enabled = 0,
	[CommonKeySelections("Disable user for remote use", ConsoleKey.N)]               Disabled = 1
}
