namespace Microsoft.Office.Interop.PowerPoint
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Only PNG is declared; SaveAs with it writes one image per slide into the named folder.
	/// </summary>
	[TypeIdentifier("91493440-5a91-11cf-8700-00aa0060263b", "Microsoft.Office.Interop.PowerPoint.PpSaveAsFileType")]
	public enum PpSaveAsFileType
	{
		ppSaveAsPNG = 18,
	}
}
