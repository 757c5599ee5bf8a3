/*
 * Plain option enums for API messages, custom field types, list layouts, file combining, edit
 * modes and error severity, most numbered from zero in declaration order.
 */
using System.ComponentModel;

namespace tornevo.Core.API;
public enum AltMessageEnum
{
	Undefined,
	TranslatedMessage,
	InternalMessage,
	ExternalMessage
}

public enum CustomFieldsTypesEnum
{
	[Description("")]
	Text = 0,
	[Description("")]
	DateTime = 1,
	[Description("")]
	Numeric = 2,
	CheckBox = 3,
	Image = 4,
	Attachment = 5,
	Barcode = 6,
	MemoText = 7,
	[Description("")]
	Date = 8,
	[Description("")]
	LookupText = 9,
	[Description("")]
	Money = 10,
	[Description("")]
	Time = 11,
}

public enum CustomFieldsListTypesEnum
{
	SingleField,
	Grid
}

public enum CombinationMethod
{
	None,
	ZipFiles,
	MergeContents,
	Pdf,
}

public enum EditOptions
{
	Default = 0,
	/// <summary>
	/// CheckOnly is -1, while the other EditOptions are 0, 1, 2 and 4; the positive members are
	/// therefore distinct bits.
	/// </summary>
	CheckOnly = -1,
	UpdateAll = 1,
	ReturnUpdated = 2,
	DoNotSaveCustomFields = 4
}

public enum ErrorSeverity
{
	None,
	Warning,
	Error,
	Critical
}
