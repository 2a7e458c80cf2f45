/*
 * Event data carrying the AutoFocusMethod chosen in the view, fixed at construction.
 */
namespace VelmeTro.Framework.AutoFocusing {
	using System;

	public class MethodEventArgs : EventArgs {
		public MethodEventArgs(AutoFocusMethod method) {
			m_method = method;
		}

		public AutoFocusMethod Method {
			get {
				return m_method;
			}
		}

		private AutoFocusMethod m_method;
	}
}
