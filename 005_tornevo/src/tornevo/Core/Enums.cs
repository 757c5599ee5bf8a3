/*
 * Output and UI enums: writer flags, dialog kinds with a Criticality level and a bilingual
 * caption, corner positions, lookup views, internet check results with alias names, change kinds
 * and overflow modes.
 */
using tornevo.Core.API.Utils;
using tornevo.Core.API;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.ORM.Model.Logging;
using System.Text.Json.Serialization;

namespace tornevo.Core;

[Flags]
public enum OutWriterEnum
{
	/// <summary>
	/// Each OutWriterEnum member is one bit and can be combined with others; DefaultConsole |
	/// PlainText is 0x21, or 33. TypingSimulation is the next bit up, 256.
	/// </summary>
	DefaultConsole = 0B___0000_0001,
	NonInteractive = 0B___0000_0010,
	TextBuffer = 0B___0000_0100,
	LogOut = 0B___0000_1000,
	DisableStatusLogs = 0B___0001_0000,
	PlainText = 0B___0010_0000,
	DisablePanels = 0B___0100_0000,
	KeepLogsInMemory = 0B___1000_0000,
	TypingSimulation = 0B__01_0000_0000,
}

public enum DialogType
{
	/// <summary>
	/// Error, Question and Success all map to the Critical level.
	/// </summary>
	[Criticality(DebugLevel.Default)]
	[Enum("None", "Κανένα")]
	None = 0,

	[Criticality(DebugLevel.Critical)]
	[Enum("Error", "Σφάλμα")]
	Error,

	[Criticality(DebugLevel.Warning)]
	[Enum("Warning", "Προσοχή")]
	Warning,

	[Criticality(DebugLevel.Information)]
	[Enum("Information", "Πληροφορία")]
	Information,

	[Criticality(DebugLevel.Critical)]
	[Enum("Question", "Ερώτηση")]
	Question,

	[Criticality(DebugLevel.Critical)]
	[Enum("Success", "Επιτυχία")]
	Success,
}

public enum CornerPosition
{
	TopRight,
	TopLeft,
	BottomRight,
	BottomLeft
}

public enum LookupViewType
{
	List,
	Tile,
	Button,
	Dropdown,
}

public enum InternetResultEnum
{
	None,
	OK,
	NO_NotRequired,
	NO_Cancel,
	Abandoned,
	Message,

	// The names the desktop program's connection checks use.
	Good = OK,
	/// <summary>
	/// These aliases share values with earlier members, so Finished == OK and Bad == CANCEL;
	/// converting one of them to text may print either name.
	/// </summary>
	Finished = OK,
	CANCEL = NO_NotRequired,
	Bad = NO_NotRequired,
	REJECT = NO_Cancel,
}

public enum TypeOfChange
{
	[Common("Item updated", "Ενημέρωση στοιχείου")]
	Update,
	[Common("New item created", "Δημιουργία νέου")]
	Insert,
	[Common("Item deleted", "Διαγραφή στοιχείου")]
	Delete,
	[Common("Operation cancelled", "Ακύρωση λειτουργίας")]
	Cancelled,
	[Common("No changes", "Χωρίς αλλαγές")]
	DBNoChange,
	[Common("Unknown change type", "Άγνωστος τύπος αλλαγής")]
	Unknown,
	Undeleted,
}

public enum Overflow
{
	Crop,
	Pagination,
	Fold,
	None
}
