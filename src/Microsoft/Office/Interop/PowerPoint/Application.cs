namespace Microsoft.Office.Interop.PowerPoint
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

    /// <summary>
    /// The host's root object; its events come from EApplication_Event, the rest is bound by DispId.
    /// </summary>
    [Guid("91493442-5A91-11CF-8700-00AA0060263B"), ComImport, TypeIdentifier, CompilerGenerated]
    public interface Application : EApplication_Event
    {
        // Properties
        DocumentWindow ActiveWindow { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x7d3)] get; }
        Presentation ActivePresentation { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x7d4)] get; }
        SlideShowWindows SlideShowWindows { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x7d5)] get; }
        /// <summary>
        /// A string such as "14.0"; its part before the dot is the major version.
        /// </summary>
        string Version { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x7dd)] get; }
        int HWND { [DispId(0x7f0)] get; }
    }
}
