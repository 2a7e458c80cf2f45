using System;

namespace VelmeTro.Framework.MicControl.Skywalker
{
	/// <summary>
	/// Implements Hardware Model-based access to the Skywalker stand.
	/// </summary>
	public class SkywalkerStand : Stand
	{
		private MicroscopeBaseClass stand;
		private CalibrationModel calibModel;

		public SkywalkerStand(MicroscopeBaseClass root)
		{
			stand = root;
			calibModel = MicControlModel.CalibrationModel;
			calibModel.CalibrationChanged += new CalibrationChangedEventHandler(calibModel_CalibrationChanged);
		}

		private void calibModel_CalibrationChanged(object sender, EventArgs e)
		{
			OnCurrentFieldDimensionsChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// The name of the stand.
		/// </summary>
		public override string Name
		{
			get
			{
				return stand.MicroscopeName;
			}
		}

		/// <summary>
		/// The magnification of the camera.
		/// </summary>
		public override double TotalMagCamera
		{
			get
			{
				return stand.dTMCameraport;
			}
		}

		/// <summary>
		///  Enabled if the optic path is co-axial for stands that have both a main and fluorescence optic path.
		/// </summary>
		public override bool CoAxialOptics
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// The width of the current field of view in microns.
		/// </summary>
		public override double CurrentFieldWidth
		{
			get
			{
				double currentWidth = -1;
				if (MicControlModel.ImageSource != null)
				{
				    // The image source is initialised before reading the capture resolution on
				    // every call.
				    MicControlModel.ImageSource.InitialiseImageSource();
                    currentWidth = GetCalibratedLength(MicControlModel.ImageSource.CaptureXResolution);
				}

				return currentWidth;
			}
		}

		/// <summary>
		/// The height of the current field of view in microns.
		/// </summary>
		public override double CurrentFieldHeight
		{
			get
			{
				double currentHeight = -1;
				if (MicControlModel.ImageSource != null)
				{
					MicControlModel.ImageSource.InitialiseImageSource();
					currentHeight = GetCalibratedLength(MicControlModel.ImageSource.CaptureYResolution);
				}
				
				return currentHeight;
			}
		}

		private double GetCalibratedLength(double length)
		{
			double testValue = -1;

			// Returns -1 when the microscope is unsupported or the calibration is not positive;
			// for example, 1000 pixels at 0.5 µm per pixel gives 500 µm.
			if (MicControlModel.CalibrationModel != null && MicControlModel.CalibrationModel.IsSupportedMicroscope)
			{
				Calibration result = MicControlModel.CalibrationModel.CalculateCurrentCalibration();
				Calibration micrometerPerPixel = result.ConvertTo(UnitStrings.Microns);

				double unitLength = micrometerPerPixel.CalibrationValue;

				if (unitLength > 0)
					testValue = length * unitLength;
			}
            
            return testValue;
		}
	}
}
