using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace VelmeTro.Framework
{
    /// <summary>
    /// A plugin instance in the PluginManager's running list, with its reference count and the
    /// names of the classes that asked for it.
    /// </summary>
    public class RunningPlugin
    {
        public RunningPlugin(BasePlugin plugin, int refCount)
        {
            this.plugin = plugin;
            this.refCount = refCount;
        }

        public BasePlugin Plugin
        {
            get { return plugin; }
        }

        public int RefCount
        {
            get { return refCount; }
            set { refCount = value; }
        }

        public StringCollection Creators
        {
            get { return creators; }
        }

        private readonly BasePlugin plugin;
        private int refCount;
        private readonly StringCollection creators = new StringCollection();
    }

    /// <summary>
    /// The running plugins of the PluginManager.
    /// </summary>
    public class RunningPluginCollection : Collection<RunningPlugin>
    {
    }
}
