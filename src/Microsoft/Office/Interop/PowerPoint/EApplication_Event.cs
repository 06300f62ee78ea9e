namespace Microsoft.Office.Interop.PowerPoint
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

    /// <summary>
    /// The host's application events; each DispId is that of the event's method in EApplication.
    /// </summary>
    [TypeIdentifier("91493440-5a91-11cf-8700-00aa0060263b", "Microsoft.Office.Interop.PowerPoint.EApplication_Event"), CompilerGenerated, ComVisible(false)]
    public interface EApplication_Event
    {
        [DispId(0x7d4)] event EApplication_PresentationCloseEventHandler PresentationClose;
        [DispId(0x7d6)] event EApplication_PresentationOpenEventHandler PresentationOpen;
        [DispId(0x7d9)] event EApplication_WindowActivateEventHandler WindowActivate;
        [DispId(0x7db)] event EApplication_SlideShowBeginEventHandler SlideShowBegin;
        /// <summary>
        /// Raised on each slide change of a running show, including its first slide.
        /// </summary>
        [DispId(0x7dd)] event EApplication_SlideShowNextSlideEventHandler SlideShowNextSlide;
        [DispId(0x7de)] event EApplication_SlideShowEndEventHandler SlideShowEnd;
    }
}
