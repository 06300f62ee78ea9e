/*
 * Handler signature for the host's presentation-open event, receiving the opened Presentation as a
 * COM interface.
 */
namespace Microsoft.Office.Interop.PowerPoint
{
	using System.Runtime.InteropServices;

    [TypeIdentifier("91493440-5a91-11cf-8700-00aa0060263b", "Microsoft.Office.Interop.PowerPoint.EApplication_PresentationOpenEventHandler")]
    public delegate void EApplication_PresentationOpenEventHandler([In, MarshalAs(UnmanagedType.Interface)] Presentation Pres);
}
