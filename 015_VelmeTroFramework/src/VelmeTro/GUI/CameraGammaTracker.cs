/*
 * Sets up a base index tracker labelled with the localized "gamma" string, using a gamma scale
 * converter as formatter.
 */
using System;
using System.Resources;
using System.Reflection;

namespace VelmeTro.GUI
{
    public class CameraGammaTracker : RALVONOIndexTracker
    {
        public CameraGammaTracker()
        {
        	ResourceManager resManager = new ResourceManager("VelmeTro.Framework.Resources.AcquireViewStrings", Assembly.GetExecutingAssembly());
			String trackerText = resManager.GetString("gamma");
			Text = trackerText;
			// Unlike the gain and saturation trackers, this one overrides the inherited update
			// interval.
			UpdateInterval = 400;
			Formatter = new Framework.GammaScaleConvertor();
        }
    }
}
