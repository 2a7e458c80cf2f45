using System;

namespace VelmeTro.Framework
{
    /// <summary>
    /// This delegate defines the method signature called if user press Cancel in print document.
    /// </summary>
    public delegate void PrintCancelEventHandler(object sender, EventArgs e);

    /// <summary>
    /// This delegate defines the method signature called if user select text box style in dynamic text editing interface.
    /// </summary>
    public delegate void TextEntryEventHandler(object sender, TextEntryEventArgs e);

    /// <summary>
    /// This delegate defines the method signatures called if a saving process is active.
    /// </summary>
    public delegate void SavingImageEventHandler(object sender, SavingImageEventArgs e);

    /// <summary>
    /// This delegate defines the method signature called if the user changes the text alignment in dynamic text editing in reporting context.
    /// </summary>
    public delegate void TextAlignmentEventHandler(object sender, TextAlignmentEventArgs e);
}
