namespace Microsoft.Office.Interop.PowerPoint
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	using Microsoft.Office.Core;

    /// <summary>
    /// Check HasText against msoTrue before reading TextRange.
    /// </summary>
    [Guid("91493484-5A91-11CF-8700-00AA0060263B"), ComImport, TypeIdentifier, CompilerGenerated]
    public interface TextFrame
    {
        // Properties
        MsoTriState HasText { [DispId(0x7d3)] get; }
        TextRange TextRange { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x7d4)] get; }
    }
}
