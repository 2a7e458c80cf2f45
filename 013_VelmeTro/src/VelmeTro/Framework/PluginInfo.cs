using System;
using System.Reflection;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Describes a plugin found in an assembly: its name (the key of the plugin list), the file it
    /// lives in and its type. DetectPlugins serialises a table of these to ListOfPlugins.bin.
    /// </summary>
    [Serializable]
    public class PluginInfo
    {
        public PluginInfo(string name, string location, Type type)
        {
            this.name = name;
            this.location = location;
            this.type = type;
        }

        public string Name
        {
            get { return name; }
        }

        public string Location
        {
            get { return location; }
        }

        public Type Type
        {
            get { return type; }
        }

        public string FullTypeName
        {
            get { return fullTypeName; }
            set { fullTypeName = value; }
        }

        public string BaseTypeName
        {
            get { return baseTypeName; }
            set { baseTypeName = value; }
        }

        /// <summary>
        /// Reloads the type from its assembly file, e.g. after the info was read back from the
        /// serialised plugin list.
        /// </summary>
        public void GetTypeInformation()
        {
            type = Assembly.LoadFrom(location).GetType(fullTypeName);
        }

        private readonly string name;
        private readonly string location;
        [NonSerialized]
        private Type type;
        private string fullTypeName;
        private string baseTypeName;
    }
}
