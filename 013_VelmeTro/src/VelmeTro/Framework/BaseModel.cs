using System.Reflection;

namespace VelmeTro.Framework
{
    /// <summary>
    /// A model plugin: data and logic without a control of its own.
    /// </summary>
    public interface IBaseModel : IBasePlugin
    {
    }

    /// <summary>
    /// The base class of every model plugin.
    /// </summary>
    public abstract class BaseModel : BasePlugin, IBaseModel
    {
        public BaseModel()
        {
            theAssembly = Assembly.GetCallingAssembly();
        }
    }

    /// <summary>
    /// The base class of the models that drive hardware; a caller holds the lock while it talks to the device.
    /// </summary>
    public abstract class BaseHardwareModel : BaseModel, IBaseHardwareModel
    {
        public BaseHardwareModel()
        {
            theAssembly = Assembly.GetCallingAssembly();
        }

        public void Lock()
        {
            locked = true;
        }

        public void Unlock()
        {
            locked = false;
        }

        public bool isLocked()
        {
            return locked;
        }

        private bool locked;
    }
}
