/*
 * Embedded view of a window selection, declaring only SlideRange, the slides it covers, as reached
 * from DocumentWindow.Selection.
 */
namespace Microsoft.Office.Interop.PowerPoint
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	[ComImport, CompilerGenerated, Guid("91493454-5A91-11CF-8700-00AA0060263B"), TypeIdentifier]
	public interface Selection
	{
		// Properties
		SlideRange SlideRange { [return: MarshalAs(UnmanagedType.Interface)][DispId(0x7d8)] get; }
	}
}
