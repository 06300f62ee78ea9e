/*
 * Embedded COM view of a loaded ribbon, declaring only InvalidateControl, which takes the ID of
 * the control to refresh.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
	[Guid("000C03A7-0000-0000-C000-000000000046"), CompilerGenerated, ComImport, TypeIdentifier]
	public interface IRibbonUI
	{
		// Methods
		[DispId(2)] void InvalidateControl([In, MarshalAs(UnmanagedType.BStr)] string ControlID);
	}
}
