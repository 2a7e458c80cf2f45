/*
 * Carries a changed color to handlers in two forms, a ColorHandler.RGB and a ColorHandler.HSV,
 * stored as the constructor receives them and exposed read-only.
 */
using System;
using VelmeTro.SubControls;
using VelmeTro.GUI;

namespace VelmeTro.Delegates
{
	public class ColorChangedEventArgs : EventArgs 
	{
        private ColorHandler.RGB mRGB;
        private ColorHandler.HSV mHSV;

        public ColorChangedEventArgs(ColorHandler.RGB RGB, ColorHandler.HSV HSV)
		{
            mRGB = RGB;
            mHSV = HSV;
        }

        public ColorHandler.RGB RGB 
        {
            get { return mRGB; }
		}

        public ColorHandler.HSV HSV 
        {
            get { return mHSV; }
		}
	}
}
