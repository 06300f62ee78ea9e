/*
 * Handler signature for the next-slide event, receiving the SlideShowWindow each time the running
 * show advances.
 */
namespace Microsoft.Office.Interop.PowerPoint
{
	using System.Runtime.InteropServices;

    [TypeIdentifier("91493440-5a91-11cf-8700-00aa0060263b", "Microsoft.Office.Interop.PowerPoint.EApplication_SlideShowNextSlideEventHandler")]
    public delegate void EApplication_SlideShowNextSlideEventHandler([In, MarshalAs(UnmanagedType.Interface)] SlideShowWindow Wn);
}
