/*
 * Embedded view of a presentation's page setup, exposing slide height and width as read-write
 * floats, measured in points as in the PowerPoint object model.
 */
namespace Microsoft.Office.Interop.PowerPoint
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

    [Guid("91493466-5A91-11CF-8700-00AA0060263B"), ComImport, TypeIdentifier, CompilerGenerated]
    public interface PageSetup
    {
        // Properties
        float SlideHeight { [param: In] [DispId(0x7d4)] set; [DispId(0x7d4)] get; }
        float SlideWidth { [param: In] [DispId(0x7d5)] set; [DispId(0x7d5)] get; }
    }
}
