/*
 * Live histogram component: Setup takes the framework and a camera, and the component exposes its
 * panel plus pause and start.
 */
using VelmeTro.GUI;

namespace VelmeTro.Framework
{
	public interface ILiveHistogramCtrl
	{
		void Setup(IFrameworkServices theFramework, CameraHWModel theCamera);
		void SetupFromCamera();
		RALVONOControlPanel LiveHistogramPanel { get; }
		void Pause();
		void Start();
	}
}
