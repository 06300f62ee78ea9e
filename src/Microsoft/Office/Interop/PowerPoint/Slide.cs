namespace Microsoft.Office.Interop.PowerPoint
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

    /// <summary>
    /// Only Shapes, SlideShowTransition and Master are declared, each bound by its DispId.
    /// </summary>
    [Guid("9149346A-5A91-11CF-8700-00AA0060263B"), ComImport, TypeIdentifier, CompilerGenerated]
    public interface Slide
    {
        // Properties
        Shapes Shapes { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x7d3)] get; }
        SlideShowTransition SlideShowTransition { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x7d5)] get; }
        Master Master { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x7e7)] get; }
    }
}
