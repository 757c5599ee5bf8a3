/*
 * Four notification enums: type, kind, status and level. Kind values follow the type ranges:
 * SyncPublic kinds are below 100, SyncPrivate kinds run 100 to 199, and Local kinds start at 200.
 * Only ResetPassword carries a Common attribute, which names a markdown email file.
 */
using tornevo.Core.ORM.Model.Attributes;
namespace tornevo.Core.ORM.Model;

public enum NotificationTypesEnum
{
	SyncPublic  = 0,
	SyncPrivate = 10,
	Local       = 20
}

public enum NotificationKindEnum
{
	SyncPublic_MasterTableUpdate           = 0,
	SyncPublic_ReleaseNotes                = 1,
	SyncPrivate_Support_SendDBLogs         = 100,
	SyncPrivate_Owner_DeactivateSendBackup = 110,
	[Common("ResetPassword", "ResetPassword", null, "email_reset-password.md")]
	SyncPrivate_Owner_ResetPassword        = 115,
	SyncPrivate_Accountant_SendBackup      = 120,
	SyncPrivate_Support_NotifyForDataMigration = 198,
	SyncPrivate_Support_NotifyForError     = 199,
	Local_AlterOwnerAvailable              = 200,
	Local_LocalClockTimeOff                = 300
}

public enum NotificationStatusEnum
{
	Pending = 0,
	Done = 100
}

public enum NotificationLevel
{
	Info    = 0,
	Warning = 1,
	Error   = 2
}
