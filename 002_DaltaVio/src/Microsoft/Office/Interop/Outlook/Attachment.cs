using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
	/// <summary>
	/// The attachment that Attachments.Add returns; no member of it is called here, so the local
	/// type carries only its identity.
	/// </summary>
	[TypeIdentifier]
	[ComImport]
	[Guid("00063007-0000-0000-C000-000000000046")]
	public interface Attachment
	{
	}
}
