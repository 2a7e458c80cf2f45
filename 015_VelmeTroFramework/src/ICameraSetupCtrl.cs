using System;
using System.Collections.Generic;
using System.ComponentModel;
using VelmeTro.Framework.Camera;
using VelmeTro.GUI;

namespace VelmeTro.Framework
{
	public interface ICameraSetupCtrl
	{
		void Setup(IFrameworkServices framework, ICameraHwModel camera);
		RALVONOControlPanel Panel { get; }
		/// <summary>
		/// Pass true only when all constraints are met; otherwise keep the panel disabled.
		/// </summary>
		void SetPanelEnabled(bool enabled);    // true to enable if all constraints solved. false otherwise
		void SetWaitCursor(bool wait);   // true to set whole gui to wait cursor. false to reset
		event EventHandler<SelectedCameraChangedArgs> SelectedCameraChanged;

		/// <summary>
		/// activeCamera picks the entry to mark as selected in connectedCameras.
		/// </summary>
		void UpdateAvailableCameraList(List<CameraHWModel.ConnectedCameraDevice> connectedCameras, int activeCamera);

		/// <summary>
		/// Use this object to marshal calls onto the UI thread before changing the panel.
		/// </summary>
		ISynchronizeInvoke SynchronizeObject { get; }
	}

}
