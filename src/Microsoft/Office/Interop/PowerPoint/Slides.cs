namespace Microsoft.Office.Interop.PowerPoint
{
	using System;
	using System.Collections;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

    /// <summary>
    /// The slides in presentation order, numbered from 1.
    /// </summary>
    [Guid("91493469-5A91-11CF-8700-00AA0060263B"), ComImport, TypeIdentifier, CompilerGenerated]
    public interface Slides : IEnumerable
    {
        // Properties
        int Count { [DispId(11)] get; }
        /// <summary>
        /// The index is a VARIANT: a 1-based number or a slide name.
        /// </summary>
        Slide this[[In, MarshalAs(UnmanagedType.Struct)] object Index] { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0)] get; }
    }
}
