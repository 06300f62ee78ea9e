namespace Microsoft.Office.Interop.PowerPoint
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

    /// <summary>
    /// Left and Top are in points, on the virtual screen of all monitors.
    /// </summary>
    [Guid("91493453-5A91-11CF-8700-00AA0060263B"), ComImport, TypeIdentifier, CompilerGenerated]
    public interface SlideShowWindow
    {
        // Properties
        SlideShowView View { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x7d3)] get; }
        Presentation Presentation { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x7d4)] get; }
        float Top { [DispId(0x7d8)] get; }
        float Left { [DispId(0x7d9)] get; }

        // Methods
        [DispId(0x7da)] void Activate();
    }
}
