/*
 * Handler signature for data source change events, taking a sender and a
 * DataSourceChangedEventArgs.
 */
namespace DevExpress.MailClient.Win
{
	public delegate void DataSourceChangedEventHandler(object sender, DataSourceChangedEventArgs e);
}
