/*
 * Handler signature for the host's presentation-close event, receiving the Presentation being
 * closed as a COM interface.
 */
namespace Microsoft.Office.Interop.PowerPoint
{
	using System.Runtime.InteropServices;

    [TypeIdentifier("91493440-5a91-11cf-8700-00aa0060263b", "Microsoft.Office.Interop.PowerPoint.EApplication_PresentationCloseEventHandler")]
    public delegate void EApplication_PresentationCloseEventHandler([In, MarshalAs(UnmanagedType.Interface)] Presentation Pres);
}
