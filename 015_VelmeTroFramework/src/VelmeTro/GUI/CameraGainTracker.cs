/*
 * Labels a base index tracker with the localized "gain" string and formats its values through a
 * gain scale converter.
 */
using System;
using System.Resources;
using System.Reflection;

namespace VelmeTro.GUI
{
    public class CameraGainTracker : RALVONOIndexTracker
    {
        public CameraGainTracker()
        {
        	ResourceManager resManager = new ResourceManager("VelmeTro.Framework.Resources.AcquireViewStrings", Assembly.GetExecutingAssembly());
			String trackerText = resManager.GetString("gain");
			Text = trackerText;
			// The formatter decides how the tracker's values are shown.
			Formatter = new Framework.GainScaleConvertor();
        }
    }
}
