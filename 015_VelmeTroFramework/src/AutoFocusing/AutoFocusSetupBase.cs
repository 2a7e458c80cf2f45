/*
 * Empty base type for setup objects handed to focus methods.
 */
namespace VelmeTro.Framework.AutoFocusing {
	public class AutoFocusSetupBase {
		public AutoFocusSetupBase() {
		}
	}
}
