/*
 * Embedded view of an enumerable set of slides with a Count. SlideIndex is a slide's 1-based
 * position within its presentation.
 */
namespace Microsoft.Office.Interop.PowerPoint
{
	using System;
	using System.Collections;
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

    [Guid("9149346B-5A91-11CF-8700-00AA0060263B"), TypeIdentifier, CompilerGenerated, DefaultMember("Item"), ComImport]
    public interface SlideRange : IEnumerable
    {
        // Properties
        int Count { [DispId(11)] get; }
        int SlideIndex { [DispId(0x7e2)] get; }
    }
}
