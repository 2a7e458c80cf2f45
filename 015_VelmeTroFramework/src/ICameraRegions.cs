/*
 * Camera regions component: Setup takes the framework, a camera and a display topic, and the
 * component exposes its panel, pause/start and enable state.
 */
using VelmeTro.GUI;


namespace VelmeTro.Framework
{
	public interface ICameraRegions
	{
		void Setup(IFrameworkServices theFramework, CameraHWModel camera, WorkflowTopic displayTopic);
		void SetupFromCamera();
		RALVONOControlPanel RegionsPanel { get; }
		void Pause();
		void Start();
		void SetPanelEnableState(bool enabled);
	}
}
