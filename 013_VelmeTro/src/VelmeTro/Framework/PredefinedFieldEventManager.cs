
namespace VelmeTro.Framework
{
    /// <summary>
    /// Event handler type for callbacks from Image->History
    /// </summary>
    public delegate void PredefinedFieldEventHandler(object sender, PredefinedFieldEventArgs e);
}
