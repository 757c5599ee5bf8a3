/*
 * Three choices for report settings: leave them, change silently, or change with a warning.
 */
namespace tornevo.Core.API
{	
	public enum ChangeReportSettingsEnum
	{
		DontChange = 0, 
		ChangeWithoutWarning = 1, 
		ChangeWithWarning = 2
	}
}
