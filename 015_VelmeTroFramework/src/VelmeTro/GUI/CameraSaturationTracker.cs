/*
 * Sets up a base index tracker labelled with the localized "saturation" string and formatted by a
 * saturation scale converter.
 */
using System;
using System.Resources;
using System.Reflection;

namespace VelmeTro.GUI
{
    public class CameraSaturationTracker : RALVONOIndexTracker
    {
        public CameraSaturationTracker()
        {
        	ResourceManager resManager = new ResourceManager("VelmeTro.Framework.Resources.AcquireViewStrings", Assembly.GetExecutingAssembly());
			// The lookup reads from the executing assembly's strings, in the current UI culture.
			String trackerText = resManager.GetString("saturation");
			Text = trackerText;	
			Formatter = new Framework.SaturationScaleConverter();
        }
    }
}
