using System;
using System.Collections.Generic;
using System.Drawing;

namespace VelmeTro.Framework
{
	/// <summary>
	/// Camera hardware settings and configuration files, with events raised when the active camera
	/// or its formats change.
	/// </summary>
	public interface ICameraHwModel
	{
		bool HasCamera { get; }

		// ACTIVE CAMERA SET
		int ActiveCamera { get; set; }

		// CONNECTED CAMERA(S)
		Dictionary<int, string> ConnectedCameras { get; }
		/// <summary>
		/// Same cameras as ConnectedCameras, paired with names suitable for display.
		/// </summary>
		List<CameraHWModel.ConnectedCameraDevice> ConnectedCamerasWithDisplayName { get; }

		// LIVE FORMAT SETTINGS
		int LiveFormat { get; set; }
		/// <summary>
		/// When false, LiveFormat should not be offered for change in the UI.
		/// </summary>
		bool LiveFormatControlSupported { get; }

		// CAPTURE FORMAT SETTINGS
		int CapturedFormat { get; set; }
		/// <summary>
		/// When false, CapturedFormat should not be offered for change in the UI.
		/// </summary>
		bool CapturedFormatControlSupported { get; }

		// PIXEL BITDEPTH
		bool IsPixelBitDepthSupported { get; }
		// return representation of bit depth in ui e.g. 'High dynamic', 'true 10 bit' results in index between 0 and n-1
		int PixelBitDepthByIndex { get; set; }
		/// <summary>
		/// Check this flag before using SensitivityBinning.
		/// </summary>
		bool IsSensitivityBinningSupported { get; }
		bool SensitivityBinning { get; set; }

		// COLOUR CONFIG sets Rgb / Bw
		bool IsColourSupported { get; }
		/// <summary>
		/// Mono support is reported separately from colour support, so a camera may offer either
		/// one or both.
		/// </summary>
		bool IsMonoSupported { get; }
		bool ColourPixels { get; set; }

		// FORMAT OPTIONS
		bool ShowAllFormatOptions { get; set; }
		/// <summary>
		/// Available live formats; ShowAllFormatOptions decides whether the full list is included.
		/// </summary>
		List<ImageFormatInfo> LiveFormatOptions { get; }
		List<ImageFormatInfo> CapturedFormatOptions { get; }
		/// <summary>
		/// Number of bit depth choices; valid UI indices run from 0 to this count minus 1.
		/// </summary>
		int PixelBitDepthOptions { get; }

		// HARDWARE ROI
		bool CaptureROIEnabled { get; set; }
		/// <summary>
		/// Applies only while CaptureROIEnabled is true.
		/// </summary>
		RectangleF CaptureROI { get; set; }
		bool IsRestoreDefaultConfigurationSupported { get; }

		// CONFIGURATION
		List<String> CurrentUserConfigFiles { get; }
		/// <summary>
		/// Name of the configuration in use, one of CurrentUserConfigFiles or the default.
		/// </summary>
		string ActiveConfigFile { get; set; }
		// save the current configuration in a config file at the working dir
		bool SaveConfiguration(String configName);
		// restore the default configurations
		void RestoreDefaultConfiguration();
		// delete a user config file at the working dir
		void DeleteConfiguration(String configName);
		// return the corresponding pixel bit depth for an index in the ui
		int PixelBitDepthFromIndex(int index);

		/// <summary>
		/// camera is about to be closed by camera model
		/// </summary>
		void StopLive();
		/// <summary>
		/// configure the hardware
		/// </summary>
		void Configure();
		/// <summary>
		/// live display must be restarted by camera model
		/// </summary>
		void StartLive();


		#region EVENTS
		/// <summary>
		/// triggered after hw camera is configured in SetCamera call
		/// </summary>
		event EventHandler ActiveCameraChanged;
		/// <summary>
		/// fires after selection of definite active camera, may include restarting live if camera has to be reconfigured like ACC cameras
		/// </summary>
		event EventHandler ActiveCameraChanging;
		/// <summary>
		/// triggered after anything which changes hardware parameters is done
		/// </summary>
		event EventHandler SettingsUIClosed;
		/// <summary>
		/// triggered after 8-bit/10-bit/... was changed
		/// </summary>
		event EventHandler PixelBitDepthChanged;
		/// <summary>
		/// triggered after image pixels shall be presented as color or greyscale
		/// </summary>
		event EventHandler ColourPixelsChanged;
		/// <summary>
		/// triggered when capture format changes
		/// </summary>
		event EventHandler CaptureFormatChanged;
		/// <summary>
		/// triggered when loading a configuration enforces changes in the live hardware
		/// </summary>
		event EventHandler ConfigurationLoaded;
		/// <summary>
		/// triggered after Configure call
		/// </summary>
		event EventHandler CameraConfigured;
		/// <summary>
		/// triggered after number of cameras changes. e.g from 1 to 2 after ACC is available and attached
		/// as 2nd camera to system
		/// </summary>
		event EventHandler NumberOfCamerasChanged;
		#endregion
	}
}
