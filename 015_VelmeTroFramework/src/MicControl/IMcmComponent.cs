/*
 * Minimal Mcm component contract whose only member is Destroy.
 */
namespace VelmeTro.Framework.MicControl
{
	public interface IMcmComponent
	{
		void Destroy();
	}
}
