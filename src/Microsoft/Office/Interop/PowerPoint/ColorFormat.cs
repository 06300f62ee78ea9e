/*
 * Embedded view of a color format with one read-write RGB integer, which is also the default
 * member at dispatch id 0.
 */
namespace Microsoft.Office.Interop.PowerPoint
{
	using System;
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	[DefaultMember("RGB"), Guid("91493452-5A91-11CF-8700-00AA0060263B"), TypeIdentifier, CompilerGenerated, ComImport]
	public interface ColorFormat
	{
		int RGB	{ [param: In] [DispId(0)] set; [DispId(0)]get; }
	}
}
