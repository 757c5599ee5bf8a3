/*
 * Flag states by due period: today, tomorrow, this week, next week, no date, custom, or completed.
 */
namespace DevExpress.MailClient.Win
{
	public enum FlagStatus
	{
		Today,
		Tomorrow,
		ThisWeek,
		NextWeek,
		NoDate,
		Custom,
		Completed
	}
}
