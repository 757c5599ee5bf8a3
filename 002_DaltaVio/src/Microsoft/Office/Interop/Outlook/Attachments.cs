/*
 * Declares the Outlook Attachments COM interface, matched to Outlook by its GUID, so callers can
 * enumerate an item's attachments and add new ones.
 */
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
	[TypeIdentifier]
	[DefaultMember("Item")]
	[ComImport]
	[Guid("0006303C-0000-0000-C000-000000000046")]
	public interface Attachments : IEnumerable
	{
		/// <summary>
		/// Add requires only Source; Type, Position and DisplayName are optional, and each argument
		/// is marshaled as a VARIANT. DispId 101 is the dispatch id that COM uses to reach this
		/// method.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(101)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Attachment Add([In][MarshalAs(UnmanagedType.Struct)] object Source, [Optional][In][MarshalAs(UnmanagedType.Struct)] object Type, [Optional][In][MarshalAs(UnmanagedType.Struct)] object Position, [Optional][In][MarshalAs(UnmanagedType.Struct)] object DisplayName);
	}
}
