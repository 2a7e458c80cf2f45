/*
 * Adapts the index tracker to exposure: the caption is the localized exposure string, and values
 * are shown through ExposureScaleConvertor instead of as raw indices. BrightnessLabel exposes the
 * brightness string as a static value.
 */
using VelmeTro.Framework;
using VelmeTro.Framework.Resources;

namespace VelmeTro.GUI
{
	public class CameraExposureTracker : RALVONOIndexTracker
    {
        #region Constructors

        public CameraExposureTracker()
			: base()
		{            
            this.Text = ExposureLabel;
            base.Formatter = new ExposureScaleConvertor();
        }

        #endregion

        public static string BrightnessLabel 
		{
            get { return AcquireViewStrings.brightness; }
        }

        public static string ExposureLabel
        {
            get { return AcquireViewStrings.exposure; }
        }
    }
}
