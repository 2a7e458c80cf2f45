using System;
using System.Windows.Forms;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Page-Setup eventhandler
    /// </summary>
    public delegate void PageSetupEventHandler(object sender, EventArgs e);

    /// <summary>
    /// Print eventhandler
    /// </summary>
    public delegate void PrintImageEventHandler(object sender, EventArgs e);

    /// <summary>
    /// PrintPreview eventhandler
    /// </summary>
    public delegate void PrintPreviewEventHandler(object sender, EventArgs e);

    /// <summary>
    /// PrinterSelection eventhandler (for the page setup) so that the application is aware of the current document name and the current lut curve.
    /// </summary>
    public delegate void PrinterSelectionEventHandler(object sender, EventArgs e);
}
