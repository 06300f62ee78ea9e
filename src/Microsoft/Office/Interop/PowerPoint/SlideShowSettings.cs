namespace Microsoft.Office.Interop.PowerPoint
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

    /// <summary>
    /// Run starts the show, or returns the window of the one already running.
    /// </summary>
    [Guid("9149345A-5A91-11CF-8700-00AA0060263B"), ComImport, TypeIdentifier, CompilerGenerated]
    public interface SlideShowSettings
    {
        // Properties
        PpSlideShowType ShowType { [DispId(0x7da)] get; [param: In] [DispId(0x7da)] set; }

        // Methods
        [DispId(0x7d8)]
        [return: MarshalAs(UnmanagedType.Interface)]
        SlideShowWindow Run();
    }
}
