namespace Microsoft.Office.Interop.PowerPoint
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	using Microsoft.Office.Core;

    /// <summary>
    /// Only the members the add-in calls are declared; each one is bound by its DispId.
    /// </summary>
    [Guid("9149349D-5A91-11CF-8700-00AA0060263B"), ComImport, TypeIdentifier, CompilerGenerated]
    public interface Presentation
    {
        // Properties
        Slides Slides { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x7db)] get; }
        PageSetup PageSetup { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x7dc)] get; }
        SlideShowSettings SlideShowSettings { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x7df)] get; }
        /// <summary>
        /// A variant holding a DocumentProperties collection, so it is read late-bound: [name].Value.
        /// </summary>
        dynamic BuiltInDocumentProperties { [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(0x7e4)] get; }
        string FullName { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x7e8)] get; }
        MsoTriState Saved { [DispId(0x7eb)] get; [param: In] [DispId(0x7eb)] set; }
        /// <summary>
        /// True when the presentation is marked as final.
        /// </summary>
        bool Final { [DispId(0x83c)] get; }

        // Methods
        [DispId(0x7f4)]
        void SaveAs([In, MarshalAs(UnmanagedType.BStr)] string FileName, [In] PpSaveAsFileType FileFormat, [In] MsoTriState EmbedTrueTypeFonts);
    }
}
