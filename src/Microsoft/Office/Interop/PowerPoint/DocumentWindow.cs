/*
 * Embedded view of an editing window that declares only Selection. That Selection's SlideRange in
 * turn gives the slides it covers.
 */
namespace Microsoft.Office.Interop.PowerPoint
{
	using System;
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

    [Guid("91493457-5A91-11CF-8700-00AA0060263B"), ComImport, DefaultMember("Caption"), TypeIdentifier, CompilerGenerated]
    public interface DocumentWindow
    {
        // Properties
        Selection Selection { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x7d3)] get; }
    }
}
