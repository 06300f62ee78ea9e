/*
 * Embedded view of a slide shape. TextFrame gives its text, and HasTextFrame reports as an
 * MsoTriState whether it has one, where true is msoTrue (-1).
 */
namespace Microsoft.Office.Interop.PowerPoint
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	using Microsoft.Office.Core;

	[Guid("91493479-5A91-11CF-8700-00AA0060263B"), CompilerGenerated, ComImport, TypeIdentifier]
	public interface Shape
	{
		TextFrame TextFrame	{ [return: MarshalAs(UnmanagedType.Interface)][DispId(0x79)]get; }
		MsoTriState HasTextFrame{ [DispId(0x7de)]get; }
	}
}
