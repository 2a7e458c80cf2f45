/*
 * Connects .NET handlers for the ElementHitTest event to a COM connection point. The connection
 * point is looked up on the first add, each added handler gets its own sink helper registered with
 * Advise, and removal unregisters the matching helper by its cookie. When the last helper is
 * removed, the connection point and list are reset to null, so the next add runs Init again. Add
 * and remove both lock on the instance, so Init and list changes don't interleave.
 */
using System.Runtime.InteropServices;
using System.Collections;
using System;

namespace SVGControl
{
	internal sealed partial class __CSVG_Element_EventProvider : __CSVG_Element_Event, IDisposable
	{
		UCOMIConnectionPointContainer m_ConnectionPointContainer;
        ArrayList m_aEventSinkHelpers;
        UCOMIConnectionPoint m_ConnectionPoint;

		/// <summary>
		/// Runs only under the lock when m_ConnectionPoint is null; it replaces the helper list, so
		/// calling it while helpers exist would lose track of them.
		/// </summary>
		private void Init()
		{
			UCOMIConnectionPoint tempConnectionPoint = null;
			Guid tempGuid;
			// The 16 bytes form the interface identifier passed to FindConnectionPoint.
			byte[] tempByteArray = new byte[16];
			tempByteArray[0] = 46;
			tempByteArray[1] = 1;
			tempByteArray[2] = 219;
			tempByteArray[3] = 52;
			tempByteArray[4] = 118;
			tempByteArray[5] = 190;
			tempByteArray[6] = 214;
			tempByteArray[7] = 17;
			tempByteArray[8] = 168;
			tempByteArray[9] = 128;
			tempByteArray[10] = 0;
			tempByteArray[11] = 144;
			tempByteArray[12] = 39;
			tempByteArray[13] = 91;
			tempByteArray[14] = 212;
			tempByteArray[15] = 138;
			tempGuid = new Guid(tempByteArray);
			m_ConnectionPointContainer.FindConnectionPoint(ref tempGuid, out tempConnectionPoint);
			m_ConnectionPoint = tempConnectionPoint;
			m_aEventSinkHelpers = new ArrayList();
		}


		/// <summary>
		/// Each call advises a new helper, so adding the same delegate twice gives two
		/// registrations and two calls per event.
		/// </summary>
		public void add_ElementHitTest(__CSVG_Element_ElementHitTestEventHandler eventSink)
		{
			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				__CSVG_Element_SinkHelper eventSinkHelper = new __CSVG_Element_SinkHelper();
				int tempInt = 0;
				// The cookie returned by Advise is kept on the helper because Unadvise needs it
				// later.
				m_ConnectionPoint.Advise(eventSinkHelper, out tempInt);
				eventSinkHelper.m_dwCookie = tempInt;
				eventSinkHelper.m_ElementHitTestDelegate = eventSink;
				m_aEventSinkHelpers.Add(eventSinkHelper);
			}
		}

		public void remove_ElementHitTest(__CSVG_Element_ElementHitTestEventHandler eventSink)
		{
			lock (this)
			{
				// When no handler was ever added, the list is null here, so it counts as empty.
				int arrayCount = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
				int index = 0;
				if (arrayCount > 0)
				{
					do
					{
						__CSVG_Element_SinkHelper tempEventSinkHelper = (__CSVG_Element_SinkHelper) m_aEventSinkHelpers[index];
						// Delegate equality compares target and method, so a separately created
						// but equal delegate also matches; only the first match is removed.
						if ((object) tempEventSinkHelper.m_ElementHitTestDelegate != null && tempEventSinkHelper.m_ElementHitTestDelegate.Equals(eventSink))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(tempEventSinkHelper.m_dwCookie);
							// arrayCount is the count before RemoveAt, so 1 means the list is now
							// empty; with two helpers it is 2 and nothing is reset.
							if (arrayCount <= 1)
							{
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
						index++;
					}
					while (index < arrayCount);
				}
			}
		}

		public __CSVG_Element_EventProvider(object ContainerInterfaceObj)
		{
			// The cast throws if the object does not implement the connection point container
			// interface.
			m_ConnectionPointContainer = (UCOMIConnectionPointContainer) ContainerInterfaceObj;
		}

		public void Dispose()
		{
			typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
			GC.SuppressFinalize(this);
		}
	}
}
