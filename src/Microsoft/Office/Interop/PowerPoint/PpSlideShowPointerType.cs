/*
 * Pointer modes for a running slide show: none, arrow, pen, always hidden, auto arrow and eraser.
 * The host exchanges these as integers, so the values must stay as they are.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.PowerPoint
{
	[TypeIdentifier("91493440-5a91-11cf-8700-00aa0060263b", "Microsoft.Office.Interop.PowerPoint.PpSlideShowPointerType"), Guid("A14B5D3E-EAA8-45C0-A41C-D0AA208BA279")]
	public enum PpSlideShowPointerType
	{
		ppSlideShowPointerNone = 0,
		ppSlideShowPointerArrow = 1,
		ppSlideShowPointerPen = 2,
		ppSlideShowPointerAlwaysHidden = 3,
		ppSlideShowPointerAutoArrow = 4,
		ppSlideShowPointerEraser = 5,
	}
}
