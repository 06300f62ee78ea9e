namespace Microsoft.Office.Interop.PowerPoint
{
	using System;
	using System.Collections;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

    /// <summary>
    /// The running shows, numbered from 1.
    /// </summary>
    [Guid("91493456-5A91-11CF-8700-00AA0060263B"), ComImport, TypeIdentifier, CompilerGenerated]
    public interface SlideShowWindows : IEnumerable
    {
        // Properties
        int Count { [DispId(11)] get; }
        SlideShowWindow this[[In] int Index] { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0)] get; }
    }
}
