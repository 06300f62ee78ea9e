/*
 * Embedded COM interface for supplying custom ribbon markup: GetCustomUI receives a ribbon ID and
 * returns the ribbon XML as a BSTR.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
	[ComImport, Guid("000C0396-0000-0000-C000-000000000046"), CompilerGenerated, TypeIdentifier]
	public interface IRibbonExtensibility
	{
		// Methods
		[DispId(1)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetCustomUI([In, MarshalAs(UnmanagedType.BStr)] string RibbonID);
	}
}
