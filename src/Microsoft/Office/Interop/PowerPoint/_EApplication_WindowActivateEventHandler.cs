/*
 * Handler signature for the window-activate event, receiving both the Presentation and the
 * DocumentWindow that became active, each as a COM interface.
 */
namespace Microsoft.Office.Interop.PowerPoint
{
	using System.Runtime.InteropServices;

    [TypeIdentifier("91493440-5a91-11cf-8700-00aa0060263b", "Microsoft.Office.Interop.PowerPoint.EApplication_WindowActivateEventHandler")]
    public delegate void EApplication_WindowActivateEventHandler([In, MarshalAs(UnmanagedType.Interface)] Presentation Pres, [In, MarshalAs(UnmanagedType.Interface)] DocumentWindow Wn);
}
