using System;

namespace VelmeTro.Framework
{
    /// <summary>
    /// This delegate defines the method signature called if user selects font.
    /// </summary>
    public delegate void SelectFontEventHandler(object sender, EventArgs e);
}
