/*
 * Handler signature for the slide-show-begin event, receiving the SlideShowWindow of the show that
 * is starting.
 */
namespace Microsoft.Office.Interop.PowerPoint
{
	using System.Runtime.InteropServices;

    [TypeIdentifier("91493440-5a91-11cf-8700-00aa0060263b", "Microsoft.Office.Interop.PowerPoint.EApplication_SlideShowBeginEventHandler")]
    public delegate void EApplication_SlideShowBeginEventHandler([In, MarshalAs(UnmanagedType.Interface)] SlideShowWindow Wn);
}
