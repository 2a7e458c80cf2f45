/*
 * Lets a camera setup control choose which hardware camera is active, and keeps the control's
 * camera list in step with the hardware. The constructor subscribes to the control's selection
 * event and to the model's camera-count event. Each accepted selection is saved as a user
 * preference, and the switch itself runs on a thread-pool thread through a delegate's BeginInvoke,
 * with OnComplete ending that call. A lock and the volatile requested index are shared between
 * those threads, so a request that is no longer the latest does nothing and only the most recent
 * choice is applied.
 */
using VelmeTro.GUI;
using System;

namespace VelmeTro.Framework.Camera
{
    public class CameraSetupPresenter
    {
        #region Constructors

        /// <summary>
        /// Takes the user manager from the framework itself; the four-argument constructor accepts
        /// one directly instead.
        /// </summary>
        public CameraSetupPresenter(IFrameworkServices framework, ICameraHwModel camera, ICameraSetupCtrl cameraControl)
            :
            this(framework, camera, cameraControl, framework.UserManager)
        {
        }

        /// <summary>
        /// All four arguments must be non-null; the framework is checked here but is not kept after
        /// construction.
        /// </summary>
        public CameraSetupPresenter(IFrameworkServices framework, ICameraHwModel camera, ICameraSetupCtrl cameraControl, IUserManager userManager)
        {
            if (framework == null) throw new ArgumentNullException("framework");
            if (camera == null) throw new ArgumentNullException("camera");
            if (cameraControl == null) throw new ArgumentNullException("cameraControl");
            if (userManager == null) throw new ArgumentNullException("userManager");

            _camera = camera;
            _cameraControl = cameraControl;
            _userManager = userManager;

            _cameraControl.SelectedCameraChanged += _cameraControl_SelectedCameraChanged;
            _camera.NumberOfCamerasChanged += _camera_NumberOfCamerasChanged;
        }

        #endregion Constructors

        #region Event Handlers

        private void _camera_NumberOfCamerasChanged(object sender, EventArgs e)
        {
            if (!HasCamera) return;

            // The count event may be raised off the UI thread; Invoke runs the list update on the
            // control's thread and waits until it finishes.
            if (_cameraControl.SynchronizeObject.InvokeRequired)
            {
                _cameraControl.SynchronizeObject.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                {
                    _cameraControl.UpdateAvailableCameraList(_camera.ConnectedCamerasWithDisplayName, _camera.ActiveCamera);
                }), null);
            }
            else
            {
                _cameraControl.UpdateAvailableCameraList(_camera.ConnectedCamerasWithDisplayName, _camera.ActiveCamera);
            }
        }

        private void _cameraControl_SelectedCameraChanged(object sender, SelectedCameraChangedArgs e)
        {
            int index = e.SelectedIndex;

            // Nothing is saved and no switch starts when there is no camera or when the chosen
            // index is already the active camera.
            if (CanActivateCamera(index))
            {
                _userManager.SaveUserPreference("SelectedCamera", e.Name, "CameraSetupCtrlEducational");
                // This is recorded before the delegate starts, so a switch that was queued earlier
                // can tell it is out of date.
                _requestedCamera = index;
                // Switching cameras may be slow, so it runs off the UI thread; the field holds
                // only the most recent delegate. Switches run one at a time and only the latest
                // request is applied.
                _setActiveCameraAsync = () =>
                {
                    lock (_activationLock)
                    {
                        // Example: picking camera 1 and then camera 2 in quick succession sets
                        // _requestedCamera to 2; the task for 1 then finds 1 != 2 and skips, so
                        // only 2 is applied.
                        if (index == _requestedCamera)
                        {
                            _camera.ActiveCamera = index;
                        }
                    }
                };
                // The delegate is passed as the async state because the field may already hold a
                // newer delegate by the time OnComplete runs.
                _setActiveCameraAsync.BeginInvoke(OnComplete, _setActiveCameraAsync);
            }
        }

        /// <summary>
        /// EndInvoke completes the asynchronous call; an exception raised while the camera was
        /// being set is caught here so it does not escape the thread-pool callback.
        /// </summary>
        private void OnComplete(IAsyncResult asyncResult)
        {
            if (asyncResult.IsCompleted)
            {
                var setActiveCamera = (Action)asyncResult.AsyncState;
                try
                {
                    setActiveCamera.EndInvoke(asyncResult);
                }
                catch (Exception)
                {
                    // A failed switch is not reported further.
                }
            }
        }
        #endregion Event Handlers

        #region Private Helpers

        private bool CanActivateCamera(int selectedIndex)
        {
            return _camera != null && _camera.HasCamera && selectedIndex != _camera.ActiveCamera;
        }

        #endregion Private Helpers

        #region Private Data members

        private readonly ICameraHwModel _camera;
        private readonly ICameraSetupCtrl _cameraControl;
        private readonly IUserManager _userManager;
        private Action _setActiveCameraAsync;
        private readonly object _activationLock = new object();
        /// <summary>
        /// Written on the UI thread and read inside the lock on pool threads.
        /// </summary>
        private volatile int _requestedCamera;

        #endregion Private Data members

        #region Properties

        private bool HasCamera
        {
            get { return _camera != null && _camera.HasCamera; }
        }
        #endregion Properties
    }
}
