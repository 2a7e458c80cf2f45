namespace VelmeTro.Framework.StageViewer
{
    /// <summary>
    /// The axis along which a stage or pixel position is measured.
    /// </summary>
    public enum Axis
    {
        Horizontal,
        Vertical
    }
}
