using System.Resources;
using System.Reflection;

namespace VelmeTro.Framework
{
    class PredictiveFocusResources
    {
        /// <summary>
        /// Represents a method that handles errors when loading string resources.
        /// </summary>
        /// <param name="name">Error message that will be accessible to the application.</param>
        /// <returns></returns>
        internal static string GetString(string name)
        {
            // The first time here, initiatise the resource manager.
            if (initialised == false)
            {
                // Created on first use. The check is not locked, so concurrent first calls may
                // each build a manager, and the last assignment is kept.
                resourceManager = new ResourceManager("VelmeTro.Framework.Strings", Assembly.GetExecutingAssembly());
                initialised = true;
            }
            // ResourceManager returns null when the name is not in the resources.
            return resourceManager.GetString(name);
        }

        static bool initialised = false;
        static private ResourceManager resourceManager;
    }
}
