namespace Microsoft.Office.Interop.PowerPoint
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

    /// <summary>
    /// EntryEffect is a PpEntryEffect; ppEffectNone turns the transition off.
    /// </summary>
    [Guid("91493471-5A91-11CF-8700-00AA0060263B"), ComImport, TypeIdentifier, CompilerGenerated]
    public interface SlideShowTransition
    {
        // Properties
        PpEntryEffect EntryEffect { [DispId(0x7d6)] get; [param: In] [DispId(0x7d6)] set; }
    }
}
