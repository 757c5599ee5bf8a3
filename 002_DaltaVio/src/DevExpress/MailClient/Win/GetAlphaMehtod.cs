/*
 * Delegate that takes any target object and returns a string for it.
 */
namespace DevExpress.MailClient.Win
{
	public delegate string GetAlphaMehtod(object target);
}
