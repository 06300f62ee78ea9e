namespace Microsoft.Office.Interop.PowerPoint
{
	using System;
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

    /// <summary>
    /// Text is the default member, DispId 0; BoundTop is in points from the top of the slide.
    /// </summary>
    [Guid("9149348F-5A91-11CF-8700-00AA0060263B"), ComImport, DefaultMember("Text"), TypeIdentifier, CompilerGenerated]
    public interface TextRange
    {
        // Properties
        string Text { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0)] get; }
        float BoundTop { [DispId(0x7d7)] get; }
        Font Font { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x7e3)] get; }
    }
}
