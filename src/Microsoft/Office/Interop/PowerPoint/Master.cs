namespace Microsoft.Office.Interop.PowerPoint
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

    /// <summary>
    /// Height is the slide height in points, as the master lays it out.
    /// </summary>
    [Guid("91493472-5A91-11CF-8700-00AA0060263B"), ComImport, TypeIdentifier, CompilerGenerated]
    public interface Master
    {
        // Properties
        float Height { [DispId(0x7d9)] get; }
    }
}
