/*
 * Embedded COM interop view of a ribbon control, declaring only its read-only Id, returned as a
 * BSTR.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
	[ComImport, TypeIdentifier, CompilerGenerated, Guid("000C0395-0000-0000-C000-000000000046")]
	public interface IRibbonControl
	{
		// Properties
		string Id { [DispId(1)] [return: MarshalAs(UnmanagedType.BStr)] get; }
	}
}
