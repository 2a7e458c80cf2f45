/*
 * Connects managed event sinks to a COM viewer control through its connection point. The
 * constructor keeps the control's wrapper as the connection point container. Init must run before
 * the other fields are used, because it finds the connection point for the event interface and
 * creates the empty list of sink helpers.
 */
using System;
using System.Runtime.InteropServices;
namespace SVGControl
{
	internal sealed partial class __SVGViewerCtrl_EventProvider : __SVGViewerCtrl_Event, IDisposable
	{
		private UCOMIConnectionPointContainer m_ConnectionPointContainer;
		private System.Collections.ArrayList  m_aEventSinkHelpers;
		private UCOMIConnectionPoint          m_ConnectionPoint;
		private void Init()
		{
			UCOMIConnectionPoint tmp;
			// Identifies the outgoing event interface, built from its 16 bytes.
			Guid eventId = new Guid(new byte[] { 0xC4, 0xC3, 0x04, 0xC1, 0x6A, 0x2B, 0xD9, 0x48, 0x8B, 0x42, 0x04, 0x9A, 0xD2, 0xEF, 0xE0, 0x59 });
			m_ConnectionPointContainer.FindConnectionPoint(ref eventId, out tmp);
			m_ConnectionPoint = (UCOMIConnectionPoint) tmp;
			m_aEventSinkHelpers = new System.Collections.ArrayList();
		}
		public __SVGViewerCtrl_EventProvider(object RCWToProvideEventsFor)
		{
			// Casting a COM wrapper queries the interface, so this throws InvalidCastException if
			// the object is not a connection point container.
			m_ConnectionPointContainer = (UCOMIConnectionPointContainer) RCWToProvideEventsFor;
		}
		public void Dispose()
		{
			// Calls Finalize through reflection, which dispatches virtually to this instance's
			// finalizer. SuppressFinalize then stops the garbage collector from running that
			// cleanup a second time.
			typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
			GC.SuppressFinalize(this);
		}
	}
}
