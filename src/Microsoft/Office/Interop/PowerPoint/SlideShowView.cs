namespace Microsoft.Office.Interop.PowerPoint
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	using Microsoft.Office.Core;

    /// <summary>
    /// Reading any member throws once the slide-show window has closed.
    /// </summary>
    [Guid("91493459-5A91-11CF-8700-00AA0060263B"), ComImport, TypeIdentifier, CompilerGenerated]
    public interface SlideShowView
    {
        // Properties
        Slide Slide { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x7d4)] get; }
        PpSlideShowPointerType PointerType { [DispId(0x7d5)] get; [param: In] [DispId(0x7d5)] set; }
        PpSlideShowState State { [DispId(0x7d6)] get; }
        ColorFormat PointerColor { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x7dc)] get; }
        /// <summary>
        /// The 1-based position of the slide on screen within the show.
        /// </summary>
        int CurrentShowPosition { [DispId(0x7eb)] get; }

        // Methods
        [DispId(0x7e5)] void GotoSlide([In] int Index, [In] MsoTriState ResetSlide);
        [DispId(0x7e9)] void Exit();
    }
}
