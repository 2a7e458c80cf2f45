namespace VelmeTro.Framework
{
    /// <summary>
    /// Turns a value into the text shown beside a slider (the camera value converters).
    /// </summary>
    public interface IFormatter
    {
        string Format(double value);
    }
}
