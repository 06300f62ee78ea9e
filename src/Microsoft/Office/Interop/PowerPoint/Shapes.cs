/*
 * Embedded view of a slide's shape collection. The indexer takes a VARIANT, either a 1-based
 * number or a shape name. Title gives the title shape, with HasTitle as an MsoTriState, and
 * enumeration goes through IEnumerable.
 */
namespace Microsoft.Office.Interop.PowerPoint
{
	using System;
	using System.Collections;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	using Microsoft.Office.Core;

	[ComImport, CompilerGenerated, TypeIdentifier, Guid("91493475-5A91-11CF-8700-00AA0060263B")]
	public interface Shapes : IEnumerable
	{
		// Properties
		int Count	{ [DispId(2)]get; }
		Shape this[ [In, MarshalAs(UnmanagedType.Struct)] object Index ]
		{
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
		MsoTriState HasTitle{ [DispId(0x7d4)]get; }
		Shape Title	{ [return: MarshalAs(UnmanagedType.Interface)][DispId(0x7d6)]get; }
	}
}
