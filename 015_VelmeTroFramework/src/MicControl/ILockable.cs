/*
 * Contract for components that can be locked and unlocked on request.
 */
namespace VelmeTro.Framework.MicControl
{
	public interface ILockable
	{
		void Lock();

		void Unlock();
	}
}
