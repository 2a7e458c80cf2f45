/*
 * Event data carrying one AutoFocusSetupBase, fixed at construction; the module forwards it to the
 * selected method.
 */
namespace VelmeTro.Framework.AutoFocusing {
	using System;

	public class AutoFocusSetupEventArgs : EventArgs {
		public AutoFocusSetupEventArgs(AutoFocusSetupBase setup) {
			m_setup = setup;
		}

		public AutoFocusSetupBase Setup {
			get {
				return m_setup;
			}
		}

		private AutoFocusSetupBase m_setup;
	}
}
