/*
 * Ways a slide show can be run: speaker, window, kiosk and a second window type. Values start at
 * 1, so zero is unused.
 */
namespace Microsoft.Office.Interop.PowerPoint
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	[TypeIdentifier("91493440-5a91-11cf-8700-00aa0060263b", "Microsoft.Office.Interop.PowerPoint.PpSlideShowType"), Guid("E893BD55-3FC7-3CDA-9281-1ACB65441C8B")]
	public enum PpSlideShowType
	{
		ppShowTypeSpeaker = 1,
		ppShowTypeWindow = 2,
		ppShowTypeKiosk = 3,
		ppShowTypeWindow2 = 4,
	}
}
