/*
 * States of a slide show view, numbered from 1. The host reports and accepts these integers, so
 * zero matches no member here.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.PowerPoint
{

	[TypeIdentifier("91493440-5a91-11cf-8700-00aa0060263b", "Microsoft.Office.Interop.PowerPoint.PpSlideShowState"), Guid("FB066093-3DFF-4C61-9AE6-6C76C635FD55")]
	public enum PpSlideShowState
	{
		ppSlideShowRunning = 1,
		ppSlideShowPaused = 2,
		ppSlideShowBlackScreen = 3,
		ppSlideShowWhiteScreen = 4,
		ppSlideShowDone = 5,
	}
}
