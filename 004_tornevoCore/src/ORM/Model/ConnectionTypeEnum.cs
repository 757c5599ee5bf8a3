namespace tornevo.Core.ORM.Model;

/// <summary>
/// Τύπος σύνδεσης - Escl Util (Cash Drawer)
/// </summary>
public enum ConnectionTypeEnum
{
  /// <summary>
  /// Serial is zero and therefore the value of an unset connection.
  /// </summary>
  Serial = 0,
  Ethernet = 1,
  Proxy = 2,
  USB,
}
