/*
 * Builds the camera view's controls. It picks the educational subclass when the framework reports
 * educational mode and the standard class otherwise, then hands each control the framework and the
 * camera model before returning it.
 */
using VelmeTro.GUI;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Factory used to define what controls to create to satisfy the camera view
    /// </summary>
    internal class CreateCameraControlsFactory
    {
        internal static AdjustCameraSettings CreateAdjustCameraSettingsControl(CameraHWModel camera, IFrameworkServices framework)
        {
            AdjustCameraSettings adjustCameraSettings = framework.IsRunningLASEducational ? new AdjustCameraSettingsEducational() : new AdjustCameraSettings();

            // Both setters run before the control is returned, so callers receive a control
            // already tied to the framework and the camera.
            adjustCameraSettings.SetFramework(framework);
            adjustCameraSettings.SetCameraHWModel(camera);

            return adjustCameraSettings;
        }

        internal static ICameraSetupCtrl CreateCameraSetupControl(CameraHWModel camera, IFrameworkServices framework)
        {
            ICameraSetupCtrl cameraSetupControl = framework.IsRunningLASEducational ? new CameraSetupCtrlEducational() : new CameraSetupCtrl();

            cameraSetupControl.Setup(framework, camera);

            return cameraSetupControl;
        }
    }
}
