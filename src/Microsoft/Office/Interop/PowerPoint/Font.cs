/*
 * Embedded view of text font settings, declaring only the read-write Size as a float in points.
 */
namespace Microsoft.Office.Interop.PowerPoint
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	[Guid("91493495-5A91-11CF-8700-00AA0060263B"), TypeIdentifier, CompilerGenerated, ComImport]
	public interface Font
	{
		float Size	{ [param: In] [DispId( 0x7de)]set; [DispId( 0x7de)]get; }
	}
}
