namespace VelmeTro.Framework.MicControl
{
    /// <summary>
    /// Marks the classes that name a kind of MCM component (FocusComponentType, ShutterComponentType...);
    /// MCMClassFactory tells them apart by their runtime type.
    /// </summary>
    public interface IMcmComponentType
    {
    }
}
