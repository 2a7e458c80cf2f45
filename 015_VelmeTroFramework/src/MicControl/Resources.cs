using System.Reflection;
using System.Resources;

namespace VelmeTro.Framework.MicControl
{
	/// <summary>
	/// Access to the localized strings of the control model.
	/// </summary>
	internal class Resources
	{
		private static ResourceManager resourceManager;

		private static bool initialised = false;

		internal static void Initialise()
		{
			// The check and assignment are not locked, so concurrent first calls may each create a
			// ResourceManager; only the last is kept.
			if (!initialised)
			{
				string resourceName = "VelmeTro.Framework.Resources.MicControlModelStrings";
				resourceManager = new ResourceManager(resourceName, Assembly.GetExecutingAssembly());
				initialised = true;
			}
		}

		// Gets the string corresponding to the name
		//
		internal static string GetString(string name)
		{
			string resourceString = "";

			if (!initialised)
			{
				Initialise();
			}
			
			if (resourceManager != null)
			{
				// Returns null when the name is not found in the resources; the empty default
				// applies only without a manager.
				resourceString = resourceManager.GetString(name);
			}

			return resourceString;
		}//static string GetString(string name)

	} //internal class Resources
}
